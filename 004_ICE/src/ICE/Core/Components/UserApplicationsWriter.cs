/*
 * Rewrites per-user application lists in the main menu XML and removes users from it. Update and
 * Delete each load the whole main menu document and change it in memory for every user in the
 * input. Each then clears a read-only flag on the file if one is set and saves over the same path
 * once. A user's node is either an element named after the user directly under menus, or a user
 * element whose name attribute matches case-insensitively. Update creates the latter form when
 * neither exists.
 */
using Ice.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Ice.Core.Components
{
    /// <summary>
    /// Implementation of IUserApplicationsWriter using Cobol data and XML files as its source
    /// </summary>
    public class UserApplicationsWriter : IUserApplicationsWriter
    {
        private readonly ICobolApplicationData _cobolAppData;
        private readonly IMenuDocumentResolver _menuDocuments;

        public UserApplicationsWriter(ICobolApplicationData cobolAppData, IMenuDocumentResolver menuDocuments)
        {
            _cobolAppData = cobolAppData;
            _menuDocuments = menuDocuments;
        }

        public void Update(IEnumerable<Tuple<string, IEnumerable<string>>> userApplicationKeys)
        {
            var menuDoc = _menuDocuments.GetMainMenuDocument();
            foreach (var ut in userApplicationKeys)
            {
                // Keeps only keys found in AllApplications and drops unknown ones silently; the
                // orderby restores input order after the join. For keys ["b","x","a"] with x
                // unknown, the result is menu elements for b then a, each named with the
                // description and keyed with the code. The query is lazy and runs when
                // userNode.Add receives it.
                var menus = from uak in ut.Item2.Select((kv, ix) => new {Index = ix, Item = kv})
                            join ua in _cobolAppData.AllApplications on uak.Item equals ua.Key
                            select new {uak, ua} into a
                            orderby a.uak.Index
                            select new XElement("menu",
                                                    new XAttribute("name", a.ua.Value),
                                                    new XAttribute("key", a.ua.Key));
                // get user node
                var userNode = FindOrCreateUserNode(ut.Item1, menuDoc);

                // delete current applications
                userNode.Descendants("menu").Remove();

                // update applications to user node
                userNode.Add(menus);
            }


            // Clearing the read-only attribute lets the Save below overwrite the file; the
            // attribute is not set back afterwards.
            if (File.Exists(_menuDocuments.GetMainMenuDocumentPath()))
            {
                // Set file attribute to NORMAL to prevent exceptions
                FileInfo myFile = new FileInfo(_menuDocuments.GetMainMenuDocumentPath());
                if (myFile.IsReadOnly)
                {
                    myFile.IsReadOnly = false;
                }
            }

            // All users' changes go out in this single save, so an exception earlier leaves the
            // file on disk unchanged.
            menuDoc.Save(_menuDocuments.GetMainMenuDocumentPath());
        }

        /// <summary>
        /// Removes both node forms for each name; a name found in neither form is ignored.
        /// </summary>
        public void Delete(IEnumerable<string> userNames)
        {
            var menuDoc = _menuDocuments.GetMainMenuDocument();
            foreach (string uName in userNames)
            {
                // try to remove from menus server node
                try
                {
                    // Converting a name that isn't a valid XML element name (for example one
                    // containing a space) throws XmlException, which the empty catch swallows so
                    // the attribute search below still runs.
                    var serverNode = menuDoc.Element("menus").Element(uName);

                    if (serverNode != null)
                    {
                        serverNode.Remove();
                    }
                }
                catch
                {
                }

                // find and remove from general node
                foreach (var userNode in menuDoc.Element("menus").Elements("user"))
                {
                    // Once a name attribute matches, break stops checking that node's other name
                    // attributes.
                    foreach (var attr in userNode.Attributes("name"))
                    {
                        // Both sides are lower-cased with the current culture before comparing.
                        if (attr.Value.ToLower() == uName.ToLower())
                        {
                            userNode.Remove();
                            break;
                        }
                    }
                }
            }

            if (File.Exists(_menuDocuments.GetMainMenuDocumentPath()))
            {
                // Set file attribute to NORMAL to prevent exceptions
                FileInfo myFile = new FileInfo(_menuDocuments.GetMainMenuDocumentPath());
                if (myFile.IsReadOnly)
                {
                    myFile.IsReadOnly = false;
                }
            }

            menuDoc.Save(_menuDocuments.GetMainMenuDocumentPath());
        }

        /// <summary>
        /// Tries the element named after the user first, then a user element with a matching name
        /// attribute. When several user elements match, the last one wins, because break only exits
        /// the attribute loop. Otherwise a new node is appended under menus.
        /// </summary>
        private static XElement FindOrCreateUserNode(string userName, XDocument document)
        {
            // try to find server node
            XElement userNode = null;

            try
            {
                // An invalid element name throws during conversion to XName; it is swallowed, and
                // the search falls through to the attribute match.
                userNode = document.Element("menus").Element(userName);
            }
            catch
            {
            }

            // try to find into general node
            if (userNode == null)
            {
                foreach (var node in document.Element("menus").Elements("user"))
                {
                    foreach (var attr in node.Attributes("name"))
                    {
                        if (attr.Value.ToLower() == userName.ToLower())
                        {
                            userNode = node;
                            break;
                        }
                    }
                }
            }

            // create if not exists
            if (userNode == null)
            {
                // Created in the user-element form, so later lookups find it by its name
                // attribute.
                userNode = new XElement("user", new XAttribute("name", userName));
                document.Element("menus").Add(userNode);
            }

            return userNode;
        }
    }
}
