// Stand-in for PowerShell (System.Management.Automation.Host): the low-level console of a host.
namespace System.Management.Automation.Host
{
    /// <summary>
    /// Colours and title of the console a host shows sessions in.
    /// </summary>
    public abstract class PSHostRawUserInterface
    {
        public abstract ConsoleColor ForegroundColor { get; set; }

        public abstract ConsoleColor BackgroundColor { get; set; }

        public abstract string WindowTitle { get; set; }
    }
}
