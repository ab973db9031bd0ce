/*
 * Exposes the environment name that AppSettingsEnvironemnt works out, through the IEnvironment
 * interface.
 */
using ICE.Infrastructure;
using ICE.Infrastructure.Configuration;

namespace ICE.Infrastructure
{
    public class IceEnvironment:IEnvironment
    {
        public string Name => AppSettingsEnvironemnt.EnvironmentName;
    }
}
