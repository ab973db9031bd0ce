/*
 * Configures structured logging and returns named IStructuredLogger instances.
 */
namespace ICE.Infrastructure.Logging
{
    public interface IStructuredLoggerFactory
    {
        void Configure();
        IStructuredLogger GetLogger(string name);
    }
}
