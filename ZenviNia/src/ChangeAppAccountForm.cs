/*
 * Dialog that replaces the stored login user name and password once the user retypes the current
 * password. The constructor sets the captions from WordingCtrl and configures the text boxes, then
 * leaves OK disabled. Every text change, and every background-color change on the three validated
 * boxes, re-runs ChangeEnableOKButton. OK is enabled only when those three boxes show a LightGreen
 * background and the current-password box is not empty. On click, btnOK_Click compares the typed
 * current password with the one passed in, and only on a match does it write the new pair through
 * XmlCtrl, save it, log and close with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNia
{
    /// <summary>
    /// 起動ユーザ変更画面
    /// </summary>
    public partial class ChangeAppAccountForm : CmnForm
    {
        #region 公開列挙体
        /// <summary>
        /// DispWay(0:起動ユーザ情報の変更)
        /// </summary>
        public enum DisplayStyle
        {
            /// <summary>
            /// 起動ユーザ情報の変更
            /// </summary>
            ChangeUserPassword,
            /// <summary>
            /// パスワード変更
            /// </summary>
            ChangePassword
        };
        #endregion

        #region ワーディングID
        /// <summary>
        /// ワーディングID
        /// </summary>
        protected enum eWordIDs
        {
            /// <summary>
            /// Values are wording IDs passed as int to m_langFile.GetSentence, so each member only
            /// selects which sentence a control, message box or log entry receives.
            /// </summary>
            Dummy = 0,
            lblMainTitle = 301000036,
            lblMenuChangeLoginUser = 301000038,
            lblNewUserName5to14Chars = 301000022,
            lblCurrentPassword = 301000023,
            lblNewPassword5to8Chars = 301000024,
            lblRetypeNewPassword = 301000025,
            lblDescPwdRule = 900118163,
            lblStorage = 301000031,
            lblBtnOK = 7000001,
            lblBtnCancel = 7000002,
            lblInputError = 140000002,
            msgErrInputInvalidValue = 301000057,
            chkPasswordDisplayChange = 900118162,
            logPassChangeSuccess = 9000012,
            logPassChangeFailure = 9000013,
        }
        #endregion

        #region 公開プロパティ
        /// <summary>
        /// 起動ユーザ
        /// </summary>
        public string NewUserName
        {
            get
            {
                return txtUserName.Text;
            }
            set
            {
                // Assigning a different value raises the box's TextChanged, which re-runs
                // ChangeEnableOKButton through UserAccount_TextChanged, so a preset name updates
                // the OK state at once.
                txtUserName.Text = value;
            }
        }

        /// <summary>
        /// パスワード
        /// </summary>
        public string NewPassword
        {
            get
            {
                // There is no setter, so the value can only come from typing; callers read it
                // after the dialog returns OK.
                return txtNewPasswd.Text;
            }
        }
        #endregion

        #region 非公開変数
        /// <summary>
        /// Set from the six-argument constructor; the five-argument constructor passes an empty
        /// string here.
        /// </summary>
        private string m_strCurUser; // 変更前のユーザ
        /// <summary>
        /// btnOK_Click needs the typed current password to equal this exactly, using an ordinal,
        /// case-sensitive comparison.
        /// </summary>
        private string m_strCurPass; // 変更前のパスワード
        /// <summary>
        /// The logger, the wording source and the XML store are all supplied by the caller and used
        /// without null checks: captions and messages go through m_langFile, the new login goes
        /// through m_xmlCtrl, and the success and failure entries go through m_logCtrl.
        /// </summary>
        private LogCtrl m_logCtrl; // ログ
        private WordingCtrl m_langFile; // ワーディング
        private XmlCtrl m_xmlCtrl; // XMLファイル

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="eStyle"></param>
        /// <param name="strCurPass"></param>
        /// <param name="logCtrl"></param>
        /// <param name="langFile"></param>
        /// <param name="xmlCtrl"></param>
        public ChangeAppAccountForm(DisplayStyle eStyle, string strCurPass, LogCtrl logCtrl, WordingCtrl langFile, XmlCtrl xmlCtrl) : this(eStyle, "", strCurPass, logCtrl, langFile, xmlCtrl) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="eStyle"></param>
        /// <param name="strCurUser"></param>
        /// <param name="strCurPass"></param>
        /// <param name="logCtrl"></param>
        /// <param name="langFile"></param>
        /// <param name="xmlCtrl"></param>
        public ChangeAppAccountForm(DisplayStyle eStyle, string strCurUser, string strCurPass, LogCtrl logCtrl, WordingCtrl langFile, XmlCtrl xmlCtrl)
        {
            // Must run first, because the designer code creates every control that the lines below
            // read or configure.
            InitializeComponent();

            //ログ
            m_logCtrl = logCtrl;
            //ワーディング
            m_langFile = langFile;
            //XMLファイル
            m_xmlCtrl = xmlCtrl;
            //起動ユーザ情報設定
            this.lblMainTitle.Text = m_langFile.GetSentence((int)eWordIDs.lblMainTitle);
            //新しいユーザ名
            this.labelUserName.Text = m_langFile.GetSentence((int)eWordIDs.lblNewUserName5to14Chars);
            //現在のパスワード
            this.labelCurPassword.Text = m_langFile.GetSentence((int)eWordIDs.lblCurrentPassword);
            //新しいパスワード
            this.labelNewPassword.Text = m_langFile.GetSentence((int)eWordIDs.lblNewPassword5to8Chars);
            //新しいパスワード(再入力)
            this.labelConfirmPassword.Text = m_langFile.GetSentence((int)eWordIDs.lblRetypeNewPassword);
            //パスワード規則の説明
            this.lblDescPwdRule.Text = m_langFile.GetSentence((int)eWordIDs.lblDescPwdRule);
            this.lblStorage.Text = m_langFile.GetSentence((int)eWordIDs.lblStorage);
            //OK
            this.btnOK.Text = m_langFile.GetSentence((int)eWordIDs.lblBtnOK);
            //キャンセル
            this.btnCancel.Text = m_langFile.GetSentence((int)eWordIDs.lblBtnCancel);
            //表示切替
            this.chkPasswordDisplayChange.Text = m_langFile.GetSentence((int)eWordIDs.chkPasswordDisplayChange);
            // The window title comes from the wording file and replaces the designer's placeholder
            // text.
            this.Text = m_langFile.GetSentence((int)eWordIDs.lblMenuChangeLoginUser);

            // These are kept for the life of the dialog, and the stored password is the reference
            // value for the check in btnOK_Click.
            m_strCurUser = strCurUser;
            m_strCurPass = strCurPass;

            // These lines run after InitializeComponent, so they replace the designer's MaxLength
            // values of 14 and 8 with 32. The user name gets digit and letter flags (1 | 2 = 3),
            // the PSSCT user symbol string and a required length of 5 to 32.
            txtUserName.SetInputMode((int)(CheckParam.eChars.Numeric | CheckParam.eChars.Alpha), CheckParam.ValidSpecialStringsPSSCTAccessUserName);
            txtUserName.InputTarget = (int)TextBoxExtUserPass.InputTaget.User;
            txtUserName.MaxLength = (int)CheckParam.MaxSize.DeviceAccessUserNameLength;
            txtUserName.RequiredMinimum = (int)CheckParam.MinSize.RegistUserNameLength;
            txtUserName.RequiredMaximum = (int)CheckParam.MaxSize.RegistUserNameLength;
            // Watching BackColor is how the form learns the text box's own verdict on its content;
            // ChangeEnableOKButton reads that color.
            txtUserName.BackColorChanged += TextBox_BackColorChanged;

            // The current-password box is a plain TextBoxExt. It gets character and length limits
            // but no required range, no pair and no BackColor hook, so OK only needs it to be
            // non-empty, and the real value is checked on click.
            txtCurPasswd.SetInputMode((int)(CheckParam.eChars.Numeric | CheckParam.eChars.Alpha), CheckParam.ValidSpecialStringsPSSCTAccessUserName);
            txtCurPasswd.MaxLength = (int)CheckParam.MaxSize.DeviceAccessPasswordLength;

            txtNewPasswd.SetInputMode((int)(CheckParam.eChars.Numeric | CheckParam.eChars.Alpha), CheckParam.ValidSpecialStringsPSSCTAccessPassword);
            // The new password must be 8 to 32 characters and uses the three-type mix rule that
            // CheckParam.PasswordEffectCheck applies.
            txtNewPasswd.InputTarget = (int)TextBoxExtUserPass.InputTaget.Password;
            txtNewPasswd.MaxLength = (int)CheckParam.MaxSize.DeviceAccessPasswordLength;
            txtNewPasswd.RequiredMinimum = (int)CheckParam.MinSize.RegistPasswordLength;
            txtNewPasswd.RequiredMaximum = (int)CheckParam.MaxSize.RegistPasswordLength;
            txtNewPasswd.PasswordType = (int)CheckParam.ePasswordType.AlphaNumericSign_3TypesMix;
            // The new and confirm boxes are each given the other as PairTxtPassword, so both
            // directions are linked.
            txtNewPasswd.PairTxtPassword = txtConfirmNewPasswd;
            txtNewPasswd.BackColorChanged += TextBox_BackColorChanged;

            txtConfirmNewPasswd.SetInputMode((int)(CheckParam.eChars.Numeric | CheckParam.eChars.Alpha), CheckParam.ValidSpecialStringsPSSCTAccessPassword);
            // The confirm box is marked as RePassword and uses the same limits. It has no
            // PasswordType here, so the designer's None stays in effect.
            txtConfirmNewPasswd.InputTarget = (int)TextBoxExtUserPass.InputTaget.RePassword;
            txtConfirmNewPasswd.MaxLength = (int)CheckParam.MaxSize.DeviceAccessPasswordLength;
            txtConfirmNewPasswd.RequiredMinimum = (int)CheckParam.MinSize.RegistPasswordLength;
            txtConfirmNewPasswd.RequiredMaximum = (int)CheckParam.MaxSize.RegistPasswordLength;
            txtConfirmNewPasswd.PairTxtPassword = txtNewPasswd;
            txtConfirmNewPasswd.BackColorChanged += TextBox_BackColorChanged;

            // OK starts disabled because no box has been validated yet, and AcceptButton routes
            // the Enter key to this button.
            this.btnOK.Enabled = false;
            this.AcceptButton = this.btnOK;
        }
        #endregion

        #region 共通のダイアログ表示
        /// <summary>
        /// 共通のダイアログ表示
        /// </summary>
        /// <param name="nMsgWordID"></param>
        /// <param name="nTitleWordID"></param>
        protected void ShowMsg(int nMsgWordID, int nTitleWordID)
        {
            // The message ID is resolved first and the title ID second. Passing this as the owner
            // keeps the warning modal over the dialog.
            MessageBox.Show(this,
                            m_langFile.GetSentence(nMsgWordID),
                            m_langFile.GetSentence(nTitleWordID),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button1);
        }
        #endregion

        #region OKボタン処理
        /// <summary>
        /// OKボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // On a mismatch, focus returns to the current-password box and the method exits
            // without setting DialogResult, so the dialog stays open for another try and nothing
            // is saved.
            if (m_strCurPass != txtCurPasswd.Text)
            {
                txtCurPasswd.Focus();
                ShowMsg((int)eWordIDs.msgErrInputInvalidValue, (int)eWordIDs.lblInputError);
                m_logCtrl.WriteLog(m_langFile.GetSentence((int)eWordIDs.logPassChangeFailure), LogCtrl.LogLevel.debug, "-", "-", "-");
                return;
            }
            // Both values are set before SaveXMLDoc, so the saved document holds the new name and
            // password together. There is no try block, so an exception from XmlCtrl leaves this
            // handler before the success log is written.
            m_xmlCtrl.SetLoginID(txtUserName.Text);
            m_xmlCtrl.SetLoginPassword(txtNewPasswd.Text);
            m_xmlCtrl.SaveXMLDoc();
            m_logCtrl.WriteLog(m_langFile.GetSentence((int)eWordIDs.logPassChangeSuccess), LogCtrl.LogLevel.debug, "-", "-", "-");
            // Setting DialogResult closes the dialog when it was shown with ShowDialog, and
            // callers can then read NewUserName and NewPassword.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        #endregion

        #region ユーザ情報チェック
        /// <summary>
        /// ユーザ情報チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserAccount_TextChanged(object sender, EventArgs e)
        {
            // The designer wires all four text boxes here, including the current-password box,
            // whose emptiness is part of the check.
            btnOK.Enabled = ChangeEnableOKButton();
        }

        /// <summary>
        /// ユーザ情報背景チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_BackColorChanged(object sender, EventArgs e)
        {
            // The constructor registers this handler for the user-name, new-password and confirm
            // boxes only.
            btnOK.Enabled = ChangeEnableOKButton();
        }

        /// <summary>
        /// OKボタン制御
        /// </summary>
        /// <returns></returns>
        private bool ChangeEnableOKButton()
        {
            // The result starts as true and each failing test clears it. For example, three
            // LightGreen boxes with an empty current-password box still give false.
            bool ret = true;
            // LightGreen is the only color read as valid, so any other color, including the
            // designer's White, keeps OK disabled.
            if (txtUserName.BackColor != Color.LightGreen)
            {
                ret = false;
            }
            if (txtNewPasswd.BackColor != Color.LightGreen)
            {
                ret = false;
            }
            if (txtConfirmNewPasswd.BackColor != Color.LightGreen)
            {
                ret = false;
            }
            if (txtCurPasswd.Text.Length == 0)
            {
                ret = false;
            }

            return ret;
        }
        #endregion

        #region パスワードの表示切替
        /// <summary>
        /// パスワードの表示切替
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkPasswordDisplayChange_CheckedChanged(object sender, EventArgs e)
        {
            // The cast assumes the sender is a CheckBox, and chkPasswordDisplayChange is the only
            // control wired to this handler.
            CheckBox checkBox = (CheckBox)sender;
            if (checkBox.Checked)
            {
                // Checked shows plain text in the three password boxes. The user-name box was
                // never masked, so it is left alone.
                txtCurPasswd.UseSystemPasswordChar = false;
                txtNewPasswd.UseSystemPasswordChar = false;
                txtConfirmNewPasswd.UseSystemPasswordChar = false;
            }
            else
            {
                txtCurPasswd.UseSystemPasswordChar = true;
                txtNewPasswd.UseSystemPasswordChar = true;
                txtConfirmNewPasswd.UseSystemPasswordChar = true;
            }
        }
        #endregion
    }
}
