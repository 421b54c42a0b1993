/*
 * Static helpers that show the program's message boxes with a single shared caption and a fixed
 * icon for each kind: warning, error, info or question. Methods with the "Ex" suffix, and
 * ShowConfirmation, go through AMMessageBoxEx and return AMDialogResult. The rest call
 * RadMessageBox and return the standard DialogResult. Overloads that take a window pass it on as
 * the owner.
 */
using System;
using System.Windows.Forms;
using BraviDor.UI.Controls.Properties;
using Telerik.WinControls;

namespace BraviDor.UI.Controls
{
    public class AMMessageBox
    {

        /// <summary>
        /// Returns AMDialogResult because it uses AMMessageBoxEx with only the OK button.
        /// </summary>
        public static AMDialogResult ShowWarningMessageEx(string text)
        {
            return AMMessageBoxEx.Show(text, Messages.DefaultDialogCaption, AMMessageBoxButtons.OK, RadMessageIcon.Exclamation);
        }

        public static AMDialogResult ShowWarningMessageEx(IWin32Window owner, string text)
        {
            return AMMessageBoxEx.Show(owner, text, Messages.DefaultDialogCaption, AMMessageBoxButtons.OK, RadMessageIcon.Exclamation);
        }

        public static DialogResult ShowWarningMessage(string text)
        {
            return RadMessageBox.Show(text, Messages.DefaultDialogCaption, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
        }

        public static DialogResult ShowWarningMessage(IWin32Window window, string text)
        {
            return RadMessageBox.Show(window, text, Messages.DefaultDialogCaption, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
        }

        /// <summary>
        /// Lets the caller pick the buttons while keeping the warning icon and caption.
        /// </summary>
        public static DialogResult ShowWarningMessage(string text, MessageBoxButtons buttons)
        {
            return RadMessageBox.Show(text, Messages.DefaultDialogCaption, buttons, RadMessageIcon.Exclamation);
        }
        
        public static DialogResult ShowErrorMessage(string text)
        {
            return RadMessageBox.Show(text, Messages.DefaultDialogCaption, MessageBoxButtons.OK, RadMessageIcon.Error);
        }
        
         /// <summary>
         /// Only exception.Message is shown; the type, inner exceptions and stack trace are not.
         /// </summary>
         public static DialogResult ShowErrorMessage(Exception exception)
        {
            return RadMessageBox.Show(exception.Message, Messages.DefaultDialogCaption, MessageBoxButtons.OK, RadMessageIcon.Error);
        }

        public static DialogResult ShowErrorMessage(IWin32Window window, string text)
        {
            return RadMessageBox.Show(window, text, Messages.DefaultDialogCaption, MessageBoxButtons.OK, RadMessageIcon.Error);
        }

        public static DialogResult ShowMessage(IWin32Window window, string text)
        {
            return RadMessageBox.Show(window, text, Messages.DefaultDialogCaption, MessageBoxButtons.OK, RadMessageIcon.Info);
        }
        
        public static DialogResult ShowMessage(string text)
        {
            return RadMessageBox.Show(text, Messages.DefaultDialogCaption, MessageBoxButtons.OK, RadMessageIcon.Info);
        }

        /// <summary>
        /// Offers four answers, so callers can apply one choice to a whole batch via YesToAll or
        /// NoToAll.
        /// </summary>
        public static AMDialogResult ShowConfirmation(string text)
        {
            return AMMessageBoxEx.Show(text, Messages.DefaultDialogCaption, AMMessageBoxButtons.YesToAllYesNoNotoAll, RadMessageIcon.Question);
        }

        /// <summary>
        /// Defaults to Yes/No buttons when none are given.
        /// </summary>
        public static DialogResult ShowConfirmationMessage(string text, MessageBoxButtons buttons = MessageBoxButtons.YesNo)
        {
            return RadMessageBox.Show(text, Messages.DefaultDialogCaption, buttons, RadMessageIcon.Question);
        }
    }

    /// <summary>
    /// Indicates the set of buttons that appear on the <see cref="AMMessageBox"/>.
    /// </summary>
    public enum AMMessageBoxButtons
    {
        /// <summary>
        /// Yes to all, Yes, No and No to all, matching the four AMDialogResult values.
        /// </summary>
        YesToAllYesNoNotoAll,
        OK
    }

    /// <summary>
    /// Indicates the return value of an <see cref="AMMessageBox"/>. 
    /// </summary>
    public enum AMDialogResult
    {
        /// <summary>
        /// Answers returned by AMMessageBoxEx; there is no separate OK value.
        /// </summary>
        YesToAll,
        Yes,
        No,
        NoToAll
    }
}
