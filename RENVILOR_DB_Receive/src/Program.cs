/*
 * Startup path of the agent. It creates the log, wording and XML objects in that order, ending the
 * process if one cannot be built. It then takes a machine-wide named mutex so that only one
 * instance runs. While holding the mutex, it picks the network card, preferring the NIC name saved
 * in XML, then a selection dialog, then the first card. It copies that card's addresses into
 * static properties that other code reads, writes the choice back to XML, repeats the login form
 * until a password is set, and runs MainWindow. exitHandler closes the mutex and ends the process
 * whenever the application exits.
 */
namespace RENVILOR_DB_Receive
{
    using System;
    using System.Windows.Forms;
    using System.Threading;
    using System.Net;

    /// <summary>
    /// アプリケーションのメインクラスです。
    /// </summary>
    static class Program
    {
        #region 定数宣言

        /// <summary>
        /// XPath-style node names under MainPCInfo, used to read and write the chosen NIC's index,
        /// name and IP in the XML settings.
        /// </summary>
        public const string NodeNameNetworkSetting_NicNo = "MainPCInfo/NicNo";
        public const string NodeNameNetworkSetting_NicName = "MainPCInfo/NicName";
        public const string NodeNameNetworkSetting_IpAddress = "MainPCInfo/Ip";

        /// <summary>
        /// Mutex name. It is static and not const because Main prefixes "Global\\" to it on NT 5 or
        /// later, before the mutex is created.
        /// </summary>
        private static string strAppConstName = "CYRETIX300agent";

        #endregion

        #region メンバ変数

        /// <summary>
        /// Named mutex used as the single-instance lock; it is held from the WaitOne call until
        /// ReleaseMutex after MainWindow closes.
        /// </summary>
        private static Mutex			mutexObject;
        /// <summary>
        /// The chosen NIC's IPv4 address as an int. 0 is the sign that no usable NIC was chosen,
        /// and Main only starts MainWindow when it is non-zero.
        /// </summary>
        private static int m_nIPv4Addr = 0;             // MainPCのIPアドレス
        private static int s_nMySubnetMask = 0;         // MainPCのサブネットマスク
        private static int s_nMyGatewayAddr = 0;        // MainPCのゲートウェイ
        /// <summary>
        /// Index into the nicInfo array returned by GetNetworkCardInfo, not the number stored in
        /// XML. It is briefly -1 while Main searches for a match.
        /// </summary>
        private static int m_NicNo = 0;                 // ネットワーク情報管理のリスト上のNICの連番
        private static string m_NicName = string.Empty; // ネットワークNIC名
        /// <summary>
        /// The same address as m_nIPv4Addr but as an IPAddress; its ToString form is what Main
        /// saves under MainPCInfo/Ip.
        /// </summary>
        private static IPAddress m_nIPv4Addr_IPA = null;
        #endregion

        #region プロパティ

        /// <summary>   
        ///  MainPCのIPアドレスを取得、または設定します。
        /// </summary> 
        public static int MyIpAddr
        { 
            get { return m_nIPv4Addr; }
            set { m_nIPv4Addr = value; }
        }

        /// <summary>   
        /// MainPCのサブネットマスクを取得、または設定します。
        /// </summary>  
        public static int MySubnetMask
        {
            get { return s_nMySubnetMask; }
            set { s_nMySubnetMask = value; }
        }

        /// <summary>   
        ///  MainPCのゲートウェイアドレスを取得、または設定します。
        /// </summary> 
        public static int MyGatewayAddr
        {
            get { return s_nMyGatewayAddr; }
            set { s_nMyGatewayAddr = value; }
        }
        /// <summary>   
        ///  ネットワーク情報管理のリスト上のNICの番号を取得、または設定します。
        /// </summary> 
        public static int NicNo
        {
            get { return m_NicNo; }
            set { m_NicNo = value; }
        }
        /// <summary>   
        /// ネットワークNIC名を取得、または設定します。
        /// </summary> 
        public static string NicName
        {
            get { return m_NicName; }
            set { m_NicName = value; }
        }
        /// <summary>
        /// MainPCのIPアドレスを取得、または設定します。
        /// </summary>
        public static IPAddress MyIPAddr_IPAddress
        {
            get { return m_nIPv4Addr_IPA; }
            set { m_nIPv4Addr_IPA = value; }
        }
        #endregion

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false); 

            LogCtrl logCtrl = null;
            WordingCtrl langFile = null;
            XmlCtrl xmlCtrl = null;
            bool startUp;

            // LOGCTRLオブジェクトの作成
            try
            {
                // A failure here is reported and ends the app, as the later setLogLevel call needs
                // logCtrl.
                logCtrl = new LogCtrl();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // Every fatal startup failure ends the process with exit code 0 after showing the
                // exception message.
                System.Environment.Exit(0);
            }

            // 画面文言取得オブジェクトの作成
            startUp = true;
            try
            {
                // startUp is passed by reference and comes back false when the constructor could
                // not load its data. That case is reported as a missing Language.csv and ends the
                // process.
                langFile = new WordingCtrl(ref startUp);
                if (startUp == false)
                {
                    MessageBox.Show("Could not find file 'Language.csv'");
                    System.Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                System.Environment.Exit(0);
            }
            
            // XMLCTRLオブジェクトの作成
            try
            {
                xmlCtrl = new XmlCtrl();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                System.Environment.Exit(0);
            }

            // 言語ファイルを選択する
            try
            {
                // A failure here is only shown; startup continues with whatever language
                // WordingCtrl already has.
                langFile.SelectLanguage(xmlCtrl.GetLanguage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // ログの出力レベル設定
            logCtrl.setLogLevel(xmlCtrl);

            // Registered before the mutex exists; exitHandler closes mutexObject only once it
            // has been created.
            Application.ApplicationExit += new EventHandler(exitHandler);

            OperatingSystem os = System.Environment.OSVersion;
            // On Windows NT 5.0 or later, the "Global\\" prefix puts the mutex in the global
            // kernel namespace, so instances in other logon sessions also see it.
            if (os.Platform == PlatformID.Win32NT && os.Version.Major >= 5)
            {
                strAppConstName = "Global\\" + strAppConstName;
            }
				
            // MutexObjectの生成
            try
            {
                // The mutex is created without initial ownership; ownership is taken by the
                // zero-timeout WaitOne below.
                mutexObject = new Mutex(false, strAppConstName);
            }
            catch (ApplicationException)
            {
                // Nameがすでに存在したならエラーへ。
                System.Windows.Forms.MessageBox.Show("RENVILOR Configuration Synchronization Agent is executing.", "Multiple Access  Check");
                System.Windows.Forms.Application.Exit();
                return;
            }

            // A zero timeout returns at once. True means this process now owns the mutex; false
            // means another instance holds it, which leads to the "executing" message.
            if (mutexObject.WaitOne(0, false))
            {
                // ネットワーク情報取得
                NetworkInterfaceInfo[] nicInfo = null;
                // nicInfo is filled by reference, and the return value is one of the
                // Common.API_RET codes checked below.
                int getSts = MainWindow.GetNetworkCardInfo(ref nicInfo);
                #region 処理戻り値エラーチェック
                // Any status other than NORMAL or INFO_NOMATCH shows the NIC error dialog, but
                // execution continues into the selection code that follows.
                if ((Convert.ToInt32(Common.API_RET.API_RET_NORMAL) != getSts) &&
                    (Convert.ToInt32(Common.API_RET.API_RET_INFO_NOMATCH) != getSts))
                {
                    MessageBox.Show(langFile.GetSentence((int)MainWindow.eErrMsg.msgErrNICnotFound), langFile.GetSentence((int)MainWindow.eErrMsg.lblStartupError));
                    //EIWINZ057-000 処理戻り値エラーが発生して対象NIC名がありません。
                } 

                // Only INFO_NOMATCH skips NIC selection. That path leaves m_nIPv4Addr at 0, which
                // sends startup to the network-error branch.
                if (Convert.ToInt32(Common.API_RET.API_RET_INFO_NOMATCH) != getSts)
                {
                    m_NicNo = -1;
                    // XMLから前回使用したMainPCのNIC名称を取得
                    string strTmp = string.Empty;
                    int intTmp = -1;
                    string name = string.Empty;
                    xmlCtrl.GetXmlText2(NodeNameNetworkSetting_NicNo, ref strTmp);
                    xmlCtrl.GetXmlText2(NodeNameNetworkSetting_NicName, ref name);
                    //ネットワーク情報登録の存在チェック
                    if ((strTmp != string.Empty) && (name != string.Empty))
                    {
                        //ネットワークNIC名のチェック
                        for (int i = 0; i < nicInfo.Length; i++)
                        {
                            NetworkInterfaceInfo info = nicInfo[i];
                            if (info.NicName == name)
                            {
                                m_NicNo = i;
                                intTmp = Convert.ToInt32(strTmp);
                                break;
                            }
                        }
                    }
                    else if ((strTmp == "0") && (name == string.Empty))
                    {
                        m_NicNo = 0;
                        name = nicInfo[0].NicName;
                        intTmp = 0;
                    }

                    // NIC情報が合致しない場合
                    if (intTmp == -1)
                    {
                        // 選択ダイアログの表示
                        if (1 < nicInfo.Length)
                        {
                            // ネットワーク情報は複数であれば、選択ダイアログを表示
                            SelectNetworkCardForm form = new SelectNetworkCardForm(nicInfo, logCtrl, langFile);

                            if (DialogResult.OK != form.ShowDialog())
                                form.Dispose();
                            // The index is taken from form.NicNo after the dialog closes, and the
                            // card name is looked up from that index.
                            m_NicNo = form.NicNo;
                            name = nicInfo[form.NicNo].NicName;
                            form.Dispose();
                        }
                        else
                        {
                            // ネットワーク情報は複数でなければ、０番目のを取得
                            m_NicNo = 0;
                            name = nicInfo[0].NicName;
                        }
                    }

                    // NicNo reads m_NicNo, so all four values come from the card chosen above.
                    m_nIPv4Addr = nicInfo[NicNo].IPv4Address;             // MainPCのIPアドレス
                    s_nMySubnetMask = nicInfo[NicNo].SubnetMask;         // MainPCのサブネットマスク
                    s_nMyGatewayAddr = nicInfo[NicNo].GatewayAddress;        // MainPCのゲートウェイ
                    m_nIPv4Addr_IPA = nicInfo[NicNo].IPv4Address_IPA;
                    // XMLにMainPCのNIC名称を保存
                    strTmp = m_NicNo.ToString();
                    xmlCtrl.SetXmlText(NodeNameNetworkSetting_NicNo, strTmp);
                    xmlCtrl.SetXmlText(NodeNameNetworkSetting_NicName, name);
                    xmlCtrl.SetXmlText(NodeNameNetworkSetting_IpAddress, m_nIPv4Addr_IPA.ToString());
                    m_NicName = name;
                }
                else
                {
                    // A zero address marks the NIC as unusable for the branch below.
                    m_nIPv4Addr = 0;
                }
                #endregion


                #region サーバ監視処理
                //サーバＩＰが取得できた場合
                if (m_nIPv4Addr != 0)
                {
                    // XMLファイルのログインパスワード有無確認
                    if (xmlCtrl.GetLoginSrcPassword() == "")
                    {
                        // 通常、ここには入ってきません
                        System.Environment.Exit(0);
                    }

                    // ログイン認証する
                    while (xmlCtrl.GetLoginPassword() == "")
                    {
                        EntryAppAccountForm loginForm = new EntryAppAccountForm(logCtrl, langFile, xmlCtrl);
                        DialogResult result = loginForm.ShowDialog();
                        if (result == DialogResult.Cancel)
                        {
                            // キャンセル押下でログインウィンドウ終了した場合はXMLファイルを初期化する
                            xmlCtrl.SetLoginPassword("");
                            xmlCtrl.SaveXMLDoc();
                        }
                        loginForm.Dispose();
                    }

                    // Blocks until the main window closes; the mutex is held for that whole time.
                    Application.Run(new MainWindow(logCtrl, langFile, xmlCtrl));

                }
                else
                {
                    //ネットワークエラーダイアログの表示
                    //EIWINZ057-000
                    MessageBox.Show(langFile.GetSentence((int)MainWindow.eErrMsg.msgErrNICnotFound), langFile.GetSentence((int)MainWindow.eErrMsg.lblStartupError));
                    // The same failure is also logged at the worn level with "-" placeholders.
                    logCtrl.WriteLog(langFile.GetSentence((int)MainWindow.eErrMsg.nicConfigError), LogCtrl.LogLevel.worn, "-", "-", "-");
                    // Records on MainWindow's static nicStatus that no usable NIC was found.
                    MainWindow.nicStatus = false;
                }
                #endregion

                // Releases ownership here, after MainWindow has closed or the network error has
                // been reported; the handle itself is closed in exitHandler.
                mutexObject.ReleaseMutex();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("RENVILOR Configuration Synchronization Agent is executing.", "Multiple Access Check");
            }
            // Reached on every path after the mutex check, including the case where another
            // instance was already running.
            Application.Exit();
        }
        public static void exitHandler(object sender, System.EventArgs e)
        {
            mutexObject?.Close();
            // Ends the process immediately with exit code 0 once the handle has been closed.
            System.Environment.Exit(0);
        }
    }
}
