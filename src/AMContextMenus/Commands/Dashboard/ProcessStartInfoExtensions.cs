using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.Dashboard
{
    /// <summary>
    /// ProcessStartInfo.ArgumentList, which .NET Framework 4.8 lacks. Each change to the list
    /// rewrites <see cref="ProcessStartInfo.Arguments"/> so that the started program receives
    /// every entry as one argument, unchanged: on Windows the entries are quoted by the rules of
    /// the Windows command line, elsewhere by the shell rules with which Mono splits the command
    /// line (a backslash outside quotes would otherwise be dropped). Declared in the callers'
    /// namespace, so it is found before the one the Polyfill package brings, whose Windows quoting
    /// loses backslashes under Mono.
    /// </summary>
    internal static class ProcessStartInfoExtensions
    {
        private static readonly ConditionalWeakTable<ProcessStartInfo, ArgumentCollection> ArgumentLists = new ConditionalWeakTable<ProcessStartInfo, ArgumentCollection>();

        extension(ProcessStartInfo startInfo)
        {
            public Collection<string> ArgumentList => ArgumentLists.GetValue(startInfo, owner => new ArgumentCollection(owner));
        }

        private sealed class ArgumentCollection : Collection<string>
        {
            private readonly ProcessStartInfo _owner;

            public ArgumentCollection(ProcessStartInfo owner)
            {
                _owner = owner;
            }

            protected override void InsertItem(int index, string item)
            {
                base.InsertItem(index, item);
                WriteArguments();
            }

            protected override void SetItem(int index, string item)
            {
                base.SetItem(index, item);
                WriteArguments();
            }

            protected override void RemoveItem(int index)
            {
                base.RemoveItem(index);
                WriteArguments();
            }

            protected override void ClearItems()
            {
                base.ClearItems();
                WriteArguments();
            }

            private void WriteArguments()
            {
                var onWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;
                _owner.Arguments = string.Join(" ", this.Select(argument => onWindows ? QuoteForWindows(argument) : QuoteForShell(argument)));
            }

            /// <summary>
            /// Mono splits the command line like a shell: inside double quotes a backslash
            /// escapes a backslash or a quote.
            /// </summary>
            private static string QuoteForShell(string argument)
            {
                return "\"" + argument.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            }

            /// <summary>
            /// Windows reads backslashes literally except in front of a quote, where each pair
            /// stands for one backslash.
            /// </summary>
            private static string QuoteForWindows(string argument)
            {
                if (argument.Length > 0 && !argument.Any(c => char.IsWhiteSpace(c) || c == '"'))
                {
                    return argument;
                }
                var quoted = new StringBuilder("\"");
                var backslashes = 0;
                foreach (var character in argument)
                {
                    if (character == '\\')
                    {
                        backslashes++;
                        continue;
                    }
                    quoted.Append('\\', character == '"' ? backslashes * 2 + 1 : backslashes);
                    quoted.Append(character);
                    backslashes = 0;
                }
                return quoted.Append('\\', backslashes * 2).Append('"').ToString();
            }
        }
    }
}
