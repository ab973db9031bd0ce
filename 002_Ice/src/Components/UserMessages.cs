/*
 * Turns a message text and its type into a UserMessageEvent and publishes it through the
 * Caliburn.Micro event aggregator, so the sender needs no knowledge of who displays it.
 */
using Caliburn.Micro;
using Ice.Events;

namespace Ice.Components
{
    public class UserMessages
    {
        private readonly IEventAggregator _eventAggregator;
        public UserMessages(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public void DisplayMessage(string messageText, UserMessageType messageType)
        {
            _eventAggregator.PublishOnUIThread(new UserMessageEvent() { MessageText = messageText, MessageType = messageType });
        }
    }
}
