/*
 * Builds the help page address by inserting the running version into the configured help URL
 * template, and exposes a loading flag for the view.
 */
using Caliburn.Micro;
using Ice.Core.Interfaces;
using System;
using System.Deployment.Application;
using System.Linq.Expressions;
using System.Reflection;

namespace Ice.ViewModels
{
    public class HelpViewModel : Screen
    {
        public HelpViewModel(IAppPaths appPaths)
        {
            var appVersion = GetAppVersion();
            Url = string.Format(appPaths.HelpUrl, appVersion);
        }

        private bool _loadingIndicatorVisible;
        public bool LoadingIndicatorVisible
        {
            get { return _loadingIndicatorVisible; }
            set { _loadingIndicatorVisible = value; NotifyOfPropertyChange(() => LoadingIndicatorVisible); }
        }

        /// <summary>
        /// Uses the ClickOnce deployment version when the app was network deployed, and otherwise
        /// the executing assembly's version.
        /// </summary>
        private static string GetAppVersion()
        {
            if (ApplicationDeployment.IsNetworkDeployed)
                return GetVersionText(ApplicationDeployment.CurrentDeployment.CurrentVersion);
            return GetAssemblyVersion();
        }

        private static string GetAssemblyVersion()
        {
            return GetVersionText(Assembly.GetExecutingAssembly().GetName().Version);
        }

        private static string GetVersionText(Version version)
        {
            return string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Revision);
        }

        private string _Url;
        public string Url
        {
            get { return _Url; }
            set { _Url = value; NotifyOfPropertyChange(() => Url); }
        }
    }
}
