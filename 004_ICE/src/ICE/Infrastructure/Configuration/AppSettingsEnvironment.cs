/*
 * Works out the environment name once, in the static constructor, before EnvironmentName is first
 * read. The ICE-ENVIRONMENT variable is read first. A non-blank Current:Name from
 * ice.environment.json, or from variables prefixed ice-environment-, then overrides it. Either
 * value is lower-cased, and with neither the name stays null.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.EnvironmentVariables;
using ICE.Infrastructure.Logging;

namespace ICE.Infrastructure.Configuration
{
    internal class AppSettingsEnvironment
    {
        static AppSettingsEnvironment()
        {
            // A failed variable read is swallowed, so the file and prefixed-variable lookup below
            // still runs.
            try
            {
                string env = System.Environment.GetEnvironmentVariable("ICE-ENVIRONMENT");
                if (!string.IsNullOrWhiteSpace(env))
                {
                    _name = env.ToLower();
                }
            }
            catch (System.Exception)
            {
            }

            var config = ReadConfigurationFile();

            if (config != null)
            {
                // Example: with ICE-ENVIRONMENT set to Staging and ice-environment-Current__Name
                // set to Prod, the name ends as "prod". The configuration library maps the double
                // underscore to the colon in Current:Name.
                var environmentConfig = config.GetSection("Current").Get<EnvironmentConfiguration>();

                if (environmentConfig != null && !string.IsNullOrWhiteSpace(environmentConfig.Name))
                {
                    _name = environmentConfig.Name.ToLower();
                }
            }
        }

        private static string _name;
        private static IConfigurationRoot ReadConfigurationFile()
        {
            var builder = new ConfigurationBuilder()
                .AddJsonFile(@"ice.environment.json", optional: true)
                .Add(new EnvironmentVariablesConfigurationSource
                {
                    Prefix = "ice-environment-"
                });
            return builder.Build();
        }


        public static string EnvironmentName => _name;
    }
}
