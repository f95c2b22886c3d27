using System.Drawing;
using System.Windows.Forms;

namespace ZenviNia
{
    /// <summary>
    /// サブPC削除確認画面（OKでDialogResult.OKを返す）
    /// </summary>
    public class RemoveSubPC : Form
    {
        protected enum WordId
        {
            removeSubPCTitle = 6000001,     //削除確認ウィンドウタイトル
            removeSubPCMsg = 6000002,       //削除確認ウィンドウメッセージ
            removeSubPCName = 6000003,      //削除実行装置名
            buttonOK = 7000001,             //OK判定ボタン
            buttonCancel = 7000002,         //Cancel判定ボタン
        }

        public RemoveSubPC(WordingCtrl langFile, XmlCtrl xmlCtrl, string pcName)
        {
            this.Text = langFile.GetSentence((int)WordId.removeSubPCTitle);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, 120);

            Label message = new Label();
            message.Text = langFile.GetSentence((int)WordId.removeSubPCMsg) + "\n"
                + langFile.GetSentence((int)WordId.removeSubPCName) + " " + pcName;
            message.Location = new Point(20, 15);
            message.Size = new Size(320, 50);
            this.Controls.Add(message);
            ConfirmButtons.Add(this, langFile.GetSentence((int)WordId.buttonOK), langFile.GetSentence((int)WordId.buttonCancel));
        }
    }

    /// <summary>
    /// OK / Cancel ボタンの配置（確認ダイアログ共通）
    /// </summary>
    static class ConfirmButtons
    {
        public static void Add(Form form, string okText, string cancelText)
        {
            Button ok = new Button { Text = okText, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = cancelText, DialogResult = DialogResult.Cancel };
            ok.Location = new Point(form.ClientSize.Width - 180, form.ClientSize.Height - 40);
            cancel.Location = new Point(form.ClientSize.Width - 95, form.ClientSize.Height - 40);
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
        }
    }
}
