/*
 * Shows a confirmation dialog naming the sub-PC to be removed, with buttons added by
 * DialogLayout.AddConfirmButtons. The caller acts on the dialog's result.
 */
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
            DialogLayout.Setup(this, langFile.GetSentence((int)WordId.removeSubPCTitle), new Size(360, 120), FormStartPosition.CenterParent);

            Label message = new Label();
            // The message has two lines: the prompt, then the device-name caption followed by a
            // space and pcName.
            message.Text = langFile.GetSentence((int)WordId.removeSubPCMsg) + "\n"
                + langFile.GetSentence((int)WordId.removeSubPCName) + " " + pcName;
            message.Location = new Point(20, 15);
            // A fixed 320×50 area leaves room for both lines inside the 360×120 dialog.
            message.Size = new Size(320, 50);
            this.Controls.Add(message);
            DialogLayout.AddConfirmButtons(this, langFile.GetSentence((int)WordId.buttonOK), langFile.GetSentence((int)WordId.buttonCancel));
        }
    }
}
