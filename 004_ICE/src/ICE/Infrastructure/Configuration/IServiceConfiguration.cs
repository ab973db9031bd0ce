/*
 * Service-level configuration contract that repeats every member of IContextConfiguration without
 * inheriting it. It adds a list of data sources, a data source map lookup per podmiotId, and
 * synchronous variants for the map and for settings.
 */
using ICE.Infrastructure.Cloud;
using ICE.Infrastructure.Cloud.Amazon;
using ICE.Infrastructure.Cloud.Azure;
using ICE.Infrastructure.Cloud.AzureContext;
using ICE.Infrastructure.Cloud.AzureContext.AzureAppConfiguration;
using ICE.Infrastructure.Cloud.AzureContext.KeyVault;
using ICE.Infrastructure.Diagnostics;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ICE.Infrastructure.Configuration
{
    public interface IServiceConfiguration
    {
        Task<ICloudDataSource> GetDataSource(string containerKey = null);
        ICloudDataSource GetDataSourceSync(string containerKey = null);
        /// <summary>
        /// Returns a list of data sources for the container key, rather than a single one.
        /// </summary>
        Task<List<ICloudDataSource>> GetDataSources(string containerKey = null);
        /// <summary>
        /// Unlike the other lookups, containerKey has no default here, so it must be passed
        /// explicitly together with podmiotId.
        /// </summary>
        Task<string> GetDataSourceMap(string podmiotId, string containerKey);
        string GetDataSourceMapSync(string podmiotId, string containerKey);
        Task GetQueue(string containerKey = null);
        Task<ICloudService> GetService(string key);
        Task<ICloudSetting> GetSetting(string key);
        /// <summary>
        /// Synchronous form of GetSetting, for code that cannot await.
        /// </summary>
        ICloudSetting GetSettingSync(string key);     
        Task GetStorage(string containerKey = null);
    }
}
