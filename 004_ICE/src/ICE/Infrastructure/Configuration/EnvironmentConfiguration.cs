/*
 * Binding target for the Current section; its Name sets the environment name.
 */
namespace ICE.Infrastructure.Configuration
{
    public class EnvironmentConfiguration
    {
        public string Name { get; set; }
    }
}
