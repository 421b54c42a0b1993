using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.ExceptionServices;
using BraviDor.Data;

using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Data;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.Tests
{
    /// <summary>
    /// The console as Program starts it, on a UI thread of its own, for the whole test run. Each
    /// test starts with <see cref="Reset"/> (a fresh copy of the shipped environment, read in by the
    /// console's own refresh) and runs its steps on the UI thread with <see cref="Run"/>. Modal
    /// windows are answered by the handlers a test queues with <see cref="Answer{T}"/>; any other
    /// modal window is recorded in <see cref="Seen"/> and closed with its default button.
    /// </summary>
    internal static class Shell
    {
        private static readonly Lazy<MainForm> Started = new Lazy<MainForm>(Start);
        private static readonly ConcurrentQueue<(Func<Form, bool> Matches, Action<Form> Act)> Answers = new ConcurrentQueue<(Func<Form, bool>, Action<Form>)>();
        private static readonly HashSet<Form> Handled = new HashSet<Form>();
        private static bool startShown;

        /// <summary>
        /// The text of every modal window closed without a queued answer, oldest first.
        /// </summary>
        public static readonly List<string> Seen = new List<string>();

        public static MainForm Form => Started.Value;

        public static AMMenuController Controller => AMMenuController.Controller;

        public static TestEnvironment Environment { get; private set; }

        /// <summary>
        /// Points the console at a fresh copy of the shipped environment and refreshes it, as the
        /// toolbar's Refresh button does.
        /// </summary>
        public static TestEnvironment Reset()
        {
            var form = Form;
            Environment?.Dispose();
            Environment = new TestEnvironment();
            while (Answers.TryDequeue(out _)) { }
            Run(async () =>
            {
                if (!startShown)
                {
                    // The console's start opens the dashboard once the licence warning is answered,
                    // which would otherwise go on beside the first test.
                    await Until(() => Form.ContentControl.Controls.Count > 0);
                    await Shown();
                    startShown = true;
                }

                // A refresh still under way (started by a job's import) would ignore this one.
                await Until(() => Form.RefreshEnvironmentControl.Enabled);
                // A window an earlier test left open beside its dialog (a warning box) is closed,
                // and the pop-outs hidden, as a user would before the next task.
                foreach (var open in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Visible).ToList())
                {
                    if (open is PopOutMenuForm || open is AMDialogs.NotificationsForm) open.Hide();
                    else open.Close();
                }
                Seen.Clear();
                Find<RadTextBox>(Form.MenuControl).First().Text = string.Empty;
                await Controller.RefreshEnvironment();
                // On the settings or auditing view the refresh shows that view again without
                // waiting for it.
                await Shown();
                await Open("DashboardRootMenu");
            });
            return Environment;
        }

        /// <summary>
        /// Runs <paramref name="steps"/> on the console's UI thread and waits for them.
        /// </summary>
        public static void Run(Func<Task> steps, int seconds = 60)
        {
            var done = new TaskCompletionSource<bool>();
            Form.BeginInvoke(new Action(async () =>
            {
                try
                {
                    await steps();
                    done.SetResult(true);
                }
                catch (Exception exception)
                {
                    done.SetException(exception);
                }
            }));
            try
            {
                if (!done.Task.Wait(TimeSpan.FromSeconds(seconds)))
                {
                    throw new TimeoutException("The console did not finish the steps; open windows: " + string.Join(", ", OpenWindows()));
                }
            }
            catch (AggregateException exception)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
            }
        }

        /// <summary>
        /// Queues an answer for the next modal window of type <typeparamref name="T"/> (a window
        /// whose type name is given, for internal ones), e.g. to fill a dialog and press its OK.
        /// </summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            Answers.Enqueue((form => form is T, form => answer((T)form)));
        }

        /// <summary>
        /// Queues the answer to the next message box: the button with that result is pressed (a
        /// button the user could not click is recorded in <see cref="Seen"/>).
        /// </summary>
        public static void AnswerMessage(DialogResult result)
        {
            Answers.Enqueue((form => form.GetType().Name == "RadMessageBoxForm", form =>
            {
                Seen.Add(TextOf(form));
                if (!Find<RadButton>(form).Any(b => b.DialogResult == result && Clickable(b))) Seen.Add(result + " cannot be clicked");
                form.DialogResult = result;
            }));
        }

        /// <summary>
        /// Whether a user can click <paramref name="button"/>: shown and enabled, whole within its
        /// form's client area, and its caption drawn (dark pixels inside its border).
        /// </summary>
        public static bool Clickable(Control button)
        {
            var form = button.FindForm();
            var face = button.Controls.Count > 0 ? button.Controls[0] : button;
            using (var image = new Bitmap(face.Width, face.Height))
            {
                face.DrawToBitmap(image, new Rectangle(Point.Empty, face.Size));
                var caption = Enumerable.Range(5, Math.Max(0, face.Width - 10))
                    .Any(x => Enumerable.Range(5, Math.Max(0, face.Height - 10)).Any(y => image.GetPixel(x, y).GetBrightness() < 0.3f));
                return button.Visible && button.Enabled && caption
                    && form.ClientRectangle.Contains(form.RectangleToClient(button.RectangleToScreen(button.ClientRectangle)));
            }
        }

        /// <summary>
        /// Queues the answer to the next file dialog (the framework's own window): the path is typed
        /// into its file name box and Open is pressed; <paramref name="seen"/> gets the dialog first.
        /// </summary>
        public static void AnswerFile(string path, Action<FileDialog> seen = null) => Answer<Form>(form =>
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            var dialog = (FileDialog)form.GetType().GetField("owner", flags).GetValue(form);
            seen?.Invoke(dialog);
            var name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog);
            var open = (Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog);
            // The folder first (the dialog may stand in a folder that no longer exists), then the file.
            name.Text = Path.GetDirectoryName(path);
            open.PerformClick();
            name.Text = path;
            open.PerformClick();
        });

        /// <summary>
        /// Waits, with the message loop running, until <paramref name="condition"/> holds.
        /// </summary>
        public static async Task Until(Func<bool> condition, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException("A condition did not come true; open windows: " + string.Join(", ", OpenWindows()));
                await Task.Delay(20);
            }
        }

        /// <summary>
        /// Clicks the tree node of the menu item with that key, as a user does, and waits until its
        /// view is shown.
        /// </summary>
        public static async Task Open(string key)
        {
            var tree = Find<RadTreeView>(Form.MenuControl).First();
            var node = Nodes(tree.Nodes).First(n => ((AMMenuItem)n.Tag).IdentificationKey == key);
            if (tree.SelectedNode != node)
            {
                // The view on show is replaced (the current item may be this one already, under a
                // settings view), unless the navigation is refused.
                var shown = Form.ContentControl.Controls.Cast<Control>().FirstOrDefault();
                tree.SelectedNode = node;
                await Until(() => Form.ContentControl.Controls.Cast<Control>().FirstOrDefault() != shown || tree.SelectedNode != node);
            }
            await Shown();
        }

        /// <summary>
        /// Waits until the view on show has loaded: the loading indicator is hidden, the shared
        /// loading flag is clear and the view's own load (its isSetup field, the dashboard's
        /// _refreshing) is over. That flag alone can be cleared sooner: by a view inside it (a
        /// collection's Packages tab), or by a view left loading before it (a dashboard whose
        /// first bind comes after it was closed).
        /// </summary>
        public static Task Shown() => Until(() => !Form.LoadingControl.Visible && !Controller.IsLoading
            && Form.ContentControl.Controls.Cast<Control>().All(view => !view.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Any(field => (field.Name.TrimStart('_') == "isSetup" || field.Name == "_refreshing") && (bool)field.GetValue(view))));

        /// <summary>
        /// Runs the command of the current tree item's context menu with that text, as a click on
        /// the menu entry does, and waits until it has finished.
        /// </summary>
        public static async Task ContextCommand(string text)
        {
            var view = Controller.GetContextMenu(Controller.CurrentMenuItem).First(v => v.Text == text);
            await view.Command.Execute();
        }

        /// <summary>
        /// Clicks the entry of the action list on the right with that text, as a user does; the
        /// command runs on (its click handler does not wait for it: wait for its effect).
        /// </summary>
        public static void Action(string text)
        {
            var item = Form.ActionMenu.Items.First(i => i.Text == text);
            typeof(RadListView).GetMethod("RaiseItemMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Form.ActionMenu, new object[] { new ListViewItemEventArgs(item) });
        }

        /// <summary>
        /// The menu item with that key in the current tree, or null.
        /// </summary>
        public static AMMenuItem Item(string key) => Controller.GetAllMenuItems().FirstOrDefault(i => i.IdentificationKey == key);

        /// <summary>
        /// The controls of type <typeparamref name="T"/> below <paramref name="root"/> (the content
        /// panel when none is given).
        /// </summary>
        public static IEnumerable<T> Find<T>(Control root = null) where T : Control
        {
            foreach (Control child in (root ?? Form.ContentControl).Controls)
            {
                if (child is T match) yield return match;
                foreach (var inner in Find<T>(child)) yield return inner;
            }
        }

        public static IEnumerable<RadTreeNode> Nodes(IEnumerable<RadTreeNode> nodes)
        {
            foreach (var node in nodes)
            {
                yield return node;
                foreach (var inner in Nodes(node.Nodes)) yield return inner;
            }
        }

        private static MainForm Start()
        {
            MainForm form = null;
            var ready = new ManualResetEventSlim();
            Environment = new TestEnvironment();
            var thread = new Thread(() =>
            {
                // As Program.Main does.
                form = new MainForm();
                AMMenuController.Controller.RegisterWindow(form);
                AMActionMenuController.Controller.RegisterOutcomeMenu(form.ActionMenu);
                AMMetaDataController.Controller.RegisterMetadataDispay(form);
                AMMenuController.Controller.ShowMenu();
                form.Shown += (sender, e) => ready.Set();
                // Program shows an exception that escapes an event handler; here it is recorded.
                Application.ThreadException += (sender, e) => Seen.Add(e.Exception.Message);
                var answering = new System.Windows.Forms.Timer { Interval = 50 };
                answering.Tick += (sender, e) => AnswerOpenWindows(form);
                answering.Start();
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.Wait(TimeSpan.FromSeconds(60));
            return form;
        }

        private static void AnswerOpenWindows(Form main)
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f != main && f.Modal && f.Visible).ToList())
            {
                if (!Handled.Add(form)) continue;
                form.FormClosed += (sender, e) => Handled.Remove(form);
                // Answered from the message loop, not from this tick: a window the answer opens
                // is then answered by the next tick.
                main.BeginInvoke(new Action(() => AnswerWindow(form)));
            }
        }

        private static void AnswerWindow(Form form)
        {
            var answer = Answers.FirstOrDefault(a => a.Matches(form));
            if (answer.Act != null)
            {
                var rest = Answers.Where(a => a != answer).ToList();
                while (Answers.TryDequeue(out _)) { }
                foreach (var other in rest) Answers.Enqueue(other);
                answer.Act(form);
                return;
            }
            Seen.Add(TextOf(form));
            if (form.AcceptButton != null) form.AcceptButton.PerformClick();
            else form.Close();
        }

        private static string TextOf(Control control)
        {
            var texts = new List<string>();
            foreach (Control child in control.Controls)
            {
                if (!(child is ButtonBase) && !(child is RadButton) && !string.IsNullOrEmpty(child.Text)) texts.Add(child.Text);
                var inner = TextOf(child);
                if (inner.Length > 0) texts.Add(inner);
            }
            return string.Join(" ", texts);
        }

        private static IEnumerable<string> OpenWindows() =>
            Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " \"" + TextOf(f) + "\"");
    }
}
