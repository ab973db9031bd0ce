/*
 * Process-wide index that maps each lower-cased container key to the migration assemblies
 * registered under it. Each key holds at most one assembly per simple name. Register creates a
 * key's list on first use and appends to it, GetMigrations reads one list, and ContainerKeys lists
 * all keys.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ICE.Infrastructure.Migrations
{
    internal class MigrationModulesIndex
    {
        internal static ConcurrentDictionary<string, List<Assembly>> ix = new ConcurrentDictionary<string, List<Assembly>>();


        public static void Register(Assembly assembly, string containerKey)
        {
            if (!ix.ContainsKey(containerKey.ToLower()))
            {
                ix.TryAdd(containerKey.ToLower(), new List<Assembly>());
            }

            // Names compare case-insensitively, as keys do. Registering Foo.Migrations under
            // "Billing" and then foo.migrations under "billing" keeps only the first.
            var currentAssemblies = new HashSet<string>(ix[containerKey.ToLower()].Select(v => v.GetName().Name.ToLower()));
            var canAdd = !currentAssemblies.Contains(assembly.GetName().Name.ToLower());
            if (canAdd)
            {
                ix[containerKey.ToLower()].Add(assembly);
            }
        }


        public static string[] ContainerKeys => ix.Keys.ToArray();


        public static List<Assembly> GetMigrations(string containerKey)
        {
            if (string.IsNullOrWhiteSpace(containerKey))
            {
                throw new ArgumentNullException(nameof(containerKey));
            }

            if (ix.ContainsKey(containerKey.ToLower()))
            {
                // The stored list itself is returned, so changes a caller makes to it change the
                // index.
                return ix[containerKey.ToLower()];
            }

            return null;
        }
    }
}
