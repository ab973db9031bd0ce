/*
 * Builds a configuration root from the named JSON file.
 */
using Microsoft.Extensions.Configuration;
using ICE.Infrastructure.Cloud.AzureContext.AzureAppConfiguration;

namespace ICE.Infrastructure.Configuration
{
    public interface IConfigurationRootBuild
    {
        IConfigurationRoot Build(string jsonFileName);
    }
}
