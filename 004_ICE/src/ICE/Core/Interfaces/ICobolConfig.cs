namespace Ice.Core.Interfaces
{
    /// <summary>
    ///     Represents the status of the COBOL config file. (cobol.config)
    /// </summary>
    public interface ICobolConfig
    {
        /// <summary>
        ///     Reloads the configuration from the underlying file on disk.
        /// </summary>
        void Load();

        /// <summary>
        ///     Explicitly gets the "COB_CONFIG_FILE" value at the time the config file is loaded from disk.
        ///     (path to the cobol config file)
        /// </summary>
        string CobolConfigPath { get; }

        /// <summary>
        /// The full path of the cobol runtime application
        /// </summary>
        string CobolRuntimePath { get; }

        /// <summary>
        /// Any command line arguments needed to run the cobol runtime.
        /// </summary>
        string CobolRuntimeArgs { get; }

        /// <summary>
        ///     Explicitly gets the "CORPO_HOME" value at the time where the config file is loaded from disk.
        ///     (path to the menu data folder containing Main_Menu.xml etc).
        /// </summary>
        string MenuDataFolder { get; }

        /// <summary>
        ///     Gets the configured value for the given item name.
        /// </summary>
        string GetConfiguredValue(string name);
    }
}
