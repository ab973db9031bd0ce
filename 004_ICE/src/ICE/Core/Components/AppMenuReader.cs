/*
 * Builds menu trees for a user from XML documents supplied by IMenuDocumentResolver.
 * GetAppNamesForUser picks the user's (key, name) application pairs from the main menu document,
 * or takes every known application from ICobolApplicationData when the user is null.
 * GetApplications turns each pair into an ItemGroup. When items are requested, GetApplicationItems
 * loads the application's menu document and any custom menu document. GetMenuItems and GetMenuItem
 * then recurse through menu and item elements, appending custom items under the menu whose key
 * matches their parent attribute. ReadAppMenuData returns full item trees, while
 * GetUserApplications returns application headers only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using System.Xml.Linq;

using Ice.Core.Internal;


namespace Ice.Core.Components
{
    public class AppMenuReader : IAppMenuReader
    {
        /// <summary>
        /// Name of the user entry whose menus are used when no entry exists for the requested user.
        /// </summary>
        private const string DefaultUserName = "defaultUser";

        /// <summary>
        /// Always added to the set returned by GetLicensedModules, whatever the license document
        /// says.
        /// </summary>
        private const string AdminModuleKey = "Admin";

        private readonly IMenuDocumentResolver _documentResolver;

        private readonly ICobolApplicationData _cobolAppData;

        /// <summary>
        /// Creates an instance of <see cref="IAppMenuReader"/>.
        /// </summary>
        /// <param name="documentResolver">The document resolver.</param>
        public AppMenuReader(IMenuDocumentResolver documentResolver, ICobolApplicationData cobolAppData)
        {
            _documentResolver = documentResolver;
            _cobolAppData = cobolAppData;

        }

        /// <summary>
        /// Returns the application menu for the specified user.
        /// </summary>
        /// <param name="userName">Name of the user, or <c>null</c> for all applications.</param>
        /// <returns>Application menu data.</returns>
        public ItemGroup ReadAppMenuData(string userName)
        {
            
            return new ItemGroup
            {
                Items = GetApplications(userName, true)
            };
        }

        public bool UserHasCustomApplications(string userName)
        {

            bool userHasCustomApplications = false;

            XDocument mainMenuDocument = _documentResolver.GetMainMenuDocument();

            try
            {
                // Element(userName) converts the name to an XName, so a user name that is not a
                // valid XML name throws here. The empty catch swallows that, and the attribute
                // search below runs instead.
                if (mainMenuDocument.Element("menus").Element(userName) != null)
                {
                    userHasCustomApplications = true;
                }
            }
            catch
            {
            }

            if (!userHasCustomApplications)
            {
                // This lookup is outside the try, so a document without a menus element throws
                // NullReferenceException here.
                var userElements = mainMenuDocument.Element("menus").Elements("user");
                foreach (var userElement in userElements)
                {
                    var attributeDefinitions = userElement.Attributes("name");
                    foreach (var attributeDefinition in attributeDefinitions)
                    {
                        // Names are compared case-insensitively by lowercasing both sides. The
                        // break leaves only the inner loop, but the flag is already set.
                        if (attributeDefinition.Value.ToLower() == userName.ToLower())
                        {
                            userHasCustomApplications = true;

                            break;
                        }
                    }
                }
            }

            return userHasCustomApplications;            
        }

        public IEnumerable<ItemGroup> GetUserApplications(string userName)
        {
            return GetApplications(userName, false);
        }

        private IEnumerable<ItemGroup> GetApplications(string userName, bool includeApplicationItems)
        {
            var  applicationNames = GetAppNamesForUser(userName);

            // ToList runs the deferred selections now, so a missing attribute or a bad program
            // type throws inside this call rather than later, when the caller enumerates.
            return GetApplications(applicationNames, includeApplicationItems).ToList();
        }

        public IEnumerable<KeyValuePair<string, string>> GetAppNamesForUser(string userName)
        {
            if (userName == null)
            {
                // A null user gets every application in the table, including Admin.
                return _cobolAppData.AllApplications;
            }

            XDocument mainMenuDocument = _documentResolver.GetMainMenuDocument();
            try
            {
                // Lookup order for user "jdoe": an element named jdoe under menus, then a user
                // element whose name attribute equals jdoe ignoring case. After that it tries a
                // user element named defaultUser, then an element named defaultUser. The first
                // match wins.
                if (mainMenuDocument.Element("menus").Element(userName) != null)
                {
                    var menuApps = mainMenuDocument.Element("menus").Element(userName).Elements("menu");
                    // The Select is deferred, so a menu element missing key or name throws only
                    // when the result is enumerated, which happens outside this try.
                    return menuApps.Select(m => new KeyValuePair<string, string>(m.Attribute("key").Value, m.Attribute("name").Value));
                }
            }
            catch
            {
            }
            var userElements = mainMenuDocument.Element("menus").Elements("user");
            foreach (var userElement in userElements)
            {
                var attributeDefinitions = userElement.Attributes("name");
                foreach (var attributeDefinition in attributeDefinitions)
                {
                    if (attributeDefinition.Value.ToLower() == userName.ToLower())
                    {

                        var menuApps = userElement.Elements("menu");
                        return menuApps.Select(m => new KeyValuePair<string, string>(m.Attribute("key").Value, m.Attribute("name").Value));

                    }
                }
            }
            
            // userElements is a deferred query, so this loop walks the user elements again from
            // the start.
            userName = DefaultUserName;
               
            foreach (var userElement in userElements)
            {
                var attributeDefinitions = userElement.Attributes("name");
                foreach (var attributeDefinition in attributeDefinitions)
                {
                    if (attributeDefinition.Value.ToLower() == userName.ToLower())
                    {

                        var menuApps = userElement.Elements("menu");
                        return menuApps.Select(m => new KeyValuePair<string, string>(m.Attribute("key").Value, m.Attribute("name").Value));

                    }
                }
            }

            // by default use the defaultUser in the main_menu.xml



            try
            {
                // When no defaultUser element exists, Element returns null and the Elements call
                // throws. The catch rethrows with a note that defaultUser is missing and keeps the
                // original as the inner exception.
                var menuApps = mainMenuDocument.Element("menus").Element(userName).Elements("menu");
                return menuApps.Select(m => new KeyValuePair<string, string>(m.Attribute("key").Value, m.Attribute("name").Value));
            }
            catch(Exception exception)
            {

                throw new Exception(exception.Message + " (No defaultUser found in the Main_Menu.xml on the application server.)", exception);
            }

            
        }

        private IEnumerable<ItemGroup> GetApplications(IEnumerable<KeyValuePair<string, string>> applicationNames, bool includeApplicationItems)
        {
            // With includeApplicationItems false, Items stays null rather than empty, so callers
            // of GetUserApplications get headers only.
            return applicationNames.Select(n => new ItemGroup {Key = n.Key, Title = n.Value, Items = includeApplicationItems ? GetApplicationItems(n.Key) : null});
        }

        private IEnumerable<ItemBase> GetApplicationItems(string key)
        {
            XDocument appDocument = _documentResolver.GetApplicationMenuDocument(key);
            // An application with no menu document yields an empty item list instead of failing.
            if (appDocument == null) return Enumerable.Empty<ItemBase>();

            XDocument customMenuDocument = _documentResolver.GetCustomMenuDocument(key);
            
            // Only the first app element whose id equals the key is used. An app element without
            // an id attribute makes this query throw.
            XElement appElement = customMenuDocument == null ?
                                    null :
                                    customMenuDocument.Elements("app").Where(n => n.Attribute("id").Value == key).FirstOrDefault();

            // The custom menus are materialised once, so the recursive calls below reuse the same
            // list instead of re-querying the custom document.
            var customMenus = appElement == null ? Enumerable.Empty<XElement>() : appElement.Elements("menu").ToList();
            
            // The root is named app, not menu, so custom items are never appended at the top
            // level; they attach only under nested menu elements.
            return GetMenuItems(appDocument.Element("app"), customMenus, key);
        }

        private static IEnumerable<ItemBase> GetMenuItems(XElement parentElement, IEnumerable<XElement> customMenus, string applicationKey)
        {
            // Every child must be a menu or an item; any other element name makes GetMenuItem
            // throw.
            IEnumerable<ItemBase> menuItems = parentElement.Elements().Select(e => GetMenuItem(e, customMenus, applicationKey, false));

            // add custom menu items to this menu element
            if (parentElement.Name == "menu")
            {
                // Collects the item children of every custom menu whose parent attribute equals
                // this menu's key. For example, a custom menu with parent M1 adds its items,
                // marked as custom, after the built-in children of the menu keyed M1. A custom
                // menu without a parent attribute throws here.
                IEnumerable<ItemBase> customMenuItems = from cm in customMenus
                                                        from e in cm.Elements("item")
                                                        where cm.Attribute("parent").Value == parentElement.Attribute("key").Value
                                                        select GetMenuItem(e, customMenus, applicationKey, true);

                menuItems = menuItems.Concat(customMenuItems);
            }

            return menuItems.ToList();
        }

        private static ItemBase GetMenuItem(XElement element, IEnumerable<XElement> customMenus, string applicationKey, bool isCustom)
        {
            // Nested menus recurse, so custom items can attach at any depth.
            if (element.Name == "menu")
            {
                var menu = GetMenuItem<ItemGroup>(element, customMenus);
                menu.Items = GetMenuItems(element, customMenus, applicationKey);
                return menu;
            }

            if (element.Name == "item")
            {
                var menuItem  = GetMenuItem<Item>(element, customMenus);
                menuItem.ApplicationKey = applicationKey;
                // The program and programType attributes are required on items.
                // ReadProgramTypeValue throws unless programType is the number of a defined
                // ItemProgramType.
                menuItem.ProgramName = element.Attribute("program").Value;
                menuItem.ProgramType = XmlUtils.ReadProgramTypeValue(element.Attribute("programType").Value);
                // Only items reached through the custom-menu query get true. Items built from the
                // application document's own elements get false.
                menuItem.IsCustom = isCustom;
                return menuItem;
            }

            throw new InvalidOperationException(String.Format("Unexpected element type '{0}'. Expecting 'menu' or 'item'.", element.Name));
        }

        /// <summary>
        /// The key and name attributes are required and throw NullReferenceException when absent.
        /// The enabled and visible attributes default to true, and shortCut is null when absent.
        /// </summary>
        private static TItem GetMenuItem<TItem>(XElement element, IEnumerable<XElement> customMenus) where TItem : ItemBase, new()
        {
            var menuItem = new TItem();

            menuItem.Key = element.Attribute("key").Value;

            menuItem.Title = element.Attribute("name").Value;
            
            menuItem.IsEnabled = XmlUtils.ReadBool(element.Attribute("enabled"), true);
            
            menuItem.IsVisible = XmlUtils.ReadBool(element.Attribute("visible"), true);

            menuItem.ShortCut = XmlUtils.ValueOrNull(element.Attribute("shortCut"));

            return menuItem;
        }

        /// <summary>
        /// Returns the ids of all system modules in the license document, plus the admin module.
        /// </summary>
        /// <returns>A sequence of module ids.</returns>
        private HashSet<string> GetLicensedModules()
        {
            XDocument licenseDocument = _documentResolver.GetLicenseDocument();
            // Only licenses whose system attribute reads true are included. The collection
            // initializer then adds the Admin key, and the set ignores it if a license already has
            // that key.
            return new HashSet<string>(licenseDocument.Element("licenses").Elements("license")
                       .Where(l => XmlUtils.ReadBool(l.Attribute("system"), false))
                       .Select(l => l.Attribute("key").Value)) { AdminModuleKey };
        }
    }
}
