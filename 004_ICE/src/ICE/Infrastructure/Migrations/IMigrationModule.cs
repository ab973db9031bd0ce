/*
 * Hooks given the migration context, before and after an upgrade.
 */
namespace ICE.Infrastructure.Migrations
{
    public interface IMigrationModule
    {
        void BeforeUpgrade(IMigrationContext context);
        void AfterUpgrade(IMigrationContext context);
    }
}
