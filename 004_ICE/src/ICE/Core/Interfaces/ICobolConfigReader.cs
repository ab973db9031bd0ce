using System.Collections.Generic;

namespace Ice.Core.Interfaces
{
    /// <summary>
    ///     Represents the reader for the COBOL config file (cobol.config)
    /// </summary>
    /// <returns>
    ///     A dictionary of the key/value pairs represented in the cobol config file
    /// </returns>
    public interface ICobolConfigReader
    {
        IDictionary<string, string> ReadConfiguration(string configPath);
    }
}
