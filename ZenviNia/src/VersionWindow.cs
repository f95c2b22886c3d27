/*
 * Shows a small dialog with the product name and version, closed by its OK button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNia
{
    /// <summary>
    /// バージョン情報ウィンドウ（プログラム名とバージョンを表示し、OKで閉じる）
    /// </summary>
    public class VersionWindow : Form
    {
        protected enum WordId
        {
            versionDisplayTitle = 8000002,  //バージョン情報（&A）
            buttonOK = 7000001,             //OK判定ボタン
        }

        public VersionWindow(WordingCtrl langFile, XmlCtrl xmlCtrl)
        {
            DialogLayout.Setup(this, langFile.GetSentence((int)WordId.versionDisplayTitle), new Size(360, 110), FormStartPosition.CenterScreen);

            Label versionLabel = new Label();
            // Name and version come from Application.ProductName and ProductVersion, which read
            // the assembly's product metadata rather than the settings file.
            versionLabel.Text = Application.ProductName + "  Version " + Application.ProductVersion;
            versionLabel.Location = new Point(20, 25);
            versionLabel.AutoSize = true;

            Button okButton = new Button();
            okButton.Text = langFile.GetSentence((int)WordId.buttonOK);
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(140, 70);

            this.Controls.Add(versionLabel);
            this.Controls.Add(okButton);
            // OK is the AcceptButton and carries DialogResult.OK, so either Enter or a click
            // closes the dialog.
            this.AcceptButton = okButton;
        }
    }
}
