using ICE.Infrastructure.Messaging;
using ICE.Infrastructure.Utilities;

namespace ICE.AppCommon
{
}
