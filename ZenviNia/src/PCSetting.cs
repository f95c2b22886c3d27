/*
 * Provides a Windows Forms dialog that lists registered sub PCs and lets the user add, change or
 * remove them. Each entry has a name, an IPv4 address or DNS host name, and a TCP port, and every
 * edit goes through the shared XmlCtrl. The constructor fills the ListView from the settings;
 * selecting a row loads that entry into the three text boxes and stores its position in
 * changeIndex, which the change and remove handlers need. Add and change both run registProcess,
 * which validates name, host and port, checks for duplicates among the other entries, then updates
 * the XML node and the ListView row together. The register button saves with SaveXMLDoc2; Cancel
 * asks for confirmation and calls ReadXMLFile2 before closing.
 */
namespace ZenviNia
{
    using System;
    using System.Windows.Forms;
    using System.Net;
    using System.Xml;
    using System.Drawing;

    /// <summary>
    /// SubPC設定Dialog(Form) No.44-2
    /// 
    /// SubPC設定Dialogの設定情報表部(PC名、IPアドレス及びポート番号で構成）及び各表示項目等を定義する
    /// </summary>
    public class PCSetting : System.Windows.Forms.Form
    {
        #region 定数

        /// <summary>
        /// PC名：インデックス番号1(ListView.SubPCItem配列）
        /// </summary>
        private const byte pcName_index = 1;

        /// <summary>
        /// IPアドレス：インデックス番号2(ListView.SubPCItem配列）
        /// </summary>
        private const byte ipAddress_index = 2;

        /// <summary>
        /// ポートNo：インデックス番号3(ListView.SubPCItem配列）
        /// </summary>
        private const byte portNo_index = 3;

        /// <summary>
        /// 通信に使用されるSubPCの登録数の最大値
        /// </summary>
        private int subPCMax;

        /// <summary>
        /// 通信に使用されるSubPCの登録数
        /// </summary>
        private int subPCCount;

        /// <summary>
        /// PCNameのノードリスト
        /// </summary>
        private XmlNodeList subPCNameList;

        /// <summary>
        /// ListView.ListViewItemのインデックス
        /// 　登録されていなければ-1
        /// </summary>
        private int changeIndex;

        /// <summary>
        /// 追加ボタン押下フラグ）
        /// true：押下
        /// false：押下してない
        /// </summary>
        private bool addFlag;

        /// <summary>
        /// pcNameTextBox入力チェックフラグ
        /// </summary>
        private bool ipPortCheck;

        /// <summary>
        /// Keeps changeIndex as it was when registProcess started so a failed validation can put it
        /// back. An add sets changeIndex to subPCCount for its duplicate loops and would otherwise
        /// leave that value behind.
        /// </summary>
        private int oldChangeIndex;

        #endregion

        #region 型定義 Enum

        // 文言ID
        // ErrCode:80000001 - 80001999
        protected enum WordId
        {
            // ========================================================
            // ErrCode:80000001 - 80000099
            // ========================================================
            Dummy = 0,                          // 未使用
            // ========================================================
            // ErrCode:80001000 - 80001999
            // ========================================================
            loginTitle = 1000001,               // ログイン確認ダイアログ
            /// <summary>
            /// Members without an explicit value count up from their section start, so loginIDLabel
            /// is 1000002 and passwordInitConfirmation 1000006. These numbers are passed to
            /// GetSentence as sentence ids, so inserting a member shifts every later id in its
            /// section.
            /// </summary>
            loginIDLabel,
            loginPasswordLabel,
            passwordErrorMessage,
            passwordInitialize,
            passwordInitConfirmation,
            // ========================================================
            // ErrCode:80002000 - 80003999
            // ========================================================
            passwordChangeTitle = 2000001,      // パスワード変更ダイアログ 
            currentPassword,
            newPassword,
            confirmationPassword,
            passwordLengthWarning,
            illegalPasswordSetting,
            // ========================================================
            // ErrCode:80003000 - 80003999
            // ========================================================
            syncSendTitle = 3000001,            // syncSend画面 
            syncBackTitle,
            subPCNameDispLabel,

            statusDispLabel,
            settingStartDate,
            settingEndDate,
            /// <summary>
            /// Counting from syncSendTitle = 3000001 (the blank line does not break the count),
            /// subPCNameDispLabel is 3000003, ipAddressLabel 3000007 and portNoLabel 3000008. The
            /// constructor uses these three for the ListView column headers.
            /// </summary>
            ipAddressLabel,
            portNoLabel,
            settingResult,
            settingSuccessDate,
            settingFileName,
            settingFilebak,
            settingFilecsv,
            buttonRef,
            logDateLabel,
            logDetailLabel,
            menuSubPCSet,
            buttonStatusRec,
            buttonSettingSync,
            menuChangePassword,
            buttonExit,
            statusIdle,
            statusReceiveProcess,
            statusSettingProcess,
            statusNormalEnd,
            statusAbnormalEnd,
            statusSetAplExec,
            statusNotConnect,
            menuSetting,
            menuHelp,
            menuVersion,
            disconnectError,
            serverDisconnected,
            serverResponseError,
            fileNameExtentionError,
            fileNameError,
            closeSubPCError,
            statusRetryOutEnd,
            synchronizationConfirmation,
            confirmationOKCancel,
            menuChangePort,
            backupLabel,
            buttonBackup,
            backupResultLabel,
            backupResultProcess,
            backupResultNG,
            backupResultGroup,
            backupResultFolderError1,
            backupResultFolderError2,
            subPCnotSpecified,
            uploadFileError,
            tableRecoveryError1,
            tableRecoveryError2,
            // ========================================================
            // ErrCode:80004000 - 80004999
            // ========================================================
            subPCSettingTitle = 4000001,        // SubPC設定Dialog 
            /// <summary>
            /// settingDataSubTitle is 4000002 and the section runs on to illegalPCNameErrorTitle at
            /// 4000020. registProcess takes its error titles and messages from this range.
            /// </summary>
            settingDataSubTitle,
            subPCNameSetLabel,
            hostNameSetLabel,
            ipAddressSetLabel,
            portNoSetLabel,
            buttonAddSubPC,
            buttonChangeSubPC,
            buttonRemoveSubPC,
            parameterError,
            portSettingError,
            longPCNameError,
            illegalPCNameCharactorError,
            multiplePCNameError,
            illegalIPaddressError,
            multipleIPaddressPortError,
            illegalPortNoErrorTitle,
            illegalIPaddressErrorTitle,
            illegalIPPortErrorTitle,
            illegalPCNameErrorTitle,
            // ========================================================
            // ErrCode:80005000 - 80005999
            // ========================================================
            statusReceiveLog = 5000001,
            preSetStatusRecLog,
            uploadResponseLog,
            statusCommandLog,
            uploadCommandLog,
            clientConnectError,
            fileNotExistLog,
            fileNotSpecifiedLog,
            fileDispFilter1,
            fileDispFilter2,
            fileSelectMessage,
            multiFilesExistMessage,
            syncFolderSelectMessage,
            folderNotExistLog,
            multiFilesExistLog,
            // ========================================================
            // ErrCode:80006000 - 80006999
            // ========================================================
            removeSubPCTitle = 6000001,
            removeSubPCMsg,
            removeSubPCName,
            // ========================================================
            // ErrCode:80007000 - 80007999
            // ========================================================
            buttonOK = 7000001,                 // ボタン（OK） 
            buttonCancel,                       // ボタン（Cancel）
            /// <summary>
            /// buttonRegist is 7000003 and labels exitButton, the button that saves and closes.
            /// </summary>
            buttonRegist,                       // ボタン（登録） 
            buttonChangePassword,               // ボタン（パスワード変更）
            // ========================================================
            // ErrCode:80008000 - 80008999
            // ========================================================
            portSettingTitle = 8000001,         // ポートNo.設定Dialog
            versionDisplayTitle,                // Vrsion表示Dialog
            versionDispLabel,               // ラベル（Ver.）
            buttonSet,                      // ボタン（設定）
            /// <summary>
            /// portOutOfRange is 8000005, the message registProcess shows for any rejected port,
            /// whether empty, non-numeric or out of range.
            /// </summary>
            portOutOfRange,                 // エラーメッセージ（指定値範囲外）
            portNotNumeric,                 // エラーメッセージ（数値以外を入力）
            serverStartLog,                 // ログファイルに出力するメッセージ（サーバーのリッスン開始）
            serverConnectError,             // ログファイルに出力するメッセージ（SSyncServerクラスによるConnect失敗）
            serverStopLog,                  // ログファイルに出力するメッセージ（サーバーのリッスン終了）
            recStatusSendReq,               // ログファイルに出力するメッセージ（記録状態送信依頼）
            recStatusInfoSend,              // ログファイルに出力するメッセージ（記録状態送信）
            preSetStatusSendReq,            // ログファイルに出力するメッセージ（準備設定状態送信依頼）
            preSetStatusInfoSend,           // ログファイルに出力するメッセージ（準備設定状態送信）
            settingReplaceReq,              // ログファイルに出力するメッセージ（設定差し替え実行依頼）
            settingReplaceResult,           // ログファイルに出力するメッセージ（設定差し替え実行結果送信）
            errorDialogTitle,               // ダイアログタイトル
            xmlReadErrorMsg,                // XML読み込みエラー時のメッセージ
            xmlWriteErrorMsg,               // XML書き込みエラー時のメッセージ
            settingCancelTitle,             // 次のダイアログを表示
            settingCancelMsg1,              //   変更した設定を
            settingCancelMsg2,              //   取消しますか?
            portChangeTitle,                // 「Port No.」の設定変更
            settingPortNoMsg1,              // 通信に使用するSSyncServer側のポートNo.の設定を変更すると、
            settingPortNoMsg2,              // 既存の登録SubPCが接続できなくなります。
            settingPortNoMsg3,              // ポートNo.の設定を変更してよろしいでしょうか?
            // ========================================================
            // ErrCode:80009000 - 80009999
            // ========================================================
            logApplicationStart = 9000001,  // ログに出力するメッセージ（アプリケーション開始）
            logApplicationEnd,              // ログに出力するメッセージ（アプリケーション終了）
            logSyncNormalEnd,               // ログに出力するメッセージ（同期処理正常終了）
            logSyncAbnormalEnd,             // ログに出力するメッセージ（同期処理異常終了）
            logSyncTimeoutEnd,              // ログに出力するメッセージ（同期処理タイムアウト終了）
            logReadXMLFailure,              // ログに出力するメッセージ（設定ファイル読込み失敗）
            logWriteXMLFailure,             // ログに出力するメッセージ（設定ファイル書込み失敗）
            logLoginStart,                  // ログに出力するメッセージ（ログイン画面表示）
            logLoginSuccess,                // ログに出力するメッセージ（ログイン成功）
            logLoginFailure,                // ログに出力するメッセージ（ログイン失敗）
            logLoginCancel,                 // ログに出力するメッセージ（ログインキャンセル）
            logPassChangeSuccess,           // ログに出力するメッセージ（パスワード変更成功）
            logPassChangeFailure,           // ログに出力するメッセージ（パスワード変更失敗）
            logPassResetSuccess,            // ログに出力するメッセージ（パスワード初期化成功）
            logPassResetFailure,            // ログに出力するメッセージ（パスワード初期化失敗）
            logOpeAplExec,                  // ログに出力するメッセージ（運用Appl起動操作実施）
            logSetAplExec,                  // ログに出力するメッセージ（設定Appl起動操作実施）
            logIPCConnectError1,            // ログに出力するメッセージ（IPC接続失敗で運用AplのHostに不正Data送信失敗）
            logOpeAplStopSuccess,           // ログに出力するメッセージ（運用Appl停止成功）
            logOpeAplStopFailure,           // ログに出力するメッセージ（運用Appl停止失敗）
            logIPCConnectError2,            // ログに出力するメッセージ（IPC接続失敗で運用AplのHostに再開指示送信失敗）
            logDBReplaceStart,              // ログに出力するメッセージ（DB差し替え要求受領）
            logDBReplaceEnd,                // ログに出力するメッセージ（DB差し替え終了）
            logOpeAplStart,                 // ログに出力するメッセージ（運用Appl起動指示送信）
            logDBRollbackStart,             // ログに出力するメッセージ（DB差し替えのロールバック開始）
            logDBRollbackEnd                // ログに出力するメッセージ（DB差し替えのロールバック終了）
        }
        #endregion

        #region 画面コントロール

        /// <summary>
        /// Container for designer components; Dispose releases it only when called with disposing
        /// set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView pcListView;
        private System.Windows.Forms.ColumnHeader ipAdrsColumnHeader;
        private System.Windows.Forms.ColumnHeader portColumnHeader;
        private System.Windows.Forms.Label pcNameLabel;
        private System.Windows.Forms.TextBox pcNameTextBox;
        private System.Windows.Forms.Label ipAdrsLabel;
        private System.Windows.Forms.Label portNoLabel;
        private System.Windows.Forms.Button changeSettingButton;
        private System.Windows.Forms.Button addSettingButton;
        private System.Windows.Forms.Button removeSettingButton;
        private System.Windows.Forms.Button exitButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox settingGroupBox;
        private System.Windows.Forms.Button updateButton;
        /// <summary>
        /// The constructor puts this TextBoxExt into numeric input mode, but registProcess still
        /// checks every character itself before parsing the port.
        /// </summary>
        private TextBoxExt portNoTextBox;
        private System.Windows.Forms.TextBox hostNameTextBox;
        /// <summary>
        /// First column, with width 0 and no text. It receives subPCItem[0], which this code never
        /// sets, so visible data starts at the name column, index 1.
        /// </summary>
        private System.Windows.Forms.ColumnHeader pcNameColumnHeader1;
        private System.Windows.Forms.ColumnHeader pcNameColumnHeader;

        #endregion

        /// <summary>
        /// ListView.SubPCItemのインデックス番号
        /// 　PC名:サブPCの登録形式名(テキスト形式）
        /// 　IPアドレス:NICのIPアドレス（テキスト形式）
        /// 　ポートNo.  :接続先のSSyncServerで、外部から接続を待ち受けるTCPポート番号(テキスト形式）
        /// </summary>
        private string[] subPCItem = new string[10];

        /// <summary>
        /// ログ操作クラス
        /// </summary>
        private LogCtrl m_logCtrl;

        /// <summary>
        /// 文言情報操作クラス
        /// </summary>
        private WordingCtrl m_langFile;

        /// <summary>
        /// XML操作クラス
        /// </summary>
        private XmlCtrl m_xmlCtrl;

        /// <summary>
        /// コンストラクタ（InitializeComponentの後にも処理を追加可能）
        /// </summary>
        /// <param name="logCtrl">ログファイル操作クラス</param>
        /// <param name="langFile">言語文言保持変数</param>
        /// <param name="xmlCtrl">XML文言情報操作クラス</param>
        public PCSetting(LogCtrl logCtrl, WordingCtrl langFile, XmlCtrl xmlCtrl)
        {
            
            //
            // Windows Form Designer support
            //
            this.InitializeComponent();

            // ログ操作クラス
            this.m_logCtrl = logCtrl;

            // 文言情報操作クラス
            this.m_langFile = langFile;

            // XML文言情報操作クラス
            this.m_xmlCtrl = xmlCtrl;

            // PC設定Dialog画面メンバの設定
            StartPosition = FormStartPosition.CenterScreen;
            // Fixed-size dialog without minimize or maximize buttons. The back color read from the
            // XML settings replaces the WindowFrame color set in InitializeComponent.
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            this.BackColor = m_xmlCtrl.GetBackColor();

            // Every visible caption set in InitializeComponent is replaced here by a sentence
            // looked up by its WordId.
            this.Text = m_langFile.GetSentence((int)WordId.subPCSettingTitle);
            this.pcNameColumnHeader.Text = m_langFile.GetSentence((int)WordId.subPCNameDispLabel);
            this.ipAdrsColumnHeader.Text = m_langFile.GetSentence((int)WordId.ipAddressLabel);
            this.portColumnHeader.Text = m_langFile.GetSentence((int)WordId.portNoLabel);
            this.addSettingButton.Text = m_langFile.GetSentence((int)WordId.buttonAddSubPC);
            this.changeSettingButton.Text = m_langFile.GetSentence((int)WordId.buttonChangeSubPC);
            this.removeSettingButton.Text = m_langFile.GetSentence((int)WordId.buttonRemoveSubPC);
            this.settingGroupBox.Text = m_langFile.GetSentence((int)WordId.settingDataSubTitle);
            this.pcNameLabel.Text = m_langFile.GetSentence((int)WordId.subPCNameSetLabel);
            this.ipAdrsLabel.Text = m_langFile.GetSentence((int)WordId.ipAddressSetLabel);
            this.portNoLabel.Text = m_langFile.GetSentence((int)WordId.portNoSetLabel);
            // Numeric mode and a default port of 50000. The same default returns whenever the
            // fields are reset after a register, a removal or a deselect.
            this.portNoTextBox.SetInputMode((int)TextBoxExt.InputModes.Numeric);
            this.portNoTextBox.Text = "50000";
            this.exitButton.Text = m_langFile.GetSentence((int)WordId.buttonRegist);
            this.cancelButton.Text = m_langFile.GetSentence((int)WordId.buttonCancel);

            // Removes the ten empty placeholder rows that InitializeComponent adds, so the rows
            // line up with subPCNameList from index 0.
            pcListView.Items.Clear();               // ListView初期化



            // Fills the list before ReadXMLFile2 is called below, using the getters without the
            // "2" suffix. The subPCNameList set there is what the handlers index until a later
            // refresh.
            initializePCListView();                 // ListViewにSubPC名表示


            // subPCMax and subPCCount come from XmlCtrl. When the count equals the maximum, the
            // add button and all three boxes start disabled. Selecting a row re-enables the boxes,
            // and a removal re-enables both the boxes and the add button.
            m_xmlCtrl.ReadXMLFile2();
            subPCMax = m_xmlCtrl.GetMaxSubPC();
            subPCCount = m_xmlCtrl.GetSubPCCount();
            if (subPCCount == subPCMax)
            {
                this.addSettingButton.Enabled = false;
                pcNameTextBox.Enabled = false;
                hostNameTextBox.Enabled = false;
                portNoTextBox.Enabled = false;
            }
            else
            {
                this.addSettingButton.Enabled = true;
                addSettingButton.Focus();           // 登録ボタンにフォーカス設定
                pcNameTextBox.Enabled = true;
                hostNameTextBox.Enabled = true;
                portNoTextBox.Enabled = true;
            }
            // Change and remove start disabled because both act on changeIndex, which is -1 until
            // a row is selected.
            changeSettingButton.Enabled = false;
            removeSettingButton.Enabled = false;
        }

        /// <summary>
        /// 使用中のリソースを解放する
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合true</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit Dispose, then lets Form release
            // its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-built layout with ten blank placeholder rows (cleared by the constructor), a
        /// zero-width first column, the edit controls inside settingGroupBox, and a hidden,
        /// disabled updateButton. exitButton's DialogResult is OK, so a modal caller sees OK when
        /// it closes the form. Every event handler of this class is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("");
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PCSetting));
            this.pcListView = new System.Windows.Forms.ListView();
            this.pcNameColumnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.pcNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.ipAdrsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.portColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.pcNameLabel = new System.Windows.Forms.Label();
            this.pcNameTextBox = new System.Windows.Forms.TextBox();
            this.ipAdrsLabel = new System.Windows.Forms.Label();
            this.portNoLabel = new System.Windows.Forms.Label();
            this.changeSettingButton = new System.Windows.Forms.Button();
            this.addSettingButton = new System.Windows.Forms.Button();
            this.removeSettingButton = new System.Windows.Forms.Button();
            this.exitButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.settingGroupBox = new System.Windows.Forms.GroupBox();
            this.hostNameTextBox = new System.Windows.Forms.TextBox();
            this.portNoTextBox = new TextBoxExt();
            this.updateButton = new System.Windows.Forms.Button();
            this.settingGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // pcListView
            // 
            this.pcListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.pcNameColumnHeader1,
            this.pcNameColumnHeader,
            this.ipAdrsColumnHeader,
            this.portColumnHeader});
            this.pcListView.FullRowSelect = true;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.StateImageIndex = 0;
            listViewItem7.StateImageIndex = 0;
            listViewItem8.StateImageIndex = 0;
            listViewItem9.StateImageIndex = 0;
            listViewItem10.StateImageIndex = 0;
            this.pcListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem10});
            this.pcListView.Location = new System.Drawing.Point(12, 22);
            this.pcListView.MultiSelect = false;
            this.pcListView.Name = "pcListView";
            this.pcListView.Size = new System.Drawing.Size(379, 190);
            this.pcListView.TabIndex = 11;
            this.pcListView.UseCompatibleStateImageBehavior = false;
            this.pcListView.View = System.Windows.Forms.View.Details;
            this.pcListView.SelectedIndexChanged += new System.EventHandler(this.pcListView_SelectedIndexChanged);
            // 
            // pcNameColumnHeader1
            // 
            this.pcNameColumnHeader1.Text = "";
            this.pcNameColumnHeader1.Width = 0;
            // 
            // pcNameColumnHeader
            // 
            this.pcNameColumnHeader.Text = "PC名";
            this.pcNameColumnHeader.Width = 221;
            // 
            // ipAdrsColumnHeader
            // 
            this.ipAdrsColumnHeader.Text = "IP Address";
            this.ipAdrsColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ipAdrsColumnHeader.Width = 100;
            // 
            // portColumnHeader
            // 
            this.portColumnHeader.Text = "Port No.";
            this.portColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.portColumnHeader.Width = 54;
            // 
            // pcNameLabel
            // 
            this.pcNameLabel.AutoSize = true;
            this.pcNameLabel.Location = new System.Drawing.Point(9, 19);
            this.pcNameLabel.Name = "pcNameLabel";
            this.pcNameLabel.Size = new System.Drawing.Size(42, 12);
            this.pcNameLabel.TabIndex = 1;
            this.pcNameLabel.Text = "PC名 ：";
            // 
            // pcNameTextBox
            // 
            this.pcNameTextBox.Location = new System.Drawing.Point(11, 34);
            this.pcNameTextBox.Name = "pcNameTextBox";
            this.pcNameTextBox.Size = new System.Drawing.Size(216, 19);
            this.pcNameTextBox.TabIndex = 3;
            this.pcNameTextBox.TextChanged += new System.EventHandler(this.pcNameTextBox_TextChanged);
            // 
            // ipAdrsLabel
            // 
            this.ipAdrsLabel.AutoSize = true;
            this.ipAdrsLabel.Location = new System.Drawing.Point(9, 63);
            this.ipAdrsLabel.Name = "ipAdrsLabel";
            this.ipAdrsLabel.Size = new System.Drawing.Size(71, 12);
            this.ipAdrsLabel.TabIndex = 3;
            this.ipAdrsLabel.Text = "IP Address ：";
            // 
            // portNoLabel
            // 
            this.portNoLabel.AutoSize = true;
            this.portNoLabel.Location = new System.Drawing.Point(9, 107);
            this.portNoLabel.Name = "portNoLabel";
            this.portNoLabel.Size = new System.Drawing.Size(56, 12);
            this.portNoLabel.TabIndex = 6;
            this.portNoLabel.Text = "Port No. ：";
            // 
            // changeSettingButton
            // 
            this.changeSettingButton.BackColor = System.Drawing.SystemColors.Window;
            this.changeSettingButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.changeSettingButton.Location = new System.Drawing.Point(89, 155);
            this.changeSettingButton.Name = "changeSettingButton";
            this.changeSettingButton.Size = new System.Drawing.Size(60, 23);
            this.changeSettingButton.TabIndex = 1;
            this.changeSettingButton.Text = "変更";
            this.changeSettingButton.UseVisualStyleBackColor = false;
            this.changeSettingButton.Click += new System.EventHandler(this.changeSettingButton_Click);
            // 
            // addSettingButton
            // 
            this.addSettingButton.BackColor = System.Drawing.SystemColors.Window;
            this.addSettingButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.addSettingButton.Location = new System.Drawing.Point(11, 155);
            this.addSettingButton.Name = "addSettingButton";
            this.addSettingButton.Size = new System.Drawing.Size(60, 23);
            this.addSettingButton.TabIndex = 0;
            this.addSettingButton.Text = "追加";
            this.addSettingButton.UseVisualStyleBackColor = false;
            this.addSettingButton.Click += new System.EventHandler(this.addSettingButton_Click);
            // 
            // removeSettingButton
            // 
            this.removeSettingButton.BackColor = System.Drawing.SystemColors.Window;
            this.removeSettingButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.removeSettingButton.Location = new System.Drawing.Point(167, 155);
            this.removeSettingButton.Name = "removeSettingButton";
            this.removeSettingButton.Size = new System.Drawing.Size(60, 23);
            this.removeSettingButton.TabIndex = 2;
            this.removeSettingButton.Text = "削除";
            this.removeSettingButton.UseVisualStyleBackColor = false;
            this.removeSettingButton.Click += new System.EventHandler(this.removeSettingButton_Click);
            // 
            // exitButton
            // 
            this.exitButton.BackColor = System.Drawing.SystemColors.Window;
            this.exitButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.exitButton.Location = new System.Drawing.Point(445, 225);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(76, 23);
            this.exitButton.TabIndex = 9;
            this.exitButton.Text = "終了";
            this.exitButton.UseVisualStyleBackColor = false;
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = System.Drawing.SystemColors.Window;
            this.cancelButton.Location = new System.Drawing.Point(577, 225);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(76, 23);
            this.cancelButton.TabIndex = 10;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // settingGroupBox
            // 
            this.settingGroupBox.Controls.Add(this.hostNameTextBox);
            this.settingGroupBox.Controls.Add(this.portNoTextBox);
            this.settingGroupBox.Controls.Add(this.portNoLabel);
            this.settingGroupBox.Controls.Add(this.pcNameLabel);
            this.settingGroupBox.Controls.Add(this.ipAdrsLabel);
            this.settingGroupBox.Controls.Add(this.pcNameTextBox);
            this.settingGroupBox.Controls.Add(this.addSettingButton);
            this.settingGroupBox.Controls.Add(this.removeSettingButton);
            this.settingGroupBox.Controls.Add(this.changeSettingButton);
            this.settingGroupBox.ForeColor = System.Drawing.SystemColors.Window;
            this.settingGroupBox.Location = new System.Drawing.Point(410, 22);
            this.settingGroupBox.Name = "settingGroupBox";
            this.settingGroupBox.Size = new System.Drawing.Size(243, 190);
            this.settingGroupBox.TabIndex = 12;
            this.settingGroupBox.TabStop = false;
            this.settingGroupBox.Text = "設定データ";
            // 
            // hostNameTextBox
            // 
            this.hostNameTextBox.Location = new System.Drawing.Point(11, 78);
            this.hostNameTextBox.Name = "hostNameTextBox";
            this.hostNameTextBox.Size = new System.Drawing.Size(216, 19);
            this.hostNameTextBox.TabIndex = 4;
            this.hostNameTextBox.TextChanged += new System.EventHandler(this.hostNameTextBox_TextChanged);
            // 
            // portNoTextBox
            // 
            this.portNoTextBox.EnableCopyPaste = true;
            this.portNoTextBox.LimitedMode = true;
            this.portNoTextBox.Location = new System.Drawing.Point(11, 122);
            this.portNoTextBox.Name = "portNoTextBox";
            this.portNoTextBox.Size = new System.Drawing.Size(100, 19);
            this.portNoTextBox.TabIndex = 6;
            this.portNoTextBox.ValidCharcters = "";
            this.portNoTextBox.TextChanged += new System.EventHandler(this.portNoTextBox_TextChanged);
            // 
            // updateButton
            // 
            this.updateButton.BackColor = System.Drawing.SystemColors.Window;
            this.updateButton.Enabled = false;
            this.updateButton.Location = new System.Drawing.Point(36, 225);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(104, 23);
            this.updateButton.TabIndex = 7;
            this.updateButton.Text = "Agent Update";
            this.updateButton.UseVisualStyleBackColor = false;
            this.updateButton.Visible = false;
            // 
            // PCSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.ClientSize = new System.Drawing.Size(665, 260);
            this.Controls.Add(this.settingGroupBox);
            this.Controls.Add(this.updateButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.pcListView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PCSetting";
            this.Text = "SubPC設定Dialog";
            this.settingGroupBox.ResumeLayout(false);
            this.settingGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// onStartメソッド
        /// 
        /// ListViewにPC名を表示させる処理を行う
        /// </summary>
        private void initializePCListView()
        {
            // Reads the count from XmlCtrl and resets changeIndex to -1, since the rows being
            // built have no selection yet.
            subPCCount = m_xmlCtrl.GetSubPCCount();

            changeIndex = -1;

            if (subPCCount != 0)
            {
                // Each stored name is selected with SetSubPCXml so the getters below read that
                // node. The cell shows the IP if one is set, otherwise the host name, otherwise
                // nothing. Example: a node with IP "" and host "srv01" shows "srv01".
                subPCNameList = m_xmlCtrl.GetSubPCNameList();
                for (int i = 0; i < subPCCount; i++)
                {
                    m_xmlCtrl.SetSubPCXml(subPCNameList[i].InnerText);
                    // The shared subPCItem buffer is refilled for every row. Slots 1 to 3 are
                    // overwritten each time, so no value carries over from the previous row.
                    subPCItem[pcName_index] = subPCNameList[i].InnerText;
                    if (m_xmlCtrl.GetSubPCIp() != "")
                    {
                        subPCItem[ipAddress_index] = m_xmlCtrl.GetSubPCIp();
                    }
                    else if (m_xmlCtrl.GetSubPCHost() != "")
                    {
                        subPCItem[ipAddress_index] = m_xmlCtrl.GetSubPCHost();
                    }
                    else
                    {
                        subPCItem[ipAddress_index] = "";
                    }
                    // The port is read as a number and shown with ToString; for example 50000
                    // becomes "50000".
                    subPCItem[portNo_index] = m_xmlCtrl.GetSubPCPort().ToString();
                    pcListView.Items.Add(new ListViewItem(subPCItem));
                }
            }
        }
        /// <summary>
        /// Same fill as initializePCListView, but through the "2" getters and without re-reading
        /// the count. The caller must already have updated subPCCount and cleared the ListView, as
        /// removeSettingButton_Click does after a deletion.
        /// </summary>
        private void initializePCListView2()
        {
            changeIndex = -1;

            if (subPCCount != 0)
            {
                // Also reloads subPCNameList, so after a deletion the remaining names shift down
                // and their indexes again match the rebuilt rows.
                subPCNameList = m_xmlCtrl.GetSubPCNameList2();
                for (int i = 0; i < subPCCount; i++)
                {
                    m_xmlCtrl.SetSubPCXml2(subPCNameList[i].InnerText);
                    subPCItem[pcName_index] = subPCNameList[i].InnerText;
                    if (m_xmlCtrl.GetSubPCIp() != "")
                    {
                        subPCItem[ipAddress_index] = m_xmlCtrl.GetSubPCIp();
                    }
                    else if (m_xmlCtrl.GetSubPCHost() != "")
                    {
                        subPCItem[ipAddress_index] = m_xmlCtrl.GetSubPCHost();
                    }
                    else
                    {
                        subPCItem[ipAddress_index] = "";
                    }
                    subPCItem[portNo_index] = m_xmlCtrl.GetSubPCPort().ToString();
                    pcListView.Items.Add(new ListViewItem(subPCItem));
                }
            }
        }

        /// <summary>
        /// 登録ボタンクリックイベント
        /// 
        /// SubPC設定を登録する処理を行う
        ///     （addFlagがtrueの場合はxmlファイルにSubPC設定を追加し、falseの場合は更新する）
        /// </summary>
        /// <param name="sender">発行者</param>
        /// <param name="e">イベント情報</param>
        private void addSettingButton_Click(System.Object sender, System.EventArgs e)
        {
            // In add mode, registProcess checks against all stored entries and creates a new node
            // instead of overwriting one.
            addFlag = true;                                     // 追加フラグ設定
            registProcess();                                    // SubPC設定登録処理
        }

        /// <summary>
        /// 変更ボタンクリックイベント
        /// 
        /// SubPC設定を登録する処理を行う
        ///     （addFlagがtrueの場合はxmlファイルにSubPC設定を追加し、falseの場合は更新する）
        /// </summary>
        /// <param name="sender">発行者</param>
        /// <param name="e">イベント情報</param>
        private void changeSettingButton_Click(System.Object sender, System.EventArgs e)
        {
            // With no selected row there is nothing to change. The button can be enabled while
            // changeIndex is -1, for example after a register or a removal, so this return keeps
            // index -1 from reaching registProcess.
            if (changeIndex == -1)
            { return; }

            // In change mode, registProcess overwrites the node at changeIndex and leaves that
            // entry out of its duplicate checks, so the entry may keep its own name, address and
            // port.
            addFlag = false;                                    // 追加フラグ解除
            registProcess();                                    // SubPC設定登録処理
        }

        /// <summary>
        /// 削除ボタンクリックイベント
        /// 
        /// SubPC設定を削除する処理を行う
        /// 
        ///     changeIndexで示されたノードを削除する処理を行う
        /// </summary>
        /// <param name="sender">発行者</param>
        /// <param name="e">イベント情報</param>
        private void removeSettingButton_Click(System.Object sender, System.EventArgs e)
        {
            // Same guard as the change button: the button can be enabled while no row is selected,
            // and subPCNameList must not be indexed with -1.
            if (changeIndex == -1)
            { return; }

            // Set only when the user confirms the deletion; the ListView is rebuilt only in that
            // case.
            int flag = 0;

            // The entry is passed by name from subPCNameList, so changeIndex must index that list
            // in its current order.
            RemoveSubPC removeSubPC = new RemoveSubPC(m_langFile, m_xmlCtrl, subPCNameList[changeIndex].InnerText);

            if (removeSubPC.ShowDialog() == DialogResult.OK)
            {
                // Deletes the node by name, lowers the count and writes it back with
                // SetSubPCCount2. Since at least one slot is now free, adding is enabled again;
                // for example, at the limit, one removal leaves one free slot.
                m_xmlCtrl.DelSubPCXml(subPCNameList[changeIndex].InnerText);
                subPCCount -= 1;

                m_xmlCtrl.SetSubPCCount2(subPCCount);

                addSettingButton.Enabled = true;
                if (subPCCount == 0)
                {
                    // Focus moves to the add button when the list has become empty.
                    addSettingButton.Focus();
                }
                flag++;
            }

            // Whether or not the deletion was confirmed, the inputs are cleared and enabled, the
            // port is reset to 50000, and the selection index is dropped.
            pcNameTextBox.Text = "";
            pcNameTextBox.Enabled = true;
            hostNameTextBox.Text = "";
            hostNameTextBox.Enabled = true;
            portNoTextBox.Text = "50000";
            portNoTextBox.Enabled = true;

            changeIndex = -1;

            // Both buttons are enabled even though changeIndex is -1; their handlers return at
            // once until a row is selected again.
            changeSettingButton.Enabled = true;
            removeSettingButton.Enabled = true;

            if (flag != 0)
            {
                // Rebuilds the rows from the XML after the deletion so that the ListView,
                // subPCNameList and subPCCount agree again.
                pcListView.Items.Clear();               // ListView初期化

                initializePCListView2();                 // ListViewにSubPC名表示

                m_xmlCtrl.GetSubPCNameList2();
            }

            // Deselects every row so no row stays highlighted while changeIndex is -1.
            ListView.SelectedListViewItemCollection selRows = pcListView.SelectedItems;
            selRows.Clear();
        }

        /// <summary>
        /// 終了ボタンクリックイベント
        /// 
        /// PC設定Dialogを確定させる処理を行う
        /// </summary>
        /// <param name="sender">発行者</param>
        /// <param name="e">イベント情報</param>
        private void exitButton_Click(System.Object sender, System.EventArgs e)
        {
            // Writes the settings with SaveXMLDoc2, then closes. The OK DialogResult set on
            // exitButton is what a modal caller receives.
            m_xmlCtrl.SaveXMLDoc2();

            Close();
        }

        /// <summary>
        /// Cancelボタンクリックイベント
        /// 
        /// PC設定Dialogを確定させずに終了する処理を行う
        /// </summary>
        /// <param name="sender">発行者</param>
        /// <param name="e">イベント情報</param>
        private void cancelButton_Click(System.Object sender, System.EventArgs e)
        {
            // Asks through SettingCancel whether to drop the changes. Only on OK are ReadXMLFile2
            // and Close called; otherwise the dialog stays open with its edits.
            SettingCancel cancel = new SettingCancel(m_langFile, m_xmlCtrl);
            if (cancel.ShowDialog() == DialogResult.OK)
            {
                m_xmlCtrl.ReadXMLFile2();

                Close();
            }
        }

        /// <summary>
        /// 登録処理（ListView、xmlファイル）
        /// 
        /// addFlagがtrueの場合はListViewにSubPC設定の行を追加し、
        /// xmlファイルにSubPC設定を追加する
        ///     または、
        /// falseの場合はListView のchangeIndex行を更新し、
        /// xmlファイルのchangeIndex番目のSubPC設定を更新する
        /// </summary>
        private void registProcess()
        {
            // Title and message of the single error box shown when validation fails; each later
            // check overwrites the earlier ones.
            string errorTitle = "";

            // Set only when the host text passes the domain-name checks and Dns.GetHostEntry
            // succeeds. It is read only when ipValueFlag is true and ipAddrFlag false, a pair that
            // only that success produces.
            System.Net.IPHostEntry ipHostInfo = null;            //ホスト情報を扱うクラス

            // Saved so the failure path at the end can restore the selection index.
            oldChangeIndex = changeIndex;

            if (addFlag)
            {                                   // PC名登録登録重複チェック
                // Using subPCCount as the index makes the first duplicate loop cover every stored
                // entry and the second loop empty. Example with 3 entries: the first loop runs i =
                // 0 to 2, and the second starts at 4 and does not run.
                changeIndex = subPCCount;
            }

            //PC名入力チェック
            bool pcNameFlagTF = true;
            // Bit flags for name errors: 1 for a forbidden character, 2 for a duplicate, 4 for
            // more than 20 characters. For example, a 25-character name containing "?" gives 1 + 4
            // = 5.
            int pcNameFlags = 0;
            string charBuf = "";
            int i;
            // Stops at the first of the characters \ / : * ? " < > | ; or ', which is enough to
            // set flag 1.
            for (i = 0; i < pcNameTextBox.Text.Length; i++)
            {
                charBuf = pcNameTextBox.Text.Substring(i, 1);
                if (charBuf == "\\" || charBuf == "/" || charBuf == ":"
                    || charBuf == "*" || charBuf == "?" || charBuf == "\""
                    || charBuf == "<" || charBuf == ">" || charBuf == "|"
                    || charBuf == ";" || charBuf == "'")
                {
                    pcNameFlagTF = false;
                    pcNameFlags = 1;
                    break;
                }
            }


            // Compares the typed name with every stored name except the one at changeIndex, so a
            // changed entry may keep its own name. The comparison is exact and case-sensitive.
            int dupNameCount = 0;
            for (i = 0; i < changeIndex; i++)
            {                                   // PC名登録登録重複チェック
                if (pcNameTextBox.Text == subPCNameList[i].InnerText)
                {
                    dupNameCount++;
                }
            }
            for (i = (changeIndex + 1); i < subPCCount; ++i)
            {                                   // PC名登録登録重複チェック
                if (pcNameTextBox.Text == subPCNameList[i].InnerText)
                {
                    dupNameCount++;
                }
            }

            if (dupNameCount != 0)
            {
                pcNameFlagTF = false;
                pcNameFlags += 2;
            }

            // Length counts UTF-16 characters, so a name of 21 characters fails.
            if (pcNameTextBox.Text.Length > 20)
            {
                pcNameFlagTF = false;
                pcNameFlags += 4;
            }

            //登録Host(IPアドレス、ドメイン名など)入力チェック
            bool ipValueFlag = true;                            // アドレス入力妥当性
            int addrStatus = 0;                                 // 値が255のオクテット数
            bool ipAddrFlag = true;                             // IPアドレス指定
            int dotCount = 0;                                  // ドットの数
            bool parseFlag;
            string hostStrBuf = "";
            int ipValue;
            for (i = 0; i < hostNameTextBox.Text.Length; i++)
            {                   // IPアドレス候補判定
                charBuf = hostNameTextBox.Text.Substring(i, 1);
                // Each character is parsed on its own, so only single digit characters extend the
                // octet; a lone "+" or "-" does not parse.
                parseFlag = Int32.TryParse(charBuf, out ipValue);
                if (parseFlag)
                {                               // 数値以外はfalse
                    hostStrBuf += charBuf;
                }
                else
                {
                    if (charBuf == ".")
                    {                       // 「.」あれば「_ipFlagCount」+1
                        dotCount += 1;
                        // An empty octet, as in "..", a leading "." or "1..2", ends the scan as
                        // not an address.
                        if (hostStrBuf == "")
                        {            // ...という文字列はエラー
                            ipValueFlag = false;
                            break;
                        }
                        if (hostStrBuf.Length > 3)
                        {           // 数値のサイズが３桁を超えるとエラー
                            ipValueFlag = false;
                            break;
                        }
                        if (Int32.Parse(hostStrBuf) > 255)
                        {        // 数値のサイズが255を超えるとエラー
                            ipValueFlag = false;
                            break;
                        }
                        else if (Int32.Parse(hostStrBuf) == 255)
                        {   // ブロードキャストアドレス
                            addrStatus++;
                            ipValueFlag = false;
                        }
                        hostStrBuf = "";
                    }
                    else
                    {
                        ipValueFlag = false;
                        break;
                    }
                }
            }

            // Runs the final-octet check after a clean scan and also after a 255 octet, so a
            // trailing 255 adds to addrStatus as well. In the second case ipValueFlag stays false
            // even when the last octet is valid.
            if (ipValueFlag == true || (ipValueFlag == false && addrStatus != 0))
            {
                if (dotCount == 3 && !string.IsNullOrWhiteSpace(hostStrBuf) && hostStrBuf.Length <= 3)
                {               // データは「ドット数の数値」の形式
                    // Like the other octets, the last one has at most three digits, so Int32.Parse
                    // cannot overflow.
                    if (Int32.Parse(hostStrBuf) < 255)
                    {               // 255未満の数値であれば、IPアドレス
                        ipAddrFlag = true;
                    }
                    else if (Int32.Parse(hostStrBuf) == 255)
                    {          // ブロードキャストアドレス
                        ipAddrFlag = false;
                        ipValueFlag = false;
                        addrStatus++;
                    }
                    else
                    {                             // オクテットの値が255を超えるとIPアドレスではない
                        ipValueFlag = false;
                    }
                }
                else
                {
                    ipValueFlag = false;
                }
            }

            // The domain-name path is entered when the text is no IPv4 address and has no octet of
            // 255, so a broadcast address is not taken as a host name.
            if (!ipValueFlag && hostNameTextBox.Text.Length < 127 && addrStatus == 0)
            {
                // Restarts the scan for a dotted host name. Labels are split on "." and each
                // closed label must be 1 to 63 characters, and the whole text must be shorter than
                // 127 characters to get here. Example "srv01.local" gives the labels "srv01" and
                // "local".
                ipValueFlag = true;
                hostStrBuf = "";
                dotCount = 0;                              // ドットの数
                charBuf = "";
                for (i = 0; i < hostNameTextBox.Text.Length; i++)
                {               // ドメイン名候補判定
                    charBuf = hostNameTextBox.Text.Substring(i, 1);
                    if (charBuf == ".")
                    {
                        if (hostStrBuf == "")
                        {        // ...という文字列はエラー
                            ipValueFlag = false;
                            break;
                        }
                        if (hostStrBuf.Length > 63)
                        {       // 一文字以上63文字以下
                            ipValueFlag = false;
                            break;
                        }
                        hostStrBuf = "";
                    }
                    else
                    {
                        hostStrBuf += charBuf;
                    }
                }

                if (ipValueFlag)
                {                        // FQDN形式チェック
                    // After the loop, charBuf holds the last character of the text. A trailing ".",
                    // an empty last label (so an empty text) or one over 63 characters rejects the name.
                    if (charBuf == "." || hostStrBuf == "" || hostStrBuf.Length > 63)
                    {            // 末尾に「.」があればドメインではない
                        ipValueFlag = false;
                    }
                }

                if (ipValueFlag)
                {                        // DNSで名前解決できなければエラー
                    try
                    {
                        // Any exception from the lookup marks the host invalid. On success
                        // ipAddrFlag becomes false, so the entry is stored, shown and compared by
                        // the resolved ipHostInfo.HostName rather than by the typed text.
                        ipHostInfo = Dns.GetHostEntry(hostNameTextBox.Text);
                        ipValueFlag = true;
                        ipAddrFlag = false;
                    }
                    catch
                    {
                        ipValueFlag = false;
                    }
                }
            }

            //portaddress
            bool portNoCheck = true;
            // An empty port fails; without this step the loop below would leave portNoCheck true.
            if (portNoTextBox.Text.Length == 0)
            {
                portNoCheck = false;
            }
            // Each character must parse as a digit on its own before the whole text is parsed.
            for (i = 0; i < portNoTextBox.Text.Length; i++)
            {                   // 数値以外の入力受付チェック
                charBuf = portNoTextBox.Text.Substring(i, 1);
                bool result = Int32.TryParse(charBuf, out int portValue);
                if (!result)
                {                               // 数値以外はfalse
                    portNoCheck = false;
                    break;
                }
            }
            if (portNoCheck)
            {                               // 範囲外の入力受付チェック
                // The whole value must parse and lie between 1 and 65535. "0" and "70000" fail,
                // "00080" passes as 80, and a digit string too long for Int32 fails the parse.
                if (!Int32.TryParse(portNoTextBox.Text, out int portValue) || (portValue == 0) || (portValue > 65535))
                {
                    portNoCheck = false;
                }
            }



            // Reset on every call. The TextChanged handlers read it to decide whether editing one
            // box also clears the red color of the other.
            ipPortCheck = true;
            int serverCount = 0;

            // IPアドレス、portの入力チェック
            if (ipValueFlag)
            {
                if (portNoCheck)
                {

                    // Runs only when host and port are both valid, so Int32.Parse of the port text
                    // succeeds, and it skips changeIndex as the name check does. Each SetSubPCXml2
                    // call moves XmlCtrl's current node, which is why the save path below selects
                    // its target node again before writing.
                    for (i = 0; i < changeIndex; i++)
                    {                           // IPアドレス・port重複登録チェック
                        m_xmlCtrl.SetSubPCXml2(subPCNameList[i].InnerText);
                        // IP entries compare the typed text with the stored IP; host entries
                        // compare the resolved name with the stored host. Both cases also need an
                        // equal port, so the same address with a different port is accepted.
                        if (ipAddrFlag)
                        {                        // IPアドレスが入力されている場合は、IPアドレス重複チェック
                            if (hostNameTextBox.Text == m_xmlCtrl.GetSubPCIp())
                            {
                                if (Int32.Parse(portNoTextBox.Text) == m_xmlCtrl.GetSubPCPort())
                                {
                                    serverCount++;
                                }
                            }
                        }
                        else if (ipHostInfo.HostName == m_xmlCtrl.GetSubPCHost())
                        {           // ドメイン名が入力されている場合は、ドメイン名重複チェック
                            if (Int32.Parse(portNoTextBox.Text) == m_xmlCtrl.GetSubPCPort())
                            {
                                serverCount++;
                            }
                        }
                    }
                    for (i = (changeIndex + 1); i < subPCCount; ++i)
                    {                           // IPアドレス・port重複登録チェック
                        m_xmlCtrl.SetSubPCXml2(subPCNameList[i].InnerText);
                        if (ipAddrFlag)
                        {                        // IPアドレスが入力されている場合は、IPアドレス重複チェック
                            if (hostNameTextBox.Text == m_xmlCtrl.GetSubPCIp())
                            {
                                if (Int32.Parse(portNoTextBox.Text) == m_xmlCtrl.GetSubPCPort())
                                {
                                    serverCount++;
                                }
                            }
                        }
                        else if (ipHostInfo.HostName == m_xmlCtrl.GetSubPCHost())
                        {           // ドメイン名が入力されている場合は、ドメイン名重複チェック
                            if (Int32.Parse(portNoTextBox.Text) == m_xmlCtrl.GetSubPCPort())
                            {
                                serverCount++;
                            }
                        }
                    }

                    // A single match with another entry is enough to refuse the address and port
                    // pair.
                    if (serverCount != 0)
                    {                           // IPアドレス・port重複登録チェック
                        ipPortCheck = false;
                    }
                }
            }
            


            // All four checks must pass to save; otherwise control falls through to the error
            // display below.
            if (pcNameFlagTF)
            {
                if (ipValueFlag)
                {
                    if (portNoCheck)
                    {
                        if (ipPortCheck)
                        {
                            if (addFlag)
                            {
                                // Raises the count, has XmlCtrl add a node, selects it by the name
                                // "new_PC" and stores the new count. The setters below take no
                                // node argument and write to whichever node SetSubPCXml2 selected
                                // last.
                                subPCCount += 1;                // 登録済みSubPC設定の数
                                m_xmlCtrl.MakeSubPCXml();           // サブノード追加
                                m_xmlCtrl.SetSubPCXml2("new_PC");    // 最後尾のサブノード設定
                                m_xmlCtrl.SetSubPCCount2(subPCCount);      // SubPC設定の数変更
                            }
                            else
                            {
                                // Selects the node by its current name from subPCNameList before
                                // the new name is written.
                                m_xmlCtrl.SetSubPCXml2(subPCNameList[changeIndex].InnerText);
                            }

                            m_xmlCtrl.SetSubPCName(pcNameTextBox.Text);
                            // Only one of IP and host is kept and the other is cleared, matching
                            // the order initializePCListView uses: IP first, then host.
                            if (ipAddrFlag)
                            {                        // IPアドレス設定あれば、ドメイン名設定ない
                                m_xmlCtrl.SetSubPCIp(hostNameTextBox.Text);
                                m_xmlCtrl.SetSubPCHost("");
                            }
                            else
                            {                                       // ドメイン名設定あれば、IPアドレス設定ない
                                m_xmlCtrl.SetSubPCIp("");
                                m_xmlCtrl.SetSubPCHost(ipHostInfo.HostName);
                            }
                            // The port text passed portNoCheck, so Int32.Parse succeeds.
                            m_xmlCtrl.SetSubPCPort(Int32.Parse(portNoTextBox.Text));

                            // Reloads the name list so the new or renamed entry is seen by later
                            // duplicate checks and row selections.
                            subPCNameList = m_xmlCtrl.GetSubPCNameList2();

                            ListViewItem row;

                            // Adding appends a row at the end. Changing edits the row at
                            // changeIndex, which relies on the rows and subPCNameList sharing the
                            // same order.
                            if (addFlag)
                            {
                                subPCItem[pcName_index] = pcNameTextBox.Text;
                                if (ipAddrFlag)
                                {              // IPアドレス設定あれば、ドメイン名設定ない
                                    subPCItem[ipAddress_index] = hostNameTextBox.Text;
                                }
                                else
                                {                             // ドメイン名設定あれば、IPアドレス設定ない
                                    subPCItem[ipAddress_index] = ipHostInfo.HostName;
                                }
                                subPCItem[portNo_index] = portNoTextBox.Text;
                                pcListView.Items.Add(new ListViewItem(subPCItem));
                            }
                            else
                            {
                                row = pcListView.Items[changeIndex];
                                row.SubItems[pcName_index].Text = pcNameTextBox.Text;
                                if (ipAddrFlag)
                                {              // IPアドレス設定あれば、ドメイン名設定ない
                                    row.SubItems[ipAddress_index].Text = hostNameTextBox.Text;
                                }
                                else
                                {                             // ドメイン名設定あれば、IPアドレス設定ない
                                    row.SubItems[ipAddress_index].Text = ipHostInfo.HostName;
                                }
                                row.SubItems[portNo_index].Text = portNoTextBox.Text;
                            }

                            // At the limit the add button is disabled; registering into the last
                            // free slot makes subPCCount equal subPCMax.
                            if (subPCCount == subPCMax)
                            {
                                addSettingButton.Enabled = false;
                            }
                            else
                            {
                                addSettingButton.Enabled = true;
                            }

                            // Enabled with changeIndex about to become -1; their handlers return
                            // at once until a row is selected.
                            changeSettingButton.Enabled = true;
                            removeSettingButton.Enabled = true;

                            // On success the inputs are reset, the selection and changeIndex
                            // cleared, and the method returns before the error display.
                            pcNameTextBox.Text = "";
                            hostNameTextBox.Text = "";
                            portNoTextBox.Text = "50000";

                            ListView.SelectedListViewItemCollection selRows = pcListView.SelectedItems;
                            selRows.Clear();
                            changeIndex = -1;

                            return;
                        }
                    }
                }
            }
            // On failure each check below overwrites errorTitle, showWord and the focus, so only
            // one message appears. PC name errors take precedence over address and port
            // duplicates, which take precedence over host errors, which take precedence over port
            // errors.
            string showWord = "";
            if (!portNoCheck)
            {
                // Red text marks the box at fault; the TextChanged handlers turn it black again
                // once it is edited.
                portNoTextBox.ForeColor = Color.Red;
                portNoTextBox.Focus();
                errorTitle = m_langFile.GetSentence((int)WordId.illegalPortNoErrorTitle);
                showWord = m_langFile.GetSentence((int)WordId.portOutOfRange);
            }

            if (!ipValueFlag)
            {
                hostNameTextBox.ForeColor = Color.Red;
                hostNameTextBox.Focus();
                errorTitle = m_langFile.GetSentence((int)WordId.illegalIPaddressErrorTitle);
                showWord = m_langFile.GetSentence((int)WordId.illegalIPaddressError);
            }

            // ipPortCheck is false only when host and port were both valid but matched another
            // entry.
            if (!ipPortCheck)
            {
                hostNameTextBox.ForeColor = Color.Red;
                portNoTextBox.ForeColor = Color.Red;
                hostNameTextBox.Focus();
                errorTitle = m_langFile.GetSentence((int)WordId.illegalIPPortErrorTitle);
                showWord = m_langFile.GetSentence((int)WordId.multipleIPaddressPortError);
            }

            if (!pcNameFlagTF)
            {
                pcNameTextBox.ForeColor = Color.Red;
                pcNameTextBox.Focus();
                errorTitle = m_langFile.GetSentence((int)WordId.illegalPCNameErrorTitle);
                // Decodes the flag bits from the largest down, and each step overwrites showWord,
                // so the forbidden-character message beats the duplicate message, which beats the
                // length message. Example flags 6: the length message is set and flags become 2,
                // then the duplicate message replaces it and flags become 0.
                if (pcNameFlags >= 4)
                {
                    pcNameFlags -= 4;
                    showWord = m_langFile.GetSentence((int)WordId.longPCNameError);
                }
                if (pcNameFlags >= 2)
                {
                    pcNameFlags -= 2;
                    showWord = m_langFile.GetSentence((int)WordId.multiplePCNameError);
                }
                if (pcNameFlags == 1)
                {
                    showWord = m_langFile.GetSentence((int)WordId.illegalPCNameCharactorError);
                }
            }
            // A single message box reports the last error selected above.
            MessageBox.Show(showWord, errorTitle);

            // Clears addFlag and restores the index saved at the start. A failed add therefore
            // keeps no index past the end of the list, and a failed change keeps the selected row.
            addFlag = false;
            changeIndex = oldChangeIndex;
            return;
        }

        /// <summary>
        /// ListView SelectedIndexChanged イベント
        /// 
        /// クリックされた行のインデックスを取得する
        /// </summary>
        /// <param name="sender">発行者</param>
        /// <param name="e">イベント情報</param>
        private void pcListView_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            Int32 i;
            string nameBuf;
            bool listItemFlag = false;

            // Looks through the selected rows but acts only on the focused one. The row is matched
            // to its XML entry by PC name, which works because registProcess keeps names unique.
            ListView.SelectedListViewItemCollection selRows = pcListView.SelectedItems;

            foreach (ListViewItem row in selRows)
            {
                if (row.Focused)
                {
                    nameBuf = row.SubItems[pcName_index].Text;
                    for (i = 0; i < subPCCount; i++)
                    {
                        if (nameBuf == subPCNameList[i].InnerText)
                        {
                            // Selects the matching node, then copies its name, address (IP, else
                            // host, else empty) and port into the boxes and enables them. This
                            // also unlocks boxes the constructor disabled at the limit.
                            m_xmlCtrl.SetSubPCXml2(subPCNameList[i].InnerText);

                            pcNameTextBox.Text = subPCNameList[i].InnerText;
                            pcNameTextBox.Enabled = true;

                            if (m_xmlCtrl.GetSubPCIp() != "")
                            {
                                hostNameTextBox.Text = m_xmlCtrl.GetSubPCIp();
                            }
                            else if (m_xmlCtrl.GetSubPCHost() != "")
                            {
                                hostNameTextBox.Text = m_xmlCtrl.GetSubPCHost();
                            }
                            else
                            {
                                hostNameTextBox.Text = "";
                            }
                            hostNameTextBox.Enabled = true;
                            portNoTextBox.Text = m_xmlCtrl.GetSubPCPort().ToString();
                            portNoTextBox.Enabled = true;

                            changeSettingButton.Enabled = true;
                            removeSettingButton.Enabled = true;

                            // At the limit the add button is disabled, so focus goes to the change
                            // button instead.
                            if (subPCCount == subPCMax)
                            {
                                changeSettingButton.Focus();
                            }
                            else
                            {
                                addSettingButton.Focus();
                            }

                            // The index of the match in subPCNameList becomes changeIndex for the
                            // change and remove handlers.
                            changeIndex = i;

                            listItemFlag = true;

                            break;
                        }
                    }
                }
            }

            // With no focused selected row, for instance after a deselect, the fields return to
            // their defaults and changeIndex to -1. At the limit the focus ends on exitButton,
            // because the add button is disabled.
            if (!listItemFlag)
            {
                pcNameTextBox.Text = "";
                hostNameTextBox.Text = "";
                portNoTextBox.Text = "50000";

                changeSettingButton.Enabled = false;
                removeSettingButton.Enabled = false;
                addSettingButton.Focus();
                if (subPCCount == subPCMax)
                {
                    exitButton.Focus();
                }

                changeIndex = -1;
            }
        }

        /// <summary>
        /// pcNameTextBoxテキスト変更イベント
        /// </summary>
        /// <param name="sender">発行者</param>
        /// <param name="e">イベント情報</param>
        private void pcNameTextBox_TextChanged(System.Object sender, System.EventArgs e)
        {
            // Clears the red color left by a failed registProcess as soon as the name is edited.
            pcNameTextBox.ForeColor = Color.Black;
        }

        /// <summary>
        /// hostNameTextBoxテキスト変更イベント
        /// </summary>
        /// <param name="sender">発行者</param>
        /// <param name="e">イベント情報</param>
        private void hostNameTextBox_TextChanged(System.Object sender, System.EventArgs e)
        {
            hostNameTextBox.ForeColor = Color.Black;
            // Clears the port box too only if the last check found no duplicate address and port.
            // After a duplicate error both boxes were made red, and editing the host clears only
            // the host box.
            if (ipPortCheck)
            {
                portNoTextBox.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// portNoTextBoxテキスト変更イベント
        /// </summary>
        /// <param name="sender">発行者</param>
        /// <param name="e">イベント情報</param>
        private void portNoTextBox_TextChanged(System.Object sender, System.EventArgs e)
        {
            portNoTextBox.ForeColor = Color.Black;
            // Mirror of the host handler: the host box is cleared as well only while ipPortCheck
            // is true.
            if (ipPortCheck)
            {
                hostNameTextBox.ForeColor = Color.Black;
            }
        }
    }
}
