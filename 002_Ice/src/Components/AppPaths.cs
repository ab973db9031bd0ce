/*
 * Reads file and help locations from the application settings. For the Prilarex folder and the
 * favorites file, it falls back to a path under the user's profile when the setting is empty. The
 * COBOL config location and the help URL are returned exactly as stored, with no fallback.
 */
using Ice.Core.Interfaces;

namespace Ice.Components
{
    internal class AppPaths : IAppPaths
    {
        public string CobolConfigFileLocation
        {
            get { return Properties.Settings.Default.CobolConfigFileLocation; }
        }

        public string PrilarexFileLocation
        {
            get 
            {
                // A null or empty setting falls back to a fixed vendor folder under the roaming
                // ApplicationData folder.
                var prilarexFileLocation = Properties.Settings.Default.PrilarexFileLocation;
                if (string.IsNullOrEmpty(prilarexFileLocation))
                    prilarexFileLocation = System.IO.Path.Combine(
                        System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                        "Ixrolia Technologies",
                        "Prilarex");

                return prilarexFileLocation;
            }
        }

        public string FavoritesLocation
        {
            get 
            {
                var location = Properties.Settings.Default.FavoritesLocation;
                // Any non-empty setting is used as given, with only its tokens expanded.
                if (!string.IsNullOrEmpty(location))
                {
                    // Support custom special folders for favorites (consumer's discretion as to what the special folder has access to):
                    if (location.ToLower().Contains("%applicationdata%"))
                        location = location.ToLower().Replace("%applicationdata%", System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));

                    // Each check lower-cases the whole string before replacing the token, but not
                    // the folder path it inserts. For example, "%MyDocuments%\Fav.xml" becomes the
                    // Documents folder path followed by "\fav.xml". Any ApplicationData path
                    // inserted earlier is lower-cased again by this step.
                    if (location.ToLower().Contains("%mydocuments%"))
                        location = location.ToLower().Replace("%mydocuments%", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));

                    return location;
                }

                // With no setting, the default is a fixed favorites.xml two folders below the
                // user's Documents folder.
                return System.IO.Path.Combine(
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
                    "Prilarex",
                    "Prilarex Central",
                    "favorites.xml");
            }
        }

        public string HelpUrl
        {
            get{ return Properties.Settings.Default.HelpUrl; }
        }
    }
}
