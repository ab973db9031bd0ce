/*
 * Runs the whole launch while the window is being constructed. The constructor gathers the
 * command-line arguments and the key=value file path, reads that file, then calls
 * Application_Startup. Startup works out the update server and path, hands them and other
 * application settings to an UpdateInvoker, and starts the configured executable only when no
 * update was found or the update was canceled. Failures are logged, shown in a message box and
 * rethrown, so they escape the constructor. Otherwise the window closes itself at the end.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace Ice.Shell {

    public partial class MainWindow {
        #region Fields

        /// <summary>
        /// Lookups ignore case when ReadConfiguration fills this. It is empty when no configuration
        /// path was found.
        /// </summary>
        private IDictionary<string, string> ConfigValues { get; }

        /// <summary>
        /// All arguments after the executable path, joined by single spaces. It stays null when
        /// there are none and goes to both the updater and the launched application.
        /// </summary>
        private string CommandLineArguments { get; set; }

        /// <summary>
        /// Fallback values, overridden first by ICE-UPDATE-URL and then by application settings in
        /// Application_Startup.
        /// </summary>
        private const string DefaultUpdateServer = "www.updates.example";
        private const string DefaultUpdateURI = "/IceShell/Content/Application Files/Ice_2025_02_05_109";

        
        private string UpdateURI { get; set; }

        private string UpdateServer { get; set; }

        /// <summary>
        /// Path of the key=value file, taken from the argument after -c or else from ConfigFile's
        /// default path.
        /// </summary>
        private string Cblconfi { get; set; }

        /// <summary>
        /// Matches a name made of letters, hyphens and underscores, then an equals sign, then the
        /// rest of the line as the value. For example, "A_B=x=y" gives A_B and x=y, while blank
        /// lines or names with digits or spaces do not match.
        /// </summary>
        private static readonly Regex ConfiguredValueRegex = new Regex("^(?<name>[-A-Za-z_]+)=(?<value>.*)$", RegexOptions.Compiled);

        #endregion

        #region Constructors

        public MainWindow() {
            InitializeComponent();

            var args = Environment.GetCommandLineArgs();
            if (args.Count() > 1) {
                var pArgument = string.Empty;
                for (var i = 1; i < args.Count(); i++) {
                    // The i > 1 guard keeps args[0], the executable path, from being read as -c.
                    // The comparison ignores case, so with "-C a.cfg /m" Cblconfi becomes a.cfg
                    // and all three arguments still go into CommandLineArguments.
                    if (i > 1 && args[i - 1].ToLower().Trim() == "-c")
                        Cblconfi = args[i].Trim();
                    pArgument += args[i] + " ";
                }

                CommandLineArguments = pArgument.Trim();
            }

            if (string.IsNullOrEmpty(Cblconfi)) {
                var config = new ConfigFile();
                Cblconfi = config.GetDefaultConfigurationPath();
            }

            // An exception from ReadConfiguration leaves the constructor here, so
            // Application_Startup never runs.
            if (!string.IsNullOrEmpty(Cblconfi)) {
                ConfigValues = ReadConfiguration(Cblconfi);
            }
            else {
                ConfigValues = new Dictionary<string, string>();
            }

            Application_Startup();
        }

        #endregion

        #region Methods

        private void Application_Startup() {
            Log("Central Pro Shell started");
            UpdateServer = DefaultUpdateServer;
            UpdateURI = DefaultUpdateURI;
            if (ConfigValues.ContainsKey("ICE-UPDATE-URL")) {
                try {
                    Log("ICEShell - using ICE-UPDATE-URL from cblconfi");
                    var url = ConfigValues["ICE-UPDATE-URL"].ToLower();
                    if (!url.Contains("://")) {
                        url = "http://" + url;
                    }

                    var uri = new Uri(url);
                    UpdateServer = uri.Host;
                    UpdateURI = uri.LocalPath;
                }
                catch (Exception ex) {
                    var strError = "Error getting ICE-UPDATE-URL from cobol config file: " + ex.Message;
                    Log(strError, EventLogEntryType.Error);
                }
            }

            // These settings are applied after the file value, so a non-empty UpdateServer or
            // UpdateURI setting wins over both the file and the fallbacks.
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["UpdateServer"])) {
                Log("ICEShell - using UpdateServer form config");

                UpdateServer = ConfigurationManager.AppSettings["UpdateServer"];
            }

            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["UpdateURI"])) {
                Log("ICEShell - using UpdateURI form config");

                UpdateURI = ConfigurationManager.AppSettings["UpdateURI"];
            }

            // Only NoNewUpdatesAvailable or UpdateCanceled lead to a launch. Any other result
            // skips it, and the window just closes.
            var updateResult = UpdateResult.NoNewUpdatesAvailable;
            try {
                updateResult = LaunchUpdate();
            }
            catch (Exception ex) {
                var strError = "Error Launching Update: " + ex.Message;
                Log(strError, EventLogEntryType.Error);
                MessageBox.Show(strError, "Error Message");
                throw new Exception(strError);
            }

            try {
                if (updateResult == UpdateResult.NoNewUpdatesAvailable ||
                    updateResult == UpdateResult.UpdateCanceled) {
                    var strApplicationPath = ConfigurationManager.AppSettings["ApplicationExecutableLocation"];

                    // A missing setting or missing file is reported but not thrown, so Close still
                    // runs.
                    if (string.IsNullOrEmpty(strApplicationPath)) {
                        MessageBox.Show("Empty config value:  ApplicationExecutableLocation", "Important Message");
                    }
                    else if (!File.Exists(strApplicationPath)) {
                        MessageBox.Show("Application not found:  " + strApplicationPath, "Important Message");
                    }
                    else {
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = strApplicationPath,
                            Arguments = CommandLineArguments
                        });
                    }
                }
            }
            catch (Exception ex) {
                var strError = "Error Launching Application: " + ex.Message;
                Log(strError, EventLogEntryType.Error);
                MessageBox.Show(strError, "Error Message");
                throw new Exception(strError);
            }

            Close();
        }

        /// <summary>
        /// Keeps the lines matching ConfiguredValueRegex and rejects the whole file if a name
        /// appears twice ignoring case, as with "Key=1" and "KEY=2". That rejection and a missing
        /// file are both caught below, logged and wrapped, so callers always get the wrapped
        /// message with the first error as the inner exception.
        /// </summary>
        public IDictionary<string, string> ReadConfiguration(string configPath) {
            try {
                Log("ReadConfigurationValues");

                List<Tuple<string, string>> keyValuePairs = File.ReadLines(configPath)
                    .Select(l => new { line = l, regexMatch = ConfiguredValueRegex.Match(l) })
                    .Where(l => l.regexMatch.Success)
                    .Select(l => Tuple.Create(l.regexMatch.Groups["name"].Value, l.regexMatch.Groups["value"].Value))
                    .ToList();

                List<IGrouping<string, Tuple<string, string>>> duplicates = keyValuePairs
                    .GroupBy(l => l.Item1, StringComparer.OrdinalIgnoreCase)
                    .Where(l => l.Count() > 1)
                    .ToList();

                if (duplicates.Any()) {
                    string duplicateString =
                        string.Concat(
                            duplicates.Select(l => "\t\t" + l.Key + "\n"));
                    var msg = $"Configuration file, \"{configPath}\", contains the following duplicate entries: \n\n{duplicateString}";

                    MessageBox.Show(msg, "Duplicate Entry", MessageBoxButton.OK, MessageBoxImage.Hand,
                        MessageBoxResult.OK);

                    throw new Exception(msg);
                }

                // The duplicate check above already ran, so ToDictionary cannot meet a repeated
                // key. The copy adds lookups that ignore case.
                return new Dictionary<string, string>(keyValuePairs.ToDictionary(l => l.Item1, l => l.Item2), StringComparer.OrdinalIgnoreCase);
            }
            catch (Exception ex) {
                var strError = "Exception: " + ex.Message;
                Log(strError, EventLogEntryType.Error);
                throw new Exception($"An error occurred trying to open the configuration file at \"{configPath}\". Please verify that the configuration file setting is correct.", ex);
            }
        }

        /// <summary>
        /// Registers the event source on first use. Any failure, such as lacking the rights to
        /// create the source, is swallowed, so logging never throws.
        /// </summary>
        public void Log(string msg, EventLogEntryType type = EventLogEntryType.Information) {
            try {
                var source = "Central Pro Shell";
                var logName = "Central Pro";
                if (!EventLog.SourceExists(source))
                    EventLog.CreateEventSource(source, logName);
                EventLog.WriteEntry(source, msg, type);
            }
            catch {
                ;
            }
        }

        /// <summary>
        /// Copies application settings into an UpdateInvoker and returns its result. The deployment
        /// base path is the executable's folder, bypassing updates is turned off, and the log file
        /// is named after ApplicationName, as in "App - Updater.log".
        /// </summary>
        private UpdateResult LaunchUpdate() {
            Log("Central Pro Shell - LaunchUpdate");

            var updateInvoker = new UpdateInvoker();

            if (!string.IsNullOrEmpty(CommandLineArguments))
                updateInvoker.CommandLineArguments = CommandLineArguments;

            updateInvoker.ApplicationType = ApplicationType.Client;
            updateInvoker.ApplicationName = ConfigurationManager.AppSettings["ApplicationName"];
            updateInvoker.FullPathToApplicationExecutable =
                ConfigurationManager.AppSettings["ApplicationExecutableLocation"];
            updateInvoker.ApplicationDeploymentBasePath =
                Path.GetDirectoryName(updateInvoker.FullPathToApplicationExecutable);
            updateInvoker.ApplicationStartupLockMutexName =
                ConfigurationManager.AppSettings["ApplicationStartupLockMutexName"];
            updateInvoker.ApplicationExecutingMutexName =
                ConfigurationManager.AppSettings["ApplicationExecutingMutexName"];
            updateInvoker.ApplicationRootRegistryKey = ConfigurationManager.AppSettings["ApplicationRootRegistryKey"];
            updateInvoker.ApplicationUserRootRegistryKey =
                ConfigurationManager.AppSettings["ApplicationUserRootRegistryKey"];
            updateInvoker.UpdateExecutableLocation = ConfigurationManager.AppSettings["UpdateExecutableLocation"];
            updateInvoker.UpdateExecutableArguments = ConfigurationManager.AppSettings["UpdateExecutableArguments"];
            updateInvoker.UpdateExecutableVerb = ConfigurationManager.AppSettings["UpdateExecutableVerb"];
            updateInvoker.UpdateProtocol = ConfigurationManager.AppSettings["UpdateProtocol"];
            updateInvoker.UpdateServer = UpdateServer;
            updateInvoker.UpdateURI = UpdateURI;
            updateInvoker.ServerManifestFilename = ConfigurationManager.AppSettings["ServerManifestFilename"];
            updateInvoker.AllowBypassingUpdates = false;
            updateInvoker.UpdateLogFilename = updateInvoker.ApplicationName + " - Updater.log";
            return updateInvoker.InvokeUpdater();
        }

        #endregion
    }
}
