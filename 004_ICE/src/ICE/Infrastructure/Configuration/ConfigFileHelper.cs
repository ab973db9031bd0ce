/*
 * Resolves configuration file names and setting values. GetConfigFileName prefers
 * prefix.name.environment.json when an environment name is set and that file exists relative to
 * the current directory. Otherwise it returns prefix.name.json without checking that it exists.
 * ResolveIceSettingValue replaces values written as ENV:NAME with that environment variable's
 * value.
 */
using System;
using System.IO;
using ICE.Infrastructure.Logging;

namespace ICE.Infrastructure.Configuration
{
    public static class ConfigFileHelper
    {
        private static ILogger Log = LogManager.Get("IceConfigFileHelper");

        public static string GetConfigFileName(string nameJson, string filePrefix = "ice")
        {
            // Re-fetches the logger if the static field is null.
            if (Log == null)
            {
                Log = LogManager.Get("IceConfigFileHelper");
            }

            if (!string.IsNullOrWhiteSpace(AppSettingsEnvironment.EnvironmentName))
            {
                // Example: nameJson "db", prefix "ice" and environment "prod" give
                // ice.db.prod.json; if that file is absent, the result is ice.db.json.
                var fileName = filePrefix + "." + nameJson + "." + AppSettingsEnvironment.EnvironmentName + ".json";
                bool exist;
                try
                {
                    // An exception while checking counts as a missing file, so the plain file name
                    // is used.
                    exist = File.Exists(fileName);
                }
                catch
                {
                    exist = false;
                }

                if (exist)
                {
                    Log?.Trace("Read ice configuration file {IceConfigurationFile}", fileName);
                    return fileName;
                }
            }

            Log?.Trace("Read ice configuration file ice.{IceConfigurationFile}.json", nameJson);
            return (filePrefix + "." + nameJson + ".json");
        }


        public static string ResolveIceSettingValue(string settingValue)
        {
            if (string.IsNullOrWhiteSpace(settingValue))
            {
                return settingValue;
            }

            // The prefix match ignores case, so env:Port and ENV:Port both work. The name after
            // the colon is trimmed, and an unset variable yields null.
            if (settingValue.ToUpper().StartsWith("ENV:") && settingValue.Length >= 5)
            {
                try
                {
                    Log.Trace("Resolve ICE settings environment value: {EnvironmentName}", 
                        settingValue.Substring(4).Trim());
                    return System.Environment.GetEnvironmentVariable(settingValue.Substring(4).Trim());
                }
                catch (Exception e)
                {
                    Log.Trace(e, "ResolveIceSettingValue: {EnvironmentName}", 
                        settingValue);
                    throw;
                }
            }

            return settingValue;
        }
    }
}
