using System;
using System.Collections.Generic;

namespace Ice.Core.Interfaces
{
    /// <summary>
    /// Service for writing the user's applications
    /// </summary>
    public interface IUserApplicationsWriter
    {
        /// <summary>
        ///     Update user applications xml
        /// </summary>
        /// <param name="userApplicationKeys">the list of application keys to update on a per user basis</param>
        void Update(IEnumerable<Tuple<string, IEnumerable<string>>> userApplicationKeys);

        /// <summary>
        ///     Delete an user from user application XML.
        /// </summary>
        /// <param name="userNames">the list of user names</param>
        void Delete(IEnumerable<string> userNames);
    }
}
