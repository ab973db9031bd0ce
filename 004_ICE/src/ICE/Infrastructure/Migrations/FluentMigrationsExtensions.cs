/*
 * Public entry points over the migration index. Registering stores an assembly under a container
 * key, and the getters return one key's assemblies (null for an unknown key) or all keys.
 */
using System.Collections.Generic;
using System.Reflection;

namespace ICE.Infrastructure.Migrations
{
    public static class FluentMigrationsExtensions
    {
        public static void RegisterFluentMigratorAssemblyType(this ISetupRoot root, Assembly assembly, string containerKey)
        {
            MigrationModulesIndex.Register(assembly, containerKey);
        }


        public static List<Assembly> GetMigrations(string containerKey)
        {
            return MigrationModulesIndex.GetMigrations(containerKey);
        }


        public static string[] GetContainers()
        {
            return MigrationModulesIndex.ContainerKeys;
        }
    }
}
