/*
 * Runs a TCP server on a background thread that takes one client at a time, reads line-based
 * messages whose fields are separated by '?' and mostly Base64-encoded, and answers each command
 * with a fixed binary reply. StartServer binds the listener and starts listenServer, and
 * CloseServer sets the stop flag, closes the socket and listener, then aborts the thread. Command
 * 3 (after a valid command 2) carries one or two files with their lengths and MD5 values; these
 * are checked and written to a new time-stamped folder. Progress is kept as bit flags in
 * m_pcStatus, folded by StatusUpdate into the 16-bit status that is both stored through XmlCtrl
 * and sent to the client. Result codes, dates and folder names are kept in XmlCtrl and saved with
 * SaveXMLDoc.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using Lorvolin.Bus.Asx.Logic.ASDBUpdateLib;

namespace RENVILOR_DB_Receive
{
    /// <summary>
    /// One instance owns one listener and one worker thread, and its fields are shared between the
    /// worker and whoever calls the public methods or reads the public flags.
    /// </summary>
    public class Server
    {
        /// <summary>
        /// Splits a received line into fields; the '?' character does not occur in Base64 text or
        /// in dotted IPv4 addresses, so it can separate them.
        /// </summary>
        private const char Separator = '?';
        /// <summary>
        /// Request codes 1, 3 and 5 are each answered with the next number, so command1 gets
        /// response1 (2), command2 gets response2 (4) and command3 gets response3 (6).
        /// </summary>
        private const byte command1 = 1;
        private const byte command2 = 3;
        private const byte command3 = 5;
        private const byte response1 = 2;
        private const byte response2 = 4;
        private const byte response3 = 6;

        /// <summary>
        /// This class only ever sets logUpdateFlag to true, right after each log write; clearing it
        /// is left to the code that reads it.
        /// </summary>
        public bool logUpdateFlag = false;
        /// <summary>
        /// Set just before a connection is accepted and cleared after it closes; while it is false
        /// the next accept also creates a new download folder name.
        /// </summary>
        public bool tcpExecFlag = false;
        /// <summary>
        /// While true, pending connections are left waiting in the listener and the worker keeps
        /// polling.
        /// </summary>
        public bool tcpInhibitFlag = false;
        /// <summary>
        /// Holds the file count from the latest command 3; only the value 2 makes the parser read a
        /// second file.
        /// </summary>
        public uint fileCount = 0;

        private TcpListener listener;
        private TcpClient tcp;
        /// <summary>
        /// Kept as fields so the finally block in listenServer can close whatever is still open
        /// when the loop ends by an exception.
        /// </summary>
        private NetworkStream ns = null;
        private FileStream fs = null;
        private StreamReader serverReader;
        private Thread threadServer;

        private IPAddress ipAddress;
        private int portNo;
        private bool serverStopReq;       //スレッド停止フラグ
        /// <summary>
        /// Last value built by StatusUpdate; it is sent as two bytes in the command 1 and 2 replies
        /// and in the command 3 reply.
        /// </summary>
        private UInt16 status;          //PC間通信時の状態
        /// <summary>
        /// Recorded from command 2 only when the password check passes and cleared when it fails;
        /// command 3 is accepted only when its own address string equals this one, so a null here
        /// rejects every upload.
        /// </summary>
        private IPAddress masterIpAdrs;
        private IPAddress checkIpAdrs;
        private bool receiveEnd;        //コマンド1受信終了フラグ
        private string subCyretixVersion;

        private string msg = "";
        /// <summary>
        /// Shared across messages and connections, so a code set by one message stays in effect
        /// until another message replaces it.
        /// </summary>
        private string errCode = "0000";

        private LogCtrl m_logCtrl;
        private WordingCtrl m_langFile;
        private XmlCtrl m_xmlCtrl;
        //--<v1.11>--<2021/1/20>--
        private pcStatus m_pcStatus;
        //--</v1.11>--<2021/1/20>--

        //<summary>
        //和訳言語ファイルの文番号定義
        //</summary>
        protected enum WordId
        {
            /// <summary>
            /// Sentence numbers passed to GetSentence; each group starts at a value ending in
            /// 000001 and the following members count up by one, so loginIDLabel is 1000002 and
            /// loginPasswordLabel is 1000003.
            /// </summary>
            Dummy = 0,
            //--ログイン画面--
            loginTitle = 1000001,           //ウィンドウタイトル
            loginIDLabel,                   //ログインID：
            loginPasswordLabel,             //パスワード：
            passwordErrorMessage,           //パスワードエラーメッセージ
            passwordInitialize,             //パスワード初期化
            passwordInitConfirmation,       //パスワード初期化確認
            //--パスワード変更画面--
            passwordChangeTitle = 2000001,  //ウィンドウタイトル
            currentPassword,                //現在のパスワード
            newPassword,                    //新しいパスワード
            confirmationPassword,           //確認用パスワード
            passwordLengthWarning,          //パスワード桁数警告メッセージ
            illegalPasswordSetting,         //不正文字指摘メッセージ
            //--装置間連携画面--
            syncSendTitle = 3000001,        //ウィンドウタイトル（送信）
            syncRecvTitle,                  //ウィンドウタイトル（受信）
            subPCNameDispLabel,             //設定対象装置名：（表示）
            statusDispLabel,                //状態：（表示）
            settingStartDate,               //設定開始日時：
            settingEndDate,                 //設定完了日時：
            ipAddressLabel,                 //IPアドレス：
            portNoLabel,                    //ポート番号：
            settingResult,                  //最終設定反映結果：
            settingSuccessDate,             //最終設定正常完了日時：
            settingFileName,                //指定ファイル名
            settingFilebak,                 //bakファイル
            settingFilecsv,                 //csvファイル
            buttonRef,                      //参照ボタン
            logDateLabel,                   //ログ日時：
            logDetailLabel,                 //ログ詳細：
            menuSubPCSet,                   //対象装置設定(&S)
            buttonStatusRec,                //状態受信ボタン
            buttonSettingSync,              //設定同期ボタン
            menuChangePassword,             //パスワード変更（&C）
            buttonExit,                     //終了ボタン
            statusIdle,                     //状態（表示）中待機中
            statusReceiveProcess,           //状態（表示）状態受信中
            statusSettingProcess,           //状態（表示）設定同期中
            statusNormalEnd,                //状態（表示）設定同期正常完了
            statusAbnormalEnd,              //状態（表示）設定同期異常完了
            statusSetAplExec,               //状態（表示）装置アプリ起動中
            statusNotConnect,               //状態（表示）未接続
            menuSetting,                    //設定（&S）
            menuHelp,                       //ヘルプ（&H）
            menuVersion,                    //バージョン情報（&A）
            disconnectError,                //PC複数台同時接続不可
            serverDisconnected,             //サーバー切断時ダイアログタイトル
            serverResponseError,            //サーバー応答不正割り込みダイアログタイトル
            fileNameExtentionError,         //ファイル指定エラー
            fileNameError,                  //ファイル名
            closeSubPCError,                //自動クローズエラー
            statusRetryOutEnd,              //状態（表示）リトライ回数オーバー
            synchronizationConfirmation,    //設定同期確認
            confirmationOKCancel,           //OKCancelダイアログタイトル
            menuChangePort,                 //ポート番号変更（&P）
            backupLabel,                    //バックアップ
            buttonBackup,                   //バックアップ実行ボタン
            backupResultLabel,              //バックアップ結果：
            backupResultProcess,            //バックアップ中...
            backupResultNG,                 //異常、管理者へ問い合わせ
            backupResultGroup,              //バックアップ結果
            backupResultFolderError1,       //バックアップ出力先エラー１
            backupResultFolderError2,       //バックアップ出力先エラー２
            subPCnotSpecified,              //装置未指定エラー
            uploadFileError,                //アップロードファイル形式エラー
            tableRecoveryError1,            //テーブルリカバリファイル未特定ダイアログ
            tableRecoveryError2,            //テーブルリカバリファイル未特定ダイアログ
            //--対象装置設定画面--
            subPCSettingTitle = 4000001,    //対象装置設定  ウィンドウタイトル
            settingDataSubTitle,            //設定データ
            subPCNameSetLabel,              //装置名
            hostNameSetLabel,               //ホスト名
            ipAddressSetLabel,              //IPアドレス
            portNoSetLabel,                 //ポート番号
            buttonAddSubPC,                 //登録ボタン  buttonRegist
            buttonChangeSubPC,              //変更ボタン  buttonChangePassword
            buttonRemoveSubPC,              //削除ボタン  
            parameterError,                 //パラメータエラー
            portSettingError,               //ポート番号設定不可
            longPCNameError,                //PC名長さ超過エラー
            illegalPCNameCharactorError,    //PC名不正文字エラー
            multiplePCNameError,            //PC名重複
            illegalIPaddressError,          //IPアドレス不正
            multipleIPaddressPortError,     //IPアドレス・ポート番号重複
            illegalPortNoErrorTitle,        //指定不可ポートダイアログタイトル
            illegalIPaddressErrorTitle,     //IPアドレス解析不可ダイアログタイトル
            illegalIPPortErrorTitle,        //IPアドレス・ポート番号重複不可ダイアログタイトル
            illegalPCNameErrorTitle,        //PC名入力不可ダイアログタイトル
            //--ログメッセージ--
            statusReceiveLog = 5000001,     //状態受信処理
            preSetStatusRecLog,             //プリセット状態受信処理        
            uploadResponseLog,              //アップロード結果応答
            statusCommandLog,               //状態受信処理
            uploadCommandLog,               //アップロードコマンド
            clientConnectError,             //クライアント接続エラー
            fileNotExistLog,                //ファイル未存在エラー
            fileNotSpecifiedLog,            //ファイル未特定エラー
            fileDispFilter1,                //ファイルダイアログ表示文字列フィルタ１
            fileDispFilter2,                //ファイルダイアログ表示文字列フィルタ２
            fileSelectMessage,              //ウィンドウタイトル
            multiFilesExistMessage,         //複数ファイル存在時ダイアログポップアップメッセージ
            syncFolderSelectMessage,        //同期実行フォルダ選択
            folderNotExistLog,              //フォルダ未存在エラー
            multiFilesExistLog,             //複数ファイル存在メッセージ
            bakFileKeyErrorLog,             //リカバリ結果メッセージ
            //--サブPC削除確認ウィンドウ--
            removeSubPCTitle = 6000001,     //削除確認ウィンドウタイトル
            removeSubPCMsg,                 //削除確認ウィンドウメッセージ
            removeSubPCName,                //削除実行装置名を'
            //--共通メッセージ--
            buttonOK = 7000001,             //OK判定ボタン
            buttonCancel,                   //Cancel判定ボタン
            buttonRegist,                   //登録ボタン
            buttonChangePassword,           //変更ボタン（パスワード）
            //--ポート番号設定--
            portSettingTitle = 8000001,     //ウィンドウタイトル
            versionDisplayTitle,            //バージョン情報（&A）
            receiveLog,                     //受信
            buttonSet,                      //設定ボタン
            portOutOfRange,                 //ポート番号不正（アプリケーション予約済みポート番号）
            portNotNumeric,                 //ポート番号不正（英小文字のみ入力）
            serverStartLog,                 //スレッド起動
            serverConnectError,             //TCPリスナ例外（リトライ失敗）
            serverStopLog,                  //スレッド停止
            recStatusSendReq,               //状態要求処理
            recStatusInfoSend,              //状態情報送信
            preSetStatusSendReq,            //同期実行状態応答
            preSetStatusInfoSend,           //状態応答実行状態
            settingReplaceReq,              //設定反映要求
            settingReplaceResult,           //コマンド3結果応答
            errorDialogTitle,               //エラーダイアログタイトル
            xmlReadErrorMsg,                //XML読み込み失敗
            xmlWriteErrorMsg,               //XML書き込み失敗
            settingCancelTitle,             //設定変更中確認ダイアログ表示文字列
            settingCancelMsg1,              //設定変更中確認ダイアログ表示文字列
            settingCancelMsg2,              //設定変更中確認ダイアログ表示文字列
            portChangeTitle,                //ポート番号変更
            settingPortNoMsg1,              //ポート番号1024未満予約済み
            settingPortNoMsg2,              //ポート番号35389予約済み
            settingPortNoMsg3,              //ポート番号50001-51000予約済み
            sendIlegalPassword,             //初期化に伴うパスワードのASM310AD送信
            //--ログスルー辞書--
            logApplicationStart = 9000001,  //CYRETIX300連携ツール起動
            logApplicationEnd,              //CYRETIX300連携ツール終了
            logSyncNormalEnd,               //ZenviNiaer正常終了
            logSyncAbnormalEnd,             //ZenviNiaer異常終了
            logSyncTimeoutEnd,              //ZenviNiaer応答タイムアウト
            logReadXMLFailure,              //XMLファイル設定読み込み不可
            logWriteXMLFailure,             //XMLファイル設定書き込み不可
            logLoginStart,                  //ログイン画面起動
            logLoginSuccess,                //ログイン成功
            logLoginFailure,                //パスワードが異なりログイン失敗
            logLoginCancel,                 //ログインウィンドウ閉じる
            logPassChangeSuccess,           //パスワード変更成功
            logPassChangeFailure,           //パスワード変更失敗
            logPassResetSuccess,            //パスワードInit成功
            logPassResetFailure,            //パスワードInit失敗
            logOpeAplExec,                  //CYRETIX300連携ツール起動
            logSetAplExec,                  //CYRETIX300AD起動処理
            logIPCConnectError1,            //MasterIPCファイル応答チャネル 作成失敗
            logOpeAplStopSuccess,           //CYRETIX300AD終了処理
            logOpeAplStopFailure,           //CYRETIX300AD終了送信失敗
            logIPCConnectError2,            //MasterIPCファイル応答チャネル 終了失敗
            logDBReplaceStart,              //データべース反映開始ログ
            logDBReplaceEnd,                //データべース反映終了ログ
            logOpeAplStart,                 //CYRETIX300AD起動ログ
            logDBRollbackStart,             //データべースリトライ開始ログ
            logDBRollbackEnd,               //データべースリトライ終了ログ
        };
        //--<v1.11>--<2021/1/20>--
        public enum pcStatus : int
        {
            /// <summary>
            /// Each member is a separate bit, so any mix can be held in m_pcStatus at once; adding
            /// the set members' values gives the same number as OR-ing them.
            /// </summary>
            appExec = 0x0001,   //装置アプリ起動状態
            statusReq1 = 0x0010,   //状態要求１フラグ
            statusReq2 = 0x0020,   //状態要求２フラグ
            dbSetting = 0x0040,   //ツール 設定同期要求受信
            dbSetExec = 0x0100,   //ツール データベース反映 
            dbSetNEnd = 0x0200,   //ツール データベース異常終了
            dbSetAEnd = 0x0400,   //ツール データベース正常終了
            executing = 0x4000,   //ツール 実行中
            busy = 0x8000,   //ツール ビジー
        }
        //--</v1.11>--<2021/1/20>--

        //***********************************************
        //コンストラクタ
        //***********************************************
        public Server(LogCtrl logCtrl, WordingCtrl langFile, XmlCtrl xmlCtrl, int port, string cyretixVersion)
        {
            // Only stores the collaborators and port; nothing is opened until StartServer is
            // called.
            m_logCtrl = logCtrl;
            m_langFile = langFile;
            m_xmlCtrl = xmlCtrl;
            portNo = port;
            subCyretixVersion = cyretixVersion;
            tcpExecFlag = false;
        }
        #region サーバー処理
        //***********************************************
        //サーバー開始
        //***********************************************
        public bool StartServer()
        {
            //TCP接続のアドレス
            ipAddress = Program.MyIPAddr_IPAddress;

            //スレッド停止フラグ初期化
            serverStopReq = false;

            //リスナーを生成
            try
            {
                // Binds to the address from Program.MyIPAddr_IPAddress and the configured port; a
                // port already in use or an address not on this machine raises the SocketException
                // handled below.
                listener = new TcpListener(ipAddress, portNo);
                listener.Start();
                m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.serverStartLog), LogCtrl.LogLevel.info, portNo.ToString(), "-", "-");
                logUpdateFlag = true;

                // The worker runs listenServer on its own thread so the caller returns at once
                // with true.
                threadServer = new Thread(new ThreadStart(listenServer));
                threadServer.Start();
                return true;
            }
            catch (SocketException e)
            {
                String str = m_langFile.GetSentence((int)WordId.serverConnectError);
                // The exception text is appended to the localized sentence, both in the dialog and
                // in the error log entry.
                MessageBox.Show(str + e.Message, "Server");
                m_logCtrl.WriteLog(str + e.Message, LogCtrl.LogLevel.error, portNo.ToString(), "-", "-");
                logUpdateFlag = true;
                // Start may fail after the listener object was created, so it is stopped here
                // before returning false and no thread is started.
                if (listener != null)
                {
                    listener.Stop();
                }
                return false;
            }
        }
        //***********************************************
        //サーバー終了
        //***********************************************
        public bool CloseServer()
        {
            //スレッド停止フラグを立てる
            serverStopReq = true;

            //tcpクローズ
            if (tcp != null)
            {
                // Closing the client ends a blocked ReadLine in the worker, which then sees null
                // or an IOException and leaves the inner loop.
                tcp.Close();
            }

            //リスナークローズ
            if (listener != null)
            {
                // Stops accepting; Pending then throws a SocketException on the worker if it is
                // still polling.
                listener.Stop();
            }

            //スレッド停止
            if (threadServer != null)
            {
                // Runs after the flag and sockets are dealt with, so the worker is stopped even
                // when it is blocked somewhere the flag is not checked.
                threadServer.Abort();
            }

            // The stop is logged at debug level, while the start in StartServer is logged at info
            // level.
            m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.serverStopLog), LogCtrl.LogLevel.debug, portNo.ToString(), "-", "-");
            logUpdateFlag = true;

            return true;
        }

        /// <summary>
        /// Applies a set mask and then a reset mask to m_pcStatus and rebuilds the 16-bit status
        /// from it; because the reset runs second, a flag named in both masks ends cleared.
        /// </summary>
        public UInt16 StatusUpdate(pcStatus setStatus, pcStatus resetStatus)
        {
            //--<v1.11>--<2021/1/20>--
            m_pcStatus |= setStatus;
            // Example: with appExec set, StatusUpdate(executing, statusReq2) turns on 0x4000 and
            // turns off 0x0020, leaving other bits as they were.
            m_pcStatus &= ~resetStatus;
            //--</v1.11>--<2021/1/20>--
            if ((m_pcStatus & pcStatus.appExec) == pcStatus.appExec)
            {
                // When appExec is set, status restarts at 0x0001 and each block below adds the
                // value of one set flag; appExec, statusReq1 and executing give 0x0001 + 0x0010 +
                // 0x4000 = 0x4011.
                status = (UInt16)pcStatus.appExec;     //装置アプリ起動状態
            }
            if ((m_pcStatus & pcStatus.statusReq1) == pcStatus.statusReq1)
            {
                status += (UInt16)pcStatus.statusReq1;       //状態要求１フラグ
            }
            if ((m_pcStatus & pcStatus.statusReq2) == pcStatus.statusReq2)
            {
                status += (UInt16)pcStatus.statusReq2;       //状態要求２フラグ
            }
            if ((m_pcStatus & pcStatus.dbSetting) == pcStatus.dbSetting)
            {
                status += (UInt16)pcStatus.dbSetting;       //ツール 設定同期要求受信
            }
            if ((m_pcStatus & pcStatus.dbSetExec) == pcStatus.dbSetExec)
            {
                status += (UInt16)pcStatus.dbSetExec;       //ツール データベース反映 
            }
            if ((m_pcStatus & pcStatus.dbSetNEnd) == pcStatus.dbSetNEnd)
            {
                status += (UInt16)pcStatus.dbSetNEnd;       //ツール データベース異常終了
            }
            if ((m_pcStatus & pcStatus.dbSetAEnd) == pcStatus.dbSetAEnd)
            {
                status += (UInt16)pcStatus.dbSetAEnd;       //ツール データベース正常終了
            }
            if ((m_pcStatus & pcStatus.executing) == pcStatus.executing)
            {
                status += (UInt16)pcStatus.executing;       //ツール 実行中
            }
            if ((m_pcStatus & pcStatus.busy) == pcStatus.busy)
            {
                status += (UInt16)pcStatus.busy;       //ツール ビジー
            }
            // Every call stores the rebuilt value through XmlCtrl, so callers only need the
            // returned value for the reply bytes.
            m_xmlCtrl.SetMasterStatus(status);
            return status;
        }
        //***********************************************
        //サーバー処理
        //***********************************************
        private void listenServer()
        {
            // The same UTF8Encoding decodes incoming lines and encodes the text parts of replies
            // and the hex strings that are hashed.
            UTF8Encoding enc = new UTF8Encoding();
            // Sized for the command 1 and 2 reply: 1 code byte + 2 status bytes + 4 result
            // characters + 20 date characters + 4 IPv4 bytes + 4 port bytes + 10 backup date
            // characters = 45.
            Byte[] buffer = new Byte[45];
            //--<v1.11>--<2021/1/20>--
            errCode = "0001";
            // Each run of the worker starts with only appExec set, so flags left over from an
            // earlier run are dropped.
            status = (UInt16)pcStatus.appExec;//装置起動済み
            m_pcStatus = pcStatus.appExec;
            //--</v1.11>--<2021/1/20>--
            DateTime startDateTime = DateTime.Now;
            DateTime endDateTime = DateTime.Now;
            int wIndex = 0;

            // The starting result code is stored and saved before the first client is accepted, so
            // a status request gets "0001" until a later message changes it.
            m_xmlCtrl.SetMasterSettingResult(errCode);
            m_xmlCtrl.SaveXMLDoc();
            try
            {
                do
                {
                    // Pending lets the loop avoid blocking in AcceptTcpClient, so serverStopReq is
                    // checked about every 100 ms while no client is waiting.
                    if (listener.Pending() && tcpInhibitFlag == false)
                    {
                        if (tcpExecFlag == false)
                        {
                            tcpExecFlag = true;
                            // The name is a fixed prefix plus yyMMddHHmmss, twelve digits, so two
                            // connections in the same second get the same folder.
                            string dlDirectory = "CYRETIX300DL" + String.Format("{0:yyMMddHHmmss}", DateTime.Now);
                            m_xmlCtrl.SetMasterCheckDLDirectoryName(dlDirectory);
                        }
                        //クライアントからのTCP接続要求を受け入れる
                        tcp = listener.AcceptTcpClient();
                        // AcceptTcpClient does not wait here because Pending was true; the
                        // executing flag marks the connection as open until it closes below.
                        receiveEnd = false;
                        //--<v1.11>--<2021/1/20>--
                        status = StatusUpdate(pcStatus.executing, (pcStatus)0);
                        //--</v1.11>--<2021/1/20>--
                        m_xmlCtrl.SetMasterStatus(status);
                        // Used as the start date when a command 3 arrives on this connection.
                        startDateTime = DateTime.Now;
                        //ネットワークストリームを取得する
                        ns = tcp.GetStream();
                        // One request per line; the reader decodes UTF-8 and ReadLine drops the
                        // line ending before splitting.
                        serverReader = new System.IO.StreamReader(ns, enc);
                        //バッファに受信データ格納
                        do
                        {
                            string read_buf = null;
                            try
                            {
                                read_buf = serverReader.ReadLine();
                            }
                            catch (IOException)
                            {
                            }
                            // Null means the client closed the connection or the read failed with
                            // an IOException, and either way the connection is ended.
                            if (read_buf == null)
                            {
                                receiveEnd = true;          //コマンド１受信終了フラグ
                                break;
                            }
                            // Field 0 is always the Base64 command byte; what the later fields
                            // mean depends on that command.
                            string[] commandBuffers = read_buf.Split(Separator);
                            byte[] comBuf;
                            string targetFileName;
                            const uint byteLengthZero = 0x00000000;
                            UInt32 readByteLength;
                            byte[] dataBlock;
                            byte[] md5Buf, checkMd5Buf;
                            string md5String;
                            Byte[] md5Byte;
                            UInt32 readByteLength2 = byteLengthZero;
                            Byte[] dataBlock2 = new Byte[0];
                            Boolean checkValue = true;
                            // A new MD5 instance per line; it hashes both file blocks of one
                            // command 3.
                            MD5 md5 = new MD5CryptoServiceProvider();

                            try
                            {
                                // An empty or invalid first field throws a FormatException or
                                // IndexOutOfRangeException, which ends the connection without a
                                // reply.
                                Byte[] recvBuf = Convert.FromBase64String(commandBuffers[0]);
                                //--<v1.11>--<2021/1/20>--
                                if (recvBuf[0] == command3)
                                {
                                    // The date is stored as yyMMddHHmm, ten characters, the same
                                    // width as the zero placeholder used when building replies.
                                    m_xmlCtrl.SetMasterStartDate(startDateTime.ToString("yyMMddHHmm"));
                                    comBuf = Convert.FromBase64String(commandBuffers[1]);
                                    // Layout of command 3: field 1 file count, 2 file name, 3
                                    // length, 4 data, 5 MD5; with two files, 6 length, 7 data, 8
                                    // MD5 follow for the second.
                                    fileCount = BitConverter.ToUInt32(comBuf, 0);
                                    // GetFileName keeps only the last path part, so the file is
                                    // written directly inside the download folder created below.
                                    targetFileName = Path.GetFileName(commandBuffers[2]);
                                    m_xmlCtrl.SetMasterDLFileName(targetFileName);
                                    comBuf = Convert.FromBase64String(commandBuffers[3]);
                                    readByteLength = BitConverter.ToUInt32(comBuf, 0);
                                    dataBlock = Convert.FromBase64String(commandBuffers[4]);
                                    checkMd5Buf = Convert.FromBase64String(commandBuffers[5]);
                                    // The hash is taken over the text form of the data, not the
                                    // raw bytes: bytes 0x01 0xAB become the string "01-AB", whose
                                    // UTF-8 bytes are hashed.
                                    md5String = BitConverter.ToString(dataBlock);
                                    md5Byte = enc.GetBytes(md5String);
                                    md5Buf = md5.ComputeHash(md5Byte);
                                    // The byte comparison runs only when the decoded data has the
                                    // declared length; any mismatch in length or hash clears
                                    // checkValue.
                                    if (dataBlock.Length == readByteLength)
                                    {
                                        for (int i = 0; i < md5Buf.Length; i++)
                                        {
                                            if (md5Buf[i] != checkMd5Buf[i])
                                            {
                                                checkValue = false;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        checkValue = false;
                                    }
                                    if (fileCount == 2)
                                    {
                                        // In this block the roles change: checkMd5Buf holds the
                                        // computed hash of the second block and comBuf holds the
                                        // received MD5 from field 8.
                                        comBuf = Convert.FromBase64String(commandBuffers[6]);
                                        readByteLength2 = BitConverter.ToUInt32(comBuf, 0);
                                        dataBlock2 = Convert.FromBase64String(commandBuffers[7]);
                                        md5String = BitConverter.ToString(dataBlock2);
                                        md5Byte = enc.GetBytes(md5String);
                                        checkMd5Buf = md5.ComputeHash(md5Byte);
                                        comBuf = Convert.FromBase64String(commandBuffers[8]);
                                        // Same check as for the first file, so one failed file
                                        // makes the whole upload fail.
                                        if (dataBlock2.Length == readByteLength2)
                                        {
                                            for (int i = 0; i < checkMd5Buf.Length; i++)
                                            {
                                                if (checkMd5Buf[i] != comBuf[i])
                                                {
                                                    checkValue = false;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            checkValue = false;
                                        }

                                    }
                                    // Example: with fileCount 1 the address length and address are
                                    // fields 6 and 7; with fileCount 2 they are fields 9 and 10.
                                    Boolean lengthValue = true;
                                    comBuf = Convert.FromBase64String(commandBuffers[3 + (fileCount * 3)]);
                                    UInt32 byteLength = BitConverter.ToUInt32(comBuf, 0);
                                    checkIpAdrs = IPAddress.Parse(commandBuffers[4 + (fileCount * 3)]);
                                    if (byteLength != checkIpAdrs.ToString().Length)
                                    {
                                        lengthValue = false;
                                    }
                                    //読み込んだファイルのチェック
                                    if (lengthValue && checkValue != false && (masterIpAdrs?.ToString() == checkIpAdrs.ToString()))
                                    {
                                        //フォルダ作成
                                        string createDir = m_xmlCtrl.GetMasterParentDLDirectoryName();
                                        // The target folder is the configured parent folder plus
                                        // the name made when this connection was accepted.
                                        createDir = createDir + "\\" + m_xmlCtrl.GetMasterCheckDLDirectoryName();
                                        if (!System.IO.Directory.Exists(createDir))
                                        {
                                            // CreateDirectory also creates any missing parent
                                            // folders.
                                            System.IO.Directory.CreateDirectory(createDir);
                                        }

                                        //ファイルの作成 バックアップファイル
                                        string fileName = createDir + "\\" + targetFileName;

                                        //ファイル書き込み
                                        fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                                        // FileMode.Create replaces a file of the same name in this
                                        // folder.
                                        fs.Write(dataBlock, 0, dataBlock.Length);
                                        fs.Close();
                                        // The second block is stored under the name returned by
                                        // GetMasterCsvSource rather than a name from the message,
                                        // and only when its declared length is not zero.
                                        if (fileCount == 2)
                                        {
                                            fileName = createDir + "\\" + m_xmlCtrl.GetMasterCsvSource();
                                            if (readByteLength2 != byteLengthZero)
                                            {
                                                //ファイル書き込み
                                                fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                                                fs.Write(dataBlock2, 0, dataBlock2.Length);
                                                fs.Close();
                                            }
                                        }

                                        //同期シートを実行するユーザーの環境から書込み権が剥奪されている場合の考慮
                                        m_xmlCtrl.SetMasterPreDLDirectoryName(m_xmlCtrl.GetMasterDLDirectoryName());
                                        m_xmlCtrl.SetMasterDLDirectoryName(m_xmlCtrl.GetMasterCheckDLDirectoryName());
                                        // "0011" marks a completed upload and is stored, saved and
                                        // sent back in the command 3 reply.
                                        errCode = "0011";
                                        //--<v1.11>--<2021/1/20>--
                                        StatusUpdate(pcStatus.dbSetting, pcStatus.statusReq2);
                                        //--</v1.11>--<2021/1/20>--
                                    }
                                    else
                                    {
                                        // Any failed check (length, hash or address) skips
                                        // writing, records the end date and raises dbSetAEnd.
                                        errCode = "5003";
                                        //--<v1.11>--<2021/1/20>--
                                        StatusUpdate(pcStatus.dbSetAEnd, pcStatus.statusReq2);
                                        //--</v1.11>--<2021/1/20>--
                                        endDateTime = DateTime.Now;
                                        m_xmlCtrl.SetMasterEndDate(endDateTime.ToString("yyMMddHHmm"));
                                    }
                                    // Stored and saved for both outcomes before the reply is built
                                    // further down in this same pass.
                                    m_xmlCtrl.SetMasterSettingResult(errCode);
                                    m_xmlCtrl.SaveXMLDoc();
                                }
                                //--<v1.11>--<2021/1/20>--
                                if (recvBuf[0] == command1 || recvBuf[0] == command2)
                                {
                                    // Command 1 is a status request: one reply, and the connection
                                    // ends after it.
                                    if (recvBuf[0] == command1)
                                    {
                                        msg = m_langFile.GetSentence((int)WordId.recStatusSendReq);
                                        receiveEnd = true;              //コマンド１受信終了フラグ
                                    }
                                    if (recvBuf[0] == command2)
                                    {
                                        // Layout of command 2: field 1 address length, 2 address,
                                        // 3 password length, 4 password data.
                                        comBuf = Convert.FromBase64String(commandBuffers[1]);
                                        UInt32 byteLength = BitConverter.ToUInt32(comBuf, 0);
                                        masterIpAdrs = IPAddress.Parse(commandBuffers[2]);
                                        comBuf = Convert.FromBase64String(commandBuffers[3]);
                                        UInt32 loginLength = BitConverter.ToUInt32(comBuf, 0);
                                        // The stored password is compared with the value GetPsData
                                        // returns for field 4, while the length check below uses
                                        // the raw field.
                                        string loginPass = m_xmlCtrl.GetPsData(commandBuffers[4]);
                                        // Both failure branches record "5016", end the connection
                                        // after the reply, clear the saved address, raise
                                        // dbSetAEnd and log the failure.
                                        if (loginLength != commandBuffers[4].Length)
                                        {
                                            errCode = "5016";       //DLログインパスワード不正
                                            receiveEnd = true;      //コマンド１受信終了フラグ
                                            masterIpAdrs = null;    //認証失敗のアドレスは残さない
                                            StatusUpdate(pcStatus.dbSetAEnd, pcStatus.statusReq2);
                                            endDateTime = DateTime.Now;
                                            m_xmlCtrl.SetMasterEndDate(endDateTime.ToString("yyMMddHHmm"));
                                            m_xmlCtrl.SetMasterSettingResult(errCode);
                                            msg = m_langFile.GetSentence((int)WordId.sendIlegalPassword);
                                            m_logCtrl.WriteLog(msg, LogCtrl.LogLevel.info, portNo.ToString(), "-", "-");
                                            logUpdateFlag = true;
                                        }
                                        else if (loginPass != m_xmlCtrl.GetLoginPassword())             
                                        {
                                            errCode = "5016";       //DLログインパスワード不正
                                            receiveEnd = true;      //コマンド１受信終了フラグ
                                            masterIpAdrs = null;    //認証失敗のアドレスは残さない
                                            StatusUpdate(pcStatus.dbSetAEnd, pcStatus.statusReq2);
                                            endDateTime = DateTime.Now;
                                            m_xmlCtrl.SetMasterEndDate(endDateTime.ToString("yyMMddHHmm"));
                                            m_xmlCtrl.SetMasterSettingResult(errCode);
                                            msg = m_langFile.GetSentence((int)WordId.sendIlegalPassword);
                                            m_logCtrl.WriteLog(msg, LogCtrl.LogLevel.info, portNo.ToString(), "-", "-");
                                            logUpdateFlag = true;
                                        }
                                        else
                                        {
                                            // After a password match the result code goes back to
                                            // "0001", so a result left from an earlier transfer is
                                            // replaced.
                                            errCode = "0001";                                           //成功初期化
                                            m_xmlCtrl.SetMasterSettingResult(errCode);
                                            // The address is kept for command 3 even when the
                                            // length check fails; only errCode "5001" marks the
                                            // failure.
                                            if (byteLength != masterIpAdrs.ToString().Length)
                                            {
                                                errCode = "5001";       //DLファイル受信失敗
                                                receiveEnd = true;      //コマンド１受信終了フラグ
                                                StatusUpdate(pcStatus.dbSetAEnd, pcStatus.statusReq2);
                                                endDateTime = DateTime.Now;
                                                m_xmlCtrl.SetMasterEndDate(endDateTime.ToString("yyMMddHHmm"));
                                                m_xmlCtrl.SetMasterSettingResult(errCode);
                                            }
                                        }
                                    }
                                    // Saves whatever the command 1 or 2 handling stored before the
                                    // reply is sent.
                                    m_xmlCtrl.SaveXMLDoc();
                                    //--<v1.11>--<2021/1/20>--
                                    if (recvBuf[0] == command1)
                                    {
                                        // Answering command 1 raises statusReq1 and clears
                                        // statusReq2, so only the latest kind of request shows in
                                        // the status.
                                        buffer[0] = response1;
                                        pcStatus reset = pcStatus.statusReq2;
                                        status = StatusUpdate(pcStatus.statusReq1, reset);
                                        msg = m_langFile.GetSentence((int)WordId.recStatusInfoSend);
                                    }
                                    else
                                    {
                                        buffer[0] = response2;
                                        // Command 2 starts a new transfer: statusReq1 and all
                                        // database result flags are cleared before statusReq2 is
                                        // set.
                                        pcStatus reset = pcStatus.statusReq1 | pcStatus.dbSetting | pcStatus.dbSetExec | pcStatus.dbSetNEnd | pcStatus.dbSetAEnd;
                                        status = StatusUpdate(pcStatus.statusReq2, reset);
                                        // Because errCode is a field, a failure code from an
                                        // earlier message also causes dbSetAEnd to be raised in
                                        // this reply.
                                        if (errCode == "5001" || errCode == "5015" || errCode == "5016")
                                        {
                                            status = StatusUpdate(pcStatus.dbSetAEnd, (pcStatus)0);
                                        }
                                        msg = m_langFile.GetSentence((int)WordId.preSetStatusInfoSend);
                                    }
                                    //--</v1.11>--<2021/1/20>--

                                    wIndex = 1;

                                    //状態情報
                                    comBuf = BitConverter.GetBytes(status);
                                    // BitConverter writes the UInt16 status as two bytes in the
                                    // machine's byte order.
                                    comBuf.CopyTo(buffer, wIndex);
                                    wIndex += comBuf.Length;
                                    //設定同期結果
                                    comBuf = enc.GetBytes(m_xmlCtrl.GetMasterSettingResult());
                                    comBuf.CopyTo(buffer, wIndex);
                                    wIndex += comBuf.Length;
                                    //設定同期開始・終了日時
                                    string str = m_xmlCtrl.GetMasterStartDate();
                                    // An empty start or end date is sent as ten zero characters so
                                    // the date part stays 20 bytes wide.
                                    if (str == "")
                                    {
                                        str = "0000000000";
                                    }
                                    string str2 = m_xmlCtrl.GetMasterEndDate();
                                    if (str2 == "")
                                    {
                                        str2 = "0000000000";
                                    }
                                    str += str2;
                                    comBuf = enc.GetBytes(str);
                                    comBuf.CopyTo(buffer, wIndex);
                                    wIndex += comBuf.Length;
                                    //サブIPアドレス
                                    string ipString = m_xmlCtrl.GetMasterIp();
                                    if (ipString == "")
                                    {
                                        ipString = "0.0.0.0";
                                    }
                                    Byte[] ipBuf = System.Net.IPAddress.Parse(ipString).GetAddressBytes();
                                    ipBuf.CopyTo(buffer, wIndex);
                                    wIndex += ipBuf.Length;
                                    //ポート番号設定値
                                    int portSetValue = m_xmlCtrl.GetMasterSettingPort();
                                    // The port is an int, so it takes four bytes in BitConverter
                                    // order.
                                    byte[] portSetBuf = BitConverter.GetBytes(portSetValue);
                                    portSetBuf.CopyTo(buffer, wIndex);
                                    wIndex += portSetBuf.Length;
                                    //履歴バックアップ正常終了日時取得
                                    string successBackupDate = m_xmlCtrl.GetMasterSuccessDate();
                                    if (successBackupDate == "")
                                    {
                                        successBackupDate = "0000000000";
                                    }
                                    Byte[] backupBuf = enc.GetBytes(successBackupDate);
                                    backupBuf.CopyTo(buffer, wIndex);
                                    wIndex += backupBuf.Length;

                                    // Only the wIndex bytes actually filled are sent, 45 with the
                                    // widths listed for the buffer.
                                    ns.Write(buffer, 0, wIndex);
                                    // Command 2 replies are logged at info level; command 1
                                    // replies are not logged.
                                    if (recvBuf[0]==command2)
                                    {
                                            m_logCtrl.WriteLog(msg, LogCtrl.LogLevel.info, portNo.ToString(), "-", "-");
                                            logUpdateFlag = true;
                                    }
                                }
                                else if (recvBuf[0] == command3)
                                {
                                    // Reached in the same pass as the file handling above, so
                                    // errCode already holds that outcome when it is sent here.
                                    m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.settingReplaceReq), LogCtrl.LogLevel.debug, portNo.ToString(), "-", "-");
                                    logUpdateFlag = true;
                                    buffer[0] = response3;
                                    wIndex = 1;
                                    //--<v1.11>--<2021/1/20>--
                                    status = StatusUpdate(pcStatus.dbSetting, pcStatus.statusReq2);
                                    //--</v1.11>--<2021/1/20>--
                                    comBuf = BitConverter.GetBytes(status);
                                    comBuf.CopyTo(buffer, wIndex);
                                    wIndex += comBuf.Length;
                                    // The reply is 7 bytes: response code, two status bytes and
                                    // the four-character result code.
                                    comBuf = enc.GetBytes(errCode);
                                    comBuf.CopyTo(buffer, wIndex);
                                    wIndex += comBuf.Length;
                                    ns.Write(buffer, 0, wIndex);
                                    m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.settingReplaceResult), LogCtrl.LogLevel.info, portNo.ToString(), "-", "-");
                                    logUpdateFlag = true;
                                    // A single upload ends the connection once it is answered.
                                    receiveEnd = true;          //コマンド１受信終了フラグ
                                }
                            }
                            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is IOException)
                            {
                                // Parse errors, missing fields, short byte arrays and write
                                // failures end the connection without a reply; errCode and the
                                // flags keep whatever was set before the error.
                                receiveEnd = true;              //コマンド１受信終了フラグ
                                break;
                            }
                        } while (!receiveEnd);
                        // The stream is closed through the reader's BaseStream, then the reader,
                        // stream and client themselves.
                        serverReader.BaseStream.Close();
                        serverReader.Close();
                        ns.Close();
                        tcp.Close();
                        //--<v1.11>--<2021/1/20>--
                        status = StatusUpdate((pcStatus)0, pcStatus.executing);
                        //--</v1.11>--<2021/1/20>--
                        m_xmlCtrl.SetMasterStatus(status);
                        // Clearing this lets the next accepted connection get a new folder name.
                        tcpExecFlag = false;
                    }
                    else
                    {
                        // Runs when no client is waiting or tcpInhibitFlag is set, and sets how
                        // often serverStopReq and Pending are checked.
                        Thread.Sleep(100);              //ポーリング間隔0.1秒
                    }
                } while (!serverStopReq);
                // Reached only when the loop ends by serverStopReq; an exception leaves it to
                // CloseServer to stop the listener.
                listener.Stop();
            }
            catch (SocketException e)
            {
                // A socket failure anywhere in the loop, including Pending after the listener was
                // stopped, ends the worker thread after this dialog.
                MessageBox.Show(e.Message, "Server");
            }
            finally
            {
                // These fields may still refer to objects already closed in the loop; the finally
                // closes them again on every exit path.
                if (fs != null)
                {
                    fs.Close();
                }
                if (serverReader != null)
                {
                    serverReader.Close();
                }
                if (ns != null)
                {
                    ns.Close();
                }
                if (tcp != null)
                {
                    tcp.Close();
                }
            }
        }

        #endregion サーバー処理
    }
}
