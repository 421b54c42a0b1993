// Stand-in for the synchronization service client. There is no service to send to: each update
// is written to the console and the send completes.
using AM.Services.Synchronization.Models;

namespace AM.Services.Synchronization.Client
{
    /// <summary>
    /// Tells other consoles that something in an environment changed.
    /// </summary>
    public class AmSynchronizationServiceClient
    {
        public Task SendUpdate(List<Update> updates)
        {
            foreach (var update in updates)
            {
                Console.WriteLine("Synchronization update: environment {0} changed.", update.EnvironmentId);
            }
            return Task.CompletedTask;
        }
    }
}
