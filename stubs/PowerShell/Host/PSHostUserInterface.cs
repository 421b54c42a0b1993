// Stand-in for PowerShell (System.Management.Automation.Host): the user interface of a host, which
// receives the lines a session writes to it.
namespace System.Management.Automation.Host
{
    /// <summary>
    /// Receives the text, warnings, errors, verbose and debug lines and progress of a session.
    /// </summary>
    public abstract class PSHostUserInterface
    {
        public abstract void Write(string value);

        public abstract void Write(ConsoleColor foregroundColor, ConsoleColor backgroundColor, string value);

        public abstract void WriteLine(string value);

        public virtual void WriteLine()
        {
            WriteLine(string.Empty);
        }

        public abstract void WriteErrorLine(string value);

        public abstract void WriteWarningLine(string value);

        public abstract void WriteVerboseLine(string message);

        public abstract void WriteDebugLine(string message);

        public abstract void WriteProgress(long sourceId, ProgressRecord record);
    }
}
