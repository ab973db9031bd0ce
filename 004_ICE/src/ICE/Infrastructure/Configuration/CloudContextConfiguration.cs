/*
 * Declares two configuration contracts. A cloud setting has a key and is read as a string, a
 * nullable int or a nullable long. A context configuration fetches data sources, storage, queues
 * and services, most by an optional container key, and settings by key.
 */
using ICE.Infrastructure.Cloud;
using ICE.Infrastructure.Cloud.Azure;
using ICE.Infrastructure.Cloud.AzureContext.KeyVault;
using ICE.Infrastructure.Configuration;
using System.Threading.Tasks;

namespace ICE.Infrastructure.Configuration
{
    public interface ICloudSetting
    {
        string Key { get; }
        /// <summary>
        /// The int and long getters are nullable, so a setting can yield no numeric value without
        /// throwing from the signature.
        /// </summary>
        string GetValue();
        int? GetIntValue();
        long? GetInt64Value();
    }

    public interface IContextConfiguration
    {
        Task<ICloudDataSource> GetDataSource(string containerKey = null);
        /// <summary>
        /// Synchronous counterpart of GetDataSource, for callers that cannot await.
        /// </summary>
        ICloudDataSource GetDataSourceSync(string containerKey = null);
        Task GetStorage(string containerKey = null);
        Task GetQueue(string containerKey = null);
        Task<ICloudSetting> GetSetting(string key);
        Task<ICloudService> GetService(string key);
    }
}
