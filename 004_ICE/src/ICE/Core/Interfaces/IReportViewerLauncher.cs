namespace Ice.Core.Interfaces
{
    /// <summary>
    /// Represents underlying service that launches to report viewer
    /// </summary>
    public interface IReportViewerLauncher
    {
        void LaunchReportViewer();
    }
}
