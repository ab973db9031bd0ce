/*
 * Loads the user list from the XML supplied by IUserXmlDataSource and picks the current user. Each
 * Load rebuilds the list as a synthetic default user followed by every User element. It then sets
 * CurrentUser by a case-insensitive name match against the context's short lower-case name.
 */
using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Ice.Core.Components
{
    /// <summary>
    /// Implementation of IUserInfo that retrieves user data from the user xml data source
    /// </summary>
    public class UserInfo : IUserInfo
    {
        #region instance members
        private readonly IUserXmlDataSource _userXmlSource;
        private readonly IUserContext _userContext;
        #endregion

        #region constructor
        public UserInfo(IUserXmlDataSource userXmlSource, IUserContext userContext)
        {
            _userXmlSource = userXmlSource;
            _userContext = userContext;
        }
        #endregion

        #region Implementation of IUserInfo
        /// <summary>
        /// The same list instance is returned by Users; Load clears and refills it in place, so
        /// holders of Users see the new contents.
        /// </summary>
        private List<User> _users = new List<User>();

        public void Load()
        {
            var doc = _userXmlSource.GetUserXml();
            // Each User element needs name, fullName and email attributes or .Value throws, and
            // ReadBool is given false as its default. The query is lazy and runs at AddRange after
            // Clear, so a failure leaves only the default user in the list.
            var users = from u in doc.Element("user-info").Element("users").Elements("User")
                        select new User
                        {
                            Name = u.Attribute("name").Value,
                            FullName = u.Attribute("fullName").Value,
                            Email = u.Attribute("email").Value,
                            IsPrilarexCentralAdmin = Internal.XmlUtils.ReadBool(u.Attribute("isCentralAdmin"), false)
                        };

            _users.Clear();
            // The default user always comes first in Users.
            _users.Add(new User { Name = "defaultUser", FullName = "Default User", IsDefaultUser = true});
            _users.AddRange(users);

            // Null when nothing matches; because the synthetic entry comes first, a context name
            // of "defaultuser" in any case matches it rather than a real user.
            CurrentUser = _users.Where(a => string.Equals(a.Name, _userContext.UserNameShortLow, System.StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
        }



        public IEnumerable<User> Users
        {
            get { return _users; }
        }

        public User CurrentUser { get; private set; }

        #endregion
    }
}
