/*
 * Exposes the environment name that AppSettingsEnvironment works out, through the IEnvironment
 * interface.
 */
using ICE.Infrastructure;
using ICE.Infrastructure.Configuration;

namespace ICE.Infrastructure
{
    public class IceEnvironment:IEnvironment
    {
        public string Name => AppSettingsEnvironment.EnvironmentName;
    }
}
