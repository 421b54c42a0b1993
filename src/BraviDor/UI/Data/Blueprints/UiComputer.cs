using System;
using System.Net;
using System.Net.Sockets;
using BraviDor.Data;

namespace BraviDor.UI.Data.Blueprints
{
    /// <summary>
    /// A computer assigned to a blueprint collection on import, with the progress of its
    /// deployment.
    /// </summary>
    public class UiComputer
    {
        public UiComputer(Computer computer)
        {
            Computer = computer;
            DeploymentStatus = DeploymentStatus.Pending;
        }

        public Computer Computer { get; set; }

        public string Name
        {
            get { return Computer?.Name; }
            set { Computer.Name = value; }
        }

        public DeploymentStatus DeploymentStatus { get; set; }

        /// <summary>
        /// The last status the computer reported while deploying, and when (UTC) it changed.
        /// </summary>
        public string LastStatusText { get; set; }

        public DateTime LastStatusTime { get; set; }

        /// <summary>
        /// The deployment of this computer has ended, whatever the outcome.
        /// </summary>
        public bool IsProcessed
        {
            get
            {
                switch (DeploymentStatus)
                {
                    case DeploymentStatus.Success:
                    case DeploymentStatus.Done:
                    case DeploymentStatus.Failed:
                    case DeploymentStatus.Cancel:
                    case DeploymentStatus.Canceled:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Whether the name resolves to an address through DNS.
        /// </summary>
        public bool CanResolveNetworkName()
        {
            if (string.IsNullOrWhiteSpace(Name))
            {
                return false;
            }

            try
            {
                return Dns.GetHostEntry(Name).AddressList.Length > 0;
            }
            catch (SocketException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
