/*
 * Builds a fixed-size OK/Cancel dialog centred on its parent, whose title, message and button
 * captions are all looked up in the wording file by number, so the text follows whatever language
 * that file has selected.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNia
{
    /// <summary>
    /// エージェント更新実行の確認画面（OK / Cancel）
    /// </summary>
    public class updateConfirmation : Form
    {
        /// <summary>
        /// Each value is a sentence number passed to WordingCtrl.GetSentence; changing one changes
        /// which wording entry is shown, not the layout.
        /// </summary>
        protected enum WordId
        {
            confirmationOKCancel = 3000040,         //OKCancelダイアログタイトル
            synchronizationConfirmation = 3000039,  //実行確認
            buttonOK = 7000001,                     //OK判定ボタン
            buttonCancel = 7000002,                 //Cancel判定ボタン
        }

        public updateConfirmation(LogCtrl logCtrl, WordingCtrl langFile, XmlCtrl xmlCtrl)
        {
            DialogLayout.Setup(this, langFile.GetSentence((int)WordId.confirmationOKCancel), new Size(360, 100), FormStartPosition.CenterParent);

            Label message = new Label();
            message.Text = langFile.GetSentence((int)WordId.synchronizationConfirmation);
            message.Location = new Point(20, 15);
            message.Size = new Size(320, 30);
            this.Controls.Add(message);
            DialogLayout.AddConfirmButtons(this, langFile.GetSentence((int)WordId.buttonOK), langFile.GetSentence((int)WordId.buttonCancel));
        }
    }
}
