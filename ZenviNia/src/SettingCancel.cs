/*
 * A yes/no confirmation dialog asking whether to go on without saving setting data. The designer
 * gives the "はい" button DialogResult.OK and the "いいえ" button DialogResult.Cancel, so the caller
 * reads the answer from ShowDialog. The constructor keeps the WordingCtrl and XmlCtrl it receives
 * and makes the window a centred, fixed-size dialog without minimize or maximize buttons. It then
 * takes the background colour from XmlCtrl and replaces the designer's Japanese captions with text
 * looked up by WordId. This class reads only settingCancelTitle, settingCancelMsg1,
 * settingCancelMsg2, buttonOK and buttonCancel from the enum.
 */
using System.Windows.Forms;

namespace ZenviNia
{
    public partial class SettingCancel : Form
    {
        // ワーディングテーブル列挙
        protected enum WordId : int
        {
            /// <summary>
            /// Dummy and every member not named in the constructor are not read by this class.
            /// </summary>
            Dummy = 0,
            loginTitle = 1000001,
            loginIDLabel = 1000002,
            loginPasswordLabel = 1000003,
            passwordErrorMessage = 1000004,
            passwordInitialize = 1000005,
            passwordInitConfirmation = 1000006,
            passwordChangeTitle = 2000001,
            currentPassword = 2000002,
            newPassword = 2000003,
            confirmationPassword = 2000004,
            passwordLengthWarning = 2000005,
            illegalPasswordSetting = 2000006,
            syncSendTitle = 3000001,
            syncBackTitle = 3000002,
            subPCNameDispLabel = 3000003,
            statusDispLabel = 3000004,
            settingStartDate = 3000005,
            settingEndDate = 3000006,
            ipAddressLabel = 3000007,
            portNoLabel = 3000008,
            settingResult = 3000009,
            settingSuccessDate = 3000010,
            settingFileName = 3000011,
            settingFilebak = 3000012,
            settingFilecsv = 3000013,
            buttonRef = 3000014,
            logDateLabel = 3000015,
            logDetailLabel = 3000016,
            menuSubPCSet = 3000017,
            buttonStatusRec = 3000018,
            buttonSettingSync = 3000019,
            menuChangePassword = 3000020,
            buttonExit = 3000021,
            statusIdle = 3000022,
            statusReceiveProcess = 3000023,
            statusSettingProcess = 3000024,
            statusNormalEnd = 3000025,
            statusAbnormalEnd = 3000026,
            statusSetAplExec = 3000027,
            statusNotConnect = 3000028,
            menuSetting = 3000029,
            menuHelp = 3000030,
            menuVersion = 3000031,
            disconnectError = 3000032,
            serverDisconnected = 3000033,
            serverResponseError = 3000034,
            fileNameExtentionError = 3000035,
            fileNameError = 3000036,
            closeSubPCError = 3000037,
            statusRetryOutEnd = 3000038,
            synchronizationConfirmation = 3000039,
            confirmationOKCancel = 3000040,
            menuChangePort = 3000041,
            backupLabel = 3000042,                                  // バックアップ
            buttonBackup = 3000043,                                 // 実行ボタン名
            backupResultLabel = 3000044,                            // バックアップ実行結果
            backupResultProcess = 3000045,                          // バックアップ処理中表示
            backupResultNG = 3000046,                               // バックアップ結果NG表示
            backupResultGroup = 3000047,                            // バックアップフォルダ名
            backupResultFolderError1 = 3000048,
            backupResultFolderError2 = 3000049,
            subPCnotSpecified = 3000050,
            uploadFileError = 3000051,
            tableRecoveryError1 = 3000052,
            tableRecoveryError2 = 3000053,
            subPCSettingTitle = 4000001,
            settingDataSubTitle = 4000002,
            subPCNameSetLabel = 4000003,
            hostNameSetLabel = 4000004,
            ipAddressSetLabel = 4000005,
            portNoSetLabel = 4000006,
            buttonAddSubPC = 4000007,
            buttonChangeSubPC = 4000008,
            buttonRemoveSubPC = 4000009,
            parameterError = 4000010,
            portSettingError = 4000011,
            longPCNameError = 4000012,
            illegalPCNameCharactorError = 4000013,
            multiplePCNameError = 4000014,
            illegalIPaddressError = 4000015,
            multipleIPaddressPortError = 4000016,
            illegalPortNoErrorTitle = 4000017,
            illegalIPaddressErrorTitle = 4000018,
            illegalIPPortErrorTitle = 4000019,
            illegalPCNameErrorTitle = 4000020,
            statusReceiveLog = 5000001,
            preSetStatusRecLog = 5000002,
            uploadResponseLog = 5000003,
            statusCommandLog = 5000004,
            uploadCommandLog = 5000005,
            clientConnectError = 5000006,
            fileNotExistLog = 5000007,
            fileNotSpecifiedLog = 5000008,
            fileDispFilter1 = 5000009,
            fileDispFilter2 = 5000010,
            fileSelectMessage = 5000011,
            multiFilesExistMessage = 5000012,
            syncFolderSelectMessage = 5000013,
            folderNotExistLog = 5000014,
            multiFilesExistLog = 5000015,
            removeSubPCTitle = 6000001,
            removeSubPCMsg = 6000002,
            removeSubPCName = 6000003,
            /// <summary>
            /// Same ID as lblBtnOK in SelectNetworkCardForm, so both dialogs show the same OK
            /// caption.
            /// </summary>
            buttonOK = 7000001,
            buttonCancel = 7000002,
            buttonRegist = 7000003,
            buttonChangePassword = 7000004,
            portSettingTitle = 8000001,
            versionDisplayTitle = 8000002,
            versionDispLabel = 8000003,
            buttonSet = 8000004,
            portOutOfRange = 8000005,
            portNotNumeric = 8000006,
            serverStartLog = 8000007,
            serverConnectError = 8000008,
            serverStopLog = 8000009,
            recStatusSendReq = 8000010,
            recStatusInfoSend = 8000011,
            preSetStatusSendReq = 8000012,
            preSetStatusInfoSend = 8000013,
            settingReplaceReq = 8000014,
            settingReplaceResult = 8000015,
            errorDialogTitle = 8000016,
            xmlReadErrorMsg = 8000017,
            xmlWriteErrorMsg = 8000018,
            /// <summary>
            /// The dialog's title and its two message lines are looked up with this ID and the two
            /// that follow.
            /// </summary>
            settingCancelTitle = 8000019,
            settingCancelMsg1 = 8000020,
            settingCancelMsg2 = 8000021,
            portChangeTitle = 8000022,
            settingPortNoMsg1 = 8000023,
            settingPortNoMsg2 = 8000024,
            settingPortNoMsg3 = 8000025,
            logApplicationStart = 9000001,
            logApplicationEnd = 9000002,
            logSyncNormalEnd = 9000003,
            logSyncAbnormalEnd = 9000004,
            logSyncTimeoutEnd = 9000005,
            logReadXMLFailure = 9000006,
            logWriteXMLFailure = 9000007,
            logLoginStart = 9000008,
            logLoginSuccess = 9000009,
            logLoginFailure = 9000010,
            logLoginCancel = 9000011,
            logPassChangeSuccess = 9000012,
            logPassChangeFailure = 9000013,
            logPassResetSuccess = 9000014,
            logPassResetFailure = 9000015,
            logOpeAplExec = 9000016,
            logSetAplExec = 9000017,
            logIPCConnectError1 = 9000018,
            logOpeAplStopSuccess = 9000019,
            logOpeAplStopFailure = 9000020,
            logIPCConnectError2 = 9000021,
            logDBReplaceStart = 9000022,
            logDBReplaceEnd = 9000023,
            logOpeAplStart = 9000024,
            logDBRollbackStart = 9000025,
            logDBRollbackEnd = 9000026,

        }

        // WordingCtrlクラス
        private WordingCtrl m_langFile;

        // XMLファイルデータクラス
        private XmlCtrl m_xmlCtrl;

        /// <summary>
        /// Both arguments are used at once (GetBackColor and GetSentence), so passing null throws
        /// during construction.
        /// </summary>
        public SettingCancel(WordingCtrl langFile, XmlCtrl xmlCtrl)
        {
            // Runs first so the window settings and localized captions below override the designer
            // values; the colour from GetBackColor replaces the designer's WindowFrame.
            InitializeComponent();

            // WordingCtrlクラスのインスタンスを保持
            m_langFile = langFile;

            // XMLファイルデータクラスのインスタンスを保持
            m_xmlCtrl = xmlCtrl;

            // フォームの中心に表示
            StartPosition = FormStartPosition.CenterScreen;

            // サイズ変更を不可能に設定
            FormBorderStyle = FormBorderStyle.FixedDialog;

            // 最小ボタンを使用不可能に設定
            this.MinimizeBox = false;

            // 最大ボタンを使用不可能に設定
            this.MaximizeBox = false;

            // 背景色を設定
            this.BackColor = m_xmlCtrl.GetBackColor();

            //======================
            // Form
            //======================
            // 設定キャンセル確認
            this.Text = m_langFile.GetSentence((int)WordId.settingCancelTitle);
            // Each label keeps its designer size, so longer localized text may be clipped instead
            // of wrapping onto more lines.
            cancelMsg1Label.Text = m_langFile.GetSentence((int)WordId.settingCancelMsg1);
            cancelMsg2Label.Text = m_langFile.GetSentence((int)WordId.settingCancelMsg2);
            // Only the caption changes; the OK and Cancel DialogResult values from the designer
            // stay the same.
            okButton.Text = m_langFile.GetSentence((int)WordId.buttonOK);
            cancelButton.Text = m_langFile.GetSentence((int)WordId.buttonCancel);
        }
    }
}
