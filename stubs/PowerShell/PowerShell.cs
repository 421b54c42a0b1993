// Stand-in for PowerShell (System.Management.Automation): a pipeline of commands run in a
// runspace. Nothing is executed here: a command completes with no output, except Get-Host, which
// returns the host of the runspace. Each command is reported to the host as a verbose line.
using System.Collections.ObjectModel;
using System.Management.Automation.Runspaces;

namespace System.Management.Automation
{
    /// <summary>
    /// Runs scripts and commands in a runspace and collects their output and error streams.
    /// </summary>
    public sealed class PowerShell : IDisposable
    {
        private readonly List<string> _commands = new List<string>();

        private PowerShell()
        {
        }

        /// <summary>
        /// The runspace the commands run in; without one they run on this computer.
        /// </summary>
        public Runspace Runspace { get; set; }

        /// <summary>
        /// The error (and other) streams filled while the commands run.
        /// </summary>
        public PSDataStreams Streams { get; } = new PSDataStreams();

        public static PowerShell Create()
        {
            return new PowerShell();
        }

        public PowerShell AddScript(string script)
        {
            _commands.Add(script);
            return this;
        }

        public PowerShell AddCommand(string command)
        {
            _commands.Add(command);
            return this;
        }

        /// <summary>
        /// Runs the commands in order. The runspace, when there is one, must be open.
        /// </summary>
        public Collection<PSObject> Invoke()
        {
            if (Runspace != null && Runspace.RunspaceStateInfo.State != RunspaceState.Opened)
            {
                throw new InvalidOperationException($"The runspace is not open; its state is {Runspace.RunspaceStateInfo.State}.");
            }

            var output = new Collection<PSObject>();
            foreach (var command in _commands)
            {
                foreach (var item in Run(command))
                {
                    output.Add(item);
                }
            }
            return output;
        }

        /// <summary>
        /// Drops the commands; the runspace is left to its owner.
        /// </summary>
        public void Dispose()
        {
            _commands.Clear();
        }

        private IEnumerable<PSObject> Run(string command)
        {
            var host = Runspace?.Host;
            var computerName = Runspace?.ConnectionInfo?.ComputerName ?? System.Environment.MachineName;
            host?.UI?.WriteVerboseLine($"{computerName}: {command}");

            if (string.Equals(command?.Trim(), "Get-Host", StringComparison.OrdinalIgnoreCase))
            {
                yield return new PSObject(host ?? new DefaultHost());
            }
        }
    }
}
