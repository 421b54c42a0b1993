/*
 * A tool-strip menu entry built from a command view's text and image that runs the view's command
 * when clicked. License exceptions raised by the command are caught and shown as error messages.
 */
using System;
using System.Windows.Forms;
using BraviDor.Licensing.AMLicenseReader.Exceptions;
using BraviDor.UI.Controls.AMContextMenus.Commands;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMMenuItem : ToolStripMenuItem, IDisposable
    {
        private AMMenuAbstractCommand command;

		public AMMenuItemType Type { get; set; }

        public AMMenuItem(AMMenuCommandView commandView)
            : base(commandView.Text, commandView.Image)
        {
            this.command = commandView.Command;
            Click += AMContextMenuItemClick;
        }

		/// <summary>
		/// Uses async void because it is an event handler. Only AmLicenseException is caught here.
		/// </summary>
		private async void AMContextMenuItemClick(object sender, EventArgs e)
		{
			try
			{
                await command.Execute();
			}
            catch (AmLicenseException exception)
            {
                AMMessageBox.ShowErrorMessage(exception.Message);
            }
        }

        /// <summary>
        /// An explicit re-implementation, so disposing through IDisposable first unhooks the click
        /// handler and drops the command before the base item is disposed.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Click -= this.AMContextMenuItemClick;
            this.command = null;
            base.Dispose();
        }
	}
}
