/*
 * Runs the main window for sending settings to registered sub-PCs. It lists sub-PC names from
 * XmlCtrl and shows the selected one's stored state in seven labels. The status and sync buttons
 * talk to that sub-PC through Client, parse the 45-byte reply into its XML node, save the file and
 * refresh the labels. Every path that reads or writes sub-PC values first calls
 * XmlCtrl.SetSubPCXml with the selected name, because XmlCtrl keeps the current sub-PC node as
 * shared state. Menu items open modal dialogs that share the same LogCtrl, WordingCtrl and
 * XmlCtrl.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace ZenviNia
{
    /// <summary>
    /// 設定同期送信画面（メイン画面）
    /// </summary>
    public class MainDisplay : Form
    {
        /// <summary>
        /// IDs resolved through GetSentence. 3000xxx values are screen text; 5000xxx values are log
        /// messages handed to LogCtrl.WriteLog.
        /// </summary>
        protected enum WordId
        {
            syncSendTitle = 3000001,        //設定同期送信
            subPCNameDispLabel = 3000003,   //設定対象装置名：
            statusDispLabel = 3000004,      //状態：
            settingStartDate = 3000005,     //設定開始日時：
            settingEndDate = 3000006,       //設定完了日時：
            ipAddressLabel = 3000007,       //IPアドレス：
            portNoLabel = 3000008,          //ポート番号：
            settingResult = 3000009,        //最終設定反映結果：
            settingSuccessDate = 3000010,   //最終設定正常完了日時：
            settingFilebak = 3000012,       //bakファイル
            settingFilecsv = 3000013,       //csvファイル
            buttonRef = 3000014,            //参照ボタン
            menuSubPCSet = 3000017,         //対象装置設定(&S)
            buttonStatusRec = 3000018,      //状態受信ボタン
            buttonSettingSync = 3000019,    //設定同期ボタン
            menuChangePassword = 3000020,   //パスワード変更（&C）
            buttonExit = 3000021,           //終了ボタン
            statusIdle = 3000022,           //状態（表示）待機中
            statusReceiveProcess = 3000023, //状態（表示）状態受信中
            statusSettingProcess = 3000024, //状態（表示）設定同期中
            statusNormalEnd = 3000025,      //状態（表示）設定同期正常完了
            statusAbnormalEnd = 3000026,    //状態（表示）設定同期異常完了
            statusSetAplExec = 3000027,     //状態（表示）装置アプリ起動中
            statusNotConnect = 3000028,     //状態（表示）未接続
            menuSetting = 3000029,          //設定（&S）
            menuHelp = 3000030,             //ヘルプ（&H）
            menuVersion = 3000031,          //バージョン情報（&A）
            subPCnotSpecified = 3000050,    //装置未指定エラー
            preSetStatusRecLog = 5000002,   //クライアントログ出力メッセージ（状態取得完了）
            uploadResponseLog = 5000003,    //クライアントログ出力メッセージ（アップロード）
            statusCommandLog = 5000004,     //クライアントログ出力メッセージ（状態取得送信）
            uploadCommandLog = 5000005,     //クライアントログ出力メッセージ（アップロード送信）
            clientConnectError = 5000006,   //クライアントログ出力メッセージ（クライアント接続エラー）
            fileNotExistLog = 5000007,      //クライアントログ出力メッセージ（設定Aplファイル不存在）
            fileNotSpecifiedLog = 5000008,  //クライアントログ出力メッセージ（設定Aplファイル未指定）
        }

        /// <summary>
        /// A command byte becomes the only initial element of response1 handed to Client. response3
        /// is the code Communicate expects in response1[0] after a sync.
        /// </summary>
        private const Byte command1 = 0x01;         // StatusRecordSend実行要求
        private const Byte command2 = 0x03;         // PreSetStatusRecordSend実行要求
        private const Byte response3 = 0x06;        // 設定アプリ実行応答

        private LogCtrl m_logCtrl;
        private WordingCtrl m_langFile;
        private XmlCtrl m_xmlCtrl;

        private ListBox subPCListBox;
        /// <summary>
        /// Index order is fixed: ShowSubPCState fills values[0..6] in exactly this order, and
        /// Communicate writes the in-progress text into element 0.
        /// </summary>
        private Label[] stateLabels;                // 状態, IP, ポート, 結果, 開始日時, 完了日時, 成功日時
        private TextBox bakFileTextBox;
        private TextBox csvFileTextBox;
        private Button statusRecButton;
        private Button settingSyncButton;

        public MainDisplay(LogCtrl logCtrl, WordingCtrl langFile, XmlCtrl xmlCtrl)
        {
            m_logCtrl = logCtrl;
            m_langFile = langFile;
            m_xmlCtrl = xmlCtrl;

            this.Text = GetSentence(WordId.syncSendTitle);
            this.ClientSize = new Size(560, 330);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            // Colours come from the Design element. Empty text yields Color.Empty, while malformed
            // text throws inside XmlCtrl before the form is shown.
            this.BackColor = m_xmlCtrl.GetBackColor();
            this.ForeColor = m_xmlCtrl.GetFontColor();

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem settingMenu = new ToolStripMenuItem(GetSentence(WordId.menuSetting));
            settingMenu.DropDownItems.Add(GetSentence(WordId.menuSubPCSet), null, subPCSetMenu_Click);
            settingMenu.DropDownItems.Add(GetSentence(WordId.menuChangePassword), null, changePasswordMenu_Click);
            settingMenu.DropDownItems.Add("Agent Update", null, agentUpdateMenu_Click);
            ToolStripMenuItem helpMenu = new ToolStripMenuItem(GetSentence(WordId.menuHelp));
            helpMenu.DropDownItems.Add(GetSentence(WordId.menuVersion), null, versionMenu_Click);
            menu.Items.Add(settingMenu);
            menu.Items.Add(helpMenu);
            menu.ForeColor = SystemColors.ControlText;
            this.MainMenuStrip = menu;

            AddLabel(GetSentence(WordId.subPCNameDispLabel), 12, 34);
            subPCListBox = new ListBox { Location = new Point(12, 52), Size = new Size(180, 160) };
            subPCListBox.SelectedIndexChanged += subPCListBox_SelectedIndexChanged;
            this.Controls.Add(subPCListBox);

            // Caption order defines label order, so it must match the values array built in
            // ShowSubPCState.
            WordId[] captions = { WordId.statusDispLabel, WordId.ipAddressLabel, WordId.portNoLabel, WordId.settingResult,
                                  WordId.settingStartDate, WordId.settingEndDate, WordId.settingSuccessDate };
            stateLabels = new Label[captions.Length];
            for (int i = 0; i < captions.Length; i++)
            {
                // Each caption and its value label share a row 23 pixels below the previous one.
                // For example, i = 6 gives a top of 52 + 138 = 190, just above the file boxes at
                // 225.
                AddLabel(GetSentence(captions[i]), 210, 52 + i * 23);
                stateLabels[i] = AddLabel("", 370, 52 + i * 23);
            }

            bakFileTextBox = AddFileBox(GetSentence(WordId.settingFilebak), 225);
            csvFileTextBox = AddFileBox(GetSentence(WordId.settingFilecsv), 255);

            statusRecButton = AddButton(GetSentence(WordId.buttonStatusRec), 250);
            statusRecButton.Click += statusRecButton_Click;
            settingSyncButton = AddButton(GetSentence(WordId.buttonSettingSync), 350);
            settingSyncButton.Click += settingSyncButton_Click;
            AddButton(GetSentence(WordId.buttonExit), 450).Click += (s, e) => Close();

            this.Controls.Add(menu);
            ShowSubPCList();
        }

        private string GetSentence(WordId id)
        {
            return m_langFile.GetSentence((int)id);
        }

        private Label AddLabel(string text, int x, int y)
        {
            Label label = new Label { Text = text, Location = new Point(x, y), AutoSize = true };
            this.Controls.Add(label);
            return label;
        }

        private Button AddButton(string text, int x)
        {
            Button button = new Button { Text = text, Location = new Point(x, 292), Size = new Size(95, 25),
                                         BackColor = SystemColors.Window, ForeColor = SystemColors.ControlText };
            this.Controls.Add(button);
            return button;
        }

        // ファイル名入力欄と参照ボタン（OpenFileDialogで選択）
        private TextBox AddFileBox(string caption, int y)
        {
            // The caption sits 3 pixels below the box's top and the reference button 3 pixels
            // above it, so all three line up on row y.
            AddLabel(caption, 12, y + 3);
            TextBox textBox = new TextBox { Location = new Point(110, y), Size = new Size(340, 19) };
            Button refButton = new Button { Text = GetSentence(WordId.buttonRef), Location = new Point(460, y - 3), Size = new Size(85, 25),
                                            BackColor = SystemColors.Window, ForeColor = SystemColors.ControlText };
            // The handler captures this call's textBox, so each reference button fills only its
            // own box. The chosen path replaces the text only when the dialog returns OK.
            refButton.Click += (s, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        textBox.Text = dialog.FileName;
                    }
                }
            };
            this.Controls.Add(textBox);
            this.Controls.Add(refButton);
            return textBox;
        }

        // XMLのサブPC一覧を表示する
        private void ShowSubPCList()
        {
            // Clearing the items also clears the selection, so the ShowSubPCState call below
            // blanks every value label until a name is picked again.
            subPCListBox.Items.Clear();
            // GetSubPCNameList returns PCInformation nodes that contain a PCName. The text added
            // is each node's InnerText, and that same string is later passed to SetSubPCXml to
            // select a node.
            foreach (XmlNode pcName in m_xmlCtrl.GetSubPCNameList())
            {
                subPCListBox.Items.Add(pcName.InnerText);
            }
            ShowSubPCState();
        }

        // 選択中のサブPCの保存状態を表示する
        private void ShowSubPCState()
        {
            // With no selection this array stays all null, and assigning null to Label.Text shows
            // an empty label, so every field is cleared.
            string[] values = new string[stateLabels.Length];
            if (subPCListBox.SelectedItem != null)
            {
                // This selection must happen before the getters below, which all read XmlCtrl's
                // current sub-PC node.
                m_xmlCtrl.SetSubPCXml((string)subPCListBox.SelectedItem);
                int port = m_xmlCtrl.GetSubPCSettingPort();
                // Numeric getters return -1 for empty elements. The port then shows blank, and a
                // status of -1 becomes the not-connected text in StatusText.
                values = new string[] { StatusText(m_xmlCtrl.GetSubPCStatus()), m_xmlCtrl.GetSubPCSettingIP(), port < 0 ? "" : port.ToString(),
                                        m_xmlCtrl.GetSubPCSettingResult(), m_xmlCtrl.GetSubPCStartDate(), m_xmlCtrl.GetSubPCEndDate(),
                                        m_xmlCtrl.GetSubPCSuccessDate() };
            }
            for (int i = 0; i < stateLabels.Length; i++)
            {
                stateLabels[i].Text = values[i];
            }
        }

        // エージェントの状態フラグを文言にする（エージェントは取り込み成功で0x0200(dbSetNEnd)、
        // 失敗で0x0400(dbSetAEnd)を立てる。設定同期中は0x0040/0x0100、装置アプリ起動は0x0001）
        private string StatusText(int status)
        {
            // Checks run in a fixed priority: -1 (empty LastStatus), then 0x0400, then 0x0200,
            // then 0x0140 (either 0x0040 or 0x0100), then 0x0001. For example, 0x0600 shows
            // abnormal end because 0x0400 is tested first, and 0x0041 shows setting in progress
            // rather than app running.
            if (status < 0)
            {
                return GetSentence(WordId.statusNotConnect);
            }
            if ((status & 0x0400) != 0)
            {
                return GetSentence(WordId.statusAbnormalEnd);
            }
            if ((status & 0x0200) != 0)
            {
                return GetSentence(WordId.statusNormalEnd);
            }
            if ((status & 0x0140) != 0)
            {
                return GetSentence(WordId.statusSettingProcess);
            }
            // Only when none of the higher bits are set does bit 0x0001 choose between app-running
            // and idle; 0 gives idle.
            return GetSentence((status & 0x0001) != 0 ? WordId.statusSetAplExec : WordId.statusIdle);
        }

        private void subPCListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSubPCState();
        }

        // 状態受信：コマンド1の応答（45バイト）を表示・保存する
        private void statusRecButton_Click(object sender, EventArgs e)
        {
            // CheckSubPC also points XmlCtrl at the selected sub-PC. Communicate depends on that
            // for host, port and the state it stores. Status reception sends no files, so both
            // file arguments are empty.
            if (CheckSubPC())
            {
                Communicate(command1, "", "", WordId.statusReceiveProcess, WordId.statusCommandLog);
            }
        }

        // 設定同期：確認後、コマンド2（応答2の後、Clientがコマンド3でファイルを送る）
        private void settingSyncButton_Click(object sender, EventArgs e)
        {
            if (!CheckSubPC())
            {
                return;
            }
            // Paths are trimmed so blank input counts as not specified. The bak file is required;
            // the csv file is optional.
            string bakFile = bakFileTextBox.Text.Trim();
            string csvFile = csvFileTextBox.Text.Trim();
            if (bakFile == "")
            {
                ShowError(WordId.fileNotSpecifiedLog, "");
                return;
            }
            // An empty csv path is skipped, but any non-empty path that does not exist aborts with
            // a warning naming that file. The bak file is checked first.
            foreach (string file in new[] { bakFile, csvFile })
            {
                if (file != "" && !File.Exists(file))
                {
                    ShowError(WordId.fileNotExistLog, file);
                    return;
                }
            }
            // The upload starts only when the confirmation dialog returns OK. Closing it any other
            // way sends nothing.
            using (updateConfirmation dialog = new updateConfirmation(m_logCtrl, m_langFile, m_xmlCtrl))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Communicate(command2, bakFile, csvFile, WordId.statusSettingProcess, WordId.uploadCommandLog);
                }
            }
        }

        private bool CheckSubPC()
        {
            // With no selection this shows the warning and returns false. Otherwise it selects
            // that sub-PC in XmlCtrl as a side effect before returning true.
            if (subPCListBox.SelectedItem == null)
            {
                MessageBox.Show(this, GetSentence(WordId.subPCnotSpecified), Text);
                return false;
            }
            m_xmlCtrl.SetSubPCXml((string)subPCListBox.SelectedItem);
            return true;
        }

        private void ShowError(WordId id, string file)
        {
            // Logs at LogLevel.worn with "-" for host and port and the file name as the last
            // field. It then shows the same text with the file appended.
            m_logCtrl.WriteLog(GetSentence(id), LogCtrl.LogLevel.worn, "-", "-", file);
            MessageBox.Show(this, GetSentence(id) + " " + file, Text);
        }

        // Clientで選択中のサブPCと通信し、応答をXMLに保存して表示する
        private void Communicate(Byte command, string sendFile1, string sendFile2, WordId processing, WordId commandLog)
        {
            // A non-empty Ip element wins over Host. GetSubPCIp throws XMLFileControlException if
            // any dot-separated part is not an integer.
            string host = m_xmlCtrl.GetSubPCIp() != "" ? m_xmlCtrl.GetSubPCIp() : m_xmlCtrl.GetSubPCHost();
            // Text that parses as an IP address is used directly; anything else goes to DNS and
            // the first returned address is taken. Dns.GetHostAddresses throws if the name cannot
            // be resolved.
            IPAddress address = IPAddress.TryParse(host, out IPAddress ip) ? ip : Dns.GetHostAddresses(host)[0];
            int port = m_xmlCtrl.GetSubPCPort();
            // response1 starts as the single command byte and response2 as one zero byte. Both are
            // passed by ref to Client's constructor, StartClient and ReceiveResponse, and only the
            // arrays left after ReceiveResponse are parsed below.
            Byte[] response1 = new Byte[] { command };
            Byte[] response2 = new Byte[1];
            Client client = new Client(m_logCtrl, m_langFile, m_xmlCtrl, address, port, ref response1, ref response2);

            m_logCtrl.WriteLog(GetSentence(commandLog), LogCtrl.LogLevel.info, host, port.ToString(), "-");
            stateLabels[0].Text = GetSentence(processing);
            // Both action buttons stay disabled while the wait loop pumps messages, so a second
            // click cannot start another exchange from inside Application.DoEvents.
            statusRecButton.Enabled = settingSyncButton.Enabled = false;
            client.StartClient(ref response1, ref response2, sendFile1, sendFile2);
            // Waits on the UI thread while client.execStatus is true, processing pending window
            // messages every 50 ms so the form keeps repainting.
            while (client.execStatus)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            statusRecButton.Enabled = settingSyncButton.Enabled = true;
            client.ReceiveResponse(ref response1, ref response2);

            // A reported error, or a reply of any length other than 45 bytes, is only logged. The
            // stored XML is left unchanged, and the labels are redrawn from saved values, which
            // also replaces the in-progress text.
            if (client.responseError || response2.Length != 45)
            {
                m_logCtrl.WriteLog(GetSentence(WordId.clientConnectError), LogCtrl.LogLevel.worn, host, port.ToString(), "-");
                ShowSubPCState();
                return;
            }
            // 応答：コード, 状態(UInt16), 結果(4), 開始・終了日時(10+10), IPアドレス(4), ポート(Int32), 成功日時(10)
            m_xmlCtrl.SetSubPCStatus(BitConverter.ToUInt16(response2, 1));
            // Offsets follow the 45-byte layout: byte 0 is the code, 1–2 status, 3–6 result, 7–16
            // start date, 17–26 end date, 27–30 IPv4, 31–34 port and 35–44 success date
            // (1+2+4+10+10+4+4+10 = 45). BitConverter reads status and port in the machine's byte
            // order, and the text fields are decoded as UTF-8.
            m_xmlCtrl.SetSubPCSettingResult(Encoding.UTF8.GetString(response2, 3, 4));
            m_xmlCtrl.SetSubPCStartDate(Encoding.UTF8.GetString(response2, 7, 10));
            m_xmlCtrl.SetSubPCEndDate(Encoding.UTF8.GetString(response2, 17, 10));
            // The four raw bytes become an IPv4 address and are stored in dotted text form.
            m_xmlCtrl.SetSubPCSettingIP(new IPAddress(new[] { response2[27], response2[28], response2[29], response2[30] }).ToString());
            m_xmlCtrl.SetSubPCSettingPort(BitConverter.ToInt32(response2, 31));
            m_xmlCtrl.SetSubPCSuccessDate(Encoding.UTF8.GetString(response2, 35, 10));
            WordId resultLog = WordId.preSetStatusRecLog;
            // 設定同期：応答3（コード, 状態(UInt16), 結果(4)）
            if (response1[0] == response3 && response1.Length == 7)
            {
                m_xmlCtrl.SetSubPCStatus(BitConverter.ToUInt16(response1, 1));
                m_xmlCtrl.SetSubPCSettingResult(Encoding.UTF8.GetString(response1, 3, 4));
                resultLog = WordId.uploadResponseLog;
            }
            // One save covers every field set above, since XmlCtrl's setters only change its
            // in-memory document.
            m_xmlCtrl.SaveXMLDoc();
            // The log line carries the result as it now stands in the XML, taken from response1
            // when the sync reply was present.
            m_logCtrl.WriteLog(GetSentence(resultLog), LogCtrl.LogLevel.info, host, port.ToString(), m_xmlCtrl.GetSubPCSettingResult());
            ShowSubPCState();
        }

        private void subPCSetMenu_Click(object sender, EventArgs e)
        {
            using (PCSetting dialog = new PCSetting(m_logCtrl, m_langFile, m_xmlCtrl))
            {
                dialog.ShowDialog(this);
            }
            // PCSettingが保存したXMLを読み直す
            m_xmlCtrl.ReadXMLFile1();
            ShowSubPCList();
        }

        private void changePasswordMenu_Click(object sender, EventArgs e)
        {
            // The dialog receives the current password already decrypted by GetLoginPassword.
            using (ChangeAppAccountForm dialog = new ChangeAppAccountForm(ChangeAppAccountForm.DisplayStyle.ChangeUserPassword,
                       m_xmlCtrl.GetLoginPassword(), m_logCtrl, m_langFile, m_xmlCtrl))
            {
                dialog.ShowDialog(this);
            }
        }

        private void agentUpdateMenu_Click(object sender, EventArgs e)
        {
            using (agentAPLSetting dialog = new agentAPLSetting(m_logCtrl, m_langFile, m_xmlCtrl))
            {
                dialog.ShowDialog(this);
            }
        }

        private void versionMenu_Click(object sender, EventArgs e)
        {
            using (VersionWindow dialog = new VersionWindow(m_langFile, m_xmlCtrl))
            {
                dialog.ShowDialog(this);
            }
        }
    }
}
