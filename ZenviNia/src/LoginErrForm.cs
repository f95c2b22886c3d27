/*
 * Shows the login failure dialog and, from the failure count, decides which message appears and
 * whether the reset check box is offered. The caller must set ErrorCount after construction and
 * before ShowDialog, because FormLoad reads it when the form loads. Once the dialog closes, the
 * caller reads IsDeleteFile. All visible texts come from the WordingCtrl passed in and replace the
 * designer texts.
 */
using System;
using System.Windows.Forms;

namespace ZenviNia
{
    /// <summary>
    /// エラーダイアログ（Form）
    /// </summary>
    public partial class LoginErrForm : CmnForm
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
            LoginErrForm = 9000010,
            /// <summary>Languageファイルキー-メッセージ１</summary>
            lblMessage = 140000109,
            /// <summary>Languageファイルキー-メッセージ２</summary>
            lblMessage2 = 301000033,
            /// <summary>Languageファイルキー-ファイル削除</summary>
            chbDeleteFile = 301000032,
            /// <summary>Languageファイルキー-OK</summary>
            lblBtnOK = 7000001,
            /// <summary>Languageファイルキー-キャンセル</summary>
            lblBtnCancel = 7000002
        }

        /// <summary>
        /// エラーログ削除を表示するエラー発生数
        /// </summary>
        private const int FILEDELDISPCNT = 3;

        /// <summary>
        /// システム終了を行うエラー発生数
        /// </summary>
        private const int ENDSTARTINGCNT = 10;
        #endregion ----- 定数、及び列挙型 -----


        # region ----- Status -----
        /// <summary>
        /// Language file control
        /// </summary>
        private WordingCtrl m_langFile = null;
        #endregion



        /// <summary>
        /// ファイル削除チェック状態の取得
        /// </summary>
        public bool IsDeleteFile
        {
            //チェックボタン状態を返します
            get { return chbDeleteFile.Checked; }
        }

        /// <summary>
        /// エラーログ発生回数を取得もしくは設定する
        /// </summary>
        public int ErrorCount { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="langFile"></param>
        public LoginErrForm(WordingCtrl langFile)
        {
            //デザイナ固有の初期化メソッドです
            InitializeComponent();

            // Kept for FormLoad, which looks up the alternate message after construction.
            m_langFile = langFile;

            //エラー発生回数を初期化する
            ErrorCount = 0;

            //表示文言の設定
            this.lblMessage.Text = m_langFile.GetSentence((Int32)eWordIDs.lblMessage);
            // The language file's sentences override the designer's Japanese texts. The same
            // lblMessage key is used by LoginForm for its authorisation error.
            this.chbDeleteFile.Text = m_langFile.GetSentence((Int32)eWordIDs.chbDeleteFile);
            this.btnOK.Text = m_langFile.GetSentence((Int32)eWordIDs.lblBtnOK);
            this.Text = m_langFile.GetSentence((Int32)eWordIDs.LoginErrForm);
        }

        #region -----   Event   -----
        /// <summary>
        /// フォームロード時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormLoad(object sender, EventArgs e)
        {
            //エラー回数がシステム終了回数以上のとき、警告メッセージを２つ目の警告メッセージに変更する
            if (this.ErrorCount >= ENDSTARTINGCNT)
            {
                // Example: ErrorCount 10 shows the second message, while 9 keeps the one set in
                // the constructor.
                this.lblMessage.Text = m_langFile.GetSentence((Int32)eWordIDs.lblMessage2);
            }
            //チェックボタンの状態を「FALSE」にする
            this.chbDeleteFile.Checked = false;
            //エラー回数が３回以上のとき、チェックボタンを表示する
            if (this.ErrorCount >= FILEDELDISPCNT)
            {
                // Checked was cleared just above, so IsDeleteFile is true only if the user ticks
                // the box during this showing. Example: counts 3 to 9 show the box.
                this.chbDeleteFile.Show();
            }
            //エラー回数が３回未満のとき、チェックボタンを非表示にする
            else
            {
                // With a count of 0 to 2 the box stays hidden and unchecked, so IsDeleteFile reads
                // false.
                this.chbDeleteFile.Hide();

            }
        }
        /// <summary>
        /// ボタンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // 自分を閉じます
            this.Close();
        }
        #endregion
    }
}
