namespace Ice.Core.Interfaces
{
    /// <summary>
    /// Represents the important application locations
    /// </summary>
    public interface IAppPaths
    {
        /// <summary>
        /// the full path of the main cobol config file loaded
        /// </summary>
        /// <see cref="ICobolConfig.CobolConfigPath"/>
        string CobolConfigFileLocation { get; }

        /// <summary>
        /// the full path of the prilarex file
        /// </summary>
        /// <see cref="IPrilarexConfig.PrilarexFilePath" />
        string PrilarexFileLocation { get; }

        /// <summary>
        /// the full path of the favorites file
        /// </summary>
        string FavoritesLocation { get; }

        string HelpUrl { get; }
    }
}
