/*
 * Backs the system tab. It exposes the configuration path and two switches stored in application
 * settings, runs COBOL utility programs, and checks for ClickOnce updates. Setting either switch
 * saves the settings at once and publishes a change event that MainViewModel handles to refresh
 * its own read of the same setting. The classic menu option is offered only when the COBOL
 * configuration value ICE-CLASSIC is enabled, and reading that availability also forces the
 * classic menu off when it is not. On ConfigurationUpdatedEvent it only raises notifications, so
 * bindings re-read the path and re-evaluate availability.
 */
using System;
using System.Windows;
using Caliburn.Micro;
using Ice.Core.Interfaces;
using Ice.Events;
using Ice.Properties;
namespace Ice.ViewModels
{
    /// <summary>
    /// Main view model for system tab.
    /// </summary>
    public class SystemViewModel:
        Screen,
        IHandle<ConfigurationUpdatedEvent>
    {
        private readonly ICobolConfig _cobolConfig;
        private readonly ICobolProgramLauncher _cobol;
        private readonly IEventAggregator _eventAggregator;
        private readonly IUserContext _userContext;
        public SystemViewModel(ICobolConfig cobolConfig, ICobolProgramLauncher cobol,
            IEventAggregator eventAggregator, IUserContext userContext)
        {
            _cobolConfig = cobolConfig;
            _cobol = cobol;
            _eventAggregator = eventAggregator;
            _userContext = userContext;
        }
        
        #region Bindable properties
        public string CobolConfigFilePath { get { return Settings.Default.CobolConfigFileLocation; } }

        /// <summary>
        /// This getter has a side effect: unless ICE-CLASSIC upper-cases to exactly "Y", it sets
        /// UseClassicMenu to false, which saves settings and publishes UseClassicMenuSettingChanged
        /// each time it is evaluated. A missing value defaults to "NO". Example: "y" passes, while
        /// "yes" becomes "YES" and is hidden.
        /// </summary>
        public Visibility ClassicMenuAvailable
        {
            get
            {
                var vis = Visibility.Visible;
                var classicMenuEnabled = (_cobolConfig.GetConfiguredValue("ICE-CLASSIC") ?? "NO").ToUpper();
                if (classicMenuEnabled != "Y")
                {
                    UseClassicMenu = false;
                    vis = Visibility.Collapsed;
                }
                return vis;
            }
        }

        

        /// <summary>
        /// The setter saves and notifies even when the value is unchanged, then broadcasts so
        /// MainViewModel closes its menu and switches style.
        /// </summary>
        public bool UseClassicMenu
        {
            get { return Settings.Default.UseClassicMenu; }
            set
            {
                Settings.Default.UseClassicMenu = value;
                Settings.Default.Save();
                NotifyOfPropertyChange(() => UseClassicMenu);

                _eventAggregator.PublishOnUIThread(new UseClassicMenuSettingChanged());
            }
        }

        /// <summary>
        /// The setter saves immediately and broadcasts so MainViewModel refreshes its own read of
        /// this setting.
        /// </summary>
        public bool UseStartupVideo
        {
            get { return Settings.Default.UseStartupVideo; }
            set
            {
                Settings.Default.UseStartupVideo = value;
                Settings.Default.Save();
                NotifyOfPropertyChange(() => UseStartupVideo);

                _eventAggregator.PublishOnUIThread(new UseStartupVideoChanged());
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Displays configuration dialog.
        /// </summary>
        public void ShowConfigurationDialog()
        {
            // Published instead of shown here, because MainViewModel owns the configuration dialog
            // instance and the error message that follows it.
            _eventAggregator.PublishOnUIThread(new ShowConfigurationEvent());
        }

        public void ShowVersionReport()
        {
            _cobol.RunVersionReportProgram();
        }

        public void ShowAcuCobolVersion()
        {
            _cobol.ShowVersionDialog();
        }

        public void ShowEnvironment()
        {
            _cobol.RunEnvironmentProgram();
        }

        public void CheckForUpdates()
        {
            InstallUpdateSyncWithInfo();
        }

        public string CurrentUserName
        {
            get { return _userContext.UserNameShortLow; }
        }

        /// <summary>
        /// Synchronous ClickOnce update check on the calling thread that reports every outcome in a
        /// message box. Each of the three caught check failures shows a message and returns before
        /// info is used, so info is set once control passes the catch blocks.
        /// </summary>
        private void InstallUpdateSyncWithInfo()
        {
            System.Deployment.Application.UpdateCheckInfo info = null;

            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                var ad = System.Deployment.Application.ApplicationDeployment.CurrentDeployment;

                try
                {
                    info = ad.CheckForDetailedUpdate();
                   
                }
                catch (System.Deployment.Application.DeploymentDownloadException dde)
                {
                    MessageBox.Show("The new version of the application cannot be downloaded at this time. \n\nPlease check your network connection, or try again later. Error: " + dde.Message);
                    return;
                }
                catch (System.Deployment.Application.InvalidDeploymentException ide)
                {
                    MessageBox.Show("Cannot check for a new version of the application. The ClickOnce deployment is corrupt. Please redeploy the application and try again. Error: " + ide.Message);
                    return;
                }
                catch (InvalidOperationException ioe)
                {
                    MessageBox.Show("This application cannot be updated. It is likely not a ClickOnce application. Error: " + ioe.Message);
                    return;
                }

                // An optional update asks first, and any answer other than OK skips installation.
                // A required update is installed without asking, after an informational box naming
                // MinimumRequiredVersion.
                if (info.UpdateAvailable)
                {
                    Boolean doUpdate = true;

                    if (!info.IsUpdateRequired)
                    {
                        MessageBoxResult dr = MessageBox.Show("An update is available. Would you like to update the application now?", "Update Available", MessageBoxButton.OKCancel);
                        if (MessageBoxResult.OK != dr)
                        {
                            doUpdate = false;
                        }
                    }
                    else
                    {
                        // Display a message that the app MUST reboot. Display the minimum required version.
                        MessageBox.Show("This application has detected a mandatory update from your current version to version " + info.MinimumRequiredVersion.ToString() +
                            ". The application will now install the update and restart.",
                            "Update Available", MessageBoxButton.OK,
                            MessageBoxImage.Information);
                    }

                    if (doUpdate)
                    {
                        try
                        {
                            // Update downloads and applies the new version but does not restart
                            // the process, so the old code keeps running until the user restarts.
                            ad.Update();
                            MessageBox.Show("The application has been upgraded. Close and restart the application to complete the update.");
                        }
                        catch (System.Deployment.Application.DeploymentDownloadException dde)
                        {
                            // A download failure during installation shows the whole exception,
                            // not just its message.
                            MessageBox.Show("Cannot install the latest version of the application. \n\nPlease check your network connection, or try again later. Error: " + dde);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("This application is up to date.");
                    return;
                }
            }
            else
            {
                MessageBox.Show("This application is not currently configured to recieve automatic updates.");
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// These three properties are read live from settings or configuration, so notifying is
        /// enough. Re-evaluating ClassicMenuAvailable may in turn switch the classic menu off under
        /// the new configuration.
        /// </summary>
        void IHandle<ConfigurationUpdatedEvent>.Handle(ConfigurationUpdatedEvent message)
        {
            NotifyOfPropertyChange(() => CobolConfigFilePath);
            NotifyOfPropertyChange(() => ClassicMenuAvailable);
            NotifyOfPropertyChange(() => UseClassicMenu);
        }
        #endregion
    }
}
