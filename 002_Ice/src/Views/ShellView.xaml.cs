/*
 * Persists the shell window's placement across runs and, on close, the COBOL runtime configuration
 * path. Loading reapplies position, size and maximized state only when WindowArrangementSaved is
 * set, which closing does. Closing captures them, clears an unusable configuration path, and saves
 * the application settings. It then rewrites the CobolConfigFileLocation entry in the shared XML
 * file named by the PrilarexFileLocation setting. The XML step runs last so it writes the
 * already-cleaned path, and its failures are logged rather than interrupting shutdown.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Ice.Core;
using Ice.Core.Interfaces;


namespace Ice.Views
{
    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView
    {
        private readonly IAppPaths _appPaths;

        public ShellView()
        {
            _appPaths = new Components.AppPaths();
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var settings = Properties.Settings.Default;

            // On a first run the flag is false and the window keeps its default placement.
            if (!settings.WindowArrangementSaved) return;
            Top = settings.WindowTop;
            Left = settings.WindowLeft;
            Width = settings.WindowWidth;
            Height = settings.WindowHeight;

            // The bounds are set before the state, so a maximized window returns to the saved
            // normal rectangle when restored.
            WindowState = settings.WindowMaximized ? WindowState.Maximized : WindowState.Normal;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            var settings = Properties.Settings.Default;

            if (WindowState == WindowState.Maximized)
            {
                // Use the RestoreBounds as the current values will be 0, 0 and the size of the screen
                settings.WindowTop = RestoreBounds.Top;
                settings.WindowLeft = RestoreBounds.Left;
                settings.WindowWidth = RestoreBounds.Width;
                settings.WindowHeight = RestoreBounds.Height;
                settings.WindowMaximized = true;
            }
            else
            {
                settings.WindowTop = Top;
                settings.WindowLeft = Left;
                settings.WindowWidth = Width;
                settings.WindowHeight = Height;
                settings.WindowMaximized = false;
            }

            // Setting this flag lets Window_Loaded apply these values on the next launch.
            settings.WindowArrangementSaved = true;

            // Three cases clear the location and mark configuration incomplete: the fixed sentinel
            // path, an empty string, or a path to a file that no longer exists. For example, a
            // path to a deleted file becomes empty, and the XML file then receives an empty value
            // element.
            if (settings.CobolConfigFileLocation == @"C:\tmp\NoCblconfiSelected" ||
                !File.Exists(settings.CobolConfigFileLocation))
            {
                settings.CobolConfigFileLocation = "";
                settings.ConfigurationCompleted = false;
            }

            // SaveSettings reads CobolConfigFileLocation back from Settings.Default, so both
            // stores end up holding the same value.
            settings.Save();
            SaveSettings();
        }

        /// <summary>
        /// Loads the shared XML file and strips the old CobolConfigFileLocation and Running
        /// settings from every ICE element. It then appends a fresh CobolConfigFileLocation setting
        /// whose value child is the current path. Missing Settings or ICE elements, or the whole
        /// file and its folder, are created as needed.
        /// </summary>
        private void SaveSettings()
        {
           
            try
            {
                Properties.Settings settings = Properties.Settings.Default;
                string pathToSettings = _appPaths.PrilarexFileLocation;
                XDocument settingsXml = null;

                if (File.Exists(pathToSettings))
                {
                    settingsXml = XDocument.Load(pathToSettings);

                    // Each loop breaks at its first match, so a single close removes at most one
                    // setting of each name per ICE element. The break also stops enumerating right
                    // after Remove changes the tree.
                    foreach (XElement ice in settingsXml.Descendants("ICE"))
                    {
                        foreach (XElement setting in ice.Descendants("setting"))
                        {
                            // A setting without a name attribute makes Attribute return null and
                            // .Value throw, which jumps to the catch and leaves the file
                            // unwritten.
                            if (setting.Attribute("name").Value == "CobolConfigFileLocation")
                            {
                                setting.Remove();
                                break;
                            }
                        }

                        // Running is removed and never re-added here, so after a close no ICE
                        // element keeps a Running setting.
                        foreach (XElement setting in ice.Descendants("setting"))
                        {
                            if (setting.Attribute("name").Value == "Running")
                            {
                                setting.Remove();
                                break;
                            }
                        }
                    }

                    // If a root Settings has an ICE child, the setting is appended to its first
                    // ICE. A Settings without ICE gets a new ICE holding the setting, and
                    // otherwise a whole new Settings tree is added.
                    if (settingsXml.Descendants("Settings").Any())
                    {
                        if (settingsXml.Element("Settings").Descendants("ICE").Any())
                        {
                            settingsXml.Element("Settings")
                                .Element("ICE")
                                .Add(new XElement("setting",
                                    new XAttribute("name", "CobolConfigFileLocation"),
                                    new XElement("value", settings.CobolConfigFileLocation)));
                        }
                        else
                        {
                            settingsXml.Element("Settings").Add(
                                new XElement("ICE",
                                    new XElement("setting",
                                        new XAttribute("name", "CobolConfigFileLocation"),
                                        new XElement("value", settings.CobolConfigFileLocation))));
                        }
                    }
                    else
                    {
                        settingsXml.Add(
                            new XElement("Settings",
                                new XElement("ICE",
                                    new XElement("setting",
                                        new XAttribute("name", "CobolConfigFileLocation"),
                                        new XElement("value", settings.CobolConfigFileLocation)))));
                    }
                }
                else
                {
                    // Ensure folder exists
                    string folder = Path.GetDirectoryName(pathToSettings);
                    // The folder is created first because XDocument.Save does not create missing
                    // directories.
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    // Create XML file
                    settingsXml = new XDocument(
                        new XElement("Settings", new XElement("ICE",
                            new XElement("setting",
                                new XAttribute("name", "CobolConfigFileLocation"),
                                new XElement("value", settings.CobolConfigFileLocation)))));
                }

                // The whole document is written back, replacing the file with the edited or newly
                // built tree.
                settingsXml.Save(pathToSettings);
            }
            catch (Exception exception)
            {
                // Exceptions from loading, editing or saving are logged at debug level and
                // swallowed, so the window still closes.
                this.Log().Debug("ShellView:SaveSettings exception: {0}", exception);
            }
        }
    }
}
