using Ice.Core.Interfaces;
using System.Diagnostics;
using System.IO;

namespace Ice.Core.Components
{
    /// <summary>
    /// Implementation of IReportViewerLauncher that starts the preview program next to the cobol config file
    /// </summary>
    public class ReportViewerLauncher : IReportViewerLauncher
    {
        private const string ReportViewerCommandFormat = @"{0}\Preview.exe";

        private readonly IAppPaths _appPaths;

        public ReportViewerLauncher(IAppPaths appPaths)
        {
            _appPaths = appPaths;
        }

        public void LaunchReportViewer()
        {
            var appPath = Path.GetDirectoryName(_appPaths.CobolConfigFileLocation);
            Process.Start(new ProcessStartInfo(string.Format(ReportViewerCommandFormat, appPath)));
        }
    }
}
