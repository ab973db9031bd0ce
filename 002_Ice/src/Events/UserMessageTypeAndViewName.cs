/*
 * Declares two enums used with messaging: the severity carried by a user message, and a set of
 * view names.
 */
namespace Ice.Events
{
    /// <summary>
    /// The kind of message carried by a UserMessageEvent.
    /// </summary>
    public enum UserMessageType
    {
        /// <summary>
        /// Information is the first member, value 0, so a default UserMessageType is Information.
        /// </summary>
        Information,
        Warning,
        Error
    }

    /// <summary>
    /// Used with the IEventAggregator to publish change view messages from one or more view-models to one or more subscribed-to view models.
    /// </summary>
    public enum ViewName
    {
        Favorites,
        Search,
        System,
        Admin,
        UserMenus,
        CustomMenus,
        Help
    }
}
