using Microsoft.Extensions.DependencyInjection;
using ICE.Infrastructure.Logging;

namespace ICE.Infrastructure
{
}
