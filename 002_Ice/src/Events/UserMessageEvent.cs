/*
 * Event message pairing text to show the user with its message type.
 */
namespace Ice.Events
{
    public class UserMessageEvent
    {

        public string MessageText { get; set; }

        public UserMessageType MessageType { get; set; }

    }
}
