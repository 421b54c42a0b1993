/*
 * Lets the user pick an image, or a file with embedded icons, and saves it as a 16 by 16 PNG named
 * icon.png in the package folder. It then refreshes the whole menu and broadcasts. Executables,
 * libraries, control panel files and .ico files go through GetAssotiatedIcon, which extracts their
 * icons and asks the user to choose when there are several. Other files are decoded as images from
 * an in-memory copy of their bytes. Errors from either path are wrapped with the file name and
 * shown in a message box.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using BraviDor.Data;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.AMDialogs;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.Utilities;
using Image = System.Drawing.Image;

namespace BraviDor.UI.Controls.AMContextMenus.Commands.PackageCommands
{
	public class AMMenuSetIconCommand : AMMenuAbstractCommandWithBroadcasting
	{
		private readonly Package package;

		public AMMenuSetIconCommand(Package package)
		{
			this.package = package;
		}

		public override async Task Execute()
		{
			var dialog = new OpenFileDialog
			{
				Filter =
					"Common icon files|*.bmp;*.dll;*.exe;*.gif;*.ico;*.jpeg;*.jpg;*.png|Binary files (*.exe, *.dll, *.cpl)|*.exe;*.dll;*.cpl|Bitmap images (*.bmp)|*.bmp|GIF images (*.gif)|*.gif|Icon files (*.ico)|*.ico|JPEG images (*.jpeg, *.jpg)|*.jpg;*.jpeg|PNG images (*.png)|*.png",
				Title = Messages.AMMenuSetIconCommand_FileOpenDialog_SelectImage
			};

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				Image newIcon = null;
				MemoryStream ms = null;
				try
				{
					// The extension check ignores case; .gif, .bmp, .jpg, .jpeg and .png files
					// fall to the image branch.
					if (dialog.FileName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) || dialog.FileName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || dialog.FileName.EndsWith(".ico", StringComparison.OrdinalIgnoreCase) || dialog.FileName.EndsWith(".cpl", StringComparison.OrdinalIgnoreCase))
					{
						// A null icon means the file had no icon or the selection dialog was
						// cancelled. Returning inside the try still runs the finally block.
						using (var icon = GetAssotiatedIcon(dialog.FileName))
						{
							if (icon == null)
							{
								return;
							}
							// A 32 by 32 icon is scaled to 16 by 16. The bitmap is built before
							// the icon is disposed at the end of the using block.
							newIcon = icon.Width == 16 && icon.Height == 16 ? icon.ToBitmap() : new Bitmap(icon.ToBitmap(), 16, 16);
						}
					}
					else
					{
						try
						{
							// Reading the bytes first avoids holding the file open. The stream
							// stays open until finally, because Image.FromStream needs it for as
							// long as the image is used.
							ms = new MemoryStream(File.ReadAllBytes(dialog.FileName));
							newIcon = Image.FromStream(ms);
						}
						catch (Exception exception)
						{
							throw new Exception(string.Format(Messages.AMMenuSetIconCommand_CouldNotGetIcon, dialog.FileName), exception);
						}
					}
					// Scales images from the image branch; for example, a 48 by 32 PNG is
					// stretched to 16 by 16 without keeping its aspect ratio.
					if (newIcon.Width != 16 || newIcon.Height != 16)
					{
						newIcon = new Bitmap(newIcon, 16, 16);
					}

					string path = System.IO.Path.Combine(package.Path, "icon.png");
					// Image.Save overwrites any existing icon.png in the package path.
					newIcon.Save(path, ImageFormat.Png);
					// Guid.Empty requests the full-menu refresh, because no single item is
					// targeted.
					await AMMenuController.Controller.RefreshMenu(Guid.Empty);
					Broadcast();
				}
				catch (Exception dbException)
				{
					AMMessageBox.ShowErrorMessage(dbException);
				}
				finally
				{
					// Disposes the image and the stream on success, on failure and on the early
					// return alike.
					if (newIcon != null)
					{
						newIcon.Dispose();
					}
					ms?.Dispose();
				}
			}
		}

		private Icon GetAssotiatedIcon(string fileName)
		{
			try
			{
				var icons = AMIcon.ExtractIcons(fileName, true);
				// A null or empty result warns the user and returns null, which Execute treats as
				// nothing to do.
				if (icons == null || icons.Count == 0)
				{
					AMMessageBox.ShowWarningMessage(Messages.AMMenuSetIconCommand_FileHasNoIcon);
					return null;
				}
				
				Icon returningIcon = null;

				// With several icons the user picks one; cancelling the dialog leaves
				// returningIcon null.
				if (icons.Count > 1)
				{
					using (var selectIconDialog = new IconSelectionDialog())
					{
						selectIconDialog.Icons = icons;
						if (selectIconDialog.ShowDialog() == DialogResult.OK)
						{
							returningIcon = selectIconDialog.SelectedIcon;
						}
					}
				}
				else
				{
					returningIcon = icons[0];
				}
				return returningIcon;
			}
			catch (Exception exception)
			{
				// Any failure, including one from the selection dialog, is rethrown with the file
				// name, and Execute shows it to the user.
				throw new Exception(string.Format(Messages.AMMenuSetIconCommand_CouldNotGetIcon, fileName),exception);
			}
		}

		public override void UnExecute()
		{
			throw new NotImplementedException();
		}
	}
}
