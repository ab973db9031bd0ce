/*
 * Finds the path of the legacy COBOL configuration file by trying three sources in turn: a
 * per-user XML settings file, the open-command registered under the classes root, and a fixed path
 * on a mapped drive. Reading the settings file also rewrites it so that its ICE section holds a
 * single Running setting set to true. Every step writes an entry to the Windows event log, and
 * failures in logging or in settings handling are swallowed, so a lookup never throws from those
 * parts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace Ice.Shell
{
    public class ConfigFile
    {
        private const string ConfigFileSettingSubKey = @"cob_auto_file\shell\open\command";
        private const string DefaultCobolConfigFilePath = @"I:\ETC\CBLCONFI";

        /// <summary>
        /// A later source is tried only while the current result is null, empty or names a missing
        /// file. When all three fail, the last value found is returned anyway, so the result can be
        /// null, empty or a path that does not exist, and callers must check it.
        /// </summary>
        public string GetDefaultConfigurationPath()
        {
            Log("GetDefaultConfigurationPath");
            var path = GetConfigurationPathFromSettings();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                path = GetConfigurationPathFromRegistry();
            }

            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Log("FindDefaultConfigurationPathFromNetwork");
                if (File.Exists(DefaultCobolConfigFilePath))
                {
                    path = DefaultCobolConfigFilePath;
                }
            }
            return path;
        }

        /// <summary>
        /// Registers the event source under its log on first use, which normally needs
        /// administrator rights; any exception, including a denied registration, is discarded so
        /// that logging never interrupts the lookup.
        /// </summary>
        private void Log(string msg, EventLogEntryType type = EventLogEntryType.Information)
        {
        #region "Following code add entry in windows event log by create in source having name = Prilarex Central Shell."
            try
            {
                string logSource = "Prilarex Central Shell";
                string logToRead = "Prilarex";
                if (!EventLog.SourceExists(logSource))
                {
                  EventLog.CreateEventSource(logSource, logToRead);
                }
                EventLog.WriteEntry(logSource, msg, type);
            }
            catch { }
        #endregion
        }

        /// <summary>
        /// Returns the value of the CobolConfigFileLocation setting, or an empty string when the
        /// file is missing or none is found, and as a side effect always tries to save the file
        /// with a Running setting marked true.
        /// </summary>
        private string GetConfigurationPathFromSettings()
        {
            Log("GetConfigurationPathFromSettings");
            var value = string.Empty;

            var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixrolia Technologies", "Prilarex");

            XDocument xdom = null;
            try
            {
                if (File.Exists(filePath))
                {
                    xdom = XDocument.Load(filePath);

                    foreach (var ice in xdom.Descendants("ICE"))
                    {
                        //find the CobolConfig setting
                        foreach (var settingNode in ice.Descendants("setting"))
                        {
                            // Every matching setting overwrites the previous one, so when the name
                            // occurs more than once the last match wins; a setting without a name
                            // attribute throws and ends the whole method through the catch below,
                            // leaving the value found so far.
                            if (settingNode.Attribute("name").Value == "CobolConfigFileLocation")
                                value = settingNode.Element("value").Value;
                        }

                        //remove the Running setting if it exists
                        foreach (var node in ice.Descendants("setting").ToList())
                        {
                            if (node.Attribute("name").Value == "Running")
                            {
                                // The list is copied first because removing a node while
                                // enumerating the live Descendants sequence would disturb the
                                // iteration; only the first Running setting per ICE element is
                                // removed before the break.
                                node.Remove();
                                break;
                            }
                        }
                    }

                    // Ensures the Settings, ICE and setting chain exists, creating only the
                    // missing levels, so that exactly one fresh Running setting is appended.
                    if (xdom.Descendants("Settings").Any())
                    {
                        if (xdom.Element("Settings").Descendants("ICE").Any())
                            xdom.Element("Settings").Element("ICE").Add(new XElement("setting", new XAttribute("name", "Running"), new XElement("value", "true")));
                        else
                            xdom.Element("Settings").Add(new XElement("ICE", new XElement("setting", new XAttribute("name", "Running"), new XElement("value", "true"))));
                    }
                    else
                        xdom.Add(new XElement("Settings", new XElement("ICE", new XElement("setting", new XAttribute("name", "Running"), new XElement("value", "true")))));
                }
                else
                {
                    // With no settings file, the folder is created and a new document holding only
                    // the Running setting is written, and the returned value stays empty.
                    string path = Path.GetDirectoryName(filePath);
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);
                    xdom = new XDocument(new XElement("Settings", new XElement("ICE", new XElement("setting", new XAttribute("name", "Running"), new XElement("value", "true")))));
                }

                xdom.Save(filePath);
            }
            catch { }

            return value;
        }

        private string GetConfigurationPathFromRegistry()
        {
            Log("GetConfigurationPathFromRegistry");
            using (RegistryKey reg = Registry.ClassesRoot.OpenSubKey(ConfigFileSettingSubKey))
            {
                if (reg != null)
                {
                    return ExtractConfigPathFromCommandValue((string)reg.GetValue(null, string.Empty));
                }
            }
            return null;
        }

        private string ExtractConfigPathFromCommandValue(string commandValue)
        {
            Log("ExtractConfigPathFromCommandValue");
            // Accepts either an unquoted or a quoted argument after -c. For example, prog.exe -c
            // C:\cfg\CBLCONFI yields C:\cfg\CBLCONFI, and prog.exe -c "C:\My Files\CBLCONFI"
            // yields C:\My Files\CBLCONFI without the quotes.
            Regex regEx = new Regex(@"-c\s+(?!"")(?<path>[^ ]+)|-c\s+""(?<path>[^""]*)""");
            var match = regEx.Match(commandValue);

            var configFile = match.Groups["path"].Value;

            // A failed match leaves the path group empty, which is turned into null so that the
            // caller's IsNullOrEmpty check moves on to the next source.
            if (configFile == string.Empty)
                return null;

            return configFile;
        }
    }
}
