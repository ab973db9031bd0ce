/*
 * Declares the same single Build(jsonFileName) signature as IConfigurationRootBuild, returning an
 * IConfigurationRoot, but as a separate contract. Code that depends on one of the two cannot be
 * handed an object that implements only the other.
 */
using Microsoft.Extensions.Configuration;
using ICE.Infrastructure.Cloud;
using ICE.Infrastructure.Cloud.Amazon;
using ICE.Infrastructure.Cloud.Azure;
using ICE.Infrastructure.Cloud.AzureContext.KeyVault;
using ICE.Infrastructure.Configuration;
using ICE.Infrastructure.Cloud.AzureContext.CosmosDb;
using ICE.Infrastructure.Cloud.AzureContext.AzureAppConfiguration;

namespace ICE.Infrastructure.Configuration
{
    public interface IIceConfigurationBuilder
    {
       IConfigurationRoot Build(string jsonFileName);        
    }
}
