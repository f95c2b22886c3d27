/*
 * Wraps the application's XML settings file in two XmlDocuments loaded from the same path.
 * m_xmlDoc backs nearly every getter and setter; m_xmlDoc2 serves the methods ending in 2 that
 * build, count or delete sub-PC entries. Getters read an element's InnerText by XPath below
 * xml_data and map empty text to "" or -1; numeric getters use int.Parse, and some also validate
 * and throw XMLFileControlException. Setters change only the in-memory document, so nothing
 * reaches disk until SaveXMLDoc, SaveXMLDoc2 or SetXmlText saves. Sub-PC getters and setters act
 * on the node chosen by the last SetSubPCXml or SetSubPCXml2 call, and the login ID and password
 * are stored as hex AES-CBC ciphertext.
 */
using System;
using System.Xml;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using System.Security.Cryptography;


namespace ZenviNia
{
    public class XmlCtrl
    {
        #region<<定数>>
        // Defaultテスト値
        private const string DEFAULT_LANGUAGE       = "Japanese";
        private const string DEFAULT_DESIGN_BACKCOLOR_  = "404040";
        private const string DEFAULT_DESIGN_FONTCOLOR_  = "FFFFFF";
        private const string DEFAULT_LOGIN_PASSWORD = "LOGIN_PASSWORD_PLACEHOLDER";
        private const string DEFAULT_MASTER_PC_IP   = "192.168.0.250";
        private const string DEFAULT_REC_ID         = "ADMIN";
        private const string DEFAULT_REC_PASSWORD   = "REC_PASSWORD_PLACEHOLDER";
        private const int    DEFAULT_REC_HTTPPORT   = 80;
        private const int    DEFAULT_REC_FTPPORT    = 25;
        private const string DEFAULT_COMMU_HTTPTIMEOUT        = "";
        private const string DEFAULT_COMMU_PROXYNAME        = "";
        private const string DEFAULT_COMMU_PROXYPORT        = "";
        private const string DEFAULT_SAVE_PASSWORDE        = "";
        private const string DEFAULT_SAVE_FILTER        = "7FBF";
        private const int	 DEFAULT_SAVE_WAITTIME = 10;
        /// <summary>
        /// Written by ReadXMLFile when Logging/Level is empty. The enum is stored as its integer
        /// value.
        /// </summary>
        private const LogCtrl.LogLevel 
                             DEFAULT_LOG_LEVEL       =  LogCtrl.LogLevel.debug;
        /// <summary>
        /// Same fallback for Logging/DspLevel.
        /// </summary>
        private const LogCtrl.LogLevel 
                             DEFAULT_LOG_DSPLEVEL    =  LogCtrl.LogLevel.info;
        /// <summary>
        /// Equals MAX_LOG_DSPLINES, so the default never trips the limit check in GetLogDspLines.
        /// </summary>
        private const int    DEFAULT_LOG_DSPLINES    =  3000;
        private const string DEFAULT_DOWNLOAD_DIRECTORY = "C:\\ProgramData\\Lorvolin\\RENVILOR_Agent\\DownloadFile";
    
                               
        //  Default XMLのタグ
        private const string NODENAME_TOP           = "//xml_data";
        private const string NODENAME_LANGUAGE      = "Language";
        private const string NODENAME_DESIGN        = "Design";
        private const string NODENAME_DESIGN_BACKCOLOR  = "BackColor";
        private const string NODENAME_DESIGN_FONTCOLOR  = "FontColor";
        /// <summary>
        /// UserAccount holds Id, Password and LoginDialog. Id and Password contain hex ciphertext,
        /// not plain text.
        /// </summary>
        private const string NODENAME_USERACCT      = "UserAccount";
        private const string NODENAME_LOGIN_ID      = "Id";
        private const string NODENAME_LOGIN_PASSWORD= "Password";
        private const string NODENAME_LOGIN_PROCESS = "LoginDialog";
        /// <summary>
        /// MainPCInfo is the parent of the master-PC values. The Ip, Host, Port and status names
        /// below are shared with the sub-PC paths, which look them up under PCSetting or PCStatus
        /// instead.
        /// </summary>
        private const string NODENAME_MAIN_PC_INFO  = "MainPCInfo";
        private const string NODENAME_PC_NIC_NO     = "NicNo";
        private const string NODENAME_PC_NIC_NAME   = "NicName";
        private const string NODENAME_PC_IP         = "Ip";
        private const string NODENAME_PC_HOST         = "Host";
        private const string NODENAME_PC_PORT       = "Port";
        /// <summary>
        /// SubPCMax, SubPCCount and TableCount are direct children of xml_data rather than of
        /// MainPCInfo.
        /// </summary>
        private const string NODENAME_SUB_PC_MAX    = "SubPCMax";
        private const string NODENAME_SUB_PC_COUNT  = "SubPCCount";
        private const string NODENAME_SUB_PC_LIST   = "SubPCConfigList";
        /// <summary>
        /// Sub-PC data lives in SubPCConfiguration elements under SubPCConfigList. Within one,
        /// PCInformation/PCName holds the name, PCSetting holds Ip, Host and Port, and PCStatus
        /// holds the last-status fields, all read relative to the node chosen by SetSubPCXml.
        /// </summary>
        private const string NODENAME_SUB_PC_CONFIG = "SubPCConfiguration";
        private const string NODENAME_PC_INFORMATION= "PCInformation";
        private const string NODENAME_PC_NAME       = "PCName";
        private const string NODENAME_PC_SETTING    = "PCSetting";
        private const string NODENAME_PC_STATUS     = "PCStatus";
        private const string NODENAME_PC_LAST_STATUS = "LastStatus";
        private const string NODENAME_PC_SET_START_DATE = "SettingStartDate";
        private const string NODENAME_PC_SET_END_DATE = "SettingEndDate";
        private const string NODENAME_PC_SET_IP_ADDRESS = "SettingIPAddress";
        private const string NODENAME_PC_SET_PORT_NO= "SettingPort";
        private const string NODENAME_PC_SET_RESULT = "SettingResult";
        private const string NODENAME_PC_LAST_SUCCESS = "LastSuccessDate";
        private const string NODENAME_PC_DOWNLOAD_DIRECTORY    = "DownloadDirectory";
        private const string NODENAME_PC_DOWNLOAD_FILE         = "DownloadFileName";
        private const string NODENAME_PC_DOWNLOAD_FILE_ROLLBACK= "PreDownloadFileName";
        private const string NODENAME_PC_DOWNLOAD_SOURCE       = "DownloadSourceIP";
        private const string NODENAME_PC_CSV_SOURCE_FILE       = "UpdateCsvSourceFile";
        private const string NODENAME_PC_CSV_DESTINATION_FILE  = "UpdateCsvDestinationFile";
        private const string NODENAME_PC_DESTINATION_DIRECTORY = "UpdateCsvDestinationDirectory";
        private const string NODENAME_PC_APPLICATION_DIRECTORY = "ApplicationProgramDirectory";
        private const string NODENAME_UPDATE_DELAY             = "UpdateDelay";
        private const string NODENAME_PC_UPDATE_FILE_DIRECTORY = "UpdateFileDirectoryName";

        /// <summary>
        /// CSV and table-export names are children of MainPCInfo, except TableCount, which sits
        /// directly under xml_data.
        /// </summary>
        private const string NODENAME_CSV_SOURCE_USE           = "CsvUse";
        private const string NODENAME_CSV_SOURCE_FOLDER        = "CsvDirectory";
        private const string NODENAME_CSV_SOURCE_NAME          = "CsvFileName";
        private const string NODENAME_CSV_COPY_RESULT          = "CsvCopyResult";
        private const string NODENAME_TABLE_EXPORT_USE         = "TableExportUse";
        private const string NODENAME_EXPORT_FOLDER            = "ExportDirectory";
        private const string NODENAME_EXPORT_TABLE_FOLDER      = "TableDirectory";
        private const string NODENAME_TABLE_COUNT              = "TableCount";
        private const string NODENAME_AGENT_APL_VERSION        = "AgentVersion";
        private const string NODENAME_CYRETIX200_VERSION_CHECK     = "VersionCheck";
        private const string NODENAME_CYRETIX_BACK_HEADER_SIZE     = "BakFileHeaderSize";

        /// <summary>
        /// Communication holds Timeout, ProxyName, ProxyPort and RetryOut.
        /// </summary>
        private const string NODENAME_COMMUNICATION = "Communication";
        private const string NODENAME_COMMU_TIMEOUT = "Timeout";
        private const string NODENAME_COMMU_PROXYNAME = "ProxyName";
        private const string NODENAME_COMMU_PROXYPORT = "ProxyPort";
        private const string NODENAME_COMMU_RETRYOUT  = "RetryOut";

        /// <summary>
        /// Logging holds Level, DspLevel and DspLines, the three values ReadXMLFile fills with
        /// defaults when they are empty.
        /// </summary>
        private const string NODENAME_LOGGING       = "Logging";
        private const string NODENAME_LOG_LEVEL     = "Level";
        private const string NODENAME_LOG_DSPLEVEL  = "DspLevel";
        private const string NODENAME_LOG_DSPLINES  = "DspLines";

        // XMLファイルのパス 
        private const string XMLFILE_PATH1   = @"C:\Program Files\Lorvolin\renvilor_Sync\RENVILOR_Sync.xml";
        /// <summary>
        /// ReadXMLFile uses this (x86) path on a 64-bit OS and the other one otherwise. Both loaded
        /// documents are read from and saved to the chosen file.
        /// </summary>
        private const string XMLFILE_PATH2   = @"C:\Program Files (x86)\Lorvolin\renvilor_Sync\RENVILOR_Sync.xml";
        // サブPC XMLファイルのパス 
        private const string SUBPCXML_PATH1   = @"C:\Program Files\Lorvolin\renvilor_Sync\RENVILOR_SubPC.xml";
        /// <summary>
        /// Template for a new sub-PC entry, chosen by the same 64-bit test. MakeSubPCXml loads it
        /// and copies its root into m_xmlDoc2.
        /// </summary>
        private const string SUBPCXML_PATH2   = @"C:\Program Files (x86)\Lorvolin\renvilor_Sync\RENVILOR_SubPC.xml";

        /// <summary>
        /// Upper bound for Logging/DspLines; GetLogDspLines throws XMLFileControlException for
        /// larger values.
        /// </summary>
        private const int MAX_LOG_DSPLINES = 3000;

        // リターンコード
        public enum RetCode
        {
            Ok = 0,                 // 正常終了
            Error,                  // 異常終了
            ErrorNodeTypeNotText,   // 対象ノードはテキストノードではない
            ErrorCannotAccess,      // 指定したノードパスではノードを取得できない
        }

        //  文字列暗号用キー
        public const string AES_KEY = "KEY_PLACEHOLDER1";
        /// <summary>
        /// Both constants are turned into bytes with UTF-8 on every encrypt and decrypt; this IV
        /// string is 16 characters, giving the 16 bytes one 128-bit block needs. The Set and Get
        /// login methods must use the same pair, or previously stored hex no longer decrypts.
        /// </summary>
        public const string AES_IV = "Synchronize Serv";
        #endregion

        #region ::プロパティ:

        /// <summary>
        /// Main document, used by almost every getter and setter and written by SaveXMLDoc and
        /// SetXmlText. It stays null until ReadXMLFile or ReadXMLFile1 loads it.
        /// </summary>
        private XmlDocument m_xmlDoc = null;
        /// <summary>
        /// Second document for the methods ending in 2. SaveXMLDoc2 writes it to the same file as
        /// m_xmlDoc, so whichever document is saved last decides the file's contents.
        /// </summary>
        private XmlDocument m_xmlDoc2 = null;
        /// <summary>
        /// Holds the last result of GetSubPCNameList or GetSubPCNameList2 and is overwritten on
        /// each call.
        /// </summary>
        private XmlNodeList subPCNameList = null;
        /// <summary>
        /// Current sub-PC configuration node shared by every GetSubPC and SetSubPC method. It is
        /// null before the first SetSubPCXml call and after a search with no match, and those
        /// methods then throw NullReferenceException.
        /// </summary>
        private XmlNode subPCXml = null;

        #endregion

        #region ::メソッド:
        
        /// <summary>
        /// constructor
        /// </summary>
        public XmlCtrl()
        {
            // Loads both documents during construction, so a missing or unreadable file makes the
            // constructor throw.
            ReadXMLFile();
        }

        /// <summary>
        /// constructor
        /// </summary>
        public XmlCtrl(ref string importPath)
        {
            // Loads only m_xmlDoc2, from the caller's path; the ref parameter is only read.
            // m_xmlDoc, XMLFILE_PATH and SUBPCXML_PATH stay unset until ReadXMLFile runs.
            m_xmlDoc2 = new XmlDocument();
            m_xmlDoc2.Load(importPath);
        }
        /// <summary>
        /// Set only by ReadXMLFile. ReadXMLFile1, ReadXMLFile2, MakeSubPCXml and all saves rely on
        /// these values.
        /// </summary>
        string XMLFILE_PATH;
        string SUBPCXML_PATH;
        /// <summary>
        /// XMLファイルの読み込み
        /// </summary>
        public void ReadXMLFile()
        {
            // Is64BitOperatingSystem picks the path pair; for example, 64-bit Windows selects the
            // (x86) variants.
            if(System.Environment.Is64BitOperatingSystem)
            {
                XMLFILE_PATH = XMLFILE_PATH2;
                SUBPCXML_PATH = SUBPCXML_PATH2;
            }
            else
            {
                XMLFILE_PATH = XMLFILE_PATH1;
                SUBPCXML_PATH = SUBPCXML_PATH1;
            }

            // 初期化
            m_xmlDoc = new XmlDocument();

            // XMLファイルを読み込んでおく
            m_xmlDoc.Load(XMLFILE_PATH);

            // 初期化
            m_xmlDoc2 = new XmlDocument();

            // XMLファイルを読み込んでおく
            m_xmlDoc2.Load(XMLFILE_PATH);

            // From here on every read and default goes to m_xmlDoc only, while m_xmlDoc2 keeps the
            // file as loaded. Defaults are not saved here and reach the file only when a later
            // save of m_xmlDoc runs. An empty Language becomes DEFAULT_LANGUAGE.
            string language              = GetLanguage();
            if (language.Equals(""))
            {
                SetLanguage(DEFAULT_LANGUAGE);
            }

            // Return values are discarded, but the calls still throw if Design/BackColor or
            // FontColor is missing or not six hex digits. A bad colour therefore fails the load
            // here rather than later.
            GetBackColor();
            GetFontColor();

            // Results are not kept. The calls still throw for a missing element or for non-numeric
            // Timeout or ProxyPort text, which makes them a load-time check of the Communication
            // section.
            int commuTimeout             = GetCommuTimeout();
            string ProxyName             = GetCommuProxyName();
            int ProxyPort                = GetCommuProxyPort();

            // logLevelが-1ならば
            int logLevel = GetLogLevel();
            // GetLogLevel returns -1 only for empty text. A number outside LogCtrl.LogLevel throws
            // XMLFileControlException instead of reaching this default.
            if (logLevel < 0)
            {
                SetLogLevel(DEFAULT_LOG_LEVEL);
            }

            // logDspLevelが-1ならば
            int logDspLevel = GetLogDspLevel();
            // The display level gets the same treatment: empty becomes DEFAULT_LOG_DSPLEVEL, and
            // an undefined number throws.
            if (logDspLevel < 0)
            {
                SetLogDspLevel(DEFAULT_LOG_DSPLEVEL);
            }

            // logDspLinesが-1ならば
            int logDspLines = GetLogDspLines();
            // Empty DspLines is replaced with 3000. A negative number passes int.Parse and the
            // limit check, comes back below zero and is replaced the same way, so "-5" becomes
            // 3000.
            if (logDspLines < 0)
            {
                SetLogDspLines(DEFAULT_LOG_DSPLINES);
            }
        }

        /// <summary>
        /// Reloads only m_xmlDoc from XMLFILE_PATH, discarding its unsaved edits. The node in
        /// subPCXml still belongs to the old document, so SetSubPCXml must run again before sub-PC
        /// access reflects the reload.
        /// </summary>
        public void ReadXMLFile1()
        {
            // 初期化
            m_xmlDoc = new XmlDocument();

            // XMLファイルを読み込んでおく
            m_xmlDoc.Load(XMLFILE_PATH);
        }

        /// <summary>
        /// Same reload for m_xmlDoc2 only. Both reload methods need XMLFILE_PATH from an earlier
        /// ReadXMLFile.
        /// </summary>
        public void ReadXMLFile2()
        {
            // 初期化
            m_xmlDoc2 = new XmlDocument();

            // XMLファイルを読み込んでおく
            m_xmlDoc2.Load(XMLFILE_PATH);
        }

        /// <summary>
        /// 言語を取得する
        /// </summary>
        /// <returns></returns>
        public string GetLanguage()
        {
            // Languageの要素を取得
            XmlNode language_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_LANGUAGE);
            // SelectSingleNode returns null when the element is missing, and reading InnerText
            // then throws NullReferenceException. Every simple getter in this class shares that
            // behaviour.
            string s = language_.InnerText;

            return s;
        }

        /// <summary>
        /// ログインIDを取得する
        /// </summary>
        /// <returns></returns>
        public string GetLoginID()
        {
            //ID格納パスパラメータ(要素名の並び)
            const string PARAM_STR_NODE_PATH_LOGINID           = "UserAccount/Id";

            // This path resolves to the same UserAccount/Id element that SetLoginID writes.
            XmlNode login_ID_           = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + PARAM_STR_NODE_PATH_LOGINID);
            string  loginID1            = login_ID_.InnerText;
            string  AnsStr              = null;

            #region<<文字列暗号>>
            // Empty text returns "" without touching AES. Otherwise every two hex characters
            // become one byte, so "0AFF" gives {0x0A, 0xFF}; with an odd length the last character
            // is dropped by the integer division.
            if(loginID1 != "")
            {
                //文字列を格納する変数を追加(16進数2桁を1要素とし、byte型配列 に格納する)
                byte[] loginID2          = new byte[loginID1.Length / 2]; 

                // 文字列分ループ
                for (int i = 0; i < loginID1.Length / 2; i++)
                {
                    // 16進数2桁を変換し、変数に格納
                    loginID2[i] = byte.Parse(loginID1.Substring(i*2,2), System.Globalization.NumberStyles.HexNumber);
                }

                // 変換した文字列を格納する変数をインスタンス化
                AesCryptoServiceProvider cryptoProvider = new AesCryptoServiceProvider();

                //使用したアルゴリズムのブロック サイズ
                cryptoProvider.BlockSize = 128;

                //使用したアルゴリズムのキー サイズ
                cryptoProvider.KeySize = 128;

                //初期化ベクトル
                cryptoProvider.IV = System.Text.Encoding.UTF8.GetBytes(AES_IV);

                //共通鍵
                cryptoProvider.Key = System.Text.Encoding.UTF8.GetBytes(AES_KEY);

                //暗号化モード
                cryptoProvider.Mode = CipherMode.CBC;

                //パディングモード
                cryptoProvider.Padding = PaddingMode.PKCS7;

                // 復号化実施
                using (ICryptoTransform decryptor = cryptoProvider.CreateDecryptor())
                {
                    // Decrypts with the same key, IV, CBC mode and PKCS7 padding that SetLoginID
                    // uses, then strips the padding. Input that is not whole 16-byte blocks, or
                    // has bad padding, throws CryptographicException.
                    byte[] decrypt = decryptor.TransformFinalBlock(loginID2, 0, loginID2.Length);
                    // UTF-8 decoding reverses the Encoding.UTF8.GetBytes step in SetLoginID.
                    AnsStr = System.Text.Encoding.UTF8.GetString(decrypt);
                }

                // Disposed by hand, since only the decryptor is inside a using block.
                cryptoProvider.Dispose();

                return AnsStr;
            }
            else
            {
                return "";
            }
            #endregion
        }

        /// <summary>
        /// ログインパスワードを取得する(暗号化なし)
        /// </summary>
        /// <returns></returns>
        public string GetLoginSrcPassword()
        {
            //Password格納パスパラメータ(要素名の並び)
            const string PARAM_STR_NODE_PATH_LOGINPASS = "UserAccount/Password";

            // Returns the stored text as is, i.e. the hex ciphertext SetLoginPassword wrote, not
            // the plain password.
            XmlNode login_Pass_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + PARAM_STR_NODE_PATH_LOGINPASS);
            string loginPass1 = login_Pass_.InnerText;
            return loginPass1;
        }

        /// <summary>
        /// ログインパスワードを取得する
        /// </summary>
        /// <returns></returns>
        public string GetLoginPassword()
        {
            //Password格納パスパラメータ(要素名の並び)
            const string PARAM_STR_NODE_PATH_LOGINPASS = "UserAccount/Password";

            // Same hex-then-AES decryption as GetLoginID, applied to UserAccount/Password.
            // MainDisplay passes this plain result to the password-change dialog.
            XmlNode login_Pass_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + PARAM_STR_NODE_PATH_LOGINPASS);
            string loginPass1 = login_Pass_.InnerText;
            string AnsStr = null;

            #region<<文字列暗号>>
            // Empty text means no password is stored and returns "" without decrypting.
            if (loginPass1 != "")
            {
                    //文字列を格納する変数を追加(16進数2桁を1要素とし、byte型配列 に格納する)
                    byte[] loginPass2 = new byte[loginPass1.Length / 2]; 

                    // 文字列分ループ
                    for (int i = 0; i < loginPass1.Length / 2; i++)
                    {
                        // 16進数2桁を変換し、変数に格納
                        loginPass2[i] = byte.Parse(loginPass1.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                    }

                    // 変換した文字列を格納する変数をインスタンス化
                    AesCryptoServiceProvider cryptoProvider = new AesCryptoServiceProvider();

                    //使用したアルゴリズムのブロック サイズ
                    cryptoProvider.BlockSize = 128;

                    //使用したアルゴリズムのキー サイズ
                    cryptoProvider.KeySize = 128;

                    //初期化ベクトル
                    cryptoProvider.IV = System.Text.Encoding.UTF8.GetBytes(AES_IV);

                    //共通鍵
                    cryptoProvider.Key = System.Text.Encoding.UTF8.GetBytes(AES_KEY);

                    //暗号化モード
                    cryptoProvider.Mode = CipherMode.CBC;

                    //パディングモード
                    cryptoProvider.Padding = PaddingMode.PKCS7;

                    // 復号化実施
                    using (ICryptoTransform decryptor = cryptoProvider.CreateDecryptor())
                    {
                        // Bad length or padding in the stored hex throws CryptographicException
                        // here.
                        byte[] decrypt = decryptor.TransformFinalBlock(loginPass2, 0, loginPass2.Length);
                        AnsStr = System.Text.Encoding.UTF8.GetString(decrypt);
                    }

                    cryptoProvider.Dispose();

                    return AnsStr;
            }
            else
            {
                return "";
            }
            #endregion
        }

        /// <summary>
        /// 入力したパスワードを取得する
        /// </summary>
        /// <returns></returns>
        public string GetPwString()
        {
            //Password格納パスパラメータ(要素名の並び)
            const string PARAM_STR_NODE_PATH_LOGINPASS = "UserAccount/Password";

            // Reads the same Password element as GetLoginSrcPassword and returns its raw text;
            // both branches yield the stored value unchanged.
            XmlNode pw_string_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + PARAM_STR_NODE_PATH_LOGINPASS);
            string s  = pw_string_.InnerText;

            if (s != "")
            {
                return s;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// ログイン画面必要可否を取得する
        /// </summary>
        /// <returns></returns>
        public string GetLoginProcessUse()
        {
            //LoginDialog格納パスパラメータ(要素名の並び)
            const string PARAM_STR_NODE_PATH_LOGINDIALOG = "UserAccount/LoginDialog";

            // Returns the LoginDialog text unparsed.
            XmlNode loginProcessUse_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + PARAM_STR_NODE_PATH_LOGINDIALOG);
            string s = loginProcessUse_.InnerText;

            return s;
        }
        /// <summary>
        /// XMLのテキストを取得する
        /// </summary>
        /// <param name="strElementPath">要素名 例:"UserAccount/Id"</param>
        /// <param name="valueText">ノード内テキスト</param>
        /// <returns> true: 取得成功
        ///          false: 取得失敗
        /// </returns>
        public bool GetXmlText2(string strElementPath, ref string valueText)
        {
            // Returns true with "" for an element with no children, and true with the value when
            // the first child is a text node. It returns false for a missing path or a first child
            // of any other type, such as an element, CDATA or comment, and leaves valueText
            // unchanged. For example, <Id>abc</Id> gives "abc", <Id/> gives "", and "UserAccount"
            // gives false because its first child is an element.
            bool retValue = false;

            // 指定された要素名の終端ノードを取得する
            XmlNode node = m_xmlDoc.SelectSingleNode("//xml_data/" + strElementPath);

            // 指定された要素名が見つかれば
            if (node != null)
            {
                // その最初のノードを取得する
                XmlNode childNode = node.FirstChild;

                // テキストが設定されていなければ
                if (childNode == null)
                {
                    //空白に設定する
                    valueText = "";
                    // 処理完了
                    retValue = true;
                }
                // もしノードタイプがテキストなら
                else if (XmlNodeType.Text == childNode.NodeType)
                {
                    // 指定された値を設定する
                    valueText = childNode.Value;
                    // 処理完了
                    retValue = true;
                }
                // テキストでなければ
                else
                {
                    // エラーを返す
                    retValue = false;
                }
            }
            // もしノードが見つからなければ
            else
            {
                // エラーを返す
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// XMLの書き込み
        /// </summary>
        /// <param name="strElementPath">要素名 例:"UserAccount/Id"</param>
        /// <param name="strValue">    変更値</param>
        public bool SetXmlText(string strElementPath, string strValue)
        {
            // Writes one value by path and, on every call that does not throw, saves m_xmlDoc to
            // XMLFILE_PATH at once, unlike the other setters, which wait for SaveXMLDoc.
            bool retValue = false;

            // 指定された要素名の終端ノードを取得する
            XmlNode node = m_xmlDoc.SelectSingleNode("//xml_data/" + strElementPath);

            // 指定された要素名が見つかれば
            if (node != null)
            {
                // Setting InnerText replaces all of the element's existing children with a single
                // text node.
                node.InnerText = strValue;
                // 処理完了
                retValue = true;
            }
            // もしノードが見つからなければ
            else
            {
                // For a missing path, each segment is checked in turn and created when absent. For
                // example, "A/B" looks up //xml_data/A, creates A if needed, then checks
                // //xml_data/A/B, so a path several levels deep is built top-down.
                string[] s = strElementPath.Split('/');
                string nodePath = NODENAME_TOP;
                for (int i = 0; i < s.Length; i++)
                {
                    string parentPath = nodePath;
                    nodePath = nodePath + "/" + s[i];
                    node = m_xmlDoc.SelectSingleNode(nodePath);
                    if (node == null)
                    {
                        // Inserting after the parent's first child puts the new element second.
                        // When the parent is empty the reference node is null, which inserts at
                        // the beginning.
                        XmlElement element = m_xmlDoc.CreateElement(s[i]);
                        // The parent exists here because the previous iteration found or created
                        // it. For the first segment it is xml_data itself, which must already
                        // exist.
                        XmlNode parentNode = m_xmlDoc.SelectSingleNode(parentPath);
                        parentNode.InsertAfter(element, parentNode.FirstChild);
                    }
                }
                // The loop leaves node null whenever it had to create the last segment, so the
                // leaf is looked up again before writing.
                node = m_xmlDoc.SelectSingleNode("//xml_data/" + strElementPath);
                node.InnerText = strValue;
                retValue = true;
            }

            // xmlファイルの更新
            m_xmlDoc.Save(XMLFILE_PATH);

            // The result is true on every path that reaches this return.
            return retValue;
        }

        /// <summary>
        /// background色取得
        /// </summary>
        /// <returns></returns>
        public Color GetBackColor()
        {
            // BackColorの要素を取得
            XmlNode BackColor = m_xmlDoc.SelectSingleNode("//xml_data/Design/BackColor");

            // Expects six hex digits RRGGBB; for example, "1E90FF" gives R 30, G 144, B 255 with
            // alpha 255. Characters after the sixth are ignored, fewer than six throw
            // ArgumentOutOfRangeException, and non-hex digits throw FormatException.
            string RGB = BackColor.InnerText;

            if (RGB.Equals(""))
            {
                return Color.Empty;
            }
            else
            {
                // テンポラリ変数の宣言
                string regR = RGB.Substring(0, 2);
                string regG = RGB.Substring(2, 2);
                string regB = RGB.Substring(4, 2);

                // 10進数への変換
                int dexR = Convert.ToInt32(regR, 16);
                // Convert.ToInt32 with base 16 accepts upper- or lower-case digits, so "1e" and
                // "1E" both give 30.
                int dexG = Convert.ToInt32(regG, 16);
                int dexB = Convert.ToInt32(regB, 16);

                // colorを定義
                Color color = Color.FromArgb(dexR, dexG, dexB);

                return color;
            }
        }

        /// <summary>
        /// font色取得
        /// </summary>
        /// <returns></returns>
        public Color GetFontColor()
        {
            // FontColorの要素を取得
            XmlNode FontColor = m_xmlDoc.SelectSingleNode("//xml_data/Design/FontColor");

            // Same RRGGBB parsing as GetBackColor, applied to Design/FontColor.
            string RGB = FontColor.InnerText;

            if (RGB.Equals(""))
            {
                return Color.Empty;
            }
            else
            {
                // テンポラリ変数の宣言
                string regR = RGB.Substring(0, 2);
                string regG = RGB.Substring(2, 2);
                string regB = RGB.Substring(4, 2);

                // 10進数への変換
                int dexR = Convert.ToInt32(regR, 16);
                int dexG = Convert.ToInt32(regG, 16);
                int dexB = Convert.ToInt32(regB, 16);

                // colorを定義
                Color color = Color.FromArgb(dexR, dexG, dexB);

                return color;
            }
        }

        /// <summary>
        /// ﾏｽﾀPC IPｱﾄﾞﾚｽを取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterIp()
        {
            // MainPCInfoのIpの要素を取得
            XmlNode masterPCIp_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_IP);
            // Every dot-separated part must parse as an int, or XMLFileControlException is thrown;
            // a part such as "x" throws.
            string s = masterPCIp_.InnerText;

            List<string> ipStrList = new List<string>(s.Split('.'));
            int ipToInt;

            if (s == "")
            {
                // Empty text is returned before the part check, so an unset IP is not an error.
                // Validated text is returned unchanged.
                return s;
            }
            else
            {
                foreach (string ipStr in ipStrList)
                {
                    if (! int.TryParse(ipStr, out ipToInt))
                    {
                        throw new XMLFileControlException();
                    }
                }
            }

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC ﾎｽﾄ名を取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterHost()
        {
            // MainPCInfoのHostの要素を取得
            XmlNode masterPCIp_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_HOST);
            // Host is returned without any check, unlike the Ip getter.
            string s = masterPCIp_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC ﾎﾟｰﾄNoを取得する
        /// </summary>
        /// <returns></returns>
        public int GetMasterPort()
        {
            // MainPCInfoのPortの要素を取得
            XmlNode masterPCPort_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_PORT);
            // Numeric getters share one rule: empty text returns -1 as a "not set" value. Other
            // text goes through int.Parse, which throws FormatException for non-numbers and
            // OverflowException beyond the Int32 range.
            string s = masterPCPort_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                return int.Parse(s);
            }
        }

        /// <summary>
        /// ﾏｽﾀPC IP設定状態を取得する
        /// </summary>
        /// <returns></returns>
        public int GetMasterStatus()
        {
            // MainPCInfoのLastStatusの要素を取得
            XmlNode masterPCStatus_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_LAST_STATUS);
            // LastStatus is stored as decimal text, written by SetMasterStatus with
            // status.ToString().
            string s = masterPCStatus_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                return int.Parse(s);
            }
        }

        /// <summary>
        /// ﾏｽﾀPC IP設定開始日時を取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterStartDate()
        {
            // MainPCInfoのSettingStartDateの要素を取得
            XmlNode masterPCStartDate_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_START_DATE);
            // Dates are stored and returned as plain strings; nothing here parses or checks their
            // format.
            string s = masterPCStartDate_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC IP設定終了日時を取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterEndDate()
        {
            // MainPCInfoのSettingEndDateの要素を取得
            XmlNode masterPCEndDate_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_END_DATE);
            string s = masterPCEndDate_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC IP設定IPアドレスを取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterSettingIP()
        {
            // MainPCInfoのSettingIPAddressの要素を取得
            XmlNode masterPCSettingIP_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_IP_ADDRESS);
            // The setting IP is kept as text and is not validated, unlike GetMasterIp.
            string s = masterPCSettingIP_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC IP設定ポート番号を取得する
        /// </summary>
        /// <returns></returns>
        public int GetMasterSettingPort()
        {
            // MainPCInfoのSettingPortの要素を取得
            XmlNode masterPCSettingPort_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_PORT_NO);
            string s = masterPCSettingPort_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                return int.Parse(s);
            }
        }

        /// <summary>
        /// ﾏｽﾀPC IP設定結果を取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterSettingResult()
        {
            // MainPCInfoのSettingResultの要素を取得
            XmlNode masterPCSettingResult_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_RESULT);
            string s = masterPCSettingResult_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC 最終IP設定成功日時を取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterSuccessDate()
        {
            // MainPCInfoのLastSuccessDateの要素を取得
            XmlNode masterPCSuccessDate_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_LAST_SUCCESS);
            // The success date is returned as stored, like the start and end dates.
            string s = masterPCSuccessDate_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC 使用済みDLﾌｧｲﾙ格納ﾌｫﾙﾀﾞ名を取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterDLDirectoryName()
        {
            // MainPCInfoのDownloadDirectoryの要素を取得
            XmlNode masterPCDirName_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_DIRECTORY);
            string s = masterPCDirName_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC DLﾌｧｲﾙ名を取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterDLFileName()
        {
            // MainPCInfoのDownloadFileNameの要素を取得
            XmlNode masterPCFileName_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_FILE);
            string s = masterPCFileName_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC 前回DLﾌｧｲﾙ名を取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterPreDLFileName()
        {
            // MainPCInfoのPreDownloadFileNameの要素を取得
            XmlNode masterPCFileName_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_FILE_ROLLBACK);
            // Reads the element named by NODENAME_PC_DOWNLOAD_FILE_ROLLBACK;
            // SetMasterPreDLFileName writes the same element.
            string s = masterPCFileName_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC DL元IPｱﾄﾞﾚｽを取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterDLSourceIP()
        {
            // MainPCInfoのDownloadSourceIPの要素を取得
            XmlNode masterPCFileName_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_SOURCE);
            string s = masterPCFileName_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC Csv download元ﾌｧｲﾙ名を取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterCsvSource()
        {
            // MainPCInfoのUpdateCsvSourceFileの要素を取得
            XmlNode masterCsvName_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_CSV_SOURCE_FILE);
            // CSV source file, destination file and destination directory are three separate
            // MainPCInfo elements, each returned as raw text without path checks.
            string s = masterCsvName_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC Csv download先ﾌｧｲﾙ名を取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterCsvDestination()
        {
            // MainPCInfoのUpdateCsvDestinationFileの要素を取得
            XmlNode masterCsvName_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_CSV_DESTINATION_FILE);
            string s = masterCsvName_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC Csv download先ﾌｫﾙﾀﾞを取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterCsvDestDir()
        {
            // MainPCInfoのUpdateCsvDestinationDirectoryの要素を取得
            XmlNode masterCsvName_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DESTINATION_DIRECTORY);
            string s = masterCsvName_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC NSPCDownload先Directoryを取得する
        /// </summary>
        /// <returns></returns>
        public string GetMasterAplDirrctory()
        {
            // MainPCInfoのApplicationProgramDirectoryの要素を取得
            XmlNode masterAplDir_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_APPLICATION_DIRECTORY);
            string s = masterAplDir_.InnerText;

            return s;
        }

        /// <summary>
        /// AgentPC実行時間を取得する
        /// </summary>
        /// <returns></returns>
        public int GetUpdateDelaySec()
        {
            // MainPCInfoのUpdateDelayの要素を取得
            XmlNode updateDelay_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_UPDATE_DELAY);
            string s = updateDelay_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                // Parsed with int.Parse; empty UpdateDelay returns -1 like the other numeric
                // getters.
                int delaysec = int.Parse(s);
                return delaysec;
            }
        }

        /// <summary>
        /// Csv export要否を取得する
        /// </summary>
        /// <returns></returns>
        public string GetCSVUse()
        {
            // MainPCInfoの要素を取得
            XmlNode CSVUse_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_CSV_SOURCE_USE);
            // Use flags such as CsvUse are returned as raw text; no boolean conversion happens
            // here.
            string s = CSVUse_.InnerText;

            return s;
        }

        /// <summary>
        /// Csv exportﾌｫﾙﾀﾞ名を取得する
        /// </summary>
        /// <returns></returns>
        public string GetCSVDirectory()
        {
            // MainPCInfoの要素を取得
            XmlNode CSVDir_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_CSV_SOURCE_FOLDER);
            // CsvDirectory and CsvFileName are separate elements; nothing here joins them into a
            // path.
            string s = CSVDir_.InnerText;

            return s;
        }

        /// <summary>
        /// ﾏｽﾀPC ExportCSVﾌｧｲﾙ名を取得する
        /// </summary>
        /// <returns></returns>
        public string GetCSVFileName()
        {
            // MainPCInfoのCsvFileNameの要素を取得
            XmlNode csvName_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_CSV_SOURCE_NAME);
            string s = csvName_.InnerText;

            return s;
        }

        /// <summary>
        /// CSVｺﾋﾟｰ結果を取得する
        /// </summary>
        /// <returns></returns>
        public int GetCSVCopyResult()
        {
            // MainPCInfoのCsvCopyResultの要素を取得
            XmlNode copyResult_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_CSV_COPY_RESULT);
            // SetCSVCopyResult stores -1 as empty text, so this returns -1 again and the value
            // round-trips.
            string s = copyResult_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                return int.Parse(s);
            }
        }

        /// <summary>
        /// Table export要否を取得する
        /// </summary>
        /// <returns></returns>
        public string GetTableExportUse()
        {
            // MainPCInfoの要素を取得
            XmlNode TableUse_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_TABLE_EXPORT_USE);
            string s = TableUse_.InnerText;

            return s;
        }

        /// <summary>
        /// Table exportﾌｫﾙﾀﾞ名を取得する
        /// </summary>
        /// <returns></returns>
        public string GetExportDirectory()
        {
            // MainPCInfoの要素を取得
            XmlNode ExportDir_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_EXPORT_FOLDER);
            // ExportDirectory and TableDirectory are separate elements, read by GetExportDirectory
            // and GetTableExportDirectory respectively.
            string s = ExportDir_.InnerText;

            return s;
        }

        /// <summary>
        /// Table exportﾌｫﾙﾀﾞ名を取得する
        /// </summary>
        /// <returns></returns>
        public string GetTableExportDirectory()
        {
            // MainPCInfoの要素を取得
            XmlNode ExportDir_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_EXPORT_TABLE_FOLDER);
            string s = ExportDir_.InnerText;

            return s;
        }

        /// <summary>
        /// エクスポートするテーブル数を取得する
        /// </summary>
        /// <returns></returns>
        public int GetTableCount()
        {
            // XMLの要素を取得
            XmlNode TableCount_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_TABLE_COUNT);
            // TableCount is read directly under xml_data, not under MainPCInfo. SetTableCount and
            // SetTableCount2 write this element in the two documents.
            string s = TableCount_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                return int.Parse(s);
            }
        }

        /// <summary>
        /// ASMバージョンチェック要否の取得
        /// </summary>
        /// <returns></returns>
        public string GetVersionCheckUse()
        {
            // MainPCInfoの要素を取得
            XmlNode verCheckUse_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_CYRETIX200_VERSION_CHECK);
            string s = verCheckUse_.InnerText;

            return s;
        }

        /// <summary>
        /// ASMback_fileのﾍｯﾀﾞｻｲｽﾞを取得する
        /// </summary>
        /// <returns></returns>
        public int GetASMbakHeaderSize()
        {
            // MainPCInfoの要素を取得
            XmlNode headerSize_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_CYRETIX_BACK_HEADER_SIZE);
            string s = headerSize_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                // BakFileHeaderSize is returned as parsed; empty gives -1.
                return int.Parse(s);
            }
        }

        /// <summary>
        /// ｻﾌﾞPC上限数を取得する
        /// </summary>
        /// <returns></returns>
        public int GetMaxSubPC()
        {
            // XMLの要素を取得
            XmlNode maxSubPC_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_SUB_PC_MAX);
            // SubPCMax sits directly under xml_data and returns -1 when empty.
            string s          = maxSubPC_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                return int.Parse(s);
            }
        }

        /// <summary>
        /// ｻﾌﾞPC登録数を取得する
        /// </summary>
        /// <returns></returns>
        public int GetSubPCCount()
        {
            // XMLの要素を取得
            XmlNode subPCCount_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_SUB_PC_COUNT);
            // The count is a stored number, separate from the SubPCConfiguration elements. This
            // reads what SetSubPCCount or SetSubPCCount2 wrote and does not count nodes.
            string s = subPCCount_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                return int.Parse(s);
            }
        }

        /// <summary>
        /// ｻﾌﾞPC名をﾘｽﾄに取得する
        /// </summary>
        /// <returns></returns>
        public XmlNodeList GetSubPCNameList()
        {
            // The XPath runs from the document node, so it returns every PCInformation element
            // anywhere that has a PCName child, in document order. The list is also cached in
            // subPCNameList.
            subPCNameList = m_xmlDoc.SelectNodes("descendant::PCInformation[PCName]");

            return subPCNameList;
        }

        /// <summary>
        /// ｻﾌﾞPC名をﾘｽﾄに取得する
        /// </summary>
        /// <returns></returns>
        public XmlNodeList GetSubPCNameList2()
        {
            // Same query on m_xmlDoc2, overwriting the cached list.
            subPCNameList = m_xmlDoc2.SelectNodes("descendant::PCInformation[PCName]");

            return subPCNameList;
        }

        /// <summary>
        /// ｻﾌﾞPC IPｱﾄﾞﾚｽを取得する
        /// </summary>
        /// <returns></returns>
        public string GetSubPCIp()
        {
            // サブPCXMLのIpの要素を取得
            XmlNode SubPCIp_ = subPCXml.SelectSingleNode(NODENAME_PC_SETTING + "/" + NODENAME_PC_IP);
            // The path is relative to subPCXml (PCSetting/Ip). The check matches GetMasterIp:
            // empty returns "", and each dot-separated part must be an int.
            string s = SubPCIp_.InnerText;

            List<string> ipStrList = new List<string>(s.Split('.'));
            int ipToInt;

            if (s == "")
            {
                return s;
            }
            else
            {
                foreach (string ipStr in ipStrList)
                {
                    if (!int.TryParse(ipStr, out ipToInt))
                    {
                        throw new XMLFileControlException();
                    }
                }
            }

            return s;
        }

        /// <summary>
        /// ｻﾌﾞPC ﾎｽﾄ名を取得する
        /// </summary>
        /// <returns></returns>
        public string GetSubPCHost()
        {
            // サブPCXMLのHostの要素を取得
            XmlNode SubPCIp_ = subPCXml.SelectSingleNode(NODENAME_PC_SETTING + "/" + NODENAME_PC_HOST);
            // Host is returned unchecked; MainDisplay.Communicate uses it only when Ip is empty.
            string s = SubPCIp_.InnerText;

            return s;
        }

        /// <summary>
        /// ｻﾌﾞPC ﾎﾟｰﾄNoを取得する
        /// </summary>
        /// <returns></returns>
        public int GetSubPCPort()
        {
            // サブPCXMLのPortの要素を取得
            XmlNode SubPCPort_ = subPCXml.SelectSingleNode(NODENAME_PC_SETTING + "/" + NODENAME_PC_PORT);
            // Empty Port returns -1. The value comes from PCSetting/Port, not from the
            // PCStatus/SettingPort that GetSubPCSettingPort reads.
            string s = SubPCPort_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                return int.Parse(s);
            }
        }

        /// <summary>
        /// ｻﾌﾞPC IP設定状態を取得する
        /// </summary>
        /// <returns></returns>
        public int GetSubPCStatus()
        {
            // サブPCXMLのLastStatusの要素を取得
            XmlNode SubPCStatus_ = subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_LAST_STATUS);
            // PCStatus/LastStatus holds the flag word MainDisplay stores from the reply. Empty
            // returns -1, which MainDisplay shows as not connected.
            string s = SubPCStatus_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                return int.Parse(s);
            }
        }

        /// <summary>
        /// ｻﾌﾞPC IP設定開始日時を取得する
        /// </summary>
        /// <returns></returns>
        public string GetSubPCStartDate()
        {
            // サブPCXMLのSettingStartDateの要素を取得
            XmlNode SubPCStartDate_ = subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_SET_START_DATE);
            // Status dates are stored as text exactly as received; nothing here validates them.
            string s = SubPCStartDate_.InnerText;

            return s;
        }

        /// <summary>
        /// ｻﾌﾞPC IP設定終了日時を取得する
        /// </summary>
        /// <returns></returns>
        public string GetSubPCEndDate()
        {
            // サブPCXMLのSettingEndDateの要素を取得
            XmlNode SubPCEndDate_ = subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_SET_END_DATE);
            string s = SubPCEndDate_.InnerText;

            return s;
        }

        /// <summary>
        /// ｻﾌﾞPC IP設定IPアドレスを取得する
        /// </summary>
        /// <returns></returns>
        public string GetSubPCSettingIP()
        {
            // サブPCXMLのSettingIPAddressの要素を取得
            XmlNode SubPCSettingIP_ = subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_SET_IP_ADDRESS);
            // SettingIPAddress is dotted text, as written by SetSubPCSettingIP.
            string s = SubPCSettingIP_.InnerText;

            return s;
        }

        /// <summary>
        /// ｻﾌﾞPC IP設定ポート番号を取得する
        /// </summary>
        /// <returns></returns>
        public int GetSubPCSettingPort()
        {
            // サブPCXMLのSettingPortの要素を取得
            XmlNode SubPCSettingPort_ = subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_SET_PORT_NO);
            // Empty gives -1. This reads PCStatus/SettingPort, which is distinct from the
            // PCSetting/Port used for connecting.
            string s = SubPCSettingPort_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                return int.Parse(s);
            }
        }

        /// <summary>
        /// ｻﾌﾞPC IP設定結果を取得する
        /// </summary>
        /// <returns></returns>
        public string GetSubPCSettingResult()
        {
            // サブPCXMLのSettingResultの要素を取得
            XmlNode SubPCSettingResult_ = subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_SET_RESULT);
            // The result text is what MainDisplay decoded from 4 reply bytes; it is returned as
            // stored.
            string s = SubPCSettingResult_.InnerText;

            return s;
        }

        /// <summary>
        /// ｻﾌﾞPC 最終IP設定成功日時を取得する
        /// </summary>
        /// <returns></returns>
        public string GetSubPCSuccessDate()
        {
            // サブPCXMLのLastSuccessDateの要素を取得
            XmlNode SubPCSuccessDate_ = subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_LAST_SUCCESS);
            string s = SubPCSuccessDate_.InnerText;

            return s;
        }

        /// <summary>
        /// LAN通信timeout値を取得する
        /// </summary>
        /// <returns></returns>
        public int GetCommuTimeout()
        {
            // Lan通信タイムアウトの要素を取得
            XmlNode commuTimeout_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_TIMEOUT);
            // Timeout, ProxyPort and RetryOut follow the -1-for-empty rule.
            string s               = commuTimeout_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                return int.Parse(s);
            }
        }

        /// <summary>
        /// LAN通信proxy_nameを取得する
        /// </summary>
        /// <returns></returns>
        public string GetCommuProxyName()
        {
            //lan通信プロキシ名称の要素を取得
            XmlNode commuProxyname_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_PROXYNAME);
            // ProxyName is returned as text; an empty value is not replaced with a default here.
            string s                = commuProxyname_.InnerText;

            return s;
        }

        /// <summary>
        /// LAN通信proxy_portを取得する
        /// </summary>
        /// <returns></returns>
        public int GetCommuProxyPort()
        {
            //lan通信プロキシポートの要素を取得
            XmlNode commuProxyport_     = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_PROXYPORT);
            string s = commuProxyport_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                // ReadXMLFile calls this during load, so non-numeric ProxyPort text fails early.
                return int.Parse(s);
            }
        }

        /// <summary>
        /// LAN通信RETRYアウト回数を取得
        /// </summary>
        /// <returns></returns>
        public int GetCommuRetryOutCount()
        {
            XmlNode commuRetryOut_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_RETRYOUT);
            // RetryOut follows the same -1-for-empty rule as Timeout.
            string s               = commuRetryOut_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                return int.Parse(s);
            }
        }

        /// <summary>
        /// ログレベル取得
        /// </summary>
        /// <returns>ログ出力レベル</returns>
        public int GetLogLevel()
        {
            XmlNode logLevel_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_LOGGING + "/" + NODENAME_LOG_LEVEL);
            string s          = logLevel_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                // The parsed number must be a defined LogCtrl.LogLevel member; Enum.IsDefined
                // accepts only exact member values. Any other integer throws
                // XMLFileControlException.
                int retLogLevel = int.Parse(s);

                //Enumに定義されていない値ならExceptionをthrow
                if (! Enum.IsDefined(typeof(LogCtrl.LogLevel), retLogLevel))
                {
                    throw new XMLFileControlException();
                }

                return retLogLevel;
            }
        }

        /// <summary>
        /// ログレベル（表示用）取得
        /// </summary>
        /// <returns>ログ出力レベル</returns>
        public int GetLogDspLevel()
        {
            XmlNode logLevel_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_LOGGING + "/" + NODENAME_LOG_DSPLEVEL);
            string s          = logLevel_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                // Same membership check for the display level.
                int retDspLogLevel = int.Parse(s);

                //Enumに定義されていない値ならExceptionをthrow
                if (! Enum.IsDefined(typeof(LogCtrl.LogLevel), retDspLogLevel))
                {
                    throw new XMLFileControlException();
                }

                return retDspLogLevel;
            }
        }

        /// <summary>
        /// ログ表示行数取得
        /// </summary>
        /// <returns>ログ表示行数</returns>
        public int GetLogDspLines()
        {
            XmlNode logDspLines_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_LOGGING + "/" + NODENAME_LOG_DSPLINES);
            string s             = logDspLines_.InnerText;

            if (s == "")
            {
                return -1;
            }
            else
            {
                // Values above MAX_LOG_DSPLINES throw, so 3000 passes and 3001 throws. Negative
                // numbers pass through, and ReadXMLFile treats them as not set.
                int dspLines = int.Parse(s);

                //最大表示行数を超過する場合には、Exceptionをthrow
                if (MAX_LOG_DSPLINES < dspLines)
                {
                    throw new XMLFileControlException();
                }

                return dspLines;
            }
        }

        /// <summary>
        /// 言語を保存する
        /// </summary>
        /// <param name="language">言語</param>
        public void SetLanguage(string language)
        {
                // Languageの要素を取得
                XmlNode language_ = m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_LANGUAGE);

                // 保存するテキスト
                language_.InnerText = language;
        }

        /// <summary>
        /// ログインIDを保存する
        /// </summary>
        /// <param name="loginID">ログインID</param>
        public void SetLoginID(string loginID)
        {

            // Encryption takes the UTF-8 bytes of loginID, runs AES in CBC mode with PKCS7 padding
            // using AES_KEY and AES_IV, and writes two uppercase hex digits per byte. Padding
            // always adds 1 to 16 bytes, so a 5-byte ID becomes 16 bytes (32 hex characters) and a
            // 16-byte ID becomes 32 bytes (64 characters).
            byte[] loginID2;
            // Starts as null. String concatenation treats null as empty, and the ciphertext is
            // never empty, so the final value is always a complete hex string.
            string loginIDCh = null;
            #region<<ログインID暗号化処理>>

            //文字列を格納する変数を追加
            byte[] loginID1 = Encoding.UTF8.GetBytes(loginID);
            
            //変換した文字列を格納する変数をインスタンス化
            AesCryptoServiceProvider cryptoProvider = new AesCryptoServiceProvider();

            //使用したアルゴリズムのブロック サイズ
            cryptoProvider.BlockSize = 128;

            //使用したアルゴリズムのキー サイズ
            cryptoProvider.KeySize = 128;

            //初期化ベクトル
            cryptoProvider.IV = System.Text.Encoding.UTF8.GetBytes(AES_IV);

            //共通鍵
            cryptoProvider.Key = System.Text.Encoding.UTF8.GetBytes(AES_KEY);

            //暗号化モード
            cryptoProvider.Mode = CipherMode.CBC;

            //パディングモード
            cryptoProvider.Padding = PaddingMode.PKCS7;

            // 暗号化実施
            using (ICryptoTransform encryptor = cryptoProvider.CreateEncryptor())
            {
                // TransformFinalBlock encrypts the whole input at once and appends the padding, so
                // the output length is the next multiple of 16 above the input length.
                loginID2 = encryptor.TransformFinalBlock(loginID1, 0, loginID1.Length);
            }

            cryptoProvider.Dispose();          

            foreach (byte loginAns in loginID2)
            {
                // X2 gives two uppercase digits per byte, so 0x0A becomes "0A"; this is the form
                // GetLoginID splits back into bytes.
                loginIDCh += loginAns.ToString("X2");
            }
            #endregion             

            // Idの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_USERACCT + "/" + NODENAME_LOGIN_ID).InnerText = loginIDCh;

        }

        /// <summary>
        /// ログインパスワードを保存する
        /// </summary>
        /// <param name="password">ログインパスワード</param>
        public void SetLoginPassword(string password)
        {
            // Same encryption as SetLoginID. The hex result replaces UserAccount/Password in
            // m_xmlDoc only, so a SaveXMLDoc call is needed to persist it.
            byte[] password2;
            string password3 = null;
            #region<<文字列暗号>>

            //文字列を格納する変数を追加
            byte[] password1 = Encoding.UTF8.GetBytes(password);

            //変換した文字列を格納する変数をインスタンス化
            AesCryptoServiceProvider cryptoProvider = new AesCryptoServiceProvider();

            //使用したアルゴリズムのブロック サイズ
            cryptoProvider.BlockSize = 128;

            //使用したアルゴリズムのキー サイズ
            cryptoProvider.KeySize = 128;

            //初期化ベクトル
            cryptoProvider.IV = System.Text.Encoding.UTF8.GetBytes(AES_IV);

            //共通鍵
            cryptoProvider.Key = System.Text.Encoding.UTF8.GetBytes(AES_KEY);

            //暗号化モード
            cryptoProvider.Mode = CipherMode.CBC;

            //パディングモード
            cryptoProvider.Padding = PaddingMode.PKCS7;

            // 暗号化実施
            using (ICryptoTransform encryptor = cryptoProvider.CreateEncryptor())
            {
                // Same padding rule: an 8-byte password encrypts to one 16-byte block, i.e. 32 hex
                // characters.
                password2 = encryptor.TransformFinalBlock(password1, 0, password1.Length);
            }
            cryptoProvider.Dispose();

            foreach (byte loginAns in password2)
            {
                password3 += loginAns.ToString("X2");
            }
            #endregion


            // Passwordの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_USERACCT + "/" + NODENAME_LOGIN_PASSWORD).InnerText = password3;
        }

        /// <summary>
        /// ﾏｽﾀPC IPｱﾄﾞﾚｽを保存する
        /// </summary>
        /// <param name="ip">ｱﾄﾞﾚｽ</param>
        public void SetMasterIp(string ip)
        {
            // MainPCInfoのIpの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_IP).InnerText = ip;
        }

        /// <summary>
        /// ﾏｽﾀPC ﾎｽﾄ名を保存する
        /// </summary>
        /// <param name="host">ﾎｽﾄ名</param>
        public void SetMasterHost(string host)
        {
            // MainPCInfoのHostの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_HOST).InnerText = host;
        }

        /// <summary>
        /// ﾏｽﾀPC ﾎﾟｰﾄNoを保存する
        /// </summary>
        /// <param name="port">ﾎﾟｰﾄNo</param>
        public void SetMasterPort(int port)
        {
            // MainPCInfoのPortの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_PORT).InnerText = port.ToString();
        }

        /// <summary>
        /// ﾏｽﾀPC IP設定状態を保存する
        /// </summary>
        /// <param name="status">IP設定状態</param>
        public void SetMasterStatus(int status)
        {
            // MainPCInfoのLastStatusの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_LAST_STATUS).InnerText = status.ToString();
        }

        /// <summary>
        /// ﾏｽﾀPC IP設定開始日時を保存する
        /// </summary>
        /// <param name="startDate">IP設定開始日時</param>
        public void SetMasterStartDate(string startDate)
        {
            // MainPCInfoのSettingStartDateの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_START_DATE).InnerText = startDate;
        }

        /// <summary>
        /// ﾏｽﾀPC IP設定終了日時を保存する
        /// </summary>
        /// <param name="endDate">IP設定終了日時</param>
        public void SetMasterEndDate(string endDate)
        {
            // MainPCInfoのSettingEndDateの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_END_DATE).InnerText = endDate;
        }

        /// <summary>
        /// ﾏｽﾀPC IP設定IPアドレスを保存する
        /// </summary>
        /// <param name="settingIP">IP設定IPアドレス</param>
        public void SetMasterSettingIP(string settingIP)
        {
            // MainPCInfoのSettingIPAddressの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_IP_ADDRESS).InnerText = settingIP;
        }

        /// <summary>
        /// ﾏｽﾀPC IP設定ポート番号を保存する
        /// </summary>
        /// <param name="settingPort">IP設定ポート番号</param>
        public void SetMasterSettingPort(int settingPort)
        {
            // MainPCInfoのSettingPortの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_PORT_NO).InnerText = settingPort.ToString();
        }

        /// <summary>
        /// ﾏｽﾀPC IP設定結果を保存する
        /// </summary>
        /// <param name="settingResult">IP設定結果</param>
        public void SetMasterSettingResult(string settingResult)
        {
            // MainPCInfoのSettingResultの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_RESULT).InnerText = settingResult;
        }

        /// <summary>
        /// ﾏｽﾀPC 最終IP設定成功日時を保存する
        /// </summary>
        /// <param name="successDate">最終IP設定成功日時</param>
        public void SetMasterSuccessDate(string successDate)
        {
            // MainPCInfoのLastSuccessDateの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_LAST_SUCCESS).InnerText = successDate;
        }

        /// <summary>
        /// ﾏｽﾀPC 使用済みﾌｧｲﾙ格納ﾌｫﾙﾀﾞ名を保存する
        /// </summary>
        /// <param name="downloadDirectory">使用済みﾌｧｲﾙ格納ﾌｫﾙﾀﾞ名</param>
        public void SetMasterDLDirectoryName(string downloadDirectory)
        {
            // MainPCInfoのDownloadDirectoryの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_DIRECTORY).InnerText = downloadDirectory;
        }

        /// <summary>
        /// ﾏｽﾀPC DLﾌｧｲﾙ名を保存する
        /// </summary>
        /// <param name="downloadName">DLﾌｧｲﾙ名</param>
        public void SetMasterDLFileName(string downloadName)
        {
            // MainPCInfoのDownloadFileNameの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_FILE).InnerText = downloadName;
        }

        /// <summary>
        /// ﾏｽﾀPC 前回DLﾌｧｲﾙ名を保存する
        /// </summary>
        /// <param name="downloadName">前回DLﾌｧｲﾙ名</param>
        public void SetMasterPreDLFileName(string downloadName)
        {
            // MainPCInfoのPreDownloadFileNameの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_FILE_ROLLBACK).InnerText = downloadName;
        }

        /// <summary>
        /// ﾏｽﾀPC DL元IPｱﾄﾞﾚｽを保存する
        /// </summary>
        /// <param name="downloadIP">DL元IPｱﾄﾞﾚｽ</param>
        public void SetMasterDLSourceIP(string downloadIP)
        {
            // MainPCInfoのDownloadSourceIPの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_SOURCE).InnerText = downloadIP;
        }

        /// <summary>
        /// ﾏｽﾀPC Download元ﾌｧｲﾙ名を保存する
        /// </summary>
        /// <param name="sourceFile">Download元ﾌｧｲﾙ名</param>
        public void SetMasterCsvSource(string sourceFile)
        {
            // MainPCInfoのUpdateCsvSourceFileの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_CSV_SOURCE_FILE).InnerText = sourceFile;
        }

        /// <summary>
        /// ﾏｽﾀPC Download先ﾌｧｲﾙ名を保存する
        /// </summary>
        /// <param name="destinationFile">Download先ﾌｧｲﾙ名</param>
        public void SetMasterCsvDestination(string destinationFile)
        {
            // MainPCInfoのUpdateCsvDestinationFileの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_CSV_DESTINATION_FILE).InnerText = destinationFile;
        }

        /// <summary>
        /// ﾏｽﾀPC Download先ﾌｫﾙﾀﾞを保存する
        /// </summary>
        /// <param name="destinationDir">Download先ﾌｫﾙﾀﾞ</param>
        public void SetMasterCsvDestDir(string destinationDir)
        {
            // MainPCInfoのUpdateCsvDestinationDirectoryの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DESTINATION_DIRECTORY).InnerText = destinationDir;
        }

        /// <summary>
        /// ﾏｽﾀPC DownloadFile出力Directoryを保存する
        /// </summary>
        /// <param name="applicationDir">DownloadFile出力Directory</param>
        public void SetMasterAplDirrctory(string applicationDir)
        {
            // MainPCInfoのApplicationProgramDirectoryの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_APPLICATION_DIRECTORY).InnerText = applicationDir;
        }

        /// <summary>
        /// Csv export directoryを保存する
        /// </summary>
        /// <param name="csvDirectory">Csv exportDirectory</param>
        public void SetCSVDirectory(string csvDirectory)
        {
            // MainPCInfoのCsvDirectoryの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_CSV_SOURCE_FOLDER).InnerText = csvDirectory;
        }

        /// <summary>
        /// ﾏｽﾀPC ExportCsvﾌｧｲﾙ名を保存する
        /// </summary>
        /// <param name="csvFileName">ExportCsvﾌｧｲﾙ名</param>
        public void SetCSVFileName(string csvFileName)
        {
            // MainPCInfoのCsvFileNameの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_CSV_SOURCE_NAME).InnerText = csvFileName;
        }

        /// <summary>
        /// CSVｺﾋﾟｰ結果を保存する
        /// </summary>
        /// <param name="copyResult">CSVｺﾋﾟｰ結果</param>
        public void SetCSVCopyResult(int copyResult)
        {
            // MainPCInfoのCsvCopyResultの要素を取得
            if (copyResult == -1)
            {
                // -1 is stored as empty text, so GetCSVCopyResult maps it back to -1. Any other
                // value is stored as its decimal text.
                m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_CSV_COPY_RESULT).InnerText = "";
            }
            else
            {
                m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_CSV_COPY_RESULT).InnerText = copyResult.ToString();
            }

        }

        /// <summary>
        /// Table export要否を設定する
        /// </summary>
        /// <param name="tableExport">Table export要否</param>
        public void SetTableExportUse(string tableExport)
        {
            // MainPCInfoの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_TABLE_EXPORT_USE).InnerText = tableExport;
        }

        /// <summary>
        /// Export directoryを保存する
        /// </summary>
        /// <param name="exportDirectory">Export directory</param>
        public void SetExportDirectory(string exportDirectory)
        {
            // MainPCInfoのExportDirectoryの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_EXPORT_FOLDER).InnerText = exportDirectory;
        }
        /// <summary>
        /// Table export directoryを保存する
        /// </summary>
        /// <param name="tableDirectory">Table export directory</param>
        public void SetTableExportDirectory(string tableDirectory)
        {
            // MainPCInfoのTableDirectoryの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_EXPORT_TABLE_FOLDER).InnerText = tableDirectory;
        }
        /// <summary>
        /// ﾃｰﾌﾞﾙ数を保存する
        /// </summary>
        /// <param name="tableCount">ﾃｰﾌﾞﾙ数</param>
        public void SetTableCount(int tableCount)
        {
            // TableCountの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_TABLE_COUNT).InnerText = tableCount.ToString();
        }

        /// <summary>
        /// ﾃｰﾌﾞﾙ数を保存する
        /// </summary>
        /// <param name="tableCount">ﾃｰﾌﾞﾙ数</param>
        public void SetTableCount2(int tableCount)
        {
            // TableCountの要素を取得
            m_xmlDoc2.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_TABLE_COUNT).InnerText = tableCount.ToString();
        }

        /// <summary>
        /// ｻﾌﾞPC数を保存する
        /// </summary>
        /// <param name="subPCCount">ｻﾌﾞPC数</param>
        public void SetSubPCCount(int subPCCount)
        {
            // 要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_SUB_PC_COUNT).InnerText = subPCCount.ToString();
        }

        /// <summary>
        /// ｻﾌﾞPC数を保存する
        /// </summary>
        /// <param name="subPCCount">ｻﾌﾞPC数</param>
        public void SetSubPCCount2(int subPCCount)
        {
            // 要素を取得
            m_xmlDoc2.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_SUB_PC_COUNT).InnerText = subPCCount.ToString();
        }

        /// <summary>
        /// ｻﾌﾞPC XMLを保存する
        /// </summary>
        /// <param name="subPCName">ｻﾌﾞPC名</param>
        public void SetSubPCXml(string subPCName)
        {
            // Searches m_xmlDoc from its root element; a name with no match leaves subPCXml null.
            XmlNode top = m_xmlDoc.DocumentElement;
            // FindSubPCConfig returns the SubPCConfiguration element itself, so relative paths
            // such as PCSetting/Ip resolve from it.
            subPCXml = FindSubPCConfig(top, subPCName);
        }
        /// <summary>
        /// ｻﾌﾞPC XMLを保存する
        /// </summary>
        /// <param name="subPCName">ｻﾌﾞPC名</param>
        public void SetSubPCXml2(string subPCName)
        {
            // Same search in m_xmlDoc2. Later SetSubPC calls then edit m_xmlDoc2, which only
            // SaveXMLDoc2 writes to the file.
            XmlNode top = m_xmlDoc2.DocumentElement;
            subPCXml = FindSubPCConfig(top, subPCName);
        }

        /// <summary>
        /// 指定したｻﾌﾞPC名を持つｻﾌﾞPC設定ノードを検索する
        /// </summary>
        /// <param name="top">検索開始ノード</param>
        /// <param name="subPCName">ｻﾌﾞPC名</param>
        /// <returns>見つからなければnull</returns>
        private static XmlNode FindSubPCConfig(XmlNode top, string subPCName)
        {
            // A null name is compared as "", so it matches only a PCName whose text is empty.
            string name = subPCName ?? "";
            // Every SubPCConfiguration below top is scanned in document order, and within each one
            // every PCInformation/PCName. The first match returns the whole configuration, so with
            // duplicate names the earliest entry wins.
            foreach (XmlNode config in top.SelectNodes("descendant::" + NODENAME_SUB_PC_CONFIG))
            {
                foreach (XmlNode pcName in config.SelectNodes(NODENAME_PC_INFORMATION + "/" + NODENAME_PC_NAME))
                {
                    if (pcName.InnerText == name)
                    {
                        return config;
                    }
                }
            }
            // A null result becomes subPCXml, so later sub-PC calls throw until a matching name is
            // selected.
            return null;
        }

        /// <summary>
        /// ｻﾌﾞPC XML作成
        /// </summary>
        public void MakeSubPCXml()
        {
            // Copies the template file's root element into SubPCConfigList of m_xmlDoc2. The new
            // entry exists only in memory until SaveXMLDoc2.
            XmlNode top = m_xmlDoc2.DocumentElement;
            // A missing SubPCConfigList gives null here, and the AppendChild below then throws
            // NullReferenceException.
            XmlNode subPC = top.SelectSingleNode("//xml_data/SubPCConfigList");
            XmlDocument SubXmlDoc = new XmlDocument();
            // The template is reloaded from SUBPCXML_PATH on every call, so each call appends a
            // fresh, independent copy.
            SubXmlDoc.Load(SUBPCXML_PATH);
            // ImportNode with deep = true copies the whole subtree into m_xmlDoc2, since a node
            // owned by another XmlDocument cannot be appended directly.
            XmlNode newSubPC = m_xmlDoc2.ImportNode(SubXmlDoc.DocumentElement, true);
            // AppendChild places the new entry after the existing ones, making it last in document
            // order for GetSubPCNameList2 and DelSubPCXml.
            subPC.AppendChild(newSubPC);
        }

        /// <summary>
        /// ｻﾌﾞPC XML削除
        /// </summary>
        public void DelSubPCXml(string subPCName)
        {
            // -1 means no match, and nothing is removed in that case.
            int searchIndex = -1;
            XmlElement top = m_xmlDoc2.DocumentElement;
            // Resolved relative to the root element, so SubPCConfigList must be a direct child of
            // xml_data for the RemoveChild below to work.
            XmlNode subPC = top.SelectSingleNode(NODENAME_SUB_PC_LIST);
            // Both lists hold every matching element under the root in document order. Position i
            // in the name list is paired with position i in this configuration list, which holds
            // only when each configuration has exactly one PCName and no PCName appears outside
            // them.
            XmlNodeList subPCList = top.GetElementsByTagName(NODENAME_SUB_PC_CONFIG);
            // This local shadows the subPCNameList field, so the cached list from GetSubPCNameList
            // is left as it was.
            XmlNodeList subPCNameList = top.GetElementsByTagName(NODENAME_PC_NAME);

            // With names A, B and C in order, deleting "B" stops at index 1 and removes the second
            // SubPCConfiguration. Only the first equal name is used.
            for (int i = 0; i <subPCNameList.Count; i++)
            {
                // The comparison is exact and case-sensitive on the element's full InnerText.
                if (subPCName == subPCNameList[i].InnerText)
                {
                    searchIndex = i;
                    break;
                }
            }

            if (searchIndex >= 0)
            {
                // RemoveChild throws ArgumentException if that configuration is not a direct child
                // of SubPCConfigList.
                subPC.RemoveChild(subPCList.Item(searchIndex));
            }
        }

        /// <summary>
        /// ｻﾌﾞPC名を保存する
        /// </summary>
        /// <param name="pcName">ｻﾌﾞPC名</param>
        public void SetSubPCName(string pcName)
        {
            // サブPCXMLのPCNameの要素を取得
            subPCXml.SelectSingleNode(NODENAME_PC_INFORMATION + "/" + NODENAME_PC_NAME).InnerText = pcName;
        }

        /// <summary>
        /// ｻﾌﾞPC IPｱﾄﾞﾚｽを保存する
        /// </summary>
        /// <param name="ip">ｱﾄﾞﾚｽ</param>
        public void SetSubPCIp(string ip)
        {
            // サブPCXMLのIpの要素を取得
            subPCXml.SelectSingleNode(NODENAME_PC_SETTING + "/" + NODENAME_PC_IP).InnerText = ip;
        }

        /// <summary>
        /// ｻﾌﾞPC ﾎｽﾄ名を保存する
        /// </summary>
        /// <param name="host">ﾎｽﾄ名</param>
        public void SetSubPCHost(string host)
        {
            // サブPCXMLのHostの要素を取得
            subPCXml.SelectSingleNode(NODENAME_PC_SETTING + "/" + NODENAME_PC_HOST).InnerText = host;
        }

        /// <summary>
        /// ｻﾌﾞPC ﾎﾟｰﾄNoを保存する
        /// </summary>
        /// <param name="port">ﾎﾟｰﾄNo</param>
        public void SetSubPCPort(int port)
        {
            // サブPCXMLのPortの要素を取得
            subPCXml.SelectSingleNode(NODENAME_PC_SETTING + "/" + NODENAME_PC_PORT).InnerText = port.ToString();
        }

        /// <summary>
        /// ｻﾌﾞPC IP設定状態を保存する
        /// </summary>
        /// <param name="status">IP設定状態</param>
        public void SetSubPCStatus(int status)
        {
            // サブPCXMLのLastStatusの要素を取得
            subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_LAST_STATUS).InnerText = status.ToString();
        }

        /// <summary>
        /// ｻﾌﾞPC IP設定開始日時を保存する
        /// </summary>
        /// <param name="startDate">IP設定開始日時</param>
        public void SetSubPCStartDate(string startDate)
        {
            // サブPCXMLのSettingStartDateの要素を取得
            subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_SET_START_DATE).InnerText = startDate;
        }

        /// <summary>
        /// ｻﾌﾞPC IP設定終了日時を保存する
        /// </summary>
        /// <param name="endDate">IP設定終了日時</param>
        public void SetSubPCEndDate(string endDate)
        {
            // サブPCXMLのSettingEndDateの要素を取得
            subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_SET_END_DATE).InnerText = endDate;
        }

        /// <summary>
        /// ｻﾌﾞPC IP設定IPアドレスを保存する
        /// </summary>
        /// <param name="settingIP">IP設定IPアドレス</param>
        public void SetSubPCSettingIP(string settingIP)
        {
            // サブPCXMLのSettingIPAddressの要素を取得
            subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_SET_IP_ADDRESS).InnerText = settingIP;
        }

        /// <summary>
        /// ｻﾌﾞPC IP設定ポート番号を保存する
        /// </summary>
        /// <param name="settingPort">IP設定ポート番号</param>
        public void SetSubPCSettingPort(int settingPort)
        {
            // サブPCXMLのSettingPortの要素を取得
            subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_SET_PORT_NO).InnerText = settingPort.ToString();
        }

        /// <summary>
        /// ｻﾌﾞPC IP設定結果を保存する
        /// </summary>
        /// <param name="settingResult">IP設定結果</param>
        public void SetSubPCSettingResult(string settingResult)
        {
            // サブPCXMLのSettingResultの要素を取得
            subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_SET_RESULT).InnerText = settingResult;
        }

        /// <summary>
        /// ｻﾌﾞPC 最終IP設定成功日時を保存する
        /// </summary>
        /// <param name="successDate">最終IP設定成功日時</param>
        public void SetSubPCSuccessDate(string successDate)
        {
            // サブPCXMLのLastSuccessDateの要素を取得
            subPCXml.SelectSingleNode(NODENAME_PC_STATUS + "/" + NODENAME_PC_LAST_SUCCESS).InnerText = successDate;
        }

        /// <summary>
        /// LAN通信timeout値を保存する
        /// </summary>
        /// <param name="Timeout">lan通信のtimeout値</param>
        public void SetCommuTimeout(int Timeout)
        {
            // Lan通信タイムアウトの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_TIMEOUT).InnerText = Timeout.ToString();
        }

        /// <summary>
        /// LAN通信proxy_nameを保存する
        /// </summary>
        /// <param name="proxyName">プロキシ名称</param>
        public void SetCommuProxyName(string proxyName)
        {
            //lan通信プロキシ名称の要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_PROXYNAME).InnerText = proxyName;
        }

        /// <summary>
        /// LAN通信proxy_portを保存する
        /// </summary>
        /// <param name="proxyPort">プロキシポートNO</param>
        public void SetCommuProxyPort(int proxyPort)
        {
            //lan通信プロキシポートの要素を取得
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_PROXYPORT).InnerText = proxyPort.ToString();
        }

        /// <summary>
        /// LAN通信RETRYアウト回数を保存
        /// </summary>
        /// <param name="retryOut">リトライアウト回数</param>
        public void SetCommuRetryOutCount(int retryOut)
        {
            // Stored as decimal text, which GetCommuRetryOutCount parses back.
            m_xmlDoc.SelectSingleNode(NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_RETRYOUT).InnerText = retryOut.ToString();
        }

        /// <summary>
        /// ログレベル設定
        /// </summary>
        /// <param name="level">ログ出力レベル</param>
        public void SetLogLevel(LogCtrl.LogLevel level)
        {
            // Stores the enum's underlying integer, which GetLogLevel parses and checks with
            // Enum.IsDefined.
            int convertedLevel = (int)level;
            // ログレベルをセット
            m_xmlDoc.SelectSingleNode(
                NODENAME_TOP +
                "/" + NODENAME_LOGGING +
                "/" + NODENAME_LOG_LEVEL
            ).InnerText = convertedLevel.ToString();
        }

        /// <summary>
        /// ログレベル設定(表示用）
        /// </summary>
        /// <param name="dspLevel">ログ出力レベル</param>
        public void SetLogDspLevel(LogCtrl.LogLevel dspLevel)
        {
            // Same integer storage for the display level read by GetLogDspLevel.
            int convertedLevel = (int)dspLevel;
            // ログレベルをセット
            m_xmlDoc.SelectSingleNode(
                NODENAME_TOP +
                "/" + NODENAME_LOGGING +
                "/" + NODENAME_LOG_DSPLEVEL
            ).InnerText = convertedLevel.ToString();
        }

        /// <summary>
        /// ログ表示行数設定
        /// </summary>
        /// <param name="dspLines">ログ表示行数</param>
        public void SetLogDspLines(int dspLines)
        {
            // ログ表示行数をセット
            m_xmlDoc.SelectSingleNode(
                NODENAME_TOP +
                "/" + NODENAME_LOGGING +
                "/" + NODENAME_LOG_DSPLINES
            ).InnerText = dspLines.ToString();
        }

        /// <summary>
        /// XMLを保存する
        /// </summary>
        public void SaveXMLDoc()
        {
            // XMLファイルを保存する
            m_xmlDoc.Save(XMLFILE_PATH);
        }

        /// <summary>
        /// XMLを保存する
        /// </summary>
        public void SaveXMLDoc2()
        {
            // XMLファイルを保存する
            m_xmlDoc2.Save(XMLFILE_PATH);
        }
        #endregion
    }
}
