/*
 * Builds the first-run dialog where the user chooses a user name and password for this tool. Three
 * validating text boxes report their state only through BackColor, and the form enables OK only
 * when all three show LightGreen. OK encrypts both values into XmlCtrl, saves the settings file
 * and closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNia
{
    /// <summary>
    /// 初回起動時のユーザー情報（ユーザー名・パスワード）登録画面
    /// </summary>
    public class EntryAppAccountForm : CmnForm
    {
        /// <summary>
        /// Wording IDs passed to WordingCtrl.GetSentence. 7000001 and 7000002 are the same
        /// OK/Cancel IDs the other dialogs use.
        /// </summary>
        protected enum eWordIDs
        {
            lblMainTitle            = 301000043,    //本ツールの起動ユーザー情報設定を行ってください。
            lblNewUserName5to14Chars= 301000022,    //新しいユーザー名：
            lblNewPassword5to8Chars = 301000024,    //新しいパスワード：
            lblRetypeNewPassword    = 301000025,    //新しいパスワード(再入力)：
            lblDescPwdRule          = 301000030,    //*3種混合で入力してください。
            lblStorage              = 301000031,    //ユーザー名、パスワードは忘れないように保管してください。
            lblBtnOK                = 7000001,      //OK
            lblBtnCancel            = 7000002,      //キャンセル
        }

        /// <summary>
        /// Settings store kept from the constructor so btnOK_Click can write the new account into
        /// it.
        /// </summary>
        private XmlCtrl m_xmlCtrl;
        private TextBoxExtUserPass txtUserName = new TextBoxExtUserPass();
        private TextBoxExtUserPass txtNewPasswd = new TextBoxExtUserPass();
        private TextBoxExtUserPass txtConfirmNewPasswd = new TextBoxExtUserPass();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public EntryAppAccountForm(LogCtrl logCtrl, WordingCtrl langFile, XmlCtrl xmlCtrl)
        {
            m_xmlCtrl = xmlCtrl;

            // DialogLayout.Setup gets the localized title, a 460×230 size and a screen-centred
            // start position. The controls below are placed with absolute coordinates inside that
            // area.
            DialogLayout.Setup(this, langFile.GetSentence((int)eWordIDs.lblMainTitle), new Size(460, 230), FormStartPosition.CenterScreen);

            // Rows are 30 pixels apart: a label's top is 18 + row*30 and its box's top is 15 +
            // row*30. Row 2 therefore sits at 78/75, and the two note labels at 115 and 140 fall
            // below it.
            AddRow(0, langFile.GetSentence((int)eWordIDs.lblNewUserName5to14Chars), txtUserName);
            AddRow(1, langFile.GetSentence((int)eWordIDs.lblNewPassword5to8Chars), txtNewPasswd);
            AddRow(2, langFile.GetSentence((int)eWordIDs.lblRetypeNewPassword), txtConfirmNewPasswd);
            AddLabel(langFile.GetSentence((int)eWordIDs.lblDescPwdRule), 115);
            AddLabel(langFile.GetSentence((int)eWordIDs.lblStorage), 140);

            // ユーザー名・新しいパスワードはChangeAppAccountFormと同じ入力規則
            txtUserName.SetInputMode((int)(CheckParam.eChars.Numeric | CheckParam.eChars.Alpha), CheckParam.ValidSpecialStringsPSSCTAccessUserName);
            txtUserName.InputTarget = (int)TextBoxExtUserPass.InputTaget.User;
            txtUserName.MaxLength = (int)CheckParam.MaxSize.RegistUserNameLength;
            txtUserName.RequiredMinimum = (int)CheckParam.MinSize.RegistUserNameLength;
            txtUserName.RequiredMaximum = (int)CheckParam.MaxSize.RegistUserNameLength;

            txtNewPasswd.SetInputMode((int)(CheckParam.eChars.Numeric | CheckParam.eChars.Alpha), CheckParam.ValidSpecialStringsPSSCTAccessPassword);
            txtNewPasswd.InputTarget = (int)TextBoxExtUserPass.InputTaget.Password;
            txtNewPasswd.MaxLength = (int)CheckParam.MaxSize.RegistPasswordLength;
            txtNewPasswd.RequiredMinimum = (int)CheckParam.MinSize.RegistPasswordLength;
            txtNewPasswd.RequiredMaximum = (int)CheckParam.MaxSize.RegistPasswordLength;
            txtNewPasswd.PasswordType = (int)CheckParam.ePasswordType.AlphaNumericSign_3TypesMix;
            txtNewPasswd.UseSystemPasswordChar = true;
            // Each password box gets the other as PairTxtPassword, so the new and retyped
            // passwords are linked in both directions.
            txtNewPasswd.PairTxtPassword = txtConfirmNewPasswd;

            txtConfirmNewPasswd.SetInputMode((int)(CheckParam.eChars.Numeric | CheckParam.eChars.Alpha), CheckParam.ValidSpecialStringsPSSCTAccessPassword);
            txtConfirmNewPasswd.InputTarget = (int)TextBoxExtUserPass.InputTaget.RePassword;
            txtConfirmNewPasswd.MaxLength = (int)CheckParam.MaxSize.RegistPasswordLength;
            txtConfirmNewPasswd.RequiredMinimum = (int)CheckParam.MinSize.RegistPasswordLength;
            txtConfirmNewPasswd.RequiredMaximum = (int)CheckParam.MaxSize.RegistPasswordLength;
            txtConfirmNewPasswd.UseSystemPasswordChar = true;
            txtConfirmNewPasswd.PairTxtPassword = txtNewPasswd;

            // All three boxes signal validity only through their background colour. This one
            // handler therefore re-evaluates the OK button whenever any of them changes.
            txtUserName.BackColorChanged += TextBox_BackColorChanged;
            txtNewPasswd.BackColorChanged += TextBox_BackColorChanged;
            txtConfirmNewPasswd.BackColorChanged += TextBox_BackColorChanged;

            btnOK.Text = langFile.GetSentence((int)eWordIDs.lblBtnOK);
            btnOK.Location = new Point(270, 185);
            // OK starts disabled and becomes usable only after TextBox_BackColorChanged sees all
            // three boxes valid.
            btnOK.Enabled = false;
            btnOK.Click += btnOK_Click;
            btnCancel.Text = langFile.GetSentence((int)eWordIDs.lblBtnCancel);
            btnCancel.Location = new Point(360, 185);
            // Cancel needs no handler. Its DialogResult closes the modal dialog with Cancel, and
            // nothing is written to the settings.
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        private void AddRow(int row, string labelText, TextBoxExtUserPass textBox)
        {
            AddLabel(labelText, 18 + row * 30);
            textBox.Location = new Point(250, 15 + row * 30);
            textBox.Width = 190;
            this.Controls.Add(textBox);
        }

        private void AddLabel(string text, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.Location = new Point(15, top);
            label.AutoSize = true;
            this.Controls.Add(label);
        }

        /// <summary>
        /// Recomputed from scratch on every colour change, so a box turning back from LightGreen
        /// disables OK again. Any other colour counts as invalid.
        /// </summary>
        private void TextBox_BackColorChanged(object sender, EventArgs e)
        {
            // 3項目とも有効（LightGreen）の場合のみOKを有効にする
            btnOK.Enabled = txtUserName.BackColor == Color.LightGreen
                && txtNewPasswd.BackColor == Color.LightGreen
                && txtConfirmNewPasswd.BackColor == Color.LightGreen;
        }

        /// <summary>
        /// SetLoginID and SetLoginPassword only change the in-memory XML, storing hex ciphertext;
        /// SaveXMLDoc then writes the file. DialogResult is set last, so the dialog closes only
        /// after the save, and an exception while saving leaves it open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            m_xmlCtrl.SetLoginID(txtUserName.Text);
            m_xmlCtrl.SetLoginPassword(txtNewPasswd.Text);
            m_xmlCtrl.SaveXMLDoc();
            this.DialogResult = DialogResult.OK;
        }
    }
}
