/*
 * Shared layout for the small input dialogs. layout places the given controls, adds OK and Cancel
 * buttons below the lowest one, and sizes and styles the form. Callers then use okButton to attach
 * their checking handler to OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DalvoDex.player
{
    /// <summary>
    /// 入力ダイアログ（ShareCodeForm、CommandFilterDlg、SelectHistoryList、EditHistoryDlg）の共通の配置
    /// </summary>
    internal static class DialogUtils
    {
        // 入力欄を並べ、その下にOK・キャンセルボタンを置く
        internal static void layout(Form form, string title, params Control[] controls)
        {
            // Controls must already have their bounds set. For example, if the lowest control ends
            // at 60, the buttons sit at y 75 and the client height is 110.
            int bottom = 0;
            foreach (Control control in controls)
            {
                bottom = System.Math.Max(bottom, control.Bottom);
            }
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Name = "btnOk", Bounds = new Rectangle(150, bottom + 15, 75, 25) };
            Button btnCancel = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel, Name = "btnCancel", Bounds = new Rectangle(235, bottom + 15, 75, 25) };
            form.Text = title;
            form.ClientSize = new Size(320, bottom + 50);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.StartPosition = FormStartPosition.CenterParent;
            // Enter clicks OK and Esc clicks Cancel; okButton relies on AcceptButton, so layout
            // must run before it.
            form.AcceptButton = btnOk;
            form.CancelButton = btnCancel;
            form.Controls.AddRange(controls);
            form.Controls.Add(btnOk);
            form.Controls.Add(btnCancel);
        }

        internal static Button okButton(Form form)
        {
            // If layout has not run, AcceptButton is null and this returns null.
            return (Button)form.AcceptButton;
        }
    }
}
