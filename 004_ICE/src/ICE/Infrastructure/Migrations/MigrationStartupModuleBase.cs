/*
 * Startup module base with empty BeforeUpgrade and AfterUpgrade hooks, so subclasses override only
 * the migration steps they need.
 */
namespace ICE.Infrastructure.Migrations
{
    public abstract class MigrationStartupModuleBase:StartupModuleBase, IMigrationModule
    {
        public virtual void BeforeUpgrade(IMigrationContext context)
        {
            
        }

        public virtual void AfterUpgrade(IMigrationContext context)
        {
            
        }
    }
}
