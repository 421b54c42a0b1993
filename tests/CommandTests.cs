/*
 * Checks that a method-execution command calls its delegate's method on the instance it is given,
 * not on the delegate's own target.
 */
using BraviDor.UI.Controls.AMContextMenus;
using Xunit;

namespace BraviDor.UI.Controls.Tests
{
    public class CommandTests
    {
        private sealed class Target
        {
            public string Seen;
            public void Take(string value) => Seen = value;
        }

        [Fact]
        public async Task MethodExecutionCommandRunsTheMethodOnTheGivenInstance()
        {
            var other = new Target();
            var given = new Target();
            // The delegate is bound to other while given is passed as the instance, so only given
            // may record "run".
            var command = new AMMethodExcecutionCommand(new Action<string>(other.Take), given, new object[] { "run" });

            await command.Execute();

            Assert.Equal("run", given.Seen);
            Assert.Null(other.Seen);
        }
    }
}
