/*
 * Serves the cobol configuration, which has two parts: the NAME=value pairs read through
 * ICobolConfigReader from the file at IAppPaths' configured location, and the runtime program
 * taken from the registry's open command for cob_auto_file. Every public getter passes through
 * EnsureLoaded, which reloads under one lock whenever nothing is loaded yet or the configured
 * location has changed, so callers need not call Load first. A missing file yields an empty
 * case-insensitive dictionary, so lookups then return null instead of failing.
 */
using Ice.Core.Interfaces;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;

namespace Ice.Core.Components
{
    /// <summary>
    /// Implementation of ICobolConfig over the cobol config file named by IAppPaths; it is read again
    /// whenever the configured location differs from the one last read.
    /// </summary>
    public class CobolConfig : ICobolConfig
    {
        private const string CobolRuntimeCommandSubKey = @"cob_auto_file\shell\open\command";
        private const string MenuDataFolderName = "CORPO_HOME";

        private readonly IAppPaths _appPaths;
        private readonly ICobolConfigReader _configReader;
        /// <summary>
        /// Guards _values, _cobolRuntimePath and _loadedPath together; C# locks are reentrant, so
        /// EnsureLoaded can call Load while it already holds this lock.
        /// </summary>
        private readonly object _sync = new object();

        private string _loadedPath;
        private IDictionary<string, string> _values;
        private string _cobolRuntimePath;

        public CobolConfig(IAppPaths appPaths, ICobolConfigReader configReader)
        {
            _appPaths = appPaths;
            _configReader = configReader;
        }

        public void Load()
        {
            lock (_sync)
            {
                var path = _appPaths.CobolConfigFileLocation;
                _values = File.Exists(path)
                    ? _configReader.ReadConfiguration(path)
                    : new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                _cobolRuntimePath = ReadCobolRuntimePath();
                // Recording the path read is what lets EnsureLoaded spot a changed location and
                // read again.
                _loadedPath = path;
            }
        }

        public string CobolConfigPath
        {
            get { EnsureLoaded(); return _loadedPath; }
        }

        public string CobolRuntimePath
        {
            get { EnsureLoaded(); return _cobolRuntimePath; }
        }

        public string CobolRuntimeArgs
        {
            // Example: a loaded path of C:\cfg\app.cfg gives -c "C:\cfg\app.cfg"; the quotes keep
            // a path with spaces as one argument.
            get { return $"-c \"{CobolConfigPath}\""; }
        }

        public string MenuDataFolder
        {
            get { return GetConfiguredValue(MenuDataFolderName); }
        }

        public string GetConfiguredValue(string name)
        {
            EnsureLoaded();
            string value;
            // A name that is not in the file gives null.
            return _values.TryGetValue(name, out value) ? value : null;
        }

        private void EnsureLoaded()
        {
            lock (_sync)
            {
                if (_values == null || _loadedPath != _appPaths.CobolConfigFileLocation)
                {
                    Load();
                }
            }
        }

        /// <summary>
        /// The program of the open command registered for cob_auto_file, quoted or not.
        /// </summary>
        private static string ReadCobolRuntimePath()
        {
            using (var commandKey = Registry.ClassesRoot.OpenSubKey(CobolRuntimeCommandSubKey))
            {
                // GetValue(null) reads the key's default value, which holds the whole open command
                // line.
                var command = commandKey == null ? null : ((string)commandKey.GetValue(null))?.Trim();
                if (string.IsNullOrEmpty(command))
                {
                    return null;
                }

                if (command.StartsWith("\""))
                {
                    // Example: "C:\Program Files\run.exe" %1 gives C:\Program Files\run.exe, the
                    // text between the first two quotes.
                    return command.Substring(1, command.IndexOf('"', 1) - 1);
                }

                var end = command.IndexOf(' ');
                // Example: run.exe %1 gives run.exe; a command with no space is returned whole.
                return end < 0 ? command : command.Substring(0, end);
            }
        }
    }
}
