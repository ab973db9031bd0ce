/*
 * Resolves and edits the path of the COBOL configuration file, and derives per-user file locations
 * from it. Construction runs a fixed sequence. PerformInitialConfiguration picks a path: a
 * command-line -c argument first, then the saved setting, then a fallback chain (an XML settings
 * file, the registry, a drive search, and finally a local placeholder file). ReadSettings copies
 * that path into the bound property. The two override checks set IncodeFileLocation and
 * FavoritesLocation, and SetRunningConfig marks Running=true in the Incode XML file; it reads
 * IncodeFileLocation, so it must come last. Update validates the chosen path, writes it into the
 * Incode file, persists Settings.Default, closes and publishes ConfigurationUpdatedEvent; Cancel
 * reloads settings instead.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Caliburn.Micro;
using Ice.Components;
using Ice.Core;
using Ice.Core.Interfaces;
using Ice.Events;
using Microsoft.Win32;
using Ice.Properties;

namespace Ice.ViewModels
{
    public class ConfigurationViewModel : Screen
    {
        /// <summary>
        /// Subkey under HKEY_CLASSES_ROOT whose default value is a command line;
        /// GetConfigurationPathFromRegistry pulls the path that follows its -c switch.
        /// </summary>
        private const string ConfigFileSettingSubKey = @"cob_auto_file\shell\open\command";
        /// <summary>
        /// Fallback path tried as written, then by GetDefaultConfigurationPath with the drive
        /// letter replaced by each of J through Z.
        /// </summary>
        private const string DefaultCobolConfigFilePath = @"I:\ETC\CBLCONFI";

        private readonly UserMessages _userMessages;
        private readonly ICobolConfig _cobolConfig;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Created directly in the constructor rather than injected; only
        /// GetConfigurationPathFromSettings uses it.
        /// </summary>
        private readonly IAppPaths _appPaths;

        /// <summary>
        /// Holds the user's edit until Update copies it into Settings.Default; ReadSettings is the
        /// only other writer.
        /// </summary>
        private string _cobolConfigFilePath;

        public ConfigurationViewModel(UserMessages userMessages, ICobolConfig cobolConfig, IEventAggregator eventAggregator)
        {
            DisplayName = "Central Pro - Configuration";
            _appPaths = new AppPaths();
            _userMessages = userMessages;
            _cobolConfig = cobolConfig;
            _eventAggregator = eventAggregator;

            // Must precede ReadSettings, because it writes the resolved path into
            // Settings.Default, which ReadSettings then copies.
            PerformInitialConfiguration();
            ReadSettings();
            CheckIncodeFileLocationOverride();
            CheckFavoritesLocationOverride();
            // Runs after the override checks because it writes to the IncodeFileLocation they just
            // set.
            SetRunningConfig();
        }

        public string CobolConfigFilePath
        {
            get { return _cobolConfigFilePath; }
            set
            {
                _cobolConfigFilePath = value;
                NotifyOfPropertyChange(() => CobolConfigFilePath);
            }
        }

        private string _MessageText;
        public string MessageText
        {
            get { return _MessageText; }
            set
            {
                _MessageText = value;
                NotifyOfPropertyChange(() => MessageText);
            }
        }

        /// <summary>
        /// Parameterless entry point for the view; opens the dialog at the currently bound path.
        /// </summary>
        public void BrowseForConfigFile()
        {
            BrowseForConfigFile(CobolConfigFilePath);
        }

        private void BrowseForConfigFile(string configPath)
        {
            try
            {
                // A null path leaves initialDirectory null, Directory.Exists(null) is false, and
                // the dialog then starts at C:\.
                var initialDirectory = configPath == null ? null : System.IO.Path.GetDirectoryName(configPath);
                if (!System.IO.Directory.Exists(initialDirectory))
                {
                    initialDirectory = "C:\\";
                }
                var configurationDialog = new Microsoft.Win32.OpenFileDialog
                {
                    FileName = configPath,
                    InitialDirectory = initialDirectory
                };

                // ShowDialog returns a nullable bool, so only an explicit OK replaces the path;
                // cancelling leaves it unchanged.
                if (configurationDialog.ShowDialog() == true)
                {
                    CobolConfigFilePath = configurationDialog.FileName;
                }
            }
            catch (Exception e)
            {
                this.Log().Debug("BrowseForConfigFile exception: {0}", e);
                // Retries once with null, which drops the preselected file name and starts at C:\;
                // the null check stops the retry from recursing a second time.
                if (configPath != null)
                {
                    BrowseForConfigFile(null);
                }
            }
        }

        /// <summary>
        /// Stores the path in Settings.Default before validating, because CheckConfigurationIsValid
        /// reads the setting, not the property. If validation fails, the new value stays in memory
        /// unsaved until Cancel reloads it.
        /// </summary>
        public void Update()
        {
            Settings.Default.CobolConfigFileLocation = CobolConfigFilePath;
            try
            {
                // The placeholder that GetDefaultConfigurationPath creates when nothing else is
                // found; it is deleted once any other path is chosen, and failures are swallowed.
                string defaultConfigurationPath = @"C:\tmp\NoCblconfiSelected";
                if ((CobolConfigFilePath != defaultConfigurationPath) && System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(defaultConfigurationPath)) && System.IO.File.Exists(defaultConfigurationPath))
                {
                    this.Log().Debug("RemovingDefaultConfigurationPathFromLocal");
                    System.IO.File.Delete(defaultConfigurationPath);
                }
            }
            catch
            {
                //ignore any errors here.
            }

            if (CheckConfigurationIsValid())
            {
                // The first save writes CobolConfigFileLocation into the Incode file at its
                // current location, before the checks below can move that location.
                SaveSettings();

                // Recomputed here so the profile locations follow the values _cobolConfig returns
                // after the change.
                CheckIncodeFileLocationOverride();
                CheckFavoritesLocationOverride();

                Settings.Default.ConfigurationCompleted = true;
                // Saves a second time so the entry also lands in the file at the possibly new
                // IncodeFileLocation.
                SaveSettings();
                // Persists the user-scoped settings, including ConfigurationCompleted, before
                // closing. The event is published after the close, so listeners see stored values.
                Settings.Default.Save();
                TryClose(true);

                _eventAggregator.PublishOnUIThread(new ConfigurationUpdatedEvent());
            }
        }

        public void ReadSettings()
        {
            CobolConfigFilePath = Settings.Default.CobolConfigFileLocation;
        }

        /// <summary>
        /// Reload discards every unsaved in-memory change, including a path Update stored before
        /// its validation failed.
        /// </summary>
        public void Cancel()
        {
            Settings.Default.Reload();
            TryClose(false);
        }

        public bool ConfigurationCompleted
        {
            get { return Settings.Default.ConfigurationCompleted; }
        }

        private void CheckIncodeFileLocationOverride()
        {
            string incodeFile = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Ixrolia Technologies", "Incode");
            var filePath = _cobolConfig.GetConfiguredValue("ims_util");
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = _cobolConfig.GetConfiguredValue("ims-util");
            }
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = incodeFile;
            }
            else
            {
                string userName = System.Environment.UserName;
                string parsedSamName = userName.Length > 12 ? userName.Substring(0, 12).ToLower() : userName.ToLower();
                filePath = filePath + "\\Profiles\\" + parsedSamName + "\\Incode";
                try
                {
                    // Seeds the profile copy from the local file only when the profile copy is
                    // missing, so an existing profile file is never overwritten.
                    if (!System.IO.File.Exists(filePath) && System.IO.File.Exists(incodeFile))
                    {
                        var incodePath = System.IO.Path.GetDirectoryName(filePath);
                        if (!System.IO.Directory.Exists(incodePath))
                        {
                            System.IO.Directory.CreateDirectory(incodePath);
                        }
                        System.IO.File.Copy(incodeFile, filePath);
                    }
                }
                catch (Exception e)
                {
                    this.Log().Debug("CheckIncodeFileLocationOverride exception: {0}", e);
                }
            }

            // Assigned even if the copy failed, so later reads and writes target the profile path
            // regardless.
            Settings.Default.IncodeFileLocation = filePath;
        }

        /// <summary>
        /// Same resolution as the Incode file, but for favorites.xml, whose local default lives
        /// under the Documents folder.
        /// </summary>
        private void CheckFavoritesLocationOverride()
        {
            string incodeFile = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Incode", "Incode Central", "favorites.xml");
            var filePath = _cobolConfig.GetConfiguredValue("ims_util");
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = _cobolConfig.GetConfiguredValue("ims-util");
            }
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = incodeFile;
            }
            else
            {
                string userName = System.Environment.UserName;
                string parsedSamName = userName.Length > 12 ? userName.Substring(0, 12).ToLower() : userName.ToLower();
                filePath = filePath + "\\Profiles\\" + parsedSamName + "\\favorites.xml";
                try
                {
                    if (!System.IO.File.Exists(filePath) && System.IO.File.Exists(incodeFile))
                    {
                        var incodePath = System.IO.Path.GetDirectoryName(filePath);
                        if (!System.IO.Directory.Exists(incodePath))
                        {
                            System.IO.Directory.CreateDirectory(incodePath);
                        }
                        System.IO.File.Copy(incodeFile, filePath);
                    }
                }
                catch (Exception e)
                {
                    this.Log().Debug("CheckFavoritesLocationOverride exception: {0}", e);
                }
            }

            Settings.Default.FavoritesLocation = filePath;
        }

        /// <summary>
        /// File.Exists is false for a null or empty path, so an unset location also fails and is
        /// reported with an empty name in the message.
        /// </summary>
        private bool CheckConfigurationIsValid()
        {
            string fileLocation = Settings.Default.CobolConfigFileLocation;

            if (!System.IO.File.Exists(fileLocation))
            {
                _userMessages.DisplayMessage(string.Format("Could not locate COBOL configuration file '{0}'", fileLocation), UserMessageType.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the user configuration up front so a corrupt user.config surfaces here. The file
        /// named in the exception is deleted so Settings.Default can load defaults instead of
        /// failing.
        /// </summary>
        private void PerformInitialConfiguration()
        {
            this.Log().Debug("PerformInitialConfiguration");

            try
            {
                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            }
            catch (System.Configuration.ConfigurationErrorsException ex)
            {
                if (System.IO.File.Exists(ex.Filename))
                {
                    this.Log().Debug("PerformInitialConfiguration: Deleting invalid user.config file. " + ex.Filename);
                    System.IO.File.Delete(ex.Filename);
                }
            }

            // Changes below are made only in memory; Update's Settings.Default.Save is what
            // persists them.
            Settings settings = Settings.Default;

            string configFilePath = CheckForCmdLineParams();

            // First, if we have a valid config path from command line params use that
            if (!string.IsNullOrEmpty(configFilePath) && System.IO.File.Exists(configFilePath))
            {
                // A command-line path overrides the saved one and marks configuration completed
                // without user input.
                this.Log().Debug("GetCmdLineParamsConfigurationPath");
                settings.CobolConfigFileLocation = configFilePath;
                settings.ConfigurationCompleted = true;
            }
            else if (!settings.ConfigurationCompleted || string.IsNullOrEmpty(settings.CobolConfigFileLocation) || !System.IO.File.Exists(settings.CobolConfigFileLocation))
            {
                // Used when configuration was never completed, or the saved path is empty or
                // missing. It is marked completed even when the result is the local placeholder.
                settings.CobolConfigFileLocation = GetDefaultConfigurationPath();
                settings.ConfigurationCompleted = true;
            }
            else
            {
                // A completed configuration whose file still exists is kept as is.
                this.Log().Debug("GetConfigurationPathFromAppConfig");
            }

            this.Log().Debug("CobolConfigFileLocation: " + settings.CobolConfigFileLocation);
        }

        /// <summary>
        /// Skips index 0, the executable, and returns the argument after the first -c. For example,
        /// "app.exe -c D:\cfg" gives "D:\cfg". A -c with nothing after it is ignored, and the
        /// result is an empty string when no path is found.
        /// </summary>
        private static String CheckForCmdLineParams()
        {
            var configFilePath = String.Empty;
            String[] commandLineArguments = System.Environment.GetCommandLineArgs();
            for (int i = 1; i < commandLineArguments.Count(); i++)
            {
                if (commandLineArguments[i] == "-c" && i < commandLineArguments.Count() - 1)
                {
                    configFilePath = commandLineArguments[i + 1];
                    break;
                }
            }
            return configFilePath;
        }

        /// <summary>
        /// Each source is tried in turn: the XML settings file, the registry, then the fixed path.
        /// Each stage runs only when the previous result is empty or names no existing file.
        /// </summary>
        private String GetDefaultConfigurationPath()
        {
            this.Log().Debug("GetDefaultConfigurationPath");

            string defaultConfigurationPath = GetConfigurationPathFromSettings();
            if (string.IsNullOrEmpty(defaultConfigurationPath) || !System.IO.File.Exists(defaultConfigurationPath))
            {
                defaultConfigurationPath = GetConfigurationPathFromRegistry();
            }
            if (string.IsNullOrEmpty(defaultConfigurationPath) || !System.IO.File.Exists(defaultConfigurationPath))
            {
                this.Log().Debug("FindDefaultConfigurationPathFromNetwork");
                if (System.IO.File.Exists(DefaultCobolConfigFilePath))
                {
                    defaultConfigurationPath = DefaultCobolConfigFilePath;
                }
                else
                {
                    //Look for the file on another drive besides I:
                    for (char driveLetter = 'J'; driveLetter <= 'Z'; driveLetter++)
                    {
                        // For example, driveLetter 'K' turns the fixed path into the same path on
                        // K:\; the first drive where the file exists wins.
                        string tempPath = DefaultCobolConfigFilePath.Replace("I:\\", driveLetter + ":\\");
                        if (System.IO.File.Exists(tempPath))
                        {
                            defaultConfigurationPath = tempPath;
                            break;
                        }
                    }
                    if (string.IsNullOrEmpty(defaultConfigurationPath) || !System.IO.File.Exists(defaultConfigurationPath))
                    {
                        //Create a temp file so that ICE functionality continues
                        this.Log().Debug("CreateDefaultConfigurationPathFromLocal");
                        // An empty placeholder keeps a usable path when no real file exists;
                        // Update removes it once the user picks another path.
                        defaultConfigurationPath = @"C:\tmp\NoCblconfiSelected";
                        if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(defaultConfigurationPath)))
                        {
                            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(defaultConfigurationPath));
                        }
                        if (!System.IO.File.Exists(defaultConfigurationPath))
                        {
                            // Close releases the handle that File.Create opens, so later
                            // File.Exists and File.Delete calls on the placeholder can proceed.
                            System.IO.File.Create(defaultConfigurationPath).Close();
                        }
                    }
                }
            }

            return defaultConfigurationPath;
        }

        /// <summary>
        /// Rewrites the Incode file so it holds exactly one added Running=true setting under the
        /// root Settings/ICE element, creating elements or the whole file as needed. Any exception,
        /// such as malformed XML or a setting without a name attribute, is logged and the file is
        /// left unsaved.
        /// </summary>
        private void SetRunningConfig()
        {
            string incodeFile = Properties.Settings.Default.IncodeFileLocation;
            XDocument doc = null;
            try
            {
                if (System.IO.File.Exists(incodeFile))
                {
                    doc = XDocument.Load(incodeFile);
                    // Find "Running" value in incode file
                    foreach (var iceNode in doc.Descendants("ICE"))
                    {
                        foreach (var nameNode in iceNode.Descendants("setting"))
                        {
                            if (nameNode.Attribute("name").Value == "Running")
                            {
                                // Removes the current node mid-enumeration, and the break stops
                                // right after. At most one Running entry per ICE element is
                                // removed on each call.
                                nameNode.Remove();
                                break;
                            }
                        }
                    }

                    // Add "Running" setting with value "true"
                    if (doc.Descendants("Settings").Any())
                    {
                        // Descendants searches the whole tree, but Element only looks at the root,
                        // so the new setting goes under the first ICE child of a root named
                        // Settings.
                        if (doc.Element("Settings").Descendants("ICE").Any())
                        {
                            doc.Element("Settings").Element("ICE").Add(
                                            new XElement("setting",
                                              new XAttribute("name", "Running"),
                                              new XElement("value", "true")));
                        }
                        else
                        {
                            doc.Element("Settings").Add(new XElement("ICE",
                                                            new XElement("setting",
                                                              new XAttribute("name", "Running"),
                                                              new XElement("value", "true"))));
                        }
                    }
                    else
                    {
                        // If the document already has a root with another name, XDocument refuses
                        // a second root and the exception is logged without saving.
                        doc.Add(new XElement("Settings", new XElement("ICE",
                                                            new XElement("setting",
                                                              new XAttribute("name", "Running"),
                                                              new XElement("value", "true")))));
                    }
                }
                else
                {
                    var incodePath = System.IO.Path.GetDirectoryName(incodeFile);
                    if (!System.IO.Directory.Exists(incodePath))
                    {
                        System.IO.Directory.CreateDirectory(incodePath);
                    }
                    // A missing file gets its directory created and a fresh document holding only
                    // the Running setting.
                    doc = new XDocument(
                          new XElement("Settings", new XElement("ICE",
                                                            new XElement("setting",
                                                              new XAttribute("name", "Running"),
                                                              new XElement("value", "true")))));
                }
                doc.Save(incodeFile);
            }
            catch (Exception e)
            {
                this.Log().Debug("SetRunningConfig exception: {0}", e);
            }
        }

        private String GetConfigurationPathFromSettings()
        {
            this.Log().Debug("GetConfigurationPathFromSettings");
            // PrilarexFileLocation supplies the XML file that the first fallback stage reads.
            return ExtractConfigFromSettingFile(_appPaths.PrilarexFileLocation);
        }

        /// <summary>
        /// Reads CobolConfigFileLocation from an XML settings file and also strips its Running
        /// entry, so a read also rewrites the file. Returns an empty string when the file is absent
        /// or any error occurs.
        /// </summary>
        private String ExtractConfigFromSettingFile(string settingsPath)
        {
            XDocument doc = null;
            string path = "";
            try
            {
                // Before loading the file, ensure that the directory exists
                string directoryPath = System.IO.Path.GetDirectoryName(settingsPath);
                // Blocks the calling thread, here the constructor, for up to 30 one-second waits
                // while the directory is absent; it continues either way.
                for (int i = 0; i < 30; i++)
                {
                    if (System.IO.Directory.Exists(directoryPath))
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(1000);
                }

                // Now proceed with loading the file
                if (System.IO.File.Exists(settingsPath))
                {
                    doc = XDocument.Load(settingsPath);
                    foreach (var iceNode in doc.Descendants("ICE"))
                    {
                        foreach (var nameNode in iceNode.Descendants("setting"))
                        {
                            if (nameNode.Attribute("name").Value == "CobolConfigFileLocation")
                            {
                                // No break, so when several ICE settings carry this name, the last
                                // one in document order wins.
                                path = nameNode.Element("value").Value;
                            }
                        }
                        // Remove "Running" setting if present
                        foreach (var nameNode in iceNode.Descendants("setting"))
                        {
                            if (nameNode.Attribute("name").Value == "Running")
                            {
                                nameNode.Remove();
                                break;
                            }
                        }
                    }
                    // Saved whenever the file exists, even when no Running entry was removed.
                    doc.Save(settingsPath);
                }
            }
            catch (Exception e)
            {
                this.Log().Debug("GetConfigurationPathFromSettings exception: {0}", e);
            }
            return path;
        }

        /// <summary>
        /// Returns null when the subkey is absent. An unset default value reads as an empty string,
        /// which yields null from the parser.
        /// </summary>
        private String GetConfigurationPathFromRegistry()
        {
            this.Log().Debug("GetConfigurationPathFromRegistry");

            using (var commandKey = Registry.ClassesRoot.OpenSubKey(ConfigFileSettingSubKey))
            {
                if (commandKey != null)
                {
                    var commandValue = (string)commandKey.GetValue(null, string.Empty);
                    return ExtractConfigPathFromCommandValue(commandValue);
                }
            }
            return null;
        }

        private String ExtractConfigPathFromCommandValue(string commandValue)
        {
            this.Log().Debug("ExtractConfigPathFromCommandValue");

            // The first alternative takes an unquoted run of non-space characters after -c. The
            // lookahead keeps it from starting on a quote, and the second alternative takes a
            // quoted path. For example, -c "D:\My Files\cfg" gives D:\My Files\cfg, and -c D:\cfg
            // %1 gives D:\cfg.
            var regex = new System.Text.RegularExpressions.Regex(@"-c\s+(?!"")(?<path>[^ ]+)|-c\s+""(?<path>[^""]*)""");
            var path = regex.Match(commandValue).Groups["path"].Value;
            // Without a match the group value is empty, which is reported as null so callers treat
            // it like a missing key.
            if (path == string.Empty)
            {
                return null;
            }
            return path;
        }

        /// <summary>
        /// Does the same remove-then-append as SetRunningConfig, but for CobolConfigFileLocation
        /// with the current setting as its value. Failures are only logged, so Update still
        /// persists, closes and publishes even if this write did not happen.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                var settings = Settings.Default;
                string incodeFile = settings.IncodeFileLocation;
                XDocument doc = null;
                if (System.IO.File.Exists(incodeFile))
                {
                    doc = XDocument.Load(incodeFile);
                    // Remove "CobolConfigFileLocation" node if present
                    foreach (var iceNode in doc.Descendants("ICE"))
                    {
                        foreach (var nameNode in iceNode.Descendants("setting"))
                        {
                            if (nameNode.Attribute("name").Value == "CobolConfigFileLocation")
                            {
                                nameNode.Remove();
                                break;
                            }
                        }
                    }

                    // Add "CobolConfigFileLocation" setting with value settings.CobolConfigFileLocation
                    if (doc.Descendants("Settings").Any())
                    {
                        if (doc.Element("Settings").Descendants("ICE").Any())
                        {
                            doc.Element("Settings").Element("ICE").Add(
                                            new XElement("setting",
                                              new XAttribute("name", "CobolConfigFileLocation"),
                                              new XElement("value", settings.CobolConfigFileLocation)));
                        }
                        else
                        {
                            doc.Element("Settings").Add(new XElement("ICE",
                                                            new XElement("setting",
                                                              new XAttribute("name", "CobolConfigFileLocation"),
                                                              new XElement("value", settings.CobolConfigFileLocation))));
                        }
                    }
                    else
                    {
                        doc.Add(new XElement("Settings", new XElement("ICE",
                                                            new XElement("setting",
                                                              new XAttribute("name", "CobolConfigFileLocation"),
                                                              new XElement("value", settings.CobolConfigFileLocation)))));
                    }
                }
                else
                {
                    string incodePath = System.IO.Path.GetDirectoryName(incodeFile);
                    if (!System.IO.Directory.Exists(incodePath))
                    {
                        System.IO.Directory.CreateDirectory(incodePath);
                    }
                    doc = new XDocument(
                          new XElement("Settings", new XElement("ICE",
                                                            new XElement("setting",
                                                              new XAttribute("name", "CobolConfigFileLocation"),
                                                              new XElement("value", settings.CobolConfigFileLocation)))));
                }
                doc.Save(incodeFile);
            }
            catch (Exception e)
            {
                this.Log().Debug("ConfigurationViewModel:SaveSettings exception: {0}", e);
            }
        }
    }
}
