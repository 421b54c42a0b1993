/*
 * Sends one general update carrying the current environment id to the synchronization service. A
 * communication failure is written to the console and not rethrown, while any other exception
 * reaches the caller.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AM.Services.Synchronization.Client;
using AM.Services.Synchronization.Models;
using BraviDor.Data.BusinessObjects.Exceptions;
using BraviDor.UI.Controls.AMControllers.AMControllerInterfaces;
using BraviDor.UI.Data;

namespace BraviDor.UI.Controls.AMControllers.Synchronization
{
    public class SynchronizationBroadcaster
    {
        private readonly AmSynchronizationServiceClient _synchronizationServiceClient;

        public SynchronizationBroadcaster()
        {
            // Every broadcaster creates its own service client.
            _synchronizationServiceClient = new AmSynchronizationServiceClient();
        }

        public async Task BroadcastGeneralUpdate()
        {
            var update = new Update
            {
                EnvironmentId = UIDataController.Controller.Environment.Id
            };

            try
            {
                // The update is wrapped in a one-element list.
                await _synchronizationServiceClient.SendUpdate(new List<Update> {update});
            }
            catch (CommunicationException cex)
            {
                System.Console.WriteLine("Synchronization update was not sent succesfully. Details: {0}", cex.Message);
            }
        }
    }
}
