/*
 * Passes the given URL straight to Process.Start without any checks.
 */
using Ice.Core;
using Ice.Core.Interfaces;
using System.Diagnostics;

namespace Ice.Core.Components
{
    /// <summary>
    /// Base implementation of IUrlLauncher
    /// </summary>
    public class UrlLauncher : IUrlLauncher
    {
        public void LaunchUrl(string url)
        {
            Process.Start(url);
        }
    }
}
