/*
 * Maps menu file names to paths and loads them as XML. Menu paths are built from the directory of
 * CobolConfigPath, joined with MenuDataFolder and the file name. The multi-dataset config sits
 * directly in the CobolConfigPath directory instead. The main menu and license files must load or
 * an exception propagates; the application, custom and multi-dataset documents return null when
 * the file is absent.
 */
using System;
using Ice.Core.Interfaces;
using System.IO;
using System.Xml.Linq;

namespace Ice.Core.Components
{
    /// <summary>
    /// Base implementation of IMenuDocumentResolver
    /// </summary>
    public class MenuDocumentResolver : IMenuDocumentResolver
    {
        private readonly ICobolConfig _cobolConfig;

        public MenuDocumentResolver(ICobolConfig cobolConfig)
        {
            _cobolConfig = cobolConfig;
        }

        public XDocument GetMainMenuDocument()
        {
            var docPath = GetMainMenuDocumentPath();

            // A load failure is logged at debug level with the full exception, then rethrown as
            // UserException naming the path, with the original kept as the inner exception.
            try
            {
                return LoadExistingDocument(docPath);
            }
            catch (Exception ex)
            {
                this.Log().Debug("Exception: {0}", ex);
                throw new UserException($"Unable to load main menu data file with path '{docPath}'", ex);
            }
        }

        public string GetMainMenuDocumentPath()
        {
            return GetMenuDataFileRelativePath("Main_Menu.xml");
        }

        public XDocument GetLicenseDocument()
        {
            // Unlike the main menu, load errors here propagate unwrapped.
            var docPath = GetMenuDataFileRelativePath("license.xml");
            return LoadExistingDocument(docPath);
        }

        public XDocument GetMultiDatasetDocument()
        {
            // This ignores MenuDataFolder; the file sits beside the COBOL config file.
            return LoadExistingDocumentOrNull(Path.Combine(Path.GetDirectoryName(_cobolConfig.CobolConfigPath), "multiDatasets.config"));
        }

        public XDocument GetApplicationMenuDocument(string code)
        {
            return LoadExistingDocumentOrNull(GetApplicationMenuDocumentPath(code));
        }

        public string GetApplicationMenuDocumentPath(string code)
        {
            // For code "abc" this is <config directory>/<MenuDataFolder>/abc_Menu.xml.
            return GetMenuDataFileRelativePath(string.Format("{0}_Menu.xml", code));
        }

        public XDocument GetCustomMenuDocument(string code)
        {
            return LoadExistingDocumentOrNull(GetCustomMenuDocumentPath(code));
        }

        public string GetCustomMenuDocumentPath(string code)
        {
            return GetMenuDataFileRelativePath($"{code}_custom.xml");
        }

        /// <summary>
        ///     Menu data file path relative to cobol current directory.
        /// </summary>
        /// <param name="path">File path relative to menu data file location</param>
        /// <returns></returns>
        private string GetMenuDataFileRelativePath(string path)
        {
            // If MenuDataFolder is an absolute path, Path.Combine returns it as given, so the
            // config directory is dropped.
            return Path.Combine(GetConfigFileRelativePath(_cobolConfig.MenuDataFolder), path);
        }

        /// <summary>
        ///     Path relative to cobol config file path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private string GetConfigFileRelativePath(string path)
        {
            return Path.Combine(Path.GetDirectoryName(_cobolConfig.CobolConfigPath), path);
        }

        private static XDocument LoadExistingDocument(string docPath)
        {
            return XDocument.Load(docPath);
        }

        /// <summary>
        /// Only a missing file yields null; a file that exists but is malformed or unreadable still
        /// throws from XDocument.Load.
        /// </summary>
        private static XDocument LoadExistingDocumentOrNull(string docPath)
        {
            if (File.Exists(docPath))
            {
                return LoadExistingDocument(docPath);
            }

            return null;
        }
    }
}
