using System.Collections.Generic;
using Ice.Core.DataModel;

namespace Ice.Core.Interfaces
{
    /// <summary>
    /// Reads the applications for a given user
    /// </summary>
    public interface IAppMenuReader
    {
        ItemGroup ReadAppMenuData(string userName = null);
        bool UserHasCustomApplications(string userName);
        IEnumerable<ItemGroup> GetUserApplications(string userName);
        IEnumerable<KeyValuePair<string, string>> GetAppNamesForUser(string userName);
    }
}
