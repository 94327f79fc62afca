// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System.Windows.Forms;
using Lorvirix.Globalization;

namespace Lorvirix.Dialogs
{
    /// <summary>The answer to a message dialog.</summary>
    public enum MessageDialogResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No
    }

    /// <summary>
    /// Message boxes captioned with the application's name. The text is translated (a text
    /// without an entry shows as given).
    /// </summary>
    public static class MessageDialog
    {
        public static MessageDialogResult ShowInformation(string text)
        {
            return ShowInformation(null, text);
        }

        public static MessageDialogResult ShowInformation(IWin32Window owner, string text)
        {
            return Show(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static MessageDialogResult ShowWarning(string text)
        {
            return ShowWarning(null, text);
        }

        public static MessageDialogResult ShowWarning(IWin32Window owner, string text)
        {
            return Show(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static MessageDialogResult ShowError(string text)
        {
            return ShowError(null, text);
        }

        public static MessageDialogResult ShowError(IWin32Window owner, string text)
        {
            return Show(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static MessageDialogResult ShowQuestion(string text)
        {
            return ShowQuestion(null, text);
        }

        /// <summary>Asks a yes/no question; the answer is Yes or No.</summary>
        public static MessageDialogResult ShowQuestion(IWin32Window owner, string text)
        {
            return Show(owner, text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        internal static MessageDialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            text = LocalizationManager.Localize(text);
            DialogResult result = owner == null
                ? MessageBox.Show(text, LorvirixApplication.Name, buttons, icon)
                : MessageBox.Show(owner, text, LorvirixApplication.Name, buttons, icon);

            switch (result)
            {
                case DialogResult.OK:
                    return MessageDialogResult.OK;
                case DialogResult.Cancel:
                    return MessageDialogResult.Cancel;
                case DialogResult.Yes:
                    return MessageDialogResult.Yes;
                case DialogResult.No:
                    return MessageDialogResult.No;
                default:
                    return MessageDialogResult.None;
            }
        }
    }
}
