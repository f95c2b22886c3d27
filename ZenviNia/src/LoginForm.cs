/*
 * Runs the login dialog. The expected user name and password come in through the constructor, and
 * OK compares the typed values with them. A match logs success and sets DialogResult OK. A
 * mismatch logs a failure, raises the failure count and shows LoginErrForm with that count. From
 * that dialog the user can ask for a reset, which clears the stored password through XmlCtrl, sets
 * IsDeleteFile and cancels this form; reaching ten failures also cancels it. Load applies language
 * texts and input rules, and OK is enabled only while both boxes hold text.
 */
using System;
using System.Windows.Forms;

namespace ZenviNia
{
    /// <summary>
    /// ログイン認証フォームクラス (ログイン認証→セットアップ)
    /// </summary>
    public partial class LoginForm : CmnForm
    {
        #region ----- 定数、及び列挙型 -----
        /// <summary>
        /// Language文字列用定義
        /// </summary>
        protected enum eWordIDs : Int32
        {
            /// <summary>ダミー</summary>
            Dummy = 0,
            /// <summary>Languageファイルキー-title</summary>
            WinTitle = 1000001,
            /// <summary>Languageファイルキー-ユーザ</summary>
            lblUserName = 110213002,
            /// <summary>Languageファイルキー-パスワード</summary>
            lblPassword = 110213003,
            /// <summary>Languageファイルキー-OK</summary>
            lblBtnOK = 7000001,
            /// <summary>Languageファイルキー-キャンセル</summary>
            lblBtnCancel = 7000002,
            /// <summary>Languageファイルキー-Tool End</summary>
            logApplicationEnd = 9000002,
            /// <summary>Languageファイルキー-Login Start</summary>
            logLoginStart = 9000008,
            /// <summary>Languageファイルキー-Login成功</summary>
            logLoginSuccess = 9000009,
            /// <summary>Languageファイルキー-Loginエラー</summary>
            logLoginFailure = 9000010,
            /// <summary>Languageファイルキー-Loginキャンセル</summary>
            logLoginCancel = 9000011,
            /// <summary>Languageファイルキー-ユーザ名、又はパスワード不正</summary>
            msgErrAuthorization = 140000109,
            /// <summary>Languageファイルキー-パスワード表示切り替え</summary>
            chkPasswordDisplayChange = 900118162
        }

        /// <summary>
        /// システム終了を行うエラー発生数
        /// </summary>
        private const int ENDSTARTINGCNT = 10;
        #endregion ----- 定数、及び列挙型 -----


        #region -----   Status   -----
        /// <summary>
        /// ユーザー名
        /// </summary>
        private String m_strUserName = null;
        /// <summary>
        /// パスワード
        /// </summary>
        private String m_strPassword = null;
        /// <summary>
        /// 認証エラー回数
        /// </summary>
        private Int32 m_errCount = 0;
        /// <summary>
        /// Log-message制御クラスのインスタンス
        /// </summary>
        private LogCtrl m_logCtrl = null;
        /// <summary>
        /// Language制御クラスのインスタンス
        /// </summary>
        private WordingCtrl m_langFile = null;
        /// <summary>
        /// 設定ファイル制御クラスのインスタンス
        /// </summary>
        private XmlCtrl m_xmlCtrl = null;

        #endregion

        #region ----- Property -----
        /// <summary>
        /// ユーザ名の取得or設定
        /// </summary>
        public string UserName
        {
            // Reads and writes the text box rather than m_strUserName, so setting it pre-fills the
            // field without changing the expected value.
            get
            {
                return this.txtUserName.Text;
            }
            set
            {
                this.txtUserName.Text = value;
            }
        }

        /// <summary>
        /// パスワードの取得or設定
        /// </summary>
        public string Password
        {
            // As with UserName, this is the typed text, not the expected m_strPassword.
            get
            {
                return this.txtPassword.Text;
            }
            set
            {
                this.txtPassword.Text = value;
            }
        }

        /// <summary>
        /// 認証情報削除フラグ
        /// </summary>
        public Boolean IsDeleteFile { get; set; }
        #endregion
        private String m_strVersionCheck = String.Empty;
        #region -----   Constructor  -----
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strUserName">ユーザ名</param>
        /// <param name="strPassword">パスワード</param>
        /// <param name="logCtrl">Log-message制御クラス</param>
        /// <param name="langFile">Language制御クラス</param>
        /// <param name="xmlCtrl">設定ファイル制御クラス</param>
        public LoginForm(String strUserName, String strPassword, 
            LogCtrl logCtrl, WordingCtrl langFile,XmlCtrl xmlCtrl)
        {
            //Initialize Components
            InitializeComponent();

            //Log-message制御クラスのインスタンス
            this.m_logCtrl = logCtrl;
            //Language制御クラスのインスタンス
            this.m_langFile = langFile;
            //設定ファイル制御クラスのインスタンス
            this.m_xmlCtrl = xmlCtrl;

            //「OKボタン」のデフォルトボタンとする
            this.AcceptButton = btnOk;

            //ログイン情報
            this.m_strUserName = strUserName;           //ユーザー名
            // These are the expected values. btnOk_Click compares them with ordinal,
            // case-sensitive string equality, so a null here never matches typed text.
            this.m_strPassword = strPassword;           //パスワード

            //Initial situation OK button: Off
            this.btnOk.Enabled = false;
        }
        #endregion

        #region -----   Event handling Method   -----
        /// <summary>
        /// Form Load Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginForm_Load(System.Object sender, System.EventArgs e)
        {
            #region フォームタイトルを設定する
            // Language texts are applied at Load and replace the designer's Japanese defaults.
            this.Text = m_langFile.GetSentence((Int32)eWordIDs.WinTitle);
            this.labelUserName.Text = m_langFile.GetSentence((Int32)eWordIDs.lblUserName);
            this.labelPassword.Text = m_langFile.GetSentence((Int32)eWordIDs.lblPassword);
            this.btnOk.Text = m_langFile.GetSentence((Int32)eWordIDs.lblBtnOK);
            this.btnCancel.Text = m_langFile.GetSentence((Int32)eWordIDs.lblBtnCancel);
            this.chkPasswordDisplayChange.Text = m_langFile.GetSentence((Int32)eWordIDs.chkPasswordDisplayChange);
            #endregion フォームタイトルを設定する

            // to set each control's property
            this.txtUserName.SetInputMode((Int32)TextBoxExt.InputModes.Alphanumeric, CheckParam.ValidSpecialStringsPSSCTAccessUserName);
            // The two-argument overload is needed because SetInputMode(mode) clears the
            // valid-character list. It runs while LimitedMode is still the designer's true, and
            // Alphanumeric has neither kanji nor kana flags, so the IME is disabled.
            this.txtPassword.SetInputMode((Int32)TextBoxExt.InputModes.Alphanumeric, CheckParam.ValidSpecialStringsPSSCTAccessPassword);
            // Both boxes take at most 32 characters, which also bounds the free space that
            // TextBoxExt.OnPaste computes.
            this.txtUserName.MaxLength = 32;
            this.txtPassword.MaxLength = 32;
            // Turns off the copy and paste that the designer enabled, so TextBoxExt drops paste
            // and copy messages in both boxes.
            this.txtUserName.EnableCopyPaste = false;
            this.txtPassword.EnableCopyPaste = false;
           
            //ログイン開始ログを出力
            this.m_logCtrl.WriteLog(this.m_langFile.GetSentence((Int32)eWordIDs.logLoginStart), LogCtrl.LogLevel.debug, "-", "-", "-");
            //Initialize member of Delete File Flag
            this.IsDeleteFile = false;
        }

        /// <summary>
        /// TextChangedイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtUserAccount_TextChanged(object sender, EventArgs e)
        {
            // Runs for both boxes, and OK is enabled only while neither is empty. Example: user
            // "a" with an empty password leaves OK disabled.
            Boolean isEnabled = true;
            //(ユーザ名orパスワード)の空判定
            if ((this.txtUserName.Text.Length == 0) ||
                (this.txtPassword.Text.Length == 0))
            {
                isEnabled = false;
            }
            //OKボタンの状態変更
            btnOk.Enabled = isEnabled;
        }

        /// <summary>
        /// OKボタンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // ① 入力されたユーザ ＆ 設定ファイルに記載のユーザ 
            if (this.txtUserName.Text != this.m_strUserName)
            {
                // The user name is checked first. On a mismatch the password is not compared at
                // all, and the same failure log is written as for a wrong password.
                this.m_logCtrl.WriteLog(this.m_langFile.GetSentence((Int32)eWordIDs.logLoginFailure), LogCtrl.LogLevel.worn, "-", "-", "-");
                //認証失敗のメッセージ,ユーザ名にフォーカスを移動
                this.txtUserName.Focus();
                //ログインエラーフォームを表示する
                this.DispLoginErrForm();
                // Returning keeps the form open for another try, unless DispLoginErrForm has
                // already closed it.
                return;
            }
            // ② 入力されたパス & 設定ファイルに記載のパス
            if (this.txtPassword.Text != this.m_strPassword)
            {
                // Reached only when the user name matched; focus moves to the password box before
                // the error dialog shows.
                this.m_logCtrl.WriteLog(this.m_langFile.GetSentence((Int32)eWordIDs.logLoginFailure), LogCtrl.LogLevel.worn, "-", "-", "-");
                //認証失敗のメッセージ,Passにフォーカスを移動
                this.txtPassword.Focus();
                //ログインエラーフォームを表示する
                this.DispLoginErrForm();
                return;
            }
            //ログイン成功ログを出力
            this.m_logCtrl.WriteLog(this.m_langFile.GetSentence((Int32)eWordIDs.logLoginSuccess), LogCtrl.LogLevel.debug, "-", "-", "-");

            //ダイアログの結果をOKにする
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// ボタンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            //ログイン中止ログを出力
            this.m_logCtrl.WriteLog(this.m_langFile.GetSentence((Int32)eWordIDs.logLoginCancel), LogCtrl.LogLevel.debug, "-", "-", "-");
            //TOOL停止ログを出す
            this.m_logCtrl.WriteLog(this.m_langFile.GetSentence((Int32)(eWordIDs.logApplicationEnd)), LogCtrl.LogLevel.debug, "-", "-", "-");


            // For a form shown with ShowDialog, setting DialogResult ends the dialog, and the
            // caller sees Cancel.
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion
        
        /// <summary>
        /// ログインエラーフォーム表示関数
        /// </summary>
        private void DispLoginErrForm()
        {
            //エラー発生回数のカウントアップ
            this.m_errCount++;

            //ログインエラー発生ダイアログのインスタンス作成
            LoginErrForm flogin = new LoginErrForm(this.m_langFile);

            //エラー発生回数のセット
            flogin.ErrorCount = this.m_errCount;
            //ログインエラーフォームを表示する
            flogin.ShowDialog();
            //エラーフォームのファイル削除チェック状態によって処理を切り分ける
            if (flogin.IsDeleteFile == true)
            {
                // A reset was requested: the error dialog is disposed, then this form records the
                // reset and cancels.
                flogin.Dispose();
                // Delete File Flag
                this.IsDeleteFile = true;
                //エラーフォーム削除のチェック状態がONのとき、ログイン画面を閉じる
                this.DialogResult = DialogResult.Cancel;
                // Empties the stored login password and writes the settings file. m_strPassword in
                // this form is left as it was.
                this.m_xmlCtrl.SetLoginPassword("");
                this.m_xmlCtrl.SaveXMLDoc();
                //ログイン中止ログを出力
                this.m_logCtrl.WriteLog(this.m_langFile.GetSentence((Int32)eWordIDs.logLoginCancel), LogCtrl.LogLevel.debug, "-", "-", "-");
                // Close ends the dialog with the Cancel result set above. The caller can tell this
                // reset apart from a plain cancel by IsDeleteFile.
                this.Close();
            }
            //エラー発生回数がシステム終了を行う回数に達した場合はToolを落とす
            if (this.m_errCount >= ENDSTARTINGCNT)
            {
                // m_errCount is never reset during this form's life. Example: the tenth failure
                // makes it 10, so the form logs cancel and tool end and closes with Cancel.
                flogin.Dispose();
                this.DialogResult = DialogResult.Cancel;
                //ログイン中止ログを出力
                this.m_logCtrl.WriteLog(this.m_langFile.GetSentence((Int32)eWordIDs.logLoginCancel), LogCtrl.LogLevel.debug, "-", "-", "-");
                //TOOL停止ログを出す
                this.m_logCtrl.WriteLog(this.m_langFile.GetSentence((Int32)(eWordIDs.logApplicationEnd)), LogCtrl.LogLevel.debug, "-", "-", "-");
                //自分を閉じる
                Close();
            }
            flogin.Dispose();
        }

        /// <summary>
        /// パスワード表示切り替えボタンクリック時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkPasswordDisplayChange_CheckedChanged(object sender, EventArgs e)
        {
            // The cast assumes the handler is wired only to a CheckBox, as the designer does for
            // chkPasswordDisplayChange.
            CheckBox chk = (CheckBox)sender;
            if (chk.Checked)
            {
                // Checked shows the password as plain text; unchecked masks it again.
                this.txtPassword.UseSystemPasswordChar = false;
            }
            else
            {
                this.txtPassword.UseSystemPasswordChar = true;
            }

        }
    }
}
