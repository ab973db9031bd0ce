using System.Collections.Generic;
using Ice.Core.DataModel;

namespace Ice.Core.Interfaces
{
    /// <summary>
    ///     Represents the users defined in cobol
    /// </summary>
    public interface IUserInfo
    {
        User CurrentUser { get; }

        /// <summary>
        ///     Reloads user data
        /// </summary>
        void Load();

        /// <summary>
        ///     Gets the users defined in cobol
        /// </summary>
        IEnumerable<User> Users { get; }
    }
}
