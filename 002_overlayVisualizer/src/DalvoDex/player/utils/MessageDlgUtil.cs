/*
 * Thin wrappers over MessageBox.Show. Each one fixes the button set and icon for one kind of
 * message. Overloads without a caption use the owner's Text as the caption. The confirm variants
 * return the DialogResult (Yes or No), and the rest return nothing.
 */
using System.Windows.Forms;

namespace DalvoDex.player.utils
{
    public class MessageDlgUtil
    {
        public static void ShowWarningMessage(Control owner, string message, string caption)
        {
            MessageBox.Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Yes/No with a warning icon, for confirming risky actions. The caller checks for
        /// DialogResult.Yes.
        /// </summary>
        public static DialogResult ShowConfirmMessage(Control owner, string message, string caption)
        {
            return MessageBox.Show(owner, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Same Yes/No prompt, but with an information icon.
        /// </summary>
        public static DialogResult ShowConfirmInfoMessage(Control owner, string message, string caption)
        {
            return MessageBox.Show(owner, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
        }

        public static void ShowErrorMessage(Control owner, string message, string caption)
        {
            MessageBox.Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Reads owner.Text for the caption, so owner must be non-null here and in the other
        /// caption-less overloads.
        /// </summary>
        public static DialogResult ShowConfirmMessage(Control owner, string message)
        {
            return ShowConfirmMessage(owner, message, owner.Text);
        }

        public static void ShowErrorMessage(Control owner, string message)
        {
            ShowErrorMessage(owner, message, owner.Text);
        }

        public static void ShowInfoMessage(Control owner, string message)
        {
            MessageBox.Show(owner, message, owner.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Has no owner, so the box is not tied to any window.
        /// </summary>
        public static void ShowInfoMessage(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

    }
}
