/*
 * Creates a startup module with its public parameterless constructor, adds it to the setup root,
 * calls its RegisterAsync with that root, waits for it to finish and returns the typed instance.
 */
using ICE.Infrastructure;

namespace ICE.Infrastructure
{
    public static class StartupRootExtensions
    {
        public static TModule AddStartupModule<TModule>(this ISetupRoot root) 
            where TModule: IStartupModule
        {
            var module = (TModule) System.Activator.CreateInstance(typeof(TModule));
            root.AddStartupModule(module);

            module.RegisterAsync(root).GetAwaiter().GetResult();

            return module;
        }
    }
}
