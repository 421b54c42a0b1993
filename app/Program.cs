using BraviDor.Data;
using BraviDor.UI.Controls;
using BraviDor.UI.Controls.AMControllers;

namespace BraviDor.UI
{
    /// <summary>
    /// Starts the console on the environment that the settings name.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                Registry.CentralPath = args[0];
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += ShowThreadException;

            var form = new MainForm();
            AMMenuController.Controller.RegisterWindow(form);
            AMActionMenuController.Controller.RegisterOutcomeMenu(form.ActionMenu);
            AMMetaDataController.Controller.RegisterMetadataDispay(form);
            try
            {
                AMMenuController.Controller.ShowMenu();
            }
            catch (Exception exception)
            {
                // The controller has already shown which files could not be read.
                System.Console.Error.WriteLine(exception.Message);
                return;
            }
            Application.Run(form);
        }

        /// <summary>
        /// An exception that escapes an event handler is shown in the unhandled-exception dialog,
        /// and the console runs on unless the user quits, as Windows Forms does by default; Mono
        /// would otherwise end the program.
        /// </summary>
        private static void ShowThreadException(object sender, ThreadExceptionEventArgs e)
        {
            using (var dialog = new ThreadExceptionDialog(e.Exception))
            {
                if (dialog.ShowDialog() == DialogResult.Abort)
                {
                    Application.Exit();
                }
            }
        }
    }
}
