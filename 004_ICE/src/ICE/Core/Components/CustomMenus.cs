/*
 * Adds and removes items in an application's custom menu document, which IMenuDocumentResolver
 * loads and locates; each change is saved at once. Items sit in menu elements matched by their
 * parent attribute, and a menu element is created the first time its parent gets an item. An item
 * given no key gets one from XmlUtils.NewKey, fed with the keys of both the application menu and
 * the custom menu.
 */
using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using Ice.Core.Internal;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Ice.Core.Components
{
    /// <summary>
    /// Implementation of ICustomMenus that keeps the custom items of an application in its custom menu
    /// file, in the form AppMenuReader reads: app[@id]/menu[@parent]/item
    /// </summary>
    public class CustomMenus : ICustomMenus
    {
        private readonly IMenuDocumentResolver _documentResolver;

        public CustomMenus(IMenuDocumentResolver documentResolver)
        {
            _documentResolver = documentResolver;
        }

        public string AddCustomMenuItem(string appKey, string parentKey, string key, string name, string program,
                                        ItemProgramType programType)
        {
            // With no custom file yet, a new document with an app root carrying the id is started;
            // it reaches disk only through Save below.
            var document = _documentResolver.GetCustomMenuDocument(appKey) ??
                           new XDocument(new XElement("app", new XAttribute("id", appKey)));

            if (string.IsNullOrEmpty(key))
            {
                key = XmlUtils.NewKey(XmlUtils.GetKeys(_documentResolver.GetApplicationMenuDocument(appKey), document));
            }

            // If several menu elements share the parent, only the first one gets the new item.
            var menu = GetMenus(document, parentKey).FirstOrDefault();
            if (menu == null)
            {
                menu = new XElement("menu", new XAttribute("parent", parentKey));
                document.Root.Add(menu);
            }

            menu.Add(new XElement("item",
                                  new XAttribute("key", key),
                                  new XAttribute("name", name),
                                  new XAttribute("program", program),
                                  new XAttribute("programType", (int)programType)));
            Save(document, appKey);
            // Returns the key actually used, given or generated, so the caller can refer to the
            // item later.
            return key;
        }

        public void DeleteCustomMenuItem(string appKey, string parentKey, string key)
        {
            var document = _documentResolver.GetCustomMenuDocument(appKey);
            // Without a custom file there is nothing to delete, and no file is created.
            if (document == null) return;

            // Removes matching items from every menu with that parent, then saves even when
            // nothing matched.
            GetMenus(document, parentKey).Elements("item").Where(i => i.Attribute("key").ValueOrNull() == key).Remove();
            Save(document, appKey);
        }

        private static IEnumerable<XElement> GetMenus(XDocument document, string parentKey)
        {
            return document.Root.Elements("menu").Where(m => m.Attribute("parent").ValueOrNull() == parentKey);
        }

        private void Save(XDocument document, string appKey)
        {
            document.Save(_documentResolver.GetCustomMenuDocumentPath(appKey));
        }
    }
}
