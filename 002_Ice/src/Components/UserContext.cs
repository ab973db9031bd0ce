/*
 * Gives the logon name of the user running the process, and a lower-cased form of it cut to at
 * most twelve characters.
 */
using Ice.Core.Interfaces;

namespace Ice.Components
{
    internal class UserContext : IUserContext
    {
        public string UserName
        {
            get { return System.Environment.UserName; }
        }

        public string UserNameShortLow
        {
            get 
            {
                // For example, "ABCDEFGHIJKLMNO" (15 characters) becomes "abcdefghijkl", while a
                // name of twelve characters or fewer is only lower-cased.
                if (this.UserName.Length <= 12)
                    return this.UserName.ToLower();

                return this.UserName.Substring(0, 12).ToLower();
            }
        }
    }
}
