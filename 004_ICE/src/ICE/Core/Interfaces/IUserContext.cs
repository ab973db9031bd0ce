namespace Ice.Core.Interfaces
{
    /// <summary>
    ///     Represents the status of the user, by short name.
    /// </summary>
    public interface IUserContext
    {
        /// <summary>
        ///     the current user name
        /// </summary>
        string UserName { get; }

        /// <summary>
        ///     The user's short name in lower case
        /// </summary>
        string UserNameShortLow { get; }
    }
}
