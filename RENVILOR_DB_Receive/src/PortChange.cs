/*
 * Modal dialog where the user enters a new port number, which the dialog checks and hands back
 * through the public portNo field. The constructor stores the log, wording and XML objects and
 * fills the captions from the wording file. It pre-fills the text box from XmlCtrl.GetMasterPort
 * and keeps the caller's port in oldPortNo as the baseline. portSetButton_Click parses and
 * range-checks the text. A valid new value closes the form with OK, an untouched or unchanged
 * value leaves portNo equal to oldPortNo, and a bad value shows a message, logs it and keeps the
 * dialog open.
 */
namespace RENVILOR_DB_Receive
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// PortChangeFormクラス：ポート番号変更画面
    /// </summary>
    public class PortChange : Form
    {
        // ポート番号
        public int portNo;
        /// <summary>
        /// Set to false in the constructor, so every new dialog starts with it cleared; nothing in
        /// this form sets it to true.
        /// </summary>
        public bool rebootFlag;
        /// <summary>
        /// Also cleared in the constructor and not written again by this form.
        /// </summary>
        public bool rebootEnd;

        /// <summary>
        /// The caller's port passed to the constructor. It is the fallback for portNo whenever the
        /// input is untouched, unchanged or invalid, and the value written back into the text box
        /// after an error.
        /// </summary>
        private int oldPortNo;

        /// <summary>ログ管理クラス</summary>
        private LogCtrl m_logCtrl;
        /// <summary>画面メッセージ取得クラス</summary>
        private WordingCtrl m_langFile;
        /// <summary> XML読み込みクラス</summary>
        private XmlCtrl m_xmlCtrl;

        // 区分項目
        protected enum WordId : int
        {
            #region "文字ID"

            /// <summary>
            /// The values are the integer keys passed to WordingCtrl.GetSentence, grouped by screen
            /// in the leading digit. This form uses only portChangeTitle, portNoSetLabel,
            /// buttonSet, buttonCancel, portOutOfRange, portNotNumeric and illegalPortNoErrorTitle.
            /// </summary>
            Dummy = 0,                          // ダミー
            loginTitle = 1000001,               // ログイン画面タイトル
            loginIDLabel = 1000002,             // ログイン画面ログインIDラベル
            loginPasswordLabel = 1000003,       // ログイン画面パスワードラベル
            passwordErrorMessage = 1000004,     // ログイン画面パスワード誤り通知メッセージ
            passwordInitialize = 1000005,       // ログイン画面パスワード初期化メッセージ
            passwordInitConfirmation = 1000006, // ログイン画面パスワード確認メッセージ
            passwordChangeTitle = 2000001,      // パスワード変更画面タイトル
            currentPassword = 2000002,          // パスワード変更画面現パスワードラベル
            newPassword = 2000003,              // パスワード変更画面新パスワードラベル
            confirmationPassword = 2000004,     // パスワード変更画面新パスワード（確認用）ラベル
            passwordLengthWarning = 2000005,    // パスワード変更画面パスワード桁数規制メッセージ
            illegalPasswordSetting = 2000006,   // パスワード変更画面パスワード設定不正メッセージ
            syncSendTitle = 3000001,            // 設定同期送信画面タイトル
            portSetting = 3000002,              // 設定同期送信画面PORT設定ラベル
            subPCNameDispLabel = 3000003,       // 設定同期送信画面PC名ラベル
            statusDispLabel = 3000004,          // 設定同期送信画面状態ラベル
            settingStartDate = 3000005,         // 設定同期送信画面開始日時
            settingEndDate = 3000006,           // 設定同期送信画面終了日時
            ipAddressLabel = 3000007,           // 設定同期送信画面IPアドレスラベル
            portNoLabel = 3000008,              // 設定同期送信画面ポート番号ラベル
            settingResult = 3000009,            // 設定同期送信画面実行結果
            settingSuccessDate = 3000010,       // 設定同期送信画面設定成功日時
            settingFileName = 3000011,          // 設定同期送信画面設定ファイル名
            settingFilebak = 3000012,           // 設定同期送信画面反映前ファイル名
            settingFilecsv = 3000013,           // 設定同期送信画面反映ファイル名
            buttonRef = 3000014,                // 設定同期送信画面参照・送信ボタン
            logDateLabel = 3000015,             // 設定同期送信画面日時表示ヘッダ
            logDetailLabel = 3000016,           // 設定同期送信画面結果詳細表示ヘッダ
            menuSubPCSet = 3000017,             // 設定同期送信画面サブPC設定ボタン
            buttonStatusRec = 3000018,          // 設定同期送信画面ボタン状態取得ボタン
            buttonSettingSync = 3000019,        // 設定同期送信画面設定同期送信ボタン
            menuChangePassword = 3000020,       // 設定同期送信画面パスワード変更メニュー
            buttonExit = 3000021,               // 設定同期送信画面終了ボタン
            statusIdle = 3000022,               // 設定同期送信画面アイドル中
            statusReceiveProcess = 3000023,     // 設定同期送信画面状態取得中
            statusSettingProcess = 3000024,     // 設定同期送信画面設定同期送信中
            statusNormalEnd = 3000025,          // 設定同期送信画面設定同期送信正常終了
            statusAbnormalEnd = 3000026,        // 設定同期送信画面設定同期送信異常終了
            statusSetAplExec = 3000027,         // 設定同期送信画面設定同期送信中（設定Aplから実行）
            statusNotConnect = 3000028,         // 設定同期送信画面未接続
            menuSetting = 3000029,              // 設定同期送信画面設定メニュー
            menuHelp = 3000030,                 // 設定同期送信画面ヘルプメニュー
            menuVersion = 3000031,              // 設定同期送信画面バージョン情報メニュー
            disconnectError = 3000032,          // 設定同期送信画面切断中のPCのため、設定同期処理中止メッセージ
            serverDisconnected = 3000033,       // 設定同期送信画面処理中に対象PCが切断されたため、設定同期処理終了メッセージ
            serverResponseError = 3000034,      // 設定同期送信画面サーバ応答エラーメッセージ
            fileNameExtentionError = 3000035,   // 設定同期送信画面設定ファイル名拡張子不正メッセージ
            fileNameError = 3000036,            // 設定同期送信画面設定ファイル名設定不正メッセージ
            closeSubPCError = 3000037,          // 設定同期送信画面対象PCが起動されていないため、設定同期処理終了メッセージ
            statusRetryOutEnd = 3000038,        // 設定同期送信画面設定同期失敗（リトライアウト）異常終了
            synchronizationConfirmation = 3000039,	// 設定同期処理確認メッセージ
            confirmationOKCancel = 3000040,     // OKボタン、Cancelボタンが押下された時のメッセージ
            menuChangePort = 3000041,			// 設定同期送信画面PORT設定変更メニュー
            backupLabel = 3000042,              // 設定同期送信画面設定バックアップラベル
            buttonBackup = 3000043,             // 設定同期送信画面設定バックアップボタン
            backupResultLabel = 3000044,        // 設定同期送信画面実行結果ラベル
            backupResultProcess = 3000045,      // 設定同期送信画面設定バックアップCLOSE
            backupResultNG = 3000046,           // 設定同期送信画面設定バックアップNG
            backupResultGroup = 3000047,        // 設定同期送信画面設定バックアップグループ
            backupResultFolderError1 = 3000048, // 設定同期送信画面設定バックアップフォルダ名不正
            backupResultFolderError2 = 3000049, // 設定同期送信画面フォルダ作成に失敗
            subPCnotSpecified = 3000050,        // 設定同期送信画面バックアップ対象サブPCが選択されていない
            uploadFileError = 3000051,          // 設定同期送信画面反映ファイルアップロード失敗
            tableRecoveryError1 = 3000052,      // 設定同期送信画面設定反映テーブル戻し失敗
            tableRecoveryError2 = 3000053,      // 設定同期送信画面設定反映テーブル戻し失敗（実行失敗、ファイル名不備）
            subPCSettingTitle = 4000001,        // サブPC設定画面タイトル
            settingDataSubTitle = 4000002,      // サブPC設定画面設定データ一覧画面
            subPCNameSetLabel = 4000003,        // サブPC設定画面PC名ラベル
            hostNameSetLabel = 4000004,         // サブPC設定画面ホスト名ラベル
            ipAddressSetLabel = 4000005,        // サブPC設定画面IPアドレスラベル
            portNoSetLabel = 4000006,           // サブPC設定画面ポート番号ラベル
            buttonAddSubPC = 4000007,           // サブPC設定画面サブPC追加ボタン
            buttonChangeSubPC = 4000008,        // サブPC設定画面サブPC変更ボタン
            buttonRemoveSubPC = 4000009,        // サブPC設定画面サブPC削除ボタン
            parameterError = 4000010,           // サブPC設定画面サブPC情報不正メッセージ
            portSettingError = 4000011,         // サブPC設定画面サブPCポート番号設定不正メッセージ
            longPCNameError = 4000012,          // サブPC設定画面PC名規制メッセージ
            illegalPCNameCharactorError = 4000013,  // サブPC設定画面不正文字列使用禁止メッセージ
            multiplePCNameError = 4000014,      // サブPC設定画面PC名重複メッセージ
            illegalIPaddressError = 4000015,    // サブPC設定画面不正IPアドレス設定メッセージ
            multipleIPaddressPortError = 4000016,   // サブPC設定画面IPアドレス/ポート番号の重複メッセージ
            illegalPortNoErrorTitle = 4000017,  // サブPC設定画面de-タ名称：ポート番号形式不正
            illegalIPaddressErrorTitle = 4000018,   // サブPC設定画面de-タ名称：IPアドレス形式不正
            illegalIPPortErrorTitle = 4000019,  // サブPC設定画面de-タ名称：不正IPアドレス/ポート番号
            illegalPCNameErrorTitle = 4000020,  // サブPC設定画面de-タ名称：不正PC名
            statusReceiveLog = 5000001,         // クライアントログ出力メッセージ（状態取得中）
            preSetStatusRecLog = 5000002,       // クライアントログ出力メッセージ（状態取得完了）
            uploadResponseLog = 5000003,        // クライアントログ出力メッセージ（アップロード）
            statusCommandLog = 5000004,         // クライアントログ出力メッセージ（状態取得送信）
            uploadCommandLog = 5000005,         // クライアントログ出力メッセージ（アップロード送信）
            clientConnectError = 5000006,       // クライアントログ出力メッセージ（クライアント接続エラー）
            fileNotExistLog = 5000007,          // クライアントログ出力メッセージ（設定Aplファイル不存在）
            fileNotSpecifiedLog = 5000008,      // クライアントログ出力メッセージ（設定Aplファイル未指定）
            fileDispFilter1 = 5000009,          // 設定ファイル検索ダイアログフィルタ
            fileDispFilter2 = 5000010,          // 設定ファイル検索ダイアログフィルタ
            fileSelectMessage = 5000011,        // 設定ファイル検索ダイアログタイトルバー
            multiFilesExistMessage = 5000012,   // バックアップファイル複数該当メッセージ（CYRETIX210からバックアップ)
            syncFolderSelectMessage = 5000013,  // バックアップフォルダ指定ダイアログタイトルバー
            folderNotExistLog = 5000014,        // 指定したフォルダが存在しないログ出力メッセージ
            multiFilesExistLog = 5000015,       // ファイルが複数存在
            removeSubPCTitle = 6000001,         // サブPC削除画面タイトル
            removeSubPCMsg = 6000002,           // サブPC削除画面PC名ラベル
            removeSubPCName = 6000003,          // サブPC削除画面PC名
            buttonOK = 7000001,                 // ダイアログ共通ボタンOK
            buttonCancel = 7000002,             // ダイアログ共通ボタンキャンセル
            buttonRegist = 7000003,             // ダイアログ共通ボタン登録（サブPC設定画面用）
            buttonChangePassword = 7000004,     // パスワード変更画面変更ボタン
            /// <summary>
            /// portChangeTitle, not this entry, supplies the dialog's title text.
            /// </summary>
            portSettingTitle = 8000001,         // ポート番号変更画面タイトル
            versionDisplayTitle = 8000002,      // バージョン表示画面タイトル
            receiveLog = 8000003,               // 設定同期受信ログ出力ダイアログ
            buttonSet = 8000004,                // ボタンテキスト
            portOutOfRange = 8000005,           // ポート番号変更画面ポート番号範囲外メッセージ
            portNotNumeric = 8000006,           // ポート番号変更画面ポート番号不正メッセージ
            serverStartLog = 8000007,           // サーバ起動失敗メッセージ
            serverConnectError = 8000008,       // サーバ（ネットワーク）接続エラー
            serverStopLog = 8000009,            // サーバ停止通知
            recStatusSendReq = 8000010,         // 状態取得送信要求
            recStatusInfoSend = 8000011,        // 状態情報送信完了
            preSetStatusSendReq = 8000012,      // 設定反映状態送信要求
            preSetStatusInfoSend = 8000013,     // 設定反映状態情報送信完了
            settingReplaceReq = 8000014,        // 設定反映完了時の応答通知
            settingReplaceResult = 8000015,     // 設定反映結果
            errorDialogTitle = 8000016,         // エラーダイアログのタイトル
            xmlReadErrorMsg = 8000017,          // XML読込失敗メッセージ
            xmlWriteErrorMsg = 8000018,         // XML書込失敗メッセージ
            settingCancelTitle = 8000019,       // 設定反映キャンセルダイアログのタイトル
            settingCancelMsg1 = 8000020,        // 設定反映キャンセルメッセージ
            settingCancelMsg2 = 8000021,        // 設定反映キャンセル確認メッセージ
            /// <summary>
            /// Used as the window title in the constructor; it replaces the designer's "Port
            /// Setting" text.
            /// </summary>
            portChangeTitle = 8000022,          // ポート番号変更ダイアログのタイトル
            settingPortNoMsg1 = 8000023,        // ポート番号と受信タイムアウト時間掛算値異常メッセージ
            settingPortNoMsg2 = 8000024,        // ポート番号と間隔時間掛算値異常メッセージ
            settingPortNoMsg3 = 8000025,        // 間隔時間が間隔下限時間未満メッセージ
            logApplicationStart = 9000001,      // ログ：アプリケーション起動正常
            logApplicationEnd = 9000002,        // ログ：アプリケーション停止正常
            logSyncNormalEnd = 9000003,         // ログ：設定同期正常終了
            logSyncAbnormalEnd = 9000004,       // ログ：設定同期異常終了
            logSyncTimeoutEnd = 9000005,        // ログ：設定同期リトライアウト立下げ
            logReadXMLFailure = 9000006,        // ログ：XML不正による情報呼び出し失敗
            logWriteXMLFailure = 9000007,       // ログ：XML不正による情報書き込み失敗
            logLoginStart = 9000008,            // ログ：ログイン認証開始
            logLoginSuccess = 9000009,          // ログ：ログイン認証正常
            logLoginFailure = 9000010,          // ログ：ログイン認証異常
            logLoginCancel = 9000011,           // ログ：ログイン認証取消
            logPassChangeSuccess = 9000012,     // ログ：パスワード変更正常
            logPassChangeFailure = 9000013,     // ログ：パスワード変更異常
            logPassResetSuccess = 9000014,      // ログ：パスワード初期化正常
            logPassResetFailure = 9000015,      // ログ：パスワード初期化異常
            logOpeAplExec = 9000016,            // ログ：生産アプリケーション操作実行
            logSetAplExec = 9000017,            // ログ：設定アプリケーション操作実行
            logIPCConnectError1 = 9000018,      // ログ：IPC接続エラー（生アプ操作）
            logOpeAplStopSuccess = 9000019,     // ログ：生産アプリケーション停止正常
            logOpeAplStopFailure = 9000020,     // ログ：生産アプリケーション停止異常
            logIPCConnectError2 = 9000021,      // ログ：IPC接続エラー（生アプあり時）
            logDBReplaceStart = 9000022,        // ログ：テーブル差替え開始
            logDBReplaceEnd = 9000023,          // ログ：テーブル差替え終了
            logOpeAplStart = 9000024,           // ログ：生産アプリケーション起動正常
            logDBRollbackStart = 9000025,       // ログ：同期中断リターン実行開始
            logDBRollbackEnd = 9000026          // ログ：同期中断リターン実行成功

            #endregion

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="logCtrl">ログ管理クラス</param>
        /// <param name="langFile">言語ファイル</param>
        /// <param name="xmlCtrl"> XML読込クラス</param>
        /// <param name="portNo"> 設定ポート番号</param>
        public PortChange(LogCtrl logCtrl, WordingCtrl langFile, XmlCtrl xmlCtrl, int portNo)
        {

            // Must run first because it creates portNoLabel, portSetButton, cancelButton and
            // portNoTextBox. The caption assignments below would throw NullReferenceException on
            // the null fields otherwise.
            this.InitializeComponent();

            this.m_logCtrl = logCtrl;
            this.m_langFile = langFile;
            this.m_xmlCtrl = xmlCtrl;
            // The baseline is the constructor argument, not the XML value. The portNo parameter is
            // overwritten further down, so it must be saved here first.
            this.oldPortNo = portNo;
            this.rebootFlag = false;
            this.rebootEnd = false;

            // A fixed, centred dialog with no minimise or maximise box, so the designer's small
            // client size stays as laid out.
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;

            // 言語ファイルから各項目の文字列を取得
            this.Text = this.m_langFile.GetSentence((int)WordId.portChangeTitle);
            // The label text comes from the sub-PC screen's port label ID (portNoSetLabel), so
            // both screens share one wording entry.
            this.portNoLabel.Text = this.m_langFile.GetSentence((int)WordId.portNoSetLabel);
            this.portSetButton.Text = this.m_langFile.GetSentence((int)WordId.buttonSet);
            this.cancelButton.Text = this.m_langFile.GetSentence((int)WordId.buttonCancel);

            // The parameter is reused to hold the XML master port. From here on, portNo in this
            // constructor is no longer the caller's value; oldPortNo still is.
            portNo = this.m_xmlCtrl.GetMasterPort();
            // -1 from GetMasterPort leaves the box empty rather than showing "-1". For example, a
            // master port of 5000 shows "5000", and -1 shows "".
            if (portNo == -1)
            {
                this.portNoTextBox.Text = "";
            }
            else
            {
                this.portNoTextBox.Text = portNo.ToString();
            }
            // Switches the box to TextBoxExt's Numeric input mode after the initial text has been
            // placed. The click handler still checks the text with TryParse before using it.
            this.portNoTextBox.SetInputMode((int)TextBoxExt.InputModes.Numeric);
        }

        /// <summary>
        /// 設定ボタン　Clickイベント処理
        /// <param name="sender">設定ボタン</param>
        /// <param name="e">EventArgs</param>
        /// </summary>
        private void portSetButton_Click(object sender, EventArgs e)
        {
            // ポート番号
            int tmpPortNo = 0;
            // An empty string means no error. Each invalid branch below sets a wording text here,
            // and the final block acts only when it is non-empty.
            string errmsg = "";

            // Modified turns true once the user edits the box. If it is still false, the
            // pre-filled text is ignored and the dialog reports oldPortNo as if nothing was
            // entered.
            if (!this.portNoTextBox.Modified)
            {
                // 未入力の場合はCancelと同じ処理
                this.portNo = this.oldPortNo;
            }
            else
            {
                // ポート番号
                bool convertFlag = Int32.TryParse(this.portNoTextBox.Text, out tmpPortNo);
                // TryParse fails on empty, non-digit or out-of-Int32 text (for example "", "abc"
                // or "99999999999"), which yields the portNotNumeric message.
                if (convertFlag)
                {
                    // Together with the next check, this accepts only 1 to 65535. "0" or "-5" fail
                    // here, and "65536" or "70000" fail below; both give portOutOfRange.
                    if (tmpPortNo > 0)
                    {
                        // 65535 is the largest TCP/UDP port number, so 65535 passes and 65536 is
                        // rejected.
                        if (tmpPortNo < 65536)
                        {
                            // 値が変わらないか否か
                            if (tmpPortNo != this.oldPortNo)
                            {
                                // 値を保存して画面を終了する（再起動してもらう）
                                this.portNo = tmpPortNo;
                                // Closes explicitly only when the port actually changes;
                                // portSetButton also has DialogResult.OK, so the form closes with
                                // OK on the unchanged paths too; an error keeps it open.
                                this.Close();
                            }
                            else
                            {
                                // 値が変わらないときはCancelと同じ処理
                                this.portNo = this.oldPortNo;
                            }
                        }
                        else
                        {
                            // ポート番号が不正な場合
                            errmsg = this.m_langFile.GetSentence((int)WordId.portOutOfRange);
                        }
                    }
                    else
                    {
                        // ポート番号が不正な場合
                        errmsg = this.m_langFile.GetSentence((int)WordId.portOutOfRange);
                    }
                }
                else
                {
                    // ポート番号が不正な場合
                    errmsg = this.m_langFile.GetSentence((int)WordId.portNotNumeric);
                }
            }

            // Error path: show, log and roll back. With no error, the OK DialogResult set by the
            // button stands, and the form closes.
            if (errmsg != "")
            {
                // The dialog title reuses the sub-PC screen's port-format error wording, so both
                // screens show the same caption.
                string errtitle = this.m_langFile.GetSentence((int)WordId.illegalPortNoErrorTitle);
                MessageBox.Show(errmsg, errtitle);
                // Logged at debug level with "-" placeholders in the three remaining fields.
                this.m_logCtrl.WriteLog(errmsg, LogCtrl.LogLevel.debug, "-", "-", "-");
                // Writes oldPortNo back into the box, not the XML master port that was shown
                // first. After one error, the box therefore always holds the caller's port.
                this.portNoTextBox.Text = this.oldPortNo.ToString();
                // Keeps portNo consistent with the box, so a later read of the field after an
                // error returns the baseline.
                this.portNo = this.oldPortNo;
                // The button's DialogResult.OK is applied to the form before Click is raised.
                // Resetting it to None here cancels that close, so the user can correct the entry.
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// キャンセルボタン　Clickイベント処理
        /// <param name="sender">キャンセルボタン</param>
        /// <param name="e">EventArgs</param>
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The button's DialogResult.Cancel already ends the dialog; Close closes the form
            // directly as well. portNo is not assigned on this path, so after Cancel it keeps
            // whatever value the field already held (0 on a fresh dialog).
            this.Close();
        }

        #region コンポーネント

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false</param>
        protected override void Dispose(bool disposing)
        {
            // components is only non-null if the designer added container-owned components; child
            // controls are released by base.Dispose.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PortChange));
            this.portNoLabel = new System.Windows.Forms.Label();
            this.portSetButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.portNoTextBox = new TextBoxExt();
            this.SuspendLayout();
            // 
            // portNoLabel
            // 
            this.portNoLabel.AutoSize = true;
            this.portNoLabel.ForeColor = System.Drawing.SystemColors.Window;
            this.portNoLabel.Location = new System.Drawing.Point(24, 28);
            this.portNoLabel.Name = "portNoLabel";
            this.portNoLabel.Size = new System.Drawing.Size(28, 12);
            this.portNoLabel.TabIndex = 3;
            this.portNoLabel.Text = "Port:";
            // 
            // portSetButton
            // 
            this.portSetButton.BackColor = System.Drawing.SystemColors.Window;
            this.portSetButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.portSetButton.Location = new System.Drawing.Point(26, 78);
            this.portSetButton.Name = "portSetButton";
            this.portSetButton.Size = new System.Drawing.Size(75, 23);
            this.portSetButton.TabIndex = 1;
            this.portSetButton.Text = "設定";
            this.portSetButton.UseVisualStyleBackColor = false;
            this.portSetButton.Click += new System.EventHandler(this.portSetButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = System.Drawing.SystemColors.Window;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(123, 78);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // portNoTextBox
            // 
            this.portNoTextBox.EnableCopyPaste = true;
            this.portNoTextBox.LimitedMode = true;
            this.portNoTextBox.Location = new System.Drawing.Point(95, 25);
            this.portNoTextBox.Name = "portNoTextBox";
            this.portNoTextBox.Size = new System.Drawing.Size(103, 19);
            this.portNoTextBox.TabIndex = 0;
            this.portNoTextBox.ValidCharcters = "";
            // 
            // PortChange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.ClientSize = new System.Drawing.Size(217, 116);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.portSetButton);
            this.Controls.Add(this.portNoTextBox);
            this.Controls.Add(this.portNoLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PortChange";
            this.Text = "Port Setting";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// These control fields are assigned only in InitializeComponent, which is why the
        /// constructor must call it before touching them.
        /// </summary>
        private System.Windows.Forms.Label portNoLabel;
        private TextBoxExt portNoTextBox;
        private System.Windows.Forms.Button portSetButton;
        private System.Windows.Forms.Button cancelButton;

        #endregion
    }
}
