using ICE.Infrastructure.Commands;
using ICE.Infrastructure.Logging;
using ICE.Infrastructure.Utilities;
using ICE.Infrastructure.Messaging;

namespace ICE.AppCommon.Transactions
{
}
