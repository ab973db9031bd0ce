using ICE.Infrastructure.Queues;

namespace ICE.Infrastructure.Messaging
{
}
