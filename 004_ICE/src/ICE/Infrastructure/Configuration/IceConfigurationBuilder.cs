/*
 * Builds configuration from ice-prefixed JSON files through one shared
 * JsonFileConfigurationBuilder, so Build("db") reads ice.db.json or its environment-specific
 * variant.
 */
using Microsoft.Extensions.Configuration;

namespace ICE.Infrastructure.Configuration
{
    public static class IceConfigurationBuilder
    {
        private static readonly IConfigurationRootBuild ConfigurationRootBuilder = new JsonFileConfigurationBuilder("ice");
        public static IConfigurationRoot Build(string jsonFileName)
        {
            return ConfigurationRootBuilder.Build(jsonFileName);
        }
    }
}
