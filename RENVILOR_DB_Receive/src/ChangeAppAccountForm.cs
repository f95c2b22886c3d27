/*
 * Runs a modal dialog that changes the login password stored through XmlCtrl. The constructor
 * builds the designer controls, replaces their texts with strings looked up by the wording IDs in
 * eWordIDs, and sets the input rules on the three password boxes. Typing in a box, or a change in
 * a new-password box's back color, calls ChangeEnableOKButton, which keeps OK disabled until the
 * new-password and confirmation boxes are LightGreen and the current password is not empty. OK
 * then compares the typed current password with the one passed to the constructor, and on a match
 * saves the new password, logs the result and closes the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RENVILOR_DB_Receive
{
    /// <summary>
    /// アプリケーション(本ツールの起動可能な端末)にログインするための
    /// ユーザー情報を登録する画面用クラスです。
    /// </summary>
    public partial class ChangeAppAccountForm : CmnForm
    {
        #region 列挙型
        /// <summary>
        /// 画面表示スタイルを定義*
        /// </summary>
        public enum DisplayStyle
        {
            /// <summary>
            /// ユーザーネーム・パスワード変更用
            /// </summary>
            ChangeUserPassword = 0,

            /// <summary>
            /// パスワード変更用
            /// </summary>
            ChangePassword = 1,
        }

        /// <summary>
        /// wording管理一覧*
        /// </summary>
        protected enum eWordIDs
        {
            /// <summary>
            /// Dummy
            /// </summary>
            Dummy                   = 0,
            /// <summary>
            /// 本ツールの起動ユーザー情報設定を行ってください。
            /// </summary>
            lblMainTitle            = 301000043,
            /// <summary>
            /// アプリケーション起動ユーザー変更
            /// </summary>
            lblMenuChangeLoginUser  = 301000038,
            /// <summary>
            /// パスワード変更
            /// </summary>
            lblMenuChangePassword   = 7000004,
            /// <summary>
            /// 新しいユーザー名(5～14文字)：
            /// </summary>
            lblNewUserName5to14Chars= 301000022,
            /// <summary>
            /// 現在のパスワード：
            /// </summary>
            lblCurrentPassword      = 301000023,
            /// <summary>
            ///  新しいパスワード(5～8文字)：
            /// </summary>
            lblNewPassword5to8Chars = 301000024,
            /// <summary>
            /// 新しいパスワード(再入力)：
            /// </summary>
            lblRetypeNewPassword    = 301000025,
            /// <summary>
            /// *3種混合で入力してください。
            /// </summary>
            lblDescPwdRule          = 301000030,
            /// <summary>
            /// ユーザー名、パスワードは忘れないように保管してください。
            /// </summary>
            lblStorage              = 301000031,
            /// <summary>
            /// OK
            /// </summary>
            lblBtnOK                = 7000001,
            /// <summary>
            /// キャンセル
            /// </summary>
            lblBtnCancel            = 7000002,
            /// <summary>
            /// 入力エラー
            /// </summary>
            lblInputError           = 140000002,
            /// <summary>
            /// 現在のパスワードが間違っています
            /// </summary>
            msgErrInputInvalidValue = 301000057,
            /// <summary>
            /// パスワードの表示切替
            /// </summary>
            chkPasswordDisplayChange
                                    = 900118162,
            /// <summary>
            /// パスワード変更成功ログ
            /// </summary>
            logPassChangeSuccess    = 9000012,
            /// <summary>
            /// パスワード変更失敗ログ
            /// </summary>
            logPassChangeFailure    = 9000013,
        }

        #endregion

        #region 宣言
        /// <summary>
        /// 現在のユーザー名
        /// </summary>
        private string m_strCurUser;
        /// <summary>
        /// 現在のパスワード
        /// </summary>
        private string m_strCurPass;

        /// <summary>
        /// Supplied by the constructor and used later for logging (m_logCtrl), looking up UI and
        /// log strings (m_langFile) and saving the new password (m_xmlCtrl).
        /// </summary>
        private LogCtrl m_logCtrl;
        private WordingCtrl m_langFile;
        private XmlCtrl m_xmlCtrl;

        #endregion

        #region プロパティ

        /// <summary>
        /// 新しいPASSWORD
        /// </summary>
        public string NewPassword
        {
            get
            {
                // Returns the raw box text. It is the value that btnOK_Click saved only after the
                // dialog has ended with DialogResult.OK.
                return this.txtNewPasswd.Text;
            }
        }
                
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 本クラスのコンストラクタ。
        /// PASSWORD変更可能
        /// </summary>
        /// <param name="eStyle">表示モード</param>
        /// <param name="strCurPass">現在のパスワード</param>
        public ChangeAppAccountForm(DisplayStyle eStyle, string strCurPass,
            LogCtrl logCtrl, WordingCtrl langFile, XmlCtrl xmlCtrl)
            : this(eStyle, "", strCurPass, logCtrl, langFile, xmlCtrl)
        {
            // Empty body; all setup happens in the chained constructor, which gets an empty user
            // name.
            ;
        }

        /// <summary>
        /// 本クラスのコンストラクタ。
        /// USER NAME,PASSWORD変更可能
        /// </summary>
        /// <param name="eStyle">表示モード</param>
        /// <param name="strCurUser">現在のユーザー名</param>
        /// <param name="strCurPass">現在のパスワード</param>
        public ChangeAppAccountForm(DisplayStyle eStyle, string strCurUser, 
            string strCurPass, LogCtrl logCtrl, WordingCtrl langFile, 
            XmlCtrl xmlCtrl)
        {
            // 表示言語切り替え対応
            this.InitializeComponent();

            // Must be stored before the wording lookups below, which all go through m_langFile.
            m_logCtrl = logCtrl;
            m_langFile = langFile;
            m_xmlCtrl = xmlCtrl;

            // Wording管理DBより、ラベル上の文字列を返します。
            // 表示文字言語が切り替え可能になりました

            this.lblMainTitle.Text = m_langFile.GetSentence((int)eWordIDs.lblMainTitle);                // 本ツールの起動ユーザー情報設定を行ってください。
            // These assignments replace the fixed Japanese texts set in InitializeComponent, so
            // they must run after it.
            this.labelCurPassword.Text = m_langFile.GetSentence((int)eWordIDs.lblCurrentPassword);      // 現在のパスワード：
            this.labelNewPassword.Text = m_langFile.GetSentence((int)eWordIDs.lblNewPassword5to8Chars); // 新しいパスワード(5～8文字)：
            this.labelConfirmPassword.Text = m_langFile.GetSentence((int)eWordIDs.lblRetypeNewPassword);// 新しいパスワード(再入力)：
            this.lblDescPwdRule.Text = m_langFile.GetSentence((int)eWordIDs.lblDescPwdRule);            // *3種混合で入力してください。
            this.lblStorage.Text = m_langFile.GetSentence((int)eWordIDs.lblStorage);                    // ユーザー名、パスワードは忘れないように保管してください。
            this.btnOK.Text = m_langFile.GetSentence((int)eWordIDs.lblBtnOK);                           // OK
            this.btnCancel.Text = m_langFile.GetSentence((int)eWordIDs.lblBtnCancel);                   // キャンセル
            this.chkPasswordDisplayChange.Text = m_langFile.GetSentence((int)eWordIDs.chkPasswordDisplayChange);
            // The window title always uses the password-change wording, whatever eStyle is passed.
            this.Text = m_langFile.GetSentence((int)eWordIDs.lblMenuChangePassword);                    // パスワード変更

            // m_strCurPass is the reference value for the exact, case-sensitive string comparison
            // in btnOK_Click.
            m_strCurUser = strCurUser;
            m_strCurPass = strCurPass;

            //現在のパスワード用
            this.txtCurPasswd.SetInputMode((int)TextBoxExt.InputModes.Alphanumeric, CheckParam.ValidSpecialStringsPSSCTAccessUserName);
            // Overrides the MaxLength of 8 set by the designer.
            this.txtCurPasswd.MaxLength = (int)CheckParam.MaxSize.DeviceAccessPasswordLength;

            //新しいパスワード用
            this.txtNewPasswd.SetInputMode((int)TextBoxExt.InputModes.Alphanumeric, CheckParam.ValidSpecialStringsPSSCTAccessPassword);
            // Marks this box as the primary new-password entry, while txtConfirmNewPasswd is
            // marked RePassword.
            this.txtNewPasswd.InputTarget = (int)TextBoxExtUserPass.InputTaget.Password;
            this.txtNewPasswd.MaxLength = (int)CheckParam.MaxSize.DeviceAccessPasswordLength;
            // The required length range and the three-kind character mix are set only on the
            // boxes' properties; this form enforces neither itself.
            this.txtNewPasswd.RequiredMinimum = (int)CheckParam.MinSize.RegistPasswordLength;
            this.txtNewPasswd.RequiredMaximum = (int)CheckParam.MaxSize.RegistPasswordLength;
            this.txtNewPasswd.PasswordType = (int)CheckParam.ePasswordType.AlphaNumericSign_3TypesMix;
            // The two new-password boxes point at each other (see also the confirm box below), so
            // each one can refer to its partner.
            this.txtNewPasswd.PairTxtPassword = this.txtConfirmNewPasswd;
            // A back color change, not only a text change, re-evaluates the OK button, because
            // that color is what ChangeEnableOKButton tests.
            this.txtNewPasswd.BackColorChanged += new EventHandler(this.TextBox_BackColorChanged);

            //新しいパスワード確認用
            this.txtConfirmNewPasswd.SetInputMode((int)TextBoxExt.InputModes.Alphanumeric, CheckParam.ValidSpecialStringsPSSCTAccessPassword);
            this.txtConfirmNewPasswd.InputTarget = (int)TextBoxExtUserPass.InputTaget.RePassword;
            this.txtConfirmNewPasswd.MaxLength = (int)CheckParam.MaxSize.DeviceAccessPasswordLength;
            this.txtConfirmNewPasswd.RequiredMinimum = (int)CheckParam.MinSize.RegistPasswordLength;
            this.txtConfirmNewPasswd.RequiredMaximum = (int)CheckParam.MaxSize.RegistPasswordLength;
            this.txtConfirmNewPasswd.PairTxtPassword = this.txtNewPasswd;
            this.txtConfirmNewPasswd.BackColorChanged += new EventHandler(this.TextBox_BackColorChanged);

            // Starts disabled because every box starts empty and the current-password check in
            // ChangeEnableOKButton fails.
            this.btnOK.Enabled = false;
                       
            // Enter is routed to btnOK, so pressing Enter follows the same path as clicking OK.
            this.AcceptButton = this.btnOK;
        }
        #endregion


        #region メソッド
        protected void ShowMsg(int nMsgWordID, int nTitleWordID)
        {
            // Shows the dialog as owned by this form, with an exclamation icon and a single OK
            // button. Both texts are looked up by wording ID.
            System.Windows.Forms.MessageBox.Show(
                this,
                m_langFile.GetSentence(nMsgWordID),
                m_langFile.GetSentence(nTitleWordID),
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Exclamation,
                System.Windows.Forms.MessageBoxDefaultButton.Button1,
                0);

        }
        #endregion

        #region イベント

        /// <summary>
        /// OKボタンクリック時の処理。
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //現在のパスワードの照合
            if (m_strCurPass != txtCurPasswd.Text)
            {
                // Focus goes back to the current-password box before the message box, so the user
                // lands there to retype it.
                this.txtCurPasswd.Focus();
                ShowMsg((int)eWordIDs.msgErrInputInvalidValue, (int)eWordIDs.lblInputError);
                m_logCtrl.WriteLog(m_langFile.GetSentence((int)ChangeAppAccountForm.eWordIDs.logPassChangeFailure),
                    LogCtrl.LogLevel.debug, "-", "-", "-");
                // DialogResult is not set on this path, so the dialog stays open and nothing is
                // saved.
                return;
            }

            // PassWord更新処理
            m_xmlCtrl.SetLoginPassword(txtNewPasswd.Text);
            // Persists the password just set through SetLoginPassword, then writes the success log
            // entry.
            m_xmlCtrl.SaveXMLDoc();
            m_logCtrl.WriteLog(m_langFile.GetSentence((int)ChangeAppAccountForm.eWordIDs.logPassChangeSuccess),
                LogCtrl.LogLevel.debug, "-", "-", "-");                

            // Setting DialogResult on a modal form closes it and returns OK to the caller of
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }
            

        /// <summary>
        /// ユーザー情報テキストボックス(Acc, PW)内で文字入力したときの処理
        /// </summary>
        private void UserAccount_TextChanged(object sender, EventArgs e)
        {
            // Each of the three password boxes shares this handler, so any keystroke re-evaluates
            // the OK button.
            this.btnOK.Enabled = this.ChangeEnableOKButton();
        }

        /// <summary>
        /// テキストボックスの背景色が変わったときのイベント。
        /// </summary>
        private void TextBox_BackColorChanged(object sender, EventArgs e)
        {
            this.btnOK.Enabled = this.ChangeEnableOKButton();
        }

        /// <summary>
        /// OKボタンの有効化を判定する
        /// </summary>
        private bool ChangeEnableOKButton()
        {
            // Starts as true, and each failed test below clears it. Example: new box LightGreen,
            // confirm box White, current text "abc" gives false because of the confirm box alone.
            bool enableOKButton = true;

            // The LightGreen color comes from outside this class; no code here sets it.
            if (this.txtNewPasswd.BackColor != Color.LightGreen)
            {
                enableOKButton = false;
            }

            if (this.txtConfirmNewPasswd.BackColor != Color.LightGreen)
            {
                enableOKButton = false;
            }

            // The current password only has to be non-empty here; its value is checked when OK is
            // clicked.
            if (txtCurPasswd.Text.Length == 0)
            {
                enableOKButton = false;
            }

            return enableOKButton;
        }
        #endregion

        private void chkPasswordDisplayChange_CheckedChanged(object sender, EventArgs e)
        {
            // The cast assumes the handler is wired to a CheckBox, as the designer does.
            CheckBox chkpd = (CheckBox)sender;
            if (chkpd.Checked == true)
            {
                // Checked shows all three boxes in plain text.
                this.txtCurPasswd.UseSystemPasswordChar = false;
                this.txtNewPasswd.UseSystemPasswordChar = false;
                this.txtConfirmNewPasswd.UseSystemPasswordChar = false;
            }
            else
            {
                // Unchecked masks all three boxes again, which is the designer's initial state.
                this.txtCurPasswd.UseSystemPasswordChar = true;
                this.txtNewPasswd.UseSystemPasswordChar = true;
                this.txtConfirmNewPasswd.UseSystemPasswordChar = true;
            }
        }
    }            
}
