using System.Xml.Linq;

namespace Ice.Core.Interfaces
{
    /// <summary>
    /// Represents the source of the xml documents that define the menu structure and the functionality available in those menus
    /// </summary>
    public interface IMenuDocumentResolver
    {
        /// <summary>
        /// Gets the main menu xml document; this does not vary by application.
        /// </summary>
        XDocument GetMainMenuDocument();

        string GetMainMenuDocumentPath();

        /// <summary>
        /// Gets the license xml document; this determines which applications are visible for the current license.
        /// </summary>
        XDocument GetLicenseDocument();

        /// <summary>
        /// Gets the menu xml document for the given application code.
        /// </summary>
        XDocument GetApplicationMenuDocument(string code);

        string GetApplicationMenuDocumentPath(string code);

        XDocument GetCustomMenuDocument(string code);

        string GetCustomMenuDocumentPath(string code);

        XDocument GetMultiDatasetDocument();
    }
}
