/*
 * Shared setup for fixed-size dialogs: Setup sets the title, fixed border, start position and
 * client size, then AddConfirmButtons places OK and Cancel from the bottom-right corner. Call
 * Setup first, since the button positions come from the ClientSize it sets.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNia
{
    /// <summary>
    /// 固定枠ダイアログの共通設定（確認・バージョン・ユーザー登録画面）
    /// </summary>
    static class DialogLayout
    {
        public static void Setup(Form form, string title, Size clientSize, FormStartPosition position)
        {
            form.Text = title;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.StartPosition = position;
            form.ClientSize = clientSize;
        }

        /// <summary>
        /// OK / Cancel ボタンの配置（確認ダイアログ共通）
        /// </summary>
        public static void AddConfirmButtons(Form form, string okText, string cancelText)
        {
            Button ok = new Button { Text = okText, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = cancelText, DialogResult = DialogResult.Cancel };
            // With a 400x150 client area, OK lands at (220,110) and Cancel at (305,110); they keep
            // those positions if the form is resized later.
            ok.Location = new Point(form.ClientSize.Width - 180, form.ClientSize.Height - 40);
            cancel.Location = new Point(form.ClientSize.Width - 95, form.ClientSize.Height - 40);
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            // Enter and Escape then close the dialog with the matching DialogResult.
            form.AcceptButton = ok;
            form.CancelButton = cancel;
        }
    }
}
