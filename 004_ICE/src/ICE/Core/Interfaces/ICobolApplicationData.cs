using System.Collections.Generic;

namespace Ice.Core.Interfaces
{
    /// <summary>
    ///     Represents the collection of "corprog" applications
    /// </summary>
    public interface ICobolApplicationData
    {
        /// <summary>
        ///     The complete list of applications, where key is the application abbreviation (code),
        ///     and value is the application description
        /// </summary>
        IEnumerable<KeyValuePair<string, string>> AllApplications { get; }
    }
}
