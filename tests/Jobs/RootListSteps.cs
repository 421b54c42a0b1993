using System.Reflection;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.Tests.Jobs
{
    /// <summary>
    /// Steps a user takes in the views and dialogs of the layer, package category and UTL jobs
    /// that the harness has no step for: clicking a grid cell, a named button, typing into a
    /// named text box.
    /// </summary>
    internal static class RootListSteps
    {
        /// <summary>
        /// Queues <paramref name="steps"/> for the next modal window of type
        /// <typeparamref name="T"/>, run after the answering timer's tick, so that the message
        /// boxes the steps open are answered in turn.
        /// </summary>
        public static void Answer<T>(Func<T, Task> steps) where T : Form
        {
            Shell.Answer<T>(async d =>
            {
                await Task.Yield();
                await steps(d);
            });
        }

        public static void Answer<T>(Action<T> steps) where T : Form
        {
            Answer<T>(d =>
            {
                steps(d);
                return Task.FromResult(0);
            });
        }

        /// <summary>
        /// Clicks (or double-clicks) the cell of <paramref name="row"/> in the column
        /// <paramref name="column"/> with the left button, as the grid's hosted DataGridView
        /// reports a mouse click on it.
        /// </summary>
        public static void ClickCell(RadGridView grid, GridViewRowInfo row, string column, bool twice = false)
        {
            // The grid lays out its rows from posted messages, done before a user can click.
            Application.DoEvents();
            var presenter = Field(grid, "_presenter");
            var view = (DataGridView)Field(presenter, "_view");
            var rowIndex = ((Dictionary<GridViewRowInfo, int>)Field(presenter, "_displayIndex"))[row];
            var columnIndex = grid.Columns.Where(c => c.IsVisible).ToList().IndexOf(grid.Columns[column]);
            // The press before the click makes the row current.
            grid.CurrentRow = row;
            var args = new DataGridViewCellMouseEventArgs(columnIndex, rowIndex, 5, 5, new MouseEventArgs(MouseButtons.Left, twice ? 2 : 1, 5, 5, 0));
            typeof(DataGridView).GetMethod(twice ? "OnCellMouseDoubleClick" : "OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new object[] { args });
        }

        /// <summary>
        /// Presses Delete in the grid with <paramref name="row"/> current.
        /// </summary>
        public static void PressDelete(RadGridView grid, GridViewRowInfo row)
        {
            grid.CurrentRow = row;
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) });
        }

        /// <summary>
        /// Clicks the button named <paramref name="name"/> below <paramref name="root"/>.
        /// </summary>
        public static void Click(Control root, string name)
        {
            Find<RadButton>(root).Single(b => b.Name == name).PerformClick();
        }

        /// <summary>
        /// Presses OK of a dialog.
        /// </summary>
        public static void Ok(Form dialog) => Click(dialog, "buttonOk");

        /// <summary>
        /// Types <paramref name="text"/> into the text box named <paramref name="name"/>.
        /// </summary>
        public static void Type(Control root, string name, string text)
        {
            Find<Control>(root).Single(c => c.Name == name).Text = text;
        }

        /// <summary>
        /// Types a name into a text input dialog and presses OK.
        /// </summary>
        public static void Enter(AMTextInputDialog dialog, string text)
        {
            Type(dialog, "inputTextBox", text);
            Ok(dialog);
        }

        /// <summary>
        /// Waits until <paramref name="count"/> message boxes have been seen and none is open.
        /// </summary>
        public static Task MessagesClosed(int count) => Shell.Until(() =>
            Shell.Seen.Count == count && !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "RadMessageBoxForm"));

        public static IEnumerable<T> Find<T>(Control root) where T : Control => Shell.Find<T>(root);

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
