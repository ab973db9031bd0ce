/*
 * Start and stop hooks for a service, each given a cancellation token.
 */
namespace ICE.Infrastructure
{
    public interface IStartupService
    {
        System.Threading.Tasks.Task StartAsync(System.Threading.CancellationToken stoppingToken);
        System.Threading.Tasks.Task StopAsync(System.Threading.CancellationToken stoppingToken);
    }
}
