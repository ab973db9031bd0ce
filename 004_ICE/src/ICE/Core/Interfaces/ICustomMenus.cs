using Ice.Core.DataModel;

namespace Ice.Core.Interfaces
{
    public interface ICustomMenus
    {
        /// <summary>
        ///     Adds a custom menu item
        /// </summary>
        /// <param name="appKey">the application, probably "admn" or the short application code </param>
        /// <param name="parentKey">
        ///     Parent key of menu node. If null or string.Empty or is same as [app] will add new
        ///     category
        /// </param>
        /// <param name="key">Key to new menu</param>
        /// <param name="name">New menu name</param>
        /// <param name="program">Program to execute when click on menu item</param>
        /// <param name="programType">
        ///     Type of <paramref name="program" />
        /// </param>
        string AddCustomMenuItem(string appKey, string parentKey, string key, string name, string program,
                                 ItemProgramType programType);

        void DeleteCustomMenuItem(string appKey, string parentKey, string key);
    }
}
