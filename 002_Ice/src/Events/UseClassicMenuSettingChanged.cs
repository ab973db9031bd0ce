namespace Ice.Events
{
    /// <summary>
    /// Sent when the use classic menu setting has changed.
    /// </summary>
    class UseClassicMenuSettingChanged
    {
    }
}
