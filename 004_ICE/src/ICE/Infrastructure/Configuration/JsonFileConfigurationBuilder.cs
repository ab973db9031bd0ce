/*
 * Builds a configuration root from an optional JSON file chosen by ConfigFileHelper, plus
 * environment variables whose prefix comes from that file name. The variables are added last, so
 * they override values from the file.
 */
using System;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.EnvironmentVariables;

namespace ICE.Infrastructure.Configuration
{
    public class JsonFileConfigurationBuilder : IConfigurationRootBuild
    {
        private readonly string _filePrefix;

        public JsonFileConfigurationBuilder(string filePrefix)
        {
            if (string.IsNullOrWhiteSpace(filePrefix))
            {
                throw new ArgumentException();
            }

            _filePrefix = filePrefix;
        }
        public IConfigurationRoot Build(string jsonFileName)
        {
            var realJsonFileName = ConfigFileHelper.GetConfigFileName(jsonFileName, _filePrefix);
            // Drops the last four characters, "json", keeping the trailing dot, then turns dots
            // into dashes. So ice.db.prod.json becomes ice-db-prod-, and a variable
            // ice-db-prod-Port overrides Port.
            var addPrefix = realJsonFileName.Substring(0, realJsonFileName.Length - 4).Replace(".", "-");
            var builder = new ConfigurationBuilder()
                .AddJsonFile(realJsonFileName, optional: true)
                .Add(new EnvironmentVariablesConfigurationSource
                {
                    Prefix = addPrefix
                });
            return builder.Build();
        }
    }
}
