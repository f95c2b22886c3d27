/*
 * Runs as a hidden tray application that receives database files over TCP through a Server object
 * and imports them through a timer-driven state machine. The setting result code stored in the XML
 * settings selects which stage runs on each 100 ms tick. updateDBData1 asks another process over
 * IPC to check and stop itself. updateDBData2 decrypts and inflates the received file and hands it
 * to the import library. An optional CSV copy follows, then updateDBData3 relaunches the
 * executable and records the outcome; updateDBData4 rolls the download directories back on
 * failure. Tray menu handlers change the port, password or network card and trigger a server
 * restart on a later tick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using System.Text;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;

using System.IO;
using System.IO.Compression;

using Lorvolin.Bus.Asx.Gui.CyretixRemoteObject;
using Lorvolin.Bus.Asx.Logic.ASDBUpdateLib;

using System.Security.Cryptography;
using System.Diagnostics;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace RENVILOR_DB_Receive
{
    /// <summary>
    /// Owns the Server instance, the IPC proxy and the import library for the process lifetime. It
    /// advances every import stage from dbUpdateTimer_Tick on the UI thread, so the stages never
    /// overlap each other.
    /// </summary>
    public class MainWindow : Form
    {
        /// <summary>
        /// Listening port read from the XML at startup and replaced by the port dialog; -1 from the
        /// XML means no valid port, and then no server is created.
        /// </summary>
        private int                     port;       // PCOP受信ポート番号
        /// <summary>
        /// True only while the current Server started successfully; the tick's restart block closes
        /// the server only when this is true and recreates it only when it is false.
        /// </summary>
        private Boolean                 serverflag; // サーバー生存フラグ
        private int                     m_dspLogLevel;// ログ表示レベル
        private int                     m_dispLine;   // ログ表示行数
        /// <summary>
        /// Set at the start of updateDBData1 and cleared when a run finishes or is abandoned. Every
        /// stage after the first requires it to be true, so clearing it stops the rest of that run.
        /// </summary>
        private Boolean                 dbUpdateFlag0;// タイマー制御フラグ
        /// <summary>
        /// True while updateDBData1 runs; the tick starts stage one only while it is false.
        /// </summary>
        private Boolean                 dbUpdateFlag1;// タイマー制御フラグ
        /// <summary>
        /// True while updateDBData2 or updateDBData4 runs; later tick stages wait for it to be
        /// false.
        /// </summary>
        private Boolean                 dbUpdateFlag2;// タイマー制御フラグ
        /// <summary>
        /// True while updateDBData3 relaunches the process and records the result; the CSV and
        /// final stages wait for it to be false.
        /// </summary>
        private Boolean                 dbUpdateFlag3;// タイマー制御フラグ
        /// <summary>
        /// True only while the received file is decrypted and imported inside updateDBData2; the
        /// CSV and final stages wait for it.
        /// </summary>
        private Boolean                 dbUpdateFlagP;// データベース取り込み中フラグ
        /// <summary>
        /// Set by updateDBData4 when a rollback proceeds; the final tick stage requires it to be
        /// false before it calls updateDBData3.
        /// </summary>
        private Boolean                 dbUpdateFlagP2;// データ出力中フラグ
        /// <summary>
        /// True when the server reports two received files, meaning a CSV copy stage must run after
        /// the database import; the CSV stage clears it.
        /// </summary>
        private Boolean                 dbUpdateFlagS;// CSVデータ取り込み中フラグ
        /// <summary>
        /// Computed just before updateDBData3 and read there to choose the result code;
        /// updateDBData2 and updateDBData4 also set it false on a missing file.
        /// </summary>
        private Boolean					updateResult = true;// CYRETIX300DB取り込み最終結果
        /// <summary>
        /// rebootFlag and rebootEnd together request a server restart: the tick restarts only while
        /// rebootFlag is true and rebootEnd is false. Both start true, so no restart happens at
        /// startup until a menu handler clears rebootEnd.
        /// </summary>
        private Boolean					rebootFlag = true;// IP、ポート変更後再起動フラグ
        private Boolean					rebootEnd = true;// IP、ポート変更後再起動完了フラグ
        /// <summary>
        /// Last value returned by server.StatusUpdate, copied into the XML master status after
        /// every transition.
        /// </summary>
        private ushort					status;
        /// <summary>
        /// Result code for the current import stage; it is written to the XML, where the tick reads
        /// it back to pick the next stage.
        /// </summary>
        private string                  errCode;
        /// <summary>
        /// 1 only when the import library returned 0 for the received file; 0 after a library error
        /// or an exception.
        /// </summary>
        private int                     dbLoadResult;
        /// <summary>
        /// Return value of the CSV copy helper: 0 or 1 on failure, 2 copied, 3 not needed.
        /// </summary>
        private int                     csvCopyResult;
        /// <summary>
        /// Counts down in timer ticks of 100 ms, so 10 ticks make one second of delay between
        /// stages.
        /// </summary>
        private int                     waitCounter;
        /// <summary>
        /// Set by the port menu handler when the port cannot be changed because a TCP transfer is
        /// running; it decides whether the warning box is shown.
        /// </summary>
        private Boolean	                portUseStatus = false;// Port指定不正を伝えるフラグ
        /// <summary>
        /// Public static so that code outside this class can read the log lines captured at
        /// startup.
        /// </summary>
        public static List<string>      logListBackup = null;// ログ情報バックアップ（再起動後の情報引き継ぎ用）
        private Server			        server;
        /// <summary>
        /// The three controller fields are static because the static GetNetworkCardInfo logs and
        /// reads the XML through them. A MainWindow must therefore be constructed before that
        /// method is called.
        /// </summary>
        private static LogCtrl          m_logCtrl;// ログ管理クラスのオブジェクト変数
        private static WordingCtrl      m_langFile;// 表示文字ファイル管理クラスのオブジェクト変数
        private static XmlCtrl          m_xmlCtrl;// XML管理クラスのオブジェクト変数
        private PortChange			    pcw;// Port設定ウィンドウクラスのオブジェクト変数
        private ChangeAppAccountForm    cpw;// パスワード変更ウィンドウクラスのオブジェクト変数
        private VersionWindow			vwd;// バージョン情報ウィンドウクラスのオブジェクト変数
        private string			        cyretixVersion = "";    //CYRETIX300バージョン情報
        /// <summary>
        /// Remoting proxy for the other process's control object; it is created in the constructor
        /// and again by the IPC helper if it is still null.
        /// </summary>
        private CyretixRemoteObject         ipcMsg = null;      // IPC通信用のリモートオブジェクト
        private ASDBUpdateExecLib       db = null;          // データベース取り込み用
        /// <summary>
        /// Index into the adapter list built by GetNetworkCardInfo. It is seeded from Program.NicNo
        /// and reset to 0 when it exceeds the current list.
        /// </summary>
        private int                     m_NicNo;   // ネットワークカード番号
        /// <summary>
        /// Static and read in the constructor to decide whether a server is created at all; the NIC
        /// menu handler sets it false when no adapter information can be read.
        /// </summary>
        public static Boolean           nicStatus = true;// ネットワークカード番号検索結果

        /// <summary>
        /// Owns the timer, tray icon and context menu so that Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// A Windows Forms timer, so every Tick, including the Thread.Sleep waits in updateDBData3,
        /// runs on the UI thread and blocks the tray menu while it runs.
        /// </summary>
        private System.Windows.Forms.Timer dbUpdateTimer;
        private System.ComponentModel.BackgroundWorker bw1;
        private System.Windows.Forms.NotifyIcon dbRecNotifyIcon;
        private System.Windows.Forms.ContextMenuStrip dbRecContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem portSettingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem passwordSettingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem versionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nicSelectToolStripMenuItem;

        /// <summary>
        /// Keys into the wording file, cast to int and passed to m_langFile.GetSentence. The
        /// leading digits group the entries by the screen named in each trailing comment, and the
        /// trailing number is a running position.
        /// </summary>
        protected enum WordId
        {
         Dummy                          = 0,
         loginTitle                      =     1000001,	//  0 LoginForm.loginTitle
         loginIDLabel                    =     1000002,	//  1 LoginForm.loginIDLabel
         loginPasswordLabel              =     1000003,	//  2 LoginForm.loginPasswordLabel
         passwordErrorMessage            =     1000004,	//  3 LoginForm.passwordErrorMessage
         passwordInitialize              =     1000005,	//  4 LoginForm.passwordInitialize
         passwordInitConfirmation        =     1000006,	//  5 LoginForm.passwordInitConfirmation
         passwordChangeTitle             =     2000001,	//  6 ChangePasswordForm.passwordChangeTitle
         currentPassword                 =     2000002,	//  7 ChangePasswordForm.currentPassword
         newPassword                     =     2000003,	//  8 ChangePasswordForm.newPassword
         confirmationPassword            =     2000004,	//  9 ChangePasswordForm.confirmationPassword
         passwordLengthWarning           =     2000005,	// 10 ChangePasswordForm.passwordLengthWarning
         illegalPasswordSetting          =     2000006,	// 11 ChangePasswordForm.illegalPasswordSetting
         syncSendTitle                   =     3000001,	// 12 MainWindow.syncSendTitle
         portSetting                     =     3000002,	// 13 MainWindow.portSetting
         subPCNameDispLabel              =     3000003,	// 14 MainWindow.subPCNameDispLabel
         statusDispLabel                 =     3000004,	// 15 MainWindow.statusDispLabel
         settingStartDate                =     3000005,	// 16 MainWindow.settingStartDate
         settingEndDate                  =     3000006,	// 17 MainWindow.settingEndDate
         ipAddressLabel                  =     3000007,	// 18 MainWindow.ipAddressLabel
         portNoLabel                     =     3000008,	// 19 MainWindow.portNoLabel
         settingResult                   =     3000009,	// 20 MainWindow.settingResult
         settingSuccessDate              =     3000010,	// 21 MainWindow.settingSuccessDate
         settingFileName                 =     3000011,	// 22 MainWindow.settingFileName
         settingFilebak                  =     3000012,	// 23 MainWindow.settingFilebak
         settingFilecsv                  =     3000013,	// 24 MainWindow.settingFilecsv
         buttonRef                       =     3000014,	// 25 MainWindow.buttonRef
         logDateLabel                    =     3000015,	// 26 MainWindow.logDateLabel
         logDetailLabel                  =     3000016,	// 27 MainWindow.logDetailLabel
         menuSubPCSet                    =     3000017,	// 28 MainWindow.menuSubPCSet
         buttonStatusRec                 =     3000018,	// 29 MainWindow.buttonStatusRec
         buttonSettingSync               =     3000019,	// 30 MainWindow.buttonSettingSync
         menuChangePassword              =     3000020,	// 31 MainWindow.menuChangePassword
         buttonExit                      =     3000021,	// 32 MainWindow.buttonExit
         statusIdle                      =     3000022,	// 33 MainWindow.statusIdle
         statusReceiveProcess            =     3000023,	// 34 MainWindow.statusReceiveProcess
         statusSettingProcess            =     3000024,	// 35 MainWindow.statusSettingProcess
         statusNormalEnd                 =     3000025,	// 36 MainWindow.statusNormalEnd
         statusAbnormalEnd               =     3000026,	// 37 MainWindow.statusAbnormalEnd
         statusSetAplExec                =     3000027,	// 38 MainWindow.statusSetAplExec
         statusNotConnect                =     3000028,	// 39 MainWindow.statusNotConnect
         menuSetting                     =     3000029,	// 40 MainWindow.menuSetting
         menuHelp                        =     3000030,	// 41 MainWindow.menuHelp
         menuVersion                     =     3000031,	// 42 MainWindow.menuVersion
         disconnectError                 =     3000032,	// 43 MainWindow.disconnectError
         serverDisconnected              =     3000033,	// 44 MainWindow.serverDisconnected
         serverResponseError             =     3000034,	// 45 MainWindow.serverResponseError
         fileNameExtentionError          =     3000035,	// 46 MainWindow.fileNameExtentionError
         fileNameError                   =     3000036,	// 47 MainWindow.fileNameError
         closeSubPCError                 =     3000037,	// 48 MainWindow.closeSubPCError
         statusRetryOutEnd               =     3000038,	// 49 MainWindow.statusRetryOutEnd
         synchronizationConfirmation     =     3000039,	// 50 MainWindow.synchronizationConfirmation
         confirmationOKCancel            =     3000040,	// 51 MainWindow.confirmationOKCancel
         menuChangePort                  =     3000041,	// 52 MainWindow.menuChangePort
         backupLabel                     =     3000042,	// 53 MainWindow.backupLabel
         buttonBackup                    =     3000043,	// 54 MainWindow.buttonBackup
         backupResultLabel               =     3000044,	// 55 MainWindow.backupResultLabel
         backupResultProcess             =     3000045,	// 56 MainWindow.backupResultProcess
         backupResultNG                  =     3000046,	// 57 MainWindow.backupResultNG
         backupResultGroup               =     3000047,	// 58 MainWindow.backupResultGroup
         backupResultFolderError1        =     3000048,	// 59 MainWindow.backupResultFolderError1
         backupResultFolderError2        =     3000049,	// 60 MainWindow.backupResultFolderError2
         subPCnotSpecified               =     3000050,	// 61 MainWindow.subPCnotSpecified
         uploadFileError                 =     3000051,	// 62 MainWindow.uploadFileError
         tableRecoveryError1             =     3000052,	// 63 MainWindow.tableRecoveryError1
         tableRecoveryError2             =     3000053,	// 64 MainWindow.tableRecoveryError2
         subPCSettingTitle               =     4000001,	// 65 PortChange.subPCSettingTitle
         settingDataSubTitle             =     4000002,	// 66 PortChange.settingDataSubTitle
         subPCNameSetLabel               =     4000003,	// 67 PortChange.subPCNameSetLabel
         hostNameSetLabel                =     4000004,	// 68 PortChange.hostNameSetLabel
         ipAddressSetLabel               =     4000005,	// 69 PortChange.ipAddressSetLabel
         portNoSetLabel                  =     4000006,	// 70 PortChange.portNoSetLabel
         buttonAddSubPC                  =     4000007,	// 71 PortChange.buttonAddSubPC
         buttonChangeSubPC               =     4000008,	// 72 PortChange.buttonChangeSubPC
         buttonRemoveSubPC               =     4000009,	// 73 PortChange.buttonRemoveSubPC
         parameterError                  =     4000010,	// 74 PortChange.parameterError
         portSettingError                =     4000011,	// 75 PortChange.portSettingError
         longPCNameError                 =     4000012,	// 76 PortChange.longPCNameError
         illegalPCNameCharactorError     =     4000013,	// 77 PortChange.illegalPCNameCharactorError
         multiplePCNameError             =     4000014,	// 78 PortChange.multiplePCNameError
         illegalIPaddressError           =     4000015,	// 79 PortChange.illegalIPaddressError
         multipleIPaddressPortError      =     4000016,	// 80 PortChange.multipleIPaddressPortError
         illegalPortNoErrorTitle         =     4000017,	// 81 PortChange.illegalPortNoErrorTitle
         illegalIPaddressErrorTitle      =     4000018,	// 82 PortChange.illegalIPaddressErrorTitle
         illegalIPPortErrorTitle         =     4000019,	// 83 PortChange.illegalIPPortErrorTitle
         illegalPCNameErrorTitle         =     4000020,	// 84 PortChange.illegalPCNameErrorTitle
         statusReceiveLog                =     5000001,	// 85 Server.statusReceiveLog
         preSetStatusRecLog              =     5000002,	// 86 Server.preSetStatusRecLog
         uploadResponseLog               =     5000003,	// 87 Server.uploadResponseLog
         statusCommandLog                =     5000004,	// 88 Server.statusCommandLog
         uploadCommandLog                =     5000005,	// 89 Server.uploadCommandLog
         clientConnectError              =     5000006,	// 90 Server.clientConnectError
         fileNotExistLog                 =     5000007,	// 91 Server.fileNotExistLog
         fileNotSpecifiedLog             =     5000008,	// 92 Server.fileNotSpecifiedLog
         fileDispFilter1                 =     5000009,	// 93 Server.fileDispFilter1
         fileDispFilter2                 =     5000010,	// 94 Server.fileDispFilter2
         fileSelectMessage               =     5000011,	// 95 Server.fileSelectMessage
         multiFilesExistMessage          =     5000012,	// 96 Server.multiFilesExistMessage
         syncFolderSelectMessage         =     5000013,	// 97 Server.syncFolderSelectMessage
         folderNotExistLog               =     5000014,	// 98 Server.folderNotExistLog
         multiFilesExistLog              =     5000015,	// 99 Server.multiFilesExistLog
         removeSubPCTitle                =     6000001,	// 100 RemoveSubPCForm.removeSubPCTitle
         removeSubPCMsg                  =     6000002,	// 101 RemoveSubPCForm.removeSubPCMsg
         removeSubPCName                 =     6000003,	// 102 RemoveSubPCForm.removeSubPCName
         buttonOK                        =     7000001,	// 103 commonWord.buttonOK
         buttonCancel                    =     7000002,	// 104 commonWord.buttonCancel
         buttonRegist                    =     7000003,	// 105 commonWord.buttonRegist
         buttonChangePassword            =     7000004,	// 106 commonWord.buttonChangePassword
         buttonNicSelection              =     7000005,	// 107 commonWord.buttonNicSelection
         portSettingTitle                =     8000001,	// 108 MainWindow.portSettingTitle
         versionDisplayTitle             =     8000002,	// 109 MainWindow.versionDisplayTitle
         receiveLog                      =     8000003,	// 110 MainWindow.receiveLog
         buttonSet                       =     8000004,	// 111 MainWindow.buttonSet
         portOutOfRange                  =     8000005,	// 112 MainWindow.portOutOfRange
         portNotNumeric                  =     8000006,	// 113 MainWindow.portNotNumeric
         serverStartLog                  =     8000007,	// 114 MainWindow.serverStartLog
         serverConnectError              =     8000008,	// 115 MainWindow.serverConnectError
         serverStopLog                   =     8000009,	// 116 MainWindow.serverStopLog
         recStatusSendReq                =     8000010,	// 117 MainWindow.recStatusSendReq
         recStatusInfoSend               =     8000011,	// 118 MainWindow.recStatusInfoSend
         preSetStatusSendReq             =     8000012,	// 119 MainWindow.preSetStatusSendReq
         preSetStatusInfoSend            =     8000013,	// 120 MainWindow.preSetStatusInfoSend
         settingReplaceReq               =     8000014,	// 121 MainWindow.settingReplaceReq
         settingReplaceResult            =     8000015,	// 122 MainWindow.settingReplaceResult
         errorDialogTitle                =     8000016,	// 123 MainWindow.errorDialogTitle
         xmlReadErrorMsg                 =     8000017,	// 124 MainWindow.xmlReadErrorMsg
         xmlWriteErrorMsg                =     8000018,	// 125 MainWindow.xmlWriteErrorMsg
         settingCancelTitle              =     8000019,	// 126 MainWindow.settingCancelTitle
         settingCancelMsg1               =     8000020,	// 127 MainWindow.settingCancelMsg1
         settingCancelMsg2               =     8000021,	// 128 MainWindow.settingCancelMsg2
         portChangeTitle                 =     8000022,	// 129 MainWindow.portChangeTitle
         settingPortNoMsg1               =     8000023,	// 130 MainWindow.settingPortNoMsg1
         settingPortNoMsg2               =     8000024,	// 131 MainWindow.settingPortNoMsg2
         settingPortNoMsg3               =     8000025,	// 132 MainWindow.settingPortNoMsg3
         logApplicationStart             =     9000001,	// 133 MainWindow.logApplicationStart
         logApplicationEnd               =     9000002,	// 134 MainWindow.logApplicationEnd
         logSyncNormalEnd                =     9000003,	// 135 MainWindow.logSyncNormalEnd
         logSyncAbnormalEnd              =     9000004,	// 136 MainWindow.logSyncAbnormalEnd
         logSyncTimeoutEnd               =     9000005,	// 137 MainWindow.logSyncTimeoutEnd
         logReadXMLFailure               =     9000006,	// 138 MainWindow.logReadXMLFailure
         logWriteXMLFailure              =     9000007,	// 139 MainWindow.logWriteXMLFailure
         logLoginStart                   =     9000008,	// 140 MainWindow.logLoginStart
         logLoginSuccess                 =     9000009,	// 141 MainWindow.logLoginSuccess
         logLoginFailure                 =     9000010,	// 142 MainWindow.logLoginFailure
         logLoginCancel                  =     9000011,	// 143 MainWindow.logLoginCancel
         logPassChangeSuccess            =     9000012,	// 144 MainWindow.logPassChangeSuccess
         logPassChangeFailure            =     9000013,	// 145 MainWindow.logPassChangeFailure
         logPassResetSuccess             =     9000014,	// 146 MainWindow.logPassResetSuccess
         logPassResetFailure             =     9000015,	// 147 MainWindow.logPassResetFailure
         logOpeAplExec                   =     9000016,	// 148 MainWindow.logOpeAplExec
         logSetAplExec                   =     9000017,	// 149 MainWindow.logSetAplExec
         logIPCConnectError1             =     9000018,	// 150 MainWindow.logIPCConnectError1
         logOpeAplStopSuccess            =     9000019,	// 151 MainWindow.logOpeAplStopSuccess
         logOpeAplStopFailure            =     9000020,	// 152 MainWindow.logOpeAplStopFailure
         logIPCConnectError2             =     9000021,	// 153 MainWindow.logIPCConnectError2
         logDBReplaceStart               =     9000022,	// 154 MainWindow.logDBReplaceStart
         logDBReplaceEnd                 =     9000023,	// 155 MainWindow.logDBReplaceEnd
         logOpeAplStart                  =     9000024,	// 156 MainWindow.logOpeAplStart
         logDBRollbackStart              =     9000025,	// 157 MainWindow.logDBRollbackStart
         logDBRollbackEnd                =     9000026,	// 158 MainWindow.logDBRollbackEnd
         logDBReplaceFailure             =     9000027,	// 159 MainWindow.logDBReplaceFailure
         buttonChangeUserInfo            =     301000038,	// 160 Login_Setting.buttonChangeUserInfo
        }

        /// <summary>
        /// Result codes returned as int by GetNetworkCardInfo; callers compare against OK (200),
        /// and the other values are returned on failure.
        /// </summary>
        public enum eErrClasses
        {
         Dummy							 = 0,
         OK 							 = 200,	//結果OK
         ErrSystem 					 	 = 2000,	//システムエラー
         ErrUnknown 					 = 2001,	//不明なエラー
         ErrBadParm						 = 2002,	//不正な引数
         ErrPing 						 = 2003,	//PING失敗
         ErrURI 						 = 2004,	//URI失敗
         ErrWeb 						 = 2005,	//Webエラー失敗
         ErrFile 						 = 2006,	//File I/O失敗
         ErrSecurity 					 = 2007,	//セキュリティ例外発生
         ErrNotSupported 				 = 2008,	//メソッド未実装又はサポート対象外
         ErrProtocolVioration 			 = 2009,	//プロトコル違反
         ErrNullArgument 				 = 2010,	//引数にNULL指定
         ErrImage 						 = 2011,	//イメージが無効
         ErrObjDisposed 				 = 2012,	//オブジェクトが破棄
         ErrAlreadyRunningAnotherDetectDev = 2013,	//既に別のデバイス検出処理が実行中
         ErrSocket 						 = 2014,	//ソケットエラー(socketException)
         ErrSocketCreate 				 = 2015,	//ソケット生成失敗
         ErrSocketClose 				 = 2016,	//ソケットクローズ失敗
         ErrSocketOption 				 = 2017,	//ソケットオプションを設定失敗
         ErrSocketNotReady 				 = 2018,	//ソケットが準備できていない
         ErrNicNotFound 				 = 2019,	//ネットワークカードが取得できない
         ErrNicNotSelected 				 = 2020,	//ネットワークカードが選択されていない
         ErrSendUDPData 				 = 2021,	//UDPデータ送信エラー
         ErrRecvUDPData 				 = 2022,	//応答受信エラー
         ErrTimeout 					 = 2023,	//タイムアウトエラー
         ErrCouldNotDetectTargetRecorder = 2024,	//目的の録画装置が検出できない
         ErrCouldNotDetectTargetCamera 	 = 2025,	//目的のカメラが検出できない
         ErrChangeIP 					 = 2026,	//IPアドレス設定失敗
         ErrNetwork 					 = 2027,	//ネットワークエラー
         ErrNotDetectDevices 			 = 2028,	//デバイスが見つからない
         ErrNtpServerNotStarted 		 = 2029,	//NTPサーバが起動していない
         ErrNtpCouldNotStopW32TimeService= 2030,	//W32Timeシステムサービスが停止できない（W32Timeサービスの開始オプション値と異なっている）
         ErrCreateHttpRequest 			 = 2031,	//HttpRequestの生成失敗
         ErrSendPacket 					 = 2032,	//パケット送信エラー
         ErrRecvPacket 					 = 2033,	//パケット受信エラー
         ErrRecvDataNothing 			 = 2034,	//受信データなし
         ErrWritePermit 				 = 2035,	//必要な書き込みアクセス権乗ない
         ErrCanceled 					 = 2036,	//機器検索中断
         ErrMaxRetryCnt 				 = 2037,	//最大リトライ回数によるエラー
         ErrFileNotFound 				 = 2038,	//ファイルが見つからない
         ErrDetectDeviceInitProtocol 	 = 2039,	//機器検出モジュールのプロトコル初期化に失敗
         ErrXmlFile 					 = 2040,	//XMLファイルが不正
         ErrInitializeModule 			 = 2041,	//カメラ／NTサーバ設定モジュールが初期に失敗
         ErrChangeIPOver20minuts 		 = 2042,
         ErrRegistDefaultAdminUserCameraBB=2043,
         TelnetAuthorization			 = 2044, 
         TelnetExecuteCommand			 = 2045,
         /// <summary>
         /// A separate range from 2200 for FTP-stage failures, apart from the general 2000-range
         /// codes.
         /// </summary>
         ErrFtpNotLogined 		 = 2200,
         ErrFtpConnect 			 = 2201,
         ErrFtpSendUSER 		 = 2202,
         ErrFtpSendPASS 		 = 2203,
         ErrFtpSendPASV 		 = 2204,
         ErrFtpConnectPASV 		 = 2205,
         ErrFtpSendTYPE 		 = 2206,
         ErrFtpSendCWD 			 = 2207,
         ErrFtpSendREST 		 = 2208,
         ErrFtpSendSIZE 		 = 2209,
         ErrFtpSendRETR 		 = 2210,
         ErrFtpSendSTOR 		 = 2211,
         ErrFtpSendLIST 		 = 2212,
         ErrFtpSendQUIT 		 = 2213,
         ErrFtpResumeFile 		 = 2214,
         ErrFtpSeekFile 		 = 2215,
         ErrFtpClosePasvSocket 	 = 2216
        }

        /// <summary>
        /// Additional wording keys that are cast to int and passed to GetSentence, as the NIC menu
        /// handler does for its error dialog.
        /// </summary>
        public enum eErrMsg
        {
         Dummy						 = 0,
         ErrXmlSave 				 = 3011011,		//XMLファイル生成失敗 
         ErrFailSaveFile			 = 3011011,		//ファイル保存失敗
         lblTitleError 				 = 110212002,	//TBNETWORK_TOOL - エラー
         lblInputError 				 = 140000002,	//入力エラー
         msgErrInputInvalidValue 	 = 140000003,	//XMLファイルに復元されたデータに不正な値があります。
         msgErrNICnotFound 			 = 140000204,	//ネットワークカード情報が取得できません。
         lblStartupError			 = 140000210,	//アプリケーション起動時にエラーが発生しました。\n詳細の情報は、Logフォルダ内のlog.txt を参照してください。
         lblNetworkError			 = 140000211,	//ネットワーク環境が異なります。\nCyretixRemoteモジュール関連のエラーです。
         nicConfigError				 = 140000212	//ネットワーク設定処理のエラーです。
        }

        /// <summary>
        /// Builds the designer controls, reads display settings, opens the IPC client channel,
        /// reads the executable's version and starts the TCP server when a network card and port
        /// are available. The three controllers are stored statically before anything else uses
        /// them.
        /// </summary>
        public MainWindow(LogCtrl logCtrl, WordingCtrl langFile, XmlCtrl xmlCtrl)
        {
            // Must run first, because the lines below set the text of menu items it creates.
            InitializeComponent();

            m_logCtrl = logCtrl;
            m_langFile = langFile;
            m_xmlCtrl = xmlCtrl;
            // Both display settings come from the XML controller and are kept for the log view.
            m_dspLogLevel = m_xmlCtrl.GetLogDspLevel();// ログ表示レベルの取得
            m_dispLine = m_xmlCtrl.GetLogDspLines();// ログ表示行数の取得

            // Program.NicNo holds the card index chosen earlier; the NIC handler writes it back
            // when the user picks another card.
            m_NicNo = Program.NicNo;

            //表示文字の初期設定
            portSettingToolStripMenuItem.Text = m_langFile.GetSentence((int)WordId.portChangeTitle);
            passwordSettingToolStripMenuItem.Text = m_langFile.GetSentence((int)WordId.buttonChangePassword);
            nicSelectToolStripMenuItem.Text = m_langFile.GetSentence((int)WordId.buttonNicSelection);
            versionToolStripMenuItem.Text = m_langFile.GetSentence((int)WordId.receiveLog);
            
            //画面の表示フラグの初期化
            this.ShowInTaskbar = false;// ウィンドウを非表示
            // With no taskbar button and a minimized window, the tray icon's menu is the only user
            // interface; Load also hides the form.
            this.WindowState = FormWindowState.Minimized;// ウィンドウを最小化
            if (m_xmlCtrl.GetIconDisplay() == "ON")
            {
                dbRecNotifyIcon.Visible = true;// アイコンを表示
            }
            else
            {
                dbRecNotifyIcon.Visible = false;
            }
            // Called for its side effect on the XML controller; the returned password is not kept
            // here.
            m_xmlCtrl.GetLoginPassword();	// ログインパスワードの取得
            // The start entry is logged before the backup is read, so the captured log list
            // includes it.
            m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logApplicationStart), LogCtrl.LogLevel.debug, "-", "-", "-");	// ログ記録
            // ログ情報のバックアップの取得
            logListBackup = m_logCtrl.ReadLog(m_xmlCtrl.GetLogDspLines(), m_xmlCtrl.GetLogDspLevel());
            //データベース取り込み用インスタンス生成
            db = new ASDBUpdateExecLib();

            //ASM制御IPC通信用インスタンス生成
            IChannel clientChannel = new IpcClientChannel();
            // ensureSecurity only where the channel is securable (Mono's unix IPC channel is not)
            ChannelServices.RegisterChannel(clientChannel, clientChannel is ISecurableChannel);

            // GetObject only builds a proxy, so no connection is made here; a missing server shows
            // up later as an exception from CheckProcess or StopProcess.
            ipcMsg = (CyretixRemoteObject)Activator.GetObject(
              typeof(CyretixRemoteObject), "ipc://cyretixRemote/cyretixMessage");

            // CYRETIX300のバージョン情報を取得
            if (m_xmlCtrl.GetVersionCheckUse() == "ON")
            {
                try
                {
                    FileVersionInfo fvi = FileVersionInfo.GetVersionInfo((@".\cyretix300ope.exe"));
                    cyretixVersion = fvi.FileVersion;
                }
                catch (FileNotFoundException)
                {
                    // アプリの本体がない場合（本ツールのみ配置された場合）はバージョンを0.0.0.0とする
                    cyretixVersion = "0.0.0.0";
                }
            }
            else
            {
                // バージョンチェックを使用しない場合はバージョンを0.0.0.0とする
                cyretixVersion = "0.0.0.0";
            }          

            // サーバシステムの生成
            if (nicStatus)
            {
                // GetMasterPort returns -1 for an unusable setting; then no Server is created,
                // server stays null and the port menu saves changes without a restart.
                port = m_xmlCtrl.GetMasterPort();// ポート番号の取得
                if (port != -1)
                {

                    // The Server is given the same controllers and the version string, so it can
                    // answer status requests with it.
                    server = new Server(logCtrl, langFile, xmlCtrl, port, cyretixVersion);
                    if (!server.StartServer())//サーバ起動処理
                    {
                        // A failed start still closes the server to release whatever StartServer
                        // opened, and serverflag false lets the tick's restart block try again
                        // once a restart is requested.
                        server.CloseServer();
                        serverflag = false;	// サーバーの生存しない
                    }
                    else
                    {
                        serverflag = true;// サーバーの生存する
                    }
                }
                else
                {
                    serverflag = false;// サーバーの生存しない
                    // The caption is fixed text; only the message comes from the wording file.
                    MessageBox.Show(m_langFile.GetSentence((int)WordId.portSettingError), "Port No. Error");
                }
            }
        }

        /// <summary>
        /// Shows the port dialog and saves a changed port. While a server exists, it sets the
        /// restart flags so the next timer tick rebuilds the server on the new port. The other menu
        /// items are disabled so no second dialog can open meanwhile.
        /// </summary>
        private void portSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //メニューの配置変更を行う。
            portSettingToolStripMenuItem.Enabled = false;
            passwordSettingToolStripMenuItem.Enabled = false;
            versionToolStripMenuItem.Enabled = false;

            // Reset on every click, so the warning box appears only for this attempt.
            portUseStatus = false;
            // Without a server there is nothing to restart: the new port is only stored and used
            // the next time a server is created.
            if (server == null)
            {
                int portNum = port;
                pcw = new PortChange(m_logCtrl, m_langFile, m_xmlCtrl, portNum);	// 事前設定ウィンドウ
                if (pcw.ShowDialog(this) == DialogResult.OK)
                {
                    portNum = pcw.portNo;				// 事前設定ウィンドウで設定したポート番号
                    // Saving only on an actual change avoids rewriting the XML when the dialog
                    // confirms the same port.
                    if (portNum != port)// 当初設定したポート番号に変更があった場合のみ
                    {
                        m_xmlCtrl.SetMasterPort(portNum);
                        m_xmlCtrl.SaveXMLDoc();
                        port = portNum;
                    }
                }
                pcw.Dispose();
            }
            else if (server.tcpExecFlag == false)
            {
                // A server exists and no TCP transfer is running, so the port may be changed and
                // the server restarted.
                int portNum = port;
                pcw = new PortChange(m_logCtrl, m_langFile, m_xmlCtrl, portNum);	// 事前設定ウィンドウ
                if (pcw.ShowDialog(this) == DialogResult.OK)
                {
                    portNum = pcw.portNo;				// 事前設定ウィンドウで設定したポート番号

                    if (portNum != port)// 当初設定したポート番号に変更があった場合のみ
                    {
                        // tcpExecFlag is checked again because a transfer may have started while
                        // the modal dialog was open.
                        if (server.tcpExecFlag == false)
                        {
                            // Stops the current server from taking new TCP work before the tick
                            // closes it.
                            server.tcpInhibitFlag = true;
                            m_xmlCtrl.SetMasterPort(portNum);
                            m_xmlCtrl.SaveXMLDoc();
                            port = portNum;
                            // rebootFlag true with rebootEnd false is the condition the tick's
                            // restart block waits for; it also requires a saved port and IP.
                            rebootFlag = true;
                            rebootEnd = false;
                        }
                        else
                        {
                            portUseStatus = true;
                        }
                    }
                }
                pcw.Dispose();
            }
            else
            {
                // A transfer is in progress, so the dialog is not shown at all and only the
                // warning appears.
                portUseStatus = true;
            }
            if (portUseStatus)
            {
                // The format string receives the port still in effect; it is unchanged in this
                // branch.
                System.Windows.Forms.MessageBox.Show(string.Format(m_langFile.GetSentence((int)WordId.settingPortNoMsg3), port), "Port Status");
            }
            //メニューの配置変更を戻す。
            portSettingToolStripMenuItem.Enabled = true;
            passwordSettingToolStripMenuItem.Enabled = true;
            versionToolStripMenuItem.Enabled = true;
        }

        //CYRETIX300データベース取り込み準備
        private void updateDBData1()
        {
            // First import stage, run by the tick when the result code is 0011. It marks the run
            // active, asks the other process over IPC whether it runs, and, when the check returns
            // 0, asks it to stop. Code 0016 or 0019 lets the tick go on to updateDBData2; codes
            // 5007, 5002 and 5008 end the run and restore the previous download directory.
            dbUpdateFlag0 = true;
            dbUpdateFlag1 = true;
            dbUpdateFlag2 = false;
            dbUpdateFlag3 = false;
            // 0015 is both the XML marker for this stage and the value tested at the end of the
            // method to decide whether the stop request is sent.
            errCode = "0015";
            m_xmlCtrl.SetMasterSettingResult(errCode);
            m_xmlCtrl.SetMasterSettingPort(m_xmlCtrl.GetMasterPort());
            // Moves the server status from dbSetting to dbSetExec; the returned value is persisted
            // immediately below.
            status = server.StatusUpdate(Server.pcStatus.dbSetExec, Server.pcStatus.dbSetting);
            m_xmlCtrl.SetMasterStatus(status);

            // Creates the IPC proxy if it is still null, before the check call uses it.
            cyretix300IPCReg();//cyretix300IPC

            // The helper returns 0 or 1 as answered by the other side, 2 for any other answer and
            // 3 when remoting fails.
            int ret = cyretix300CheckProcess();//cyretix300プロセス確認

            // A check result of 1 aborts the run with 5007. The directory of this download is
            // deleted, the previous directory name is made current again, and every other
            // subdirectory under the parent folder is removed.
            if (ret == 1)//ope.EXEは稼働中
            {
                errCode = "5007";
                string newReceFilePath = "";// 準備に失敗した場合のディレクトリ削除用変数
                // The end date is stored in yyMMddHHmm form, for example 2405011530 for 15:30 on 1
                // May 2024.
                m_xmlCtrl.SetMasterEndDate(DateTime.Now.ToString("yyMMddHHmm"));// 受信終了日時取得
                m_xmlCtrl.SetMasterSettingResult(errCode);
                status = server.StatusUpdate(Server.pcStatus.dbSetAEnd, Server.pcStatus.dbSetExec);
                m_xmlCtrl.SetMasterStatus(status);// ステータス変更
                                                  // 失敗時ディレクトリ削除

                // 今回受信分削除
                if (m_xmlCtrl.GetMasterDLDirectoryName() != "")
                {
                    // Paths are built by joining with a backslash, so the parent folder name must
                    // not end with one.
                    newReceFilePath = m_xmlCtrl.GetMasterParentDLDirectoryName() + "\\" + m_xmlCtrl.GetMasterDLDirectoryName();
                    System.IO.Directory.Delete(newReceFilePath, true);
                }
                // ディレクトリ名の切り替え
                m_xmlCtrl.SetMasterDLDirectoryName(m_xmlCtrl.GetMasterPreDLDirectoryName());
                // Clearing the previous name leaves a single current directory; the sweep below
                // keeps only that one.
                m_xmlCtrl.SetMasterPreDLDirectoryName("");
                m_xmlCtrl.SaveXMLDoc();

                // 受信ファイル配置フォルダ内にあるデータベースバックアップフォルダを全て削除
                string[] dirs1 = Directory.GetDirectories(m_xmlCtrl.GetMasterParentDLDirectoryName());
                // Recomputed after the switch, so it now names the restored directory, which is
                // the only subdirectory the loop keeps.
                newReceFilePath = m_xmlCtrl.GetMasterParentDLDirectoryName() + "\\" + m_xmlCtrl.GetMasterDLDirectoryName();
                foreach (string dir1 in dirs1)
                {
                    // GetDirectories returns full paths, so this comparison only matches if the
                    // XML path is built in the same form.
                    if (dir1 == newReceFilePath)
                    {
                        continue;
                    }
                    Directory.Delete(dir1, true);
                }

                // errCode is 5007 here, so the final else below also clears dbUpdateFlag0 and ends
                // the run.
                dbUpdateFlag1 = false;
                m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logSetAplExec), LogCtrl.LogLevel.debug, "-", "-", "-");
            }
            else if (ret != 0)//ope.EXE未稼働　且つ　プロセス確認失敗
            {
                // A check result of 2 or 3 gives 0019. No stop request is sent, but dbUpdateFlag0
                // stays true, so the tick still proceeds to updateDBData2 after the delay.
                errCode = "0019";
                m_xmlCtrl.SetMasterSettingResult(errCode);

                m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logIPCConnectError1), LogCtrl.LogLevel.debug, "-", "-", "-");
            }
            else//ope.EXE未稼働　且つ　プロセス確認成功
            {
                // A check result of 0 leaves errCode at 0015, so the stop request below is sent.
                m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logOpeAplExec), LogCtrl.LogLevel.debug, "-", "-", "-");
            }

            // Only a check result of 0 reaches this branch.
            if (errCode == "0015")//ope.EXE停止準備
            {
                // 0016 is the marker the tick waits for before it counts down to updateDBData2.
                errCode = "0016";
                m_xmlCtrl.SetMasterSettingResult(errCode);

                cyretix300IPCReg();//apmIPC

                // Uses the same 0/1/2/3 mapping as the check helper, except that any exception,
                // not only a remoting one, gives 3.
                int retStopToPca = cyretix300StopProcess();//asmプロセス停止
                if (retStopToPca == 1)//asmの停止失敗
                {
                    errCode = "5002";
                    m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logOpeAplStopFailure), LogCtrl.LogLevel.debug, "-", "-", "-");
                }
                else if(retStopToPca != 0)//IPC通信失敗
                {
                    errCode = "5008";
                    m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logIPCConnectError2), LogCtrl.LogLevel.debug, "-", "-", "-");
                }
                else//asmの停止成功
                {
                    m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logOpeAplStopSuccess), LogCtrl.LogLevel.debug, "-", "-", "-");
                }

                // Any stop result other than 0 rolls the directories back just as the 5007 path
                // does, writes 5002 or 5008 and ends the run.
                if (retStopToPca != 0)
                {
                    string restorePath = "";
                    m_xmlCtrl.SetMasterEndDate(DateTime.Now.ToString("yyMMddHHmm"));// 受信終了日時取得
                    m_xmlCtrl.SetMasterSettingResult(errCode);
                    status = server.StatusUpdate(Server.pcStatus.dbSetAEnd, Server.pcStatus.dbSetExec);
                    m_xmlCtrl.SetMasterStatus(status);//ステータス変更
                                                      // 失敗時ディレクトリ削除
                    if (m_xmlCtrl.GetMasterDLDirectoryName() != "")
                    {
                        restorePath = m_xmlCtrl.GetMasterParentDLDirectoryName() + "\\" + m_xmlCtrl.GetMasterDLDirectoryName();
                        System.IO.Directory.Delete(restorePath, true);
                    }

                    m_xmlCtrl.SetMasterDLDirectoryName(m_xmlCtrl.GetMasterPreDLDirectoryName());
                    m_xmlCtrl.SetMasterPreDLDirectoryName("");

                    m_xmlCtrl.SaveXMLDoc();

                    string[] dirs1 = Directory.GetDirectories(m_xmlCtrl.GetMasterParentDLDirectoryName());
                    restorePath = m_xmlCtrl.GetMasterParentDLDirectoryName() + "\\" + m_xmlCtrl.GetMasterDLDirectoryName();
                    foreach (string dir1 in dirs1)
                    {
                        if (dir1 == restorePath)
                        {
                            continue;
                        }
                        Directory.Delete(dir1, true);
                    }
                    // Clearing dbUpdateFlag0 here stops the tick from running any later stage for
                    // this failed run.
                    dbUpdateFlag0 = false;
                }
                dbUpdateFlag1 = false;
            }
            else if (errCode == "0019")
            {
                // With 0019 the run stays active, so only the stage flag is cleared.
                dbUpdateFlag1 = false;
            }
            else
            {
                // Reached only with 5007, which ends the run.
                dbUpdateFlag0 = false;
            }
        }

        //CYRETIX300データベース取り込み前処理
        private void updateDBData2()
        {
            // Second stage, run once the tick's delay expires. It decrypts and inflates the
            // received file in place, then passes it to the import library. dbLoadResult records
            // success (1) or failure (0), and result code 0017 leads to the CSV and final stages.
            // A missing file writes 5004 and ends the run.
            dbUpdateFlag2 = true;

            errCode = "0017";
            m_xmlCtrl.SetMasterSettingResult(errCode);

            // The received file sits in parent\current-directory\file-name; all three parts come
            // from the XML.
            string receFilePath = m_xmlCtrl.GetMasterParentDLDirectoryName() + "\\" + m_xmlCtrl.GetMasterDLDirectoryName() + "\\" + m_xmlCtrl.GetMasterDLFileName();
            // The temporary output keeps the base name with a .tmp extension; for data.bin this is
            // data.tmp in the same directory.
            string expandFileEncMain = System.IO.Path.GetFileNameWithoutExtension(m_xmlCtrl.GetMasterDLFileName()) + ".tmp";
            string expandFilePath = m_xmlCtrl.GetMasterParentDLDirectoryName() + "\\" + m_xmlCtrl.GetMasterDLDirectoryName() + "\\" + expandFileEncMain;

            // 受信ファイルが配置されていない場合の処理
            if (System.IO.File.Exists(receFilePath) == false)
            {
                // The received file is missing: the run ends with 5004 and the previous directory
                // name becomes current again.
                errCode = "5004";
                updateResult = false;
                m_xmlCtrl.SetMasterSettingResult(errCode);
                m_xmlCtrl.SetMasterEndDate(DateTime.Now.ToString("yyMMddHHmm"));// 受信終了日時取得
                status = server.StatusUpdate(Server.pcStatus.dbSetAEnd, Server.pcStatus.dbSetExec);
                m_xmlCtrl.SetMasterStatus(status);//ステータス変更
                // Unlike the other failure paths, this one sets the name without clearing the
                // previous name or deleting directories.
                m_xmlCtrl.SetMasterDLDirectoryName(m_xmlCtrl.GetMasterPreDLDirectoryName());
                m_xmlCtrl.SaveXMLDoc();
                dbUpdateFlag0 = false;
                dbUpdateFlag2 = false;

            }
            else//受信ファイルが配置されている場合の処理
            {
                // データベースファイルの取り込み
                // フラグの初期化
                try
                {
                    m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logDBReplaceStart), LogCtrl.LogLevel.debug, "-", "-", "-");
                    // データベースの取り込み開始
                    dbUpdateFlagP = true;
                    // CSVデータ取り込みの要否確認
                    if (server.fileCount == 2)
                    {
                        // Two files from the server mean a CSV accompanies the database, so the
                        // CSV stage must run; one file means the database alone.
                        dbUpdateFlagS = true;
                    }
                    else
                    {
                        dbUpdateFlagS = false;
                    }
                    // 制御フラグの初期化
                    dbLoadResult = 0;
                    // A 4096-byte buffer copies the inflated data in chunks; Read returns 0 only
                    // at the end of the stream.
                    byte[] buffer = new byte[4096];
                    int n;

                    // The output is created (or truncated) before the input is opened; if
                    // decryption throws, a partial .tmp file is left and the original file is not
                    // replaced.
                    using (System.IO.FileStream wfs = new System.IO.FileStream(expandFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    using (System.IO.FileStream fs = new System.IO.FileStream(receFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    using (AesManaged aes = new AesManaged())
                    {
                        // These settings (128-bit blocks and key, CBC, PKCS7) must match those the
                        // file was encrypted with, or reading throws and the catch records
                        // dbLoadResult 0.
                        aes.BlockSize = 128;
                        aes.KeySize = 128;
                        aes.IV = System.Text.Encoding.UTF8.GetBytes("Synchronize Serv");
                        aes.Key = System.Text.Encoding.UTF8.GetBytes("<AES-KEY-16BYTE>");
                        aes.Mode = CipherMode.CBC;
                        aes.Padding = PaddingMode.PKCS7;
                        ICryptoTransform decryptor = aes.CreateDecryptor();
                        // The CryptoStream is not in its own using, but the DeflateStream disposes
                        // the stream it wraps when it is disposed, so it is closed when that block
                        // ends.
                        CryptoStream cs = new CryptoStream(fs, decryptor, CryptoStreamMode.Read);
                        using (System.IO.Compression.DeflateStream ds = new System.IO.Compression.DeflateStream(cs, System.IO.Compression.CompressionMode.Decompress))
                        {
                            // The data is decrypted first and then inflated, because the Deflate
                            // reader takes its bytes from the decrypting stream.
                            while ((n = ds.Read(buffer, 0, 4096)) > 0)
                            {
                                wfs.Write(buffer, 0, n);
                            }
                        }
                    }

                    // The encrypted original is swapped for the plain result under the original
                    // name, so the import library and the CSV stage always see the decrypted file.
                    if (System.IO.File.Exists(expandFilePath) == true && System.IO.File.Exists(receFilePath) == true)
                    {
                        System.IO.File.Delete(receFilePath);
                        System.IO.File.Move(expandFilePath, receFilePath);
                    }
                    // The library returns 0 for success; any other value is logged with the
                    // failure text and counts as a failed import.
                    int ret = db.ASDBUpdateExec(receFilePath);
                    if (ret != 0)
                    {
                        m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logDBReplaceFailure) + " : " + ret.ToString(), LogCtrl.LogLevel.debug, "-", "-", "-");
                        // dbLoadResult was already reset to 0 before the decrypt; it is set again
                        // here only to record the failure.
                        dbLoadResult = 0;
                    }
                    else
                    {
                        m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logDBReplaceEnd), LogCtrl.LogLevel.debug, "-", "-", "-");
                        dbLoadResult = 1;
                    }
                    // データベースの取り込み終了
                    dbUpdateFlagP = false;
                }
                catch (Exception ex)
                {
                    // Any exception from decrypting, renaming or importing ends up here, so one
                    // failed import gives dbLoadResult 0 without stopping the run.
                    m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logDBReplaceFailure) + " : " + ex.Message, LogCtrl.LogLevel.debug, "-", "-", "-");
                    dbLoadResult = 0;
                    dbUpdateFlagP = false;
                }
                // dbUpdateFlag0 stays true on this path, so the tick runs the CSV or final stage
                // next, based on dbLoadResult.
                dbUpdateFlag2 = false;
            }
        }

        //可能であれば、CYRETIX300IPC通信を繋ぐ。
        private void cyretix300IPCReg()
        {
            // Recreates the proxy only when the field is null; an existing proxy is reused even if
            // its last call failed.
            if (ipcMsg == null)
            {
                //ASM制御IPC通信用インスタンスが未生成の場合は再生成する
                ipcMsg = (CyretixRemoteObject)Activator.GetObject(
                    typeof(CyretixRemoteObject), "ipc://cyretixRemote/cyretixMessage");
            }
        }

        //CYRETIX300プロセス稼働確認
        //戻り値：0、1＝IPC応答値、2＝その他の応答値、3＝IPC通信失敗
        private int cyretix300CheckProcess()
        {
            // Returns 0 or 1 unchanged, folds every other answer into 2 and returns 3 for a
            // RemotingException. Other exception types are not caught and propagate to the caller.
            int ret;
            try
            {
                // The first real IPC call happens here, so a missing remote object surfaces at
                // this point as an exception.
                ret = ipcMsg.CheckProcess();
                if (ret == 0)//対象外
                {
                    return ret;
                }
                else if (ret == 1)
                {
                    return ret;
                }
                else
                {
                    return 2;
                }

            }
            catch (RemotingException)
            {
                // 3 is chosen by updateDBData1's "other nonzero" branch, which sets 0019.
                return 3;
            }
        }

        //CYRETIX300プロセス停止
        //戻り値：0、1＝IPC応答値、2＝その他の応答値、3＝IPC通信失敗
        private int cyretix300StopProcess()
        {
            // Same return mapping as the check helper, but every exception type becomes 3.
            int ret;
            try
            {
                ret = ipcMsg.StopProcess();
                if (ret == 0)//対象外
                {
                    return ret;
                }
                else if (ret == 1)
                {
                    return ret;
                }
                else
                {
                    return 2;
                }

            }
            catch (Exception)
            {
                // updateDBData1 turns 3 into 5008, since it is neither 0 nor 1.
                return 3;
            }
        }

        //gtdb_csv.csvファイルの取り込み
        //戻り値　0＝コピー失敗、1＝コピー先フォルダ作成後にコピー失敗、2＝正常、3＝取り込み不要
        private int CYRETIX300DBReplace()
        {
            // Copies the configured CSV from the current download directory to the destination
            // folder, overwriting any existing copy. It returns 3 when nothing needs copying, 2
            // after a copy, and 0 or 1 on failure.
            int ret = 0;
            string copyFilePath = m_xmlCtrl.GetMasterParentDLDirectoryName() + "\\" + m_xmlCtrl.GetMasterDLDirectoryName();
            string copyDestPath = m_xmlCtrl.GetMasterCsvDestDir();
            string gtdbCsvFile = m_xmlCtrl.GetMasterCsvSource();

            // ファイル指定がない場合は取り込み不要で返す。
            if (gtdbCsvFile == "")
            {
                return 3;
            }
            // ファイルが存在していない場合
            if (File.Exists(copyFilePath + "\\" + gtdbCsvFile) == false)
            {
                // A missing CSV counts as not needed only when the server received a single file;
                // with two files it is a failure (0).
                if (server.fileCount == 1)
                {
                    return 3;
                }
                else
                {
                    return 0;
                }
            }
            else // ファイルが存在する場合、処理を行う。
            {
                try
                {
                    // ret becomes 1 once the folder is created, so an exception during the copy
                    // returns 1 rather than 0.
                    if (Directory.Exists(copyDestPath) == false)
                    {
                        Directory.CreateDirectory(copyDestPath);
                        ret = 1;
                    }
                    // 存在しても上書きする。
                    File.Copy(copyFilePath + "\\" + gtdbCsvFile, copyDestPath + "\\" + gtdbCsvFile, true);
                    // Reached only after the copy succeeds.
                    ret = 2;
                }
                catch
                {
                    // Returns whatever ret held when the exception occurred: 0 if the folder
                    // existed already, 1 if this call created it.
                    return ret;
                }
            }
            return ret;
        }

        //起動時処理
        private void MainWindow_Load(object sender, EventArgs e)
        {
            // Hides the form as soon as it loads, then starts a 100 ms timer that drives every
            // import stage; 10 ticks make one second in the delay counts.
            Hide();
            // タイマのインターバルを設定する
            dbUpdateTimer.Interval = 100;
            // タイマ使用を許可する
            dbUpdateTimer.Enabled = true;
        }

        //データベース取り込みタイマー処理
        private void dbUpdateTimer_Tick(object sender, EventArgs e)
        {
            // ApplicationSettings.xmlよりASM300DB復元準備情報取得
            if (m_xmlCtrl.GetMasterSettingResult() == "0011")
            {
                // CYRETIX300受信完了 かつ ope.EXE停止準備未開始 かつ TCP通信中でない
                if (dbUpdateFlag1 == false && server.tcpExecFlag == false)
                {
                    // Stage one is entered only while no TCP transfer is running, so a file still
                    // being received is not imported.
                    updateDBData1();
                    // Sets the pause before updateDBData2, in ticks. A negative setting gives 600
                    // ticks, about 60 s.
                    if (m_xmlCtrl.GetUpdateDelaySec() < 0)
                    {
                        waitCounter = 600;
                    }
                    else
                    {
                        // For example, 30 seconds gives 30 * 10 = 300 ticks of 100 ms.
                        waitCounter = m_xmlCtrl.GetUpdateDelaySec() * 10;
                    }
                }
            }
            // ApplicationSettings.xmlよりASM300DB復元準備情報取得
            if (m_xmlCtrl.GetMasterSettingResult() == "0016" || m_xmlCtrl.GetMasterSettingResult() == "0019")
            {
                // CYRETIX300受信完了 かつ ope.EXE停止完了 かつ ASMDB取り込み準備未開始 かつ 開始準備完了予定
                if (dbUpdateFlag1 == false && dbUpdateFlag2 == false && dbUpdateFlag0 == true)
                {
                    // Counts the stage-one delay down on every tick whose result code is 0016 or
                    // 0019.
                    waitCounter = waitCounter - 1;
                    if (waitCounter <= 0)
                    {
                        // updateDBData2 runs when the counter reaches 0; for a 30-second delay
                        // that is about 30 s after updateDBData1.
                        updateDBData2();
                        // 50 ticks, about 5 s, is then the pause before the final stage, which
                        // counts down the same field.
                        waitCounter = 50;
                    }
                }
            }
            // ApplicationSettings.xmlよりASM300DB復元準備情報取得
            if (m_xmlCtrl.GetMasterSettingResult() == "0017")
            {
                //ファイル変換済み準備
                // CYRETIX300DB取り込み準備済 かつ データベース取り込み中でない かつ CSV取り込み要 かつ 起動処理中でない
                if (dbUpdateFlag2 == false && dbUpdateFlagP == false && dbUpdateFlagS == true && dbUpdateFlag3 == false && dbUpdateFlag0 == true)
                {
                    // データベース取り込み成功の場合
                    if (dbLoadResult == 1)
                    {
                        // CSVファイルの置き換え
                        csvCopyResult = CYRETIX300DBReplace();// 0＝コピー失敗、1＝コピー先フォルダ作成後にコピー失敗、2＝正常、3＝取り込み不要
                        // The CSV stage runs once, because dbUpdateFlagS is cleared here whatever
                        // the outcome.
                        dbUpdateFlagS = false;
                        m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logDBReplaceEnd), LogCtrl.LogLevel.debug, "-", "-", "-");

                        // A copy (2) or no copy needed (3) keeps the new data. The previous
                        // download directory and every other sibling except the current one are
                        // deleted.
                        if (csvCopyResult >= 2)// 置き換え済または不要の場合
                        {
                            // パス設定
                            string oldBackPath = m_xmlCtrl.GetMasterParentDLDirectoryName() + "\\" + m_xmlCtrl.GetMasterPreDLDirectoryName();
                            // ディレクトリ確認
                            if (Directory.Exists(oldBackPath) == true && m_xmlCtrl.GetMasterPreDLDirectoryName() != "")
                            {
                                // 前回一連取り込みで使用したディレクトリの削除
                                Directory.Delete(m_xmlCtrl.GetMasterParentDLDirectoryName() + "\\" + m_xmlCtrl.GetMasterPreDLDirectoryName(), true);

                            }
                            // ディレクトリ名クリア
                            m_xmlCtrl.SetMasterPreDLDirectoryName("");

                            // 受信ファイル配置フォルダ内にあるデータベースバックアップフォルダを全て削除
                            string[] dirs1 = Directory.GetDirectories(m_xmlCtrl.GetMasterParentDLDirectoryName());
                            string restorePath;
                            // Only the current download directory survives the loop.
                            restorePath = m_xmlCtrl.GetMasterParentDLDirectoryName() + "\\" + m_xmlCtrl.GetMasterDLDirectoryName();
                            foreach (string dir1 in dirs1)
                            {
                                if (dir1 == restorePath)
                                {
                                    continue;
                                }
                                Directory.Delete(dir1, true);
                            }
                        }
                        else// 置き換え失敗
                        {
                            // A CSV failure gives 5011, and updateDBData4 stores it and rolls back
                            // to the previous download.
                            errCode = "5011";
                            // BackUpに戻す処理
                            updateDBData4();
                        }
                    }
                    else // データベース取り込み失敗
                    {
                        // A failed import skips the CSV copy entirely, and 5010 is stored through
                        // updateDBData4.
                        dbUpdateFlagS = false;
                        m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logDBReplaceEnd), LogCtrl.LogLevel.debug, "-", "-", "-");
                        // updateDBData4 writes this errCode to the XML, so the tick stops matching
                        // 0017 and the final stage does not run for this attempt.
                        errCode = "5010";
                        // BackUpに戻す処理
                        updateDBData4();
                    }
                }
            }

            // ApplicationSettings.xmlよりASM300DB復元準備情報取得
            if (m_xmlCtrl.GetMasterSettingResult() == "0017" || m_xmlCtrl.GetMasterSettingResult() == "0023")
            {
                // CYRETIX300DB取り込み準備済 かつ データベース取り込み中でない かつ CSV取り込み中でない かつ データ出力中でない かつ 起動処理中でない
                if (dbUpdateFlag2 == false && dbUpdateFlagP == false && dbUpdateFlagS == false && dbUpdateFlagP2 == false && dbUpdateFlag3 == false && dbUpdateFlag0 == true)
                {
                    // Counts the 50-tick pause set after updateDBData2, but only while no other
                    // stage or flag is busy.
                    waitCounter = waitCounter - 1;
                    // The test is for exactly 0, so the final stage fires only on the tick that
                    // reaches 0.
                    if (waitCounter == 0)
                    {
                        // The import must have succeeded, and the CSV must have been copied or not
                        // needed. With fileCount 1, csvCopyResult is ignored. For example,
                        // dbLoadResult 1 with csvCopyResult 0 and fileCount 2 gives false.
                        if (dbLoadResult == 1 && (csvCopyResult >= 2 || server.fileCount == 1) )// データベース取り込み成功＆CSV置き換え成功または不要
                        {
                            updateResult = true;
                        }
                        else
                        {
                            updateResult = false;
                        }
                        // Relaunches the executable and records the final result code.
                        updateDBData3();
                    }

                }
            }

            // IP、ポート変更
            if (rebootFlag == true && m_xmlCtrl.GetMasterPort()  != -1 && m_xmlCtrl.GetMasterIp()  != "" && rebootEnd == false)
            {
                // The old server is closed first; serverflag becomes false only if CloseServer
                // reports success, which is what allows a new one to be built.
                if (serverflag == true && server.CloseServer() == true)
                {
                    serverflag = false;
                }
                if (serverflag == false)
                {
                    // Port and IP are read fresh from the XML, so the values saved by the port or
                    // NIC handler take effect.
                    server = new Server(m_logCtrl, m_langFile, m_xmlCtrl, m_xmlCtrl.GetMasterPort(), cyretixVersion);
                    if (!server.StartServer())// サーバ起動処理
                    {
                        server.CloseServer();
                        serverflag = false;// サーバーの生存しない
                    }
                    else
                    {
                        serverflag = true;// サーバーの生存する
                        // Clearing rebootFlag stops further restarts until a handler requests one
                        // again. A failed start leaves it set, so every later tick retries.
                        rebootFlag = false;
                        if(pcw != null)
                        {
                            // Tells a port dialog that still exists that the restart is done.
                            pcw.rebootEnd = true;
                        }
                    }
                }
            }
        }

        //バージョン表示メニュー
        private void versionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //メニューの配置変更を行う。
            portSettingToolStripMenuItem.Enabled = false;
            // The menu items are disabled while the modal version dialog is open, so no other
            // dialog can be opened from the tray meanwhile.
            passwordSettingToolStripMenuItem.Enabled = false;
            versionToolStripMenuItem.Enabled = false;

            vwd = new VersionWindow(m_langFile, m_xmlCtrl);	// VersionWindow
            vwd.ShowDialog(this);
            vwd.Dispose();
            //メニューの配置変更を戻す。
            portSettingToolStripMenuItem.Enabled = true;
            passwordSettingToolStripMenuItem.Enabled = true;
            versionToolStripMenuItem.Enabled = true;
        }

        //パスワード変更画面表示
        private void passwordSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //メニューの配置変更を行う。
            portSettingToolStripMenuItem.Enabled = false;
            passwordSettingToolStripMenuItem.Enabled = false;
            versionToolStripMenuItem.Enabled = false;

            // The dialog receives the stored login password and the controllers it needs to log
            // and save a change.
            cpw = new ChangeAppAccountForm(ChangeAppAccountForm.DisplayStyle.ChangePassword, m_xmlCtrl.GetLoginPassword(), m_logCtrl, m_langFile, m_xmlCtrl);	// パスワード設定変更画面
            cpw.ShowDialog(this);
            cpw.Dispose();

            //メニューの配置変更を戻す。
            portSettingToolStripMenuItem.Enabled = true;
            passwordSettingToolStripMenuItem.Enabled = true;
            versionToolStripMenuItem.Enabled = true;
        }
        //ネットワークカード選択画面表示
        private void nicSelectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Lets the user choose the network card. The choice is stored in Program's static
            // fields and in the XML, and a server restart is requested on the next tick.
            string stringNicNo = string.Empty;
            string stringNicName = string.Empty;
            NetworkInterfaceInfo[] arrayNetworkInterfaceInfo = null;
            // ネットワーク情報の取得
            int ret = GetNetworkCardInfo(ref arrayNetworkInterfaceInfo);
            // If no adapter with IPv4 can be read, an error box is shown and nicStatus is set
            // false. The method returns before any menu item is disabled.
            if (eErrClasses.OK != (eErrClasses)ret)
            {
                MessageBox.Show(m_langFile.GetSentence((int)eErrMsg.msgErrNICnotFound), 
                    m_langFile.GetSentence((int)eErrMsg.lblTitleError));
                nicStatus = false;
                return;
            }

            //メニューの配置変更を行う。
            portSettingToolStripMenuItem.Enabled = false;
            passwordSettingToolStripMenuItem.Enabled = false;
            versionToolStripMenuItem.Enabled = false;
            nicSelectToolStripMenuItem.Enabled = false;

            SelectNetworkCardForm frm = new SelectNetworkCardForm(arrayNetworkInterfaceInfo, m_logCtrl, m_langFile);
            //前回選択された値が候補数を超している場合は0を表示する。
            if (arrayNetworkInterfaceInfo.Length <= m_NicNo)
            {
                // The stored index can point past the list when adapters have changed, so the
                // dialog starts on the first entry instead.
                m_NicNo = 0;
            }
            frm.NicNo = m_NicNo;

            // Cancel restores the menus and leaves both the stored card and the server unchanged.
            if (System.Windows.Forms.DialogResult.OK != frm.ShowDialog())
            {
                frm.Dispose();
                portSettingToolStripMenuItem.Enabled = true;
                passwordSettingToolStripMenuItem.Enabled = true;
                versionToolStripMenuItem.Enabled = true;
                nicSelectToolStripMenuItem.Enabled = true;
                return;
            }
            //ネットワークカード番号の取得
            m_NicNo = frm.NicNo;
            // The dialog index is used directly in the adapter array, which holds only adapters
            // with an IPv4 address and a mask.
            Program.NicNo = m_NicNo;
            // ネットワークカード名を取得する。
            stringNicName = arrayNetworkInterfaceInfo[m_NicNo].NicName;
            Program.NicName = stringNicName;
            // IPアドレス情報を設定
            Program.MyIpAddr = arrayNetworkInterfaceInfo[m_NicNo].IPv4Address;
            // Mask and gateway are the packed int values built by GetNetworkCardInfo.
            Program.MySubnetMask = arrayNetworkInterfaceInfo[m_NicNo].SubnetMask;
            Program.MyGatewayAddr = arrayNetworkInterfaceInfo[m_NicNo].GatewayAddress;
            Program.MyIPAddr_IPAddress = arrayNetworkInterfaceInfo[m_NicNo].IPv4Address_IPA;
            // 主装置情報更新
            stringNicNo = m_NicNo.ToString();
            // Only the index, the name and the dotted IP are written back to the XML; SaveXMLDoc
            // then writes them to disk.
            m_xmlCtrl.SetXmlText("MainPCInfo/NicNo", stringNicNo);
            m_xmlCtrl.SetXmlText("MainPCInfo/NicName", stringNicName);
            m_xmlCtrl.SetXmlText("MainPCInfo/Ip", Program.MyIPAddr_IPAddress.ToString());
            // XMLの保存
            m_xmlCtrl.SaveXMLDoc();

            nicStatus = true;
            // The same flag pair as in the port handler, so the next tick restarts the server.
            rebootFlag = true;
            rebootEnd = false;

            frm.Dispose();

            //メニューの配置変更を戻す。
            portSettingToolStripMenuItem.Enabled = true;
            passwordSettingToolStripMenuItem.Enabled = true;
            versionToolStripMenuItem.Enabled = true;
            nicSelectToolStripMenuItem.Enabled = true;
        }

        /// <summary>ネットワークカード情報を取得する。</summary>
        /// <param name="pInterfaceInfoArry">ネットワークカード情報格納先 (参照型配列)</param>
        /// <returns>処理結果 (eErrClasses)</returns>
        public static int GetNetworkCardInfo(ref NetworkInterfaceInfo[] pInterfaceInfoArry)
        {
            // Builds a list of usable adapters: loopback is skipped, and only adapters with an
            // IPv4 address, a mask and a gateway collection are kept. Addresses are packed into
            // ints with the first octet in the lowest byte. Returns ErrNicNotFound when none
            // qualify and ErrNetwork on an exception.
            NetworkInterface[] arrayNicAdapter = null;

            try
            {
                // ネットワークカードインタフェースの取得
                arrayNicAdapter = NetworkInterface.GetAllNetworkInterfaces();
                // Checks both null and an empty array before anything is allocated.
                if ((arrayNicAdapter == null) || (0 >= arrayNicAdapter.Length))
                {
                    // ネットワークカード情報が存在しない場合はエラーを返す
                    return (int)eErrClasses.ErrNicNotFound;
                }
            }
            catch (Exception e)
            {
                // Logging goes through the static m_logCtrl, so a MainWindow must have been
                // constructed first.
                m_logCtrl.WriteLog(e.ToString(), LogCtrl.LogLevel.info, "-", "-", "-");
                return (int)eErrClasses.ErrNetwork;
            }

            // ループバック以外の場合
            // 領域の確保
            pInterfaceInfoArry = new NetworkInterfaceInfo[arrayNicAdapter.Length];
            // arrayCount counts only the entries kept, and the final Array.Resize trims the array
            // to that number.
            int		arrayCount = 0;

            try
            {
                byte[] bIpAddress;
                byte[] bSubnetMask;
                IPAddress ip;
                IPAddress subnetMask;
                GatewayIPAddressInformationCollection gateways;
                // The array is sized for every adapter, so arrayCount can never run past it.
                for (int nics = 0; nics < arrayNicAdapter.Length; nics++)
                {
                    // ループバック以外
                    if (NetworkInterfaceType.Loopback != arrayNicAdapter[nics].NetworkInterfaceType)
                    {
                        IPInterfaceProperties ipProps = arrayNicAdapter[nics].GetIPProperties();
                        UnicastIPAddressInformationCollection ips = ipProps.UnicastAddresses;

                        // IPv4アドレスが登録されているデバイスを探す
                        int i;
                        // When the loop finds an IPv4 address, i stays at its index. When none is
                        // found, i equals ips.Count, which the test below uses.
                        for (i = 0; i < ips.Count; i++)
                        {
                            if (ips[i].Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            {
                                // IPv4アドレスが登録されていた場合
                                break;
                            }
                        }

                        // No IPv4 address: an entry without address data is written at the current
                        // slot, but arrayCount is not advanced.
                        if (i >= ips.Count)
                        {
                            // IPv4アドレスが見つからない場合
                            pInterfaceInfoArry[arrayCount] = new NetworkInterfaceInfo(
                                arrayCount,		// インデックス
                                arrayNicAdapter[nics].Description,	// デバイスの説明
                                (byte[])arrayNicAdapter[nics].GetPhysicalAddress().GetAddressBytes().Clone()
                            );
                        }
                        else
                        {
                            // IPv4アドレスが見つかった場合
                            bIpAddress = ips[i].Address.GetAddressBytes();
                            if (null != bIpAddress)
                            {
                                // IPアドレスをintで取得
                                int ipv4Address = (bIpAddress[3] << 24)
                                        | (bIpAddress[2] << 16)
                                        | (bIpAddress[1] << 8)
                                        | (bIpAddress[0]);

                                // IPv4アドレスを IP_ADDRESSで取得
                                ip = IPAddress.Parse(bIpAddress[0] + "." + bIpAddress[1] + "." + bIpAddress[2] + "." + bIpAddress[3]);

                                // IPv4サブネットマスクを取得
                                subnetMask = ips[i].IPv4Mask;

                                // An adapter without a mask is skipped, so it never reaches the
                                // list.
                                if (null != subnetMask)
                                {
                                    bSubnetMask = subnetMask.GetAddressBytes();

                                    int subnetMaskValue = (bSubnetMask[3] << 24)
                                            | (bSubnetMask[2] << 16)
                                            | (bSubnetMask[1] << 8)
                                        | (bSubnetMask[0]);

                                    // An adapter whose gateway collection is null is skipped as
                                    // well.
                                    gateways = ipProps.GatewayAddresses;
                                    if (null != gateways)
                                    {
                                        // 先頭のゲートウェイのみを対象とする
                                        int gateway = 0;
                                        // Only the first gateway is used. With none, the gateway
                                        // value stays 0.
                                        if (0 < gateways.Count)
                                        {
                                            bIpAddress = (byte[])gateways[0].Address.GetAddressBytes().Clone();
                                            gateway = (bIpAddress[3] << 24)
                                                | (bIpAddress[2] << 16)
                                                | (bIpAddress[1] << 8)
                                                | (bIpAddress[0]);
                                        }

                                        // The entry's index equals its position in the final
                                        // array, which is the index the NIC dialog returns.
                                        pInterfaceInfoArry[arrayCount] = new NetworkInterfaceInfo(
                                             arrayCount,   // インデックス
                                             arrayNicAdapter[nics].Description,	// デバイスの説明
                                             (byte[])(arrayNicAdapter[nics].GetPhysicalAddress().GetAddressBytes().Clone()),
                                             ipv4Address,
                                             ip,
                                             subnetMaskValue,
                                             gateway
                                        );
                                        arrayCount++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged with the sub-PC IP and port from the XML.
                string hostIP = m_xmlCtrl.GetSubPCIp();

                m_logCtrl.WriteLog(e.ToString(), LogCtrl.LogLevel.info, hostIP, m_xmlCtrl.GetSubPCPort().ToString(), 
                                    "-");

                return (int)eErrClasses.ErrNetwork;
            }

            // No adapter with usable IPv4 data gives ErrNicNotFound even though adapters exist.
            if (0 >= arrayCount)
            {
                // IPv4アドレスを持つデバイスがない場合はエラー
                return (int)eErrClasses.ErrNicNotFound;
            }

            // 配列数をリサイズ
            Array.Resize(ref pInterfaceInfoArry, arrayCount);

            // On success the caller's array holds exactly arrayCount entries.
            return (int)eErrClasses.OK;
        }

        //破棄処理
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also releases the timer, tray icon and context menu it owns.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.components = new System.ComponentModel.Container();
            this.dbUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.bw1 = new System.ComponentModel.BackgroundWorker();
            this.dbRecNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.dbRecContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.portSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.passwordSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.versionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nicSelectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dbRecContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dbUpdateTimer
            // 
            this.dbUpdateTimer.Tick += new System.EventHandler(this.dbUpdateTimer_Tick);
            // 
            // dbRecNotifyIcon
            // 
            this.dbRecNotifyIcon.ContextMenuStrip = this.dbRecContextMenuStrip;
            this.dbRecNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("dbRecNotifyIcon.Icon")));
            this.dbRecNotifyIcon.Text = "CYRETIX300agent";
            // 
            // dbRecContextMenuStrip
            // 
            this.dbRecContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.portSettingToolStripMenuItem,
            this.passwordSettingToolStripMenuItem,
            this.nicSelectToolStripMenuItem,
            this.versionToolStripMenuItem});
            this.dbRecContextMenuStrip.Name = "dbRecContextMenuStrip";
            this.dbRecContextMenuStrip.Size = new System.Drawing.Size(161, 114);
            // 
            // portSettingToolStripMenuItem
            // 
            this.portSettingToolStripMenuItem.Name = "portSettingToolStripMenuItem";
            this.portSettingToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.portSettingToolStripMenuItem.Text = "Port 設定";
            this.portSettingToolStripMenuItem.Click += new System.EventHandler(this.portSettingToolStripMenuItem_Click);
            // 
            // passwordSettingToolStripMenuItem
            // 
            this.passwordSettingToolStripMenuItem.Name = "passwordSettingToolStripMenuItem";
            this.passwordSettingToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.passwordSettingToolStripMenuItem.Text = "パスワード変更";
            this.passwordSettingToolStripMenuItem.Click += new System.EventHandler(this.passwordSettingToolStripMenuItem_Click);
            // 
            // versionToolStripMenuItem
            // 
            this.versionToolStripMenuItem.Name = "versionToolStripMenuItem";
            this.versionToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.versionToolStripMenuItem.Text = "Version";
            this.versionToolStripMenuItem.Click += new System.EventHandler(this.versionToolStripMenuItem_Click);
            // 
            // nicSelectToolStripMenuItem
            // 
            this.nicSelectToolStripMenuItem.Name = "nicSelectToolStripMenuItem";
            this.nicSelectToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.nicSelectToolStripMenuItem.Text = "NIC選択";
            this.nicSelectToolStripMenuItem.Click += new System.EventHandler(this.nicSelectToolStripMenuItem_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(816, 345);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainWindow";
            this.Text = "CYRETIX300DBRecv";
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.dbRecContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

		/// <summary>
		/// Final stage: marks 0018, starts the executable from the configured or default folder,
		/// waits until a process with that name exists, and then records the result. Success gives
		/// 0012; import or CSV failures give 5010, 5011 or 5012. If launching fails, 5005 is
		/// written when the import itself succeeded and 5009 otherwise. The run ends by clearing
		/// dbUpdateFlag0.
		/// </summary>
		private void updateDBData3()
		{
			// Blocks the CSV and final tick stages while the launch and its waits run.
			dbUpdateFlag3 = true;
			errCode = "0018";
			m_xmlCtrl.SetMasterSettingResult(errCode);
			try
			{
                // The default paths depend on the OS bitness. Each is wrapped in quotes; when an
                // application folder is configured, it replaces both.
                string cyretixPath = "";
                string workingDir = "";
                if(Environment.Is64BitOperatingSystem == true)
                {
                    cyretixPath = "\"C:\\Program Files (x86)\\Lorvolin\\RENVILOR\\cyretix300ope.exe\"";
                    workingDir = "\"C:\\Program Files (x86)\\Lorvolin\\RENVILOR\\\"";
                }
                else
                {
                    cyretixPath = "\"C:\\Program Files\\Lorvolin\\RENVILOR\\cyretix300ope.exe\"";
                    workingDir = "\"C:\\Program Files\\Lorvolin\\RENVILOR\\\"";
                }
                // The host application's folder, when the XML names one, replaces the fixed paths.
                if (m_xmlCtrl.GetMasterAplDirrctory() != "")
                {
                    workingDir = m_xmlCtrl.GetMasterAplDirrctory();
                    cyretixPath = Path.Combine(workingDir, "cyretix300ope.exe");
                }

                // Up to three launches are attempted, each followed by a 5-second wait, so this
                // can block the UI thread for up to 15 s.
                int launchCount = 0;
                while (true)
                {
                    // A new start info object is built for every attempt, with the same file and
                    // working directory.
                    ProcessStartInfo psi = new ProcessStartInfo();

                    psi.FileName = cyretixPath;
                    psi.WorkingDirectory = workingDir;

                    // 外部アプリケーションを起動する
                    Process.Start(psi)?.Dispose();
                    // CYRETIX300統合機を起動するまで5秒待つ
                    Thread.Sleep(5000);
                    // Success means any process with that name exists, including one started by
                    // someone else.
                    if (Process.GetProcessesByName("cyretix300ope").Length != 0)
                    {
                        break;
                    }
                    // 3回起動しても見つからなければ起動失敗
                    if (++launchCount == 3)
                    {
                        throw new InvalidOperationException("cyretix300ope");
                    }
                }

                //取り込み成功チェック
                if (updateResult == true)
                {
                    // The import went through, so the status moves to dbSetNEnd.
                    errCode = "0012";
                    status = server.StatusUpdate(Server.pcStatus.dbSetNEnd, Server.pcStatus.dbSetExec);
                }
                else
                {
                    // The failure code is chosen in order: a failed import (5010), then a failed
                    // CSV copy (5011), then 5012 for any other case.
                    if (dbLoadResult == 0)
                    {
                        errCode = "5010";
                    }
                    else if(csvCopyResult < 2)
                    {
                        errCode = "5011";
                    }
                    else
                    {
                        errCode = "5012";
                    }
                    // Every failure moves the status to dbSetAEnd.
                    status = server.StatusUpdate(Server.pcStatus.dbSetAEnd, Server.pcStatus.dbSetExec);
                }
                m_xmlCtrl.SetMasterStatus(status);
            }
			catch
			{
				// The launch threw, or never produced the process after three tries. The code
				// depends on whether the data itself was imported.
				if (updateResult == true)
				{
					errCode = "5005";
				}
				else
				{
					errCode = "5009";
				}
                status = server.StatusUpdate(Server.pcStatus.dbSetAEnd, Server.pcStatus.dbSetExec);
                m_xmlCtrl.SetMasterStatus(status);
            }
            finally
            {
                // The same timestamp is used for the end date and, only on 0012, the success date.
                string sDate = DateTime.Now.ToString("yyMMddHHmm");
                m_xmlCtrl.SetMasterEndDate(sDate);// 受信終了日時取得
                // Only a fully successful run updates the success date, so that date keeps the
                // last good import.
                if (errCode == "0012")
                {
                    m_xmlCtrl.SetMasterSuccessDate(sDate);
                }
                m_xmlCtrl.SetMasterSettingResult(errCode);
                m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logOpeAplStart), LogCtrl.LogLevel.debug, "-", "-", errCode);
            }
			// Saving after finally persists the result code, the dates and the status written by
			// either branch.
			m_xmlCtrl.SaveXMLDoc();
			dbUpdateFlag3 = false;
			// Clearing dbUpdateFlag0 ends the run, so the tick waits for the next 0011.
			dbUpdateFlag0 = false;
		}

        /// <summary>
        /// Rollback after a failed import or CSV copy. It stores errCode, deletes the current
        /// download directory, makes the previous directory current and removes every other
        /// sibling. If the previous name was empty, or the restored directory does not exist, the
        /// run ends with 5004; otherwise dbUpdateFlagP2 is set and the rollback is logged.
        /// </summary>
        private void updateDBData4()
        {
            string restorePath = "";
            // Holds the CSV and final tick stages off while the directories change.
            dbUpdateFlag2 = true;
            m_xmlCtrl.SetMasterSettingResult(errCode);

            bool expectAndActualMatch;
            // Recorded before the name switch below clears the previous name, so an empty previous
            // name can still be detected afterwards.
            expectAndActualMatch = true;
            if (m_xmlCtrl.GetMasterPreDLDirectoryName() == "")
            {
                expectAndActualMatch = false;
            }

            // DLしたフォルダ削除
            if (m_xmlCtrl.GetMasterDLDirectoryName() != "")
            {
                // The failed download's directory is deleted with all its contents.
                restorePath = m_xmlCtrl.GetMasterParentDLDirectoryName() + "\\" + m_xmlCtrl.GetMasterDLDirectoryName();
                System.IO.Directory.Delete(restorePath, true);
            }
            // ディレクトリ名の切り替え
            m_xmlCtrl.SetMasterDLDirectoryName(m_xmlCtrl.GetMasterPreDLDirectoryName());
            // After the switch the previous name is empty, and the current name holds what was the
            // previous download.
            m_xmlCtrl.SetMasterPreDLDirectoryName("");
            // An empty previous name makes this path the parent folder plus a trailing backslash.
            restorePath = m_xmlCtrl.GetMasterParentDLDirectoryName() + "\\" + m_xmlCtrl.GetMasterDLDirectoryName();

            // Every subdirectory except the restored one is removed, including any stale backups.
            string[] dirs1 = Directory.GetDirectories(m_xmlCtrl.GetMasterParentDLDirectoryName());
            foreach (string dir1 in dirs1)
            {
                if (dir1 == restorePath)
                {
                    continue;
                }
                Directory.Delete(dir1, true);
            }

            // Either condition means there is nothing to roll back to.
            if (System.IO.Directory.Exists(restorePath) == false || expectAndActualMatch == false)
            {
                errCode = "5004";
                updateResult = false;
                m_xmlCtrl.SetMasterSettingResult(errCode);
                m_xmlCtrl.SetMasterEndDate(DateTime.Now.ToString("yyMMddHHmm"));// 受信終了日時取得
                status = server.StatusUpdate(Server.pcStatus.dbSetAEnd, Server.pcStatus.dbSetExec);
                m_xmlCtrl.SetMasterStatus(status);//ステータス変更
                // The current name is cleared, so no download directory is recorded for a later
                // run to clean up.
                m_xmlCtrl.SetMasterDLDirectoryName("");
                m_xmlCtrl.SaveXMLDoc();
                dbUpdateFlag0 = false;
                dbUpdateFlag2 = false;
            }
            else
            {
                // The rollback can go ahead. dbUpdateFlagP2 set true keeps the final tick stage
                // waiting, because that stage requires it to be false.
                m_logCtrl.WriteLog(m_langFile.GetSentence((int)WordId.logDBRollbackStart), LogCtrl.LogLevel.debug, "-", "-", "-");
                dbUpdateFlagP2 = true;
            }
            // Cleared on both paths, so the tick stages are no longer held back by this flag.
            dbUpdateFlag2 = false;
        }
    }// 主装置処理クラス
}// RENVILOR_DB_Receive名前空間
