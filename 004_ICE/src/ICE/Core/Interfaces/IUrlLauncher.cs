/*
 * Contract for opening a URL given as a string.
 */
namespace Ice.Core.Interfaces
{
    public interface IUrlLauncher
    {
        void LaunchUrl(string url);
    }
}
