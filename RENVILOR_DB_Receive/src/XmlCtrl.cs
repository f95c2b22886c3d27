/*
 * Loads one XML settings file into two independent XmlDocument copies and exposes typed getters
 * and setters over fixed XPath locations under the xml_data root. The login ID and password are
 * held as uppercase hex text of AES-CBC ciphertext and are converted on each get and set. Per-PC
 * entries are reached by first choosing one SubPCConfiguration with SetSubPCXml or SetSubPCXml2,
 * after which the SubPC getters and setters act on that node. Setters change only memory;
 * SaveXMLDoc or SaveXMLDoc2 writes the whole matching copy back over the same file, so the copy
 * saved last decides what the file holds.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Security.Cryptography;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RENVILOR_DB_Receive
{
    /// <summary>
    /// Each instance keeps its own two documents and its own selected sub-PC node, so two instances
    /// over the same file see each other's changes only after one saves and the other reloads.
    /// </summary>
    public class XmlCtrl
    {
        /// <summary>
        /// Chosen once in the constructor and used by every save and by ReadXMLFile1/ReadXMLFile2;
        /// ReadXMLFile(string) loads from its argument instead, but both save methods still write
        /// to this field.
        /// </summary>
        private string xmlPath;
        /// <summary>
        /// Copy used by the general getters and setters, including SetXmlText and GetXmlText2; only
        /// SaveXMLDoc writes it to disk.
        /// </summary>
        XmlDocument m_xmlDoc;
        /// <summary>
        /// Parsed separately from the same file and used by the ...2 methods, MakeSubPCXml and
        /// DelSubPCXml; only SaveXMLDoc2 writes it. Edits made here cannot be seen through m_xmlDoc
        /// until that copy is reloaded.
        /// </summary>
        XmlDocument m_xmlDoc2;      // XMLターゲットNo.登録用の定義

        // デフォルト値
        private const string DEFAULT_LANGUAGE = "Japanese";
        /// <summary>
        /// In the RRGGBB hex form that GetBackColor and GetFontColor parse.
        /// </summary>
        private const string DEFAULT_DESIGN_BACKCOLOR_ = "404040";
        private const string DEFAULT_DESIGN_FONTCOLOR_ = "FFFFFF";
        private const string DEFAULT_LOGIN_PASSWORD = "<default-login-password>";
        private const string DEFAULT_MASTER_PC_IP = "192.168.0.250";
        private const string DEFAULT_REC_ID = "ADMIN";
        private const string DEFAULT_REC_PASSWORD = "<default-password>";
        private const int DEFAULT_REC_HTTPPORT = 80;
        private const int DEFAULT_REC_FTPPORT = 25;
        private const string DEFAULT_COMMU_HTTPTIMEOUT = "";
        private const string DEFAULT_COMMU_PROXYNAME = "";
        private const string DEFAULT_COMMU_PROXYPORT = "";
        private const string DEFAULT_SAVE_PASSWORDE = "";
        private const string DEFAULT_SAVE_FILTER = "7FBF";
        private const int DEFAULT_SAVE_WAITTIME = 10;
        /// <summary>
        /// ReadXMLFile writes this value when the stored Logging/Level element is empty.
        /// </summary>
        private const LogCtrl.LogLevel DEFAULT_LOG_LEVEL = LogCtrl.LogLevel.debug;
        /// <summary>
        /// ReadXMLFile writes this value when the stored Logging/DspLevel element is empty.
        /// </summary>
        private const LogCtrl.LogLevel DEFAULT_LOG_DSPLEVEL = LogCtrl.LogLevel.info;
        /// <summary>
        /// Equal to MAX_LOG_DSPLINES, so this default always passes the upper-bound check in
        /// GetLogDspLines.
        /// </summary>
        private const int DEFAULT_LOG_DSPLINES = 3000;

        // RENVILOR_Agent.xmlのXPATHノード名
        private const string NODENAME_TOP = "//xml_data";
        /// <summary>
        /// The element names below are joined to NODENAME_TOP with '/' to build absolute XPath
        /// paths; each typed getter and setter expects its element to exist and throws
        /// NullReferenceException when SelectSingleNode finds nothing.
        /// </summary>
        private const string NODENAME_LANGUAGE = "Language";
        private const string NODENAME_DESIGN = "Design";
        private const string NODENAME_DESIGN_BACKCOLOR = "BackColor";
        private const string NODENAME_DESIGN_FONTCOLOR = "FontColor";
        private const string NODENAME_DESIGN_TASKTRAY_ICON = "IconDisplay";

        private const string NODENAME_USERACCT = "UserAccount";
        private const string NODENAME_LOGIN_ID = "Id";
        private const string NODENAME_LOGIN_PASSWORD = "Password";
        private const string NODENAME_LOGIN_PROCESS = "LoginDialog";

        private const string NODENAME_MAIN_PC_INFO = "MainPCInfo";
        /// <summary>
        /// Also used relative to a selected SubPCConfiguration, under PCSetting, by the SubPC
        /// getters and setters.
        /// </summary>
        private const string NODENAME_PC_IP = "Ip";
        private const string NODENAME_PC_HOST = "Host";
        private const string NODENAME_PC_PORT = "Port";

        private const string NODENAME_SUB_PC_MAX = "SubPCMax";
        private const string NODENAME_SUB_PC_COUNT = "SubPCCount";
        private const string NODENAME_SUB_PC_LIST = "SubPCConfigList";
        /// <summary>
        /// The per-PC element that SetSubPCXml looks up by name and that DelSubPCXml picks by
        /// position.
        /// </summary>
        private const string NODENAME_SUB_PC_CONFIG = "SubPCConfiguration";
        private const string NODENAME_PC_INFORMATION = "PCInformation";
        /// <summary>
        /// The key used to pick a SubPCConfiguration; names are compared as exact, case-sensitive
        /// strings.
        /// </summary>
        private const string NODENAME_PC_NAME = "PCName";
        private const string NODENAME_PC_SETTING = "PCSetting";

        private const string NODENAME_PC_STATUS = "PCStatus";
        /// <summary>
        /// These status names appear directly under MainPCInfo for the main PC and under PCStatus
        /// inside each SubPCConfiguration.
        /// </summary>
        private const string NODENAME_PC_LAST_STATUS = "LastStatus";
        private const string NODENAME_PC_SET_START_DATE = "SettingStartDate";
        private const string NODENAME_PC_SET_END_DATE = "SettingEndDate";
        private const string NODENAME_PC_SET_IP_ADDRESS = "SettingIPAddress";
        private const string NODENAME_PC_SET_PORT_NO = "SettingPort";
        private const string NODENAME_PC_SET_RESULT = "SettingResult";
        private const string NODENAME_PC_LAST_SUCCESS = "LastSuccessDate";

        private const string NODENAME_PC_DOWNLOAD_PARENT_DIRECTORY = "ParentDownloadDirectory";
        private const string NODENAME_PC_DOWNLOAD_DIRECTORY = "DownloadDirectory";
        private const string NODENAME_PC_DOWNLOAD_DIRECTORY_ROLLBACK = "PreDownloadDirectory";
        private const string NODENAME_PC_DOWNLOAD_DIRECTORY_DELETE = "DelDownloadDirectory";
        private const string NODENAME_PC_DOWNLOAD_DIRECTORY_FOR_CHECK = "CheckDownloadDirectory";

        private const string NODENAME_PC_DOWNLOAD_FILE = "DownloadFileName";
        private const string NODENAME_PC_DOWNLOAD_FILE_ROLLBACK = "PreDownloadFileName";
        private const string NODENAME_PC_DOWNLOAD_TABLE_FILE_DIRECTORY = "TableDirectory";
        private const string NODENAME_PC_DOWNLOAD_SOURCE = "DownloadSourceIP";

        private const string NODENAME_PC_CSV_SOURCE_FILE = "UpdateCsvSourceFile";
        private const string NODENAME_PC_CSV_DESTINATION_FILE = "UpdateCsvDestinationFile";
        private const string NODENAME_PC_DESTINATION_DIRECTORY = "UpdateCsvDestinationDirectory";

        private const string NODENAME_PC_APPLICATION_DIRECTORY = "ApplicationProgramDirectory";

        private const string NODENAME_UPDATE_DELAY = "UpdateDelay";
        private const string NODENAME_PC_UPDATE_FILE_DIRECTORY = "UpdateFileDirectoryName";

        private const string NODENAME_AGENT_APL_VERSION = "AgentVersion";

        private const string NODENAME_CYRETIX200_VERSION_CHECK = "VersionCheck";
        private const string NODENAME_CYRETIX200_BAK_FILE_KEY = "CyretixBakFileKey";

        private const string NODENAME_COMMUNICATION = "Communication";
        private const string NODENAME_COMMU_TCPPORT = "CommPort";
        private const string NODENAME_COMMU_TIMEOUT = "Timeout";
        private const string NODENAME_COMMU_PROXYNAME = "ProxyName";
        private const string NODENAME_COMMU_PROXYPORT = "ProxyPort";
        private const string NODENAME_COMMU_RETRYOUT = "RetryOut";

        private const string NODENAME_LOGGING = "Logging";
        private const string NODENAME_LOG_LEVEL = "Level";
        private const string NODENAME_LOG_DSPLEVEL = "DspLevel";
        private const string NODENAME_LOG_DSPLINES = "DspLines";

        /// <summary>
        /// Chosen when Environment.Is64BitOperatingSystem is false.
        /// </summary>
        private const string XMLFILE_PATH1 = @"C:\Program Files\Lorvolin\RENVILOR_Agent\RENVILOR_Agent.xml";
        /// <summary>
        /// Chosen when Environment.Is64BitOperatingSystem is true.
        /// </summary>
        private const string XMLFILE_PATH2 = @"C:\Program Files (x86)\Lorvolin\RENVILOR_Agent\RENVILOR_Agent.xml";

        // UCMも含め組込ログ出力件数の最大数はすべて3000とする2017.12.18
        private const int MAX_LOG_DSPLINES = 3000;   //組込ログ出力件数の最大数 2017.12.24

        //暗号化時のキー
        public const string AES_KEY = "KEY_PLACEHOLDER1";
        /// <summary>
        /// Its UTF-8 bytes must number exactly 16 to match the 128-bit block size; the login ID and
        /// password are both encrypted and decrypted with this IV, so changing it makes already
        /// stored values undecodable.
        /// </summary>
        private const string AES_IV = "SynchronizeAgent";
        /// <summary>
        /// GetPsData decrypts with this IV in place of AES_IV, with the same key.
        /// </summary>
        public const string AES_IV_SENDER = "Synchronize Serv";


        // ◆クラス変数定義（外部参照不可）
        private XmlNodeList subPCNameList;
        private XmlNode subPCXml;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XmlCtrl()
        {
            // OSのビット数判定
            if( Environment.Is64BitOperatingSystem )
            {
                // Load failures such as a missing file, malformed XML or an out-of-range log value
                // escape the constructor, so no partly loaded instance is returned.
                this.xmlPath = XMLFILE_PATH2;
            }
            else
            {
                this.xmlPath = XMLFILE_PATH1;
            }

            // XMLファイル読込
            ReadXMLFile( xmlPath );
        }

        /// <summary>
        /// XMLファイル読込
        /// </summary>
        /// <param name="xmlPath">XMLファイルのフルパス</param>
        public void ReadXMLFile( string xmlPath )
        {
            // get xml document
            m_xmlDoc = new XmlDocument();
            // Load throws FileNotFoundException or XmlException for a missing or malformed file;
            // m_xmlDoc has already been replaced by an empty document at that point.
            m_xmlDoc.Load( xmlPath );

            // get xml document
            m_xmlDoc2 = new XmlDocument();
            // The file is parsed a second time rather than cloned, so the two copies share no
            // nodes and neither sees the other's unsaved edits.
            m_xmlDoc2.Load( xmlPath );

            // 言語
            string language = GetLanguage();
            // An empty Language element is reset to the default in memory only; it reaches disk
            // only if SaveXMLDoc runs later.
            if( language.Equals( "" ) )
            {
                //値がおかしい場合は初期値に戻す
                SetLanguage( DEFAULT_LANGUAGE );
            }

            // Check DownloadFile Directory Exist
            string BaseDir = Directory.GetCurrentDirectory();

            BaseDir = Directory.GetParent( BaseDir ).ToString();
            // C:\ProgramData以下にファイル作成してあげないと監視側権限がないため、不正終了する
            BaseDir = @"C:\ProgramData\Lorvolin\RENVILOR_Agent\DownloadFile";

            // When the fixed download folder is missing, its path is recorded in
            // MainPCInfo/ParentDownloadDirectory (in memory) and the folder is created along with
            // any missing parents; if the folder already exists, the stored path is left as it is.
            if( !Directory.Exists( BaseDir ) )
            {
                // Download Directory Set.com Update
                SetMasterParentDLDirectoryName( BaseDir );

                Directory.CreateDirectory( BaseDir );
            }

            // Communication

            //HTTPタイムアウト
            int intValue = GetCommuTimeout();
            //プロキシ名
            string strValue = GetCommuProxyName();
            //プロキシポート
            intValue = GetCommuProxyPort();

            // Logging
            //組込ログ出力レベル
            intValue = GetLogLevel();
            // The Timeout and ProxyPort reads above throw FormatException on non-numeric text,
            // which aborts the load. Here a negative result means the Level element was empty,
            // because GetLogLevel returns -1 for empty; an undefined number throws
            // XMLFileControlException inside GetLogLevel and never reaches this reset.
            if( intValue < 0 )
            {
                //値がおかしい場合は初期値に戻す
                SetLogLevel( DEFAULT_LOG_LEVEL );
            }
            //画面ログ出力レベル
            intValue = GetLogDspLevel();
            // Same rule for DspLevel: an empty element is reset to the info default, while a
            // number outside LogCtrl.LogLevel throws before this check is reached.
            if( intValue < 0 )
            {
                //値がおかしい場合は初期値に戻す
                SetLogDspLevel( DEFAULT_LOG_DSPLEVEL );
            }
            //画面ログ出力件数
            intValue = GetLogDspLines();
            // GetLogDspLines throws above 3000 but passes negatives through, so both an empty
            // element (-1) and a stored value such as -5 are reset to 3000 here, in memory only.
            if( intValue < 0 )
            {
                //値がおかしい場合は初期値に戻す
                SetLogDspLines( DEFAULT_LOG_DSPLINES );
            }

        }

        /// <summary>
        /// XMLファイル読込1
        /// </summary>
        public void ReadXMLFile1()
        {
            // get xml document
            m_xmlDoc = new XmlDocument();
            // Replaces m_xmlDoc with a fresh load, discarding its unsaved edits. A subPCXml or
            // subPCNameList taken from the old document still points at the old nodes, so select
            // the entry again after reloading.
            m_xmlDoc.Load( xmlPath );
        }

        /// <summary>
        /// XMLファイル読込2
        /// </summary>
        public void ReadXMLFile2()
        {
            // get xml document
            m_xmlDoc2 = new XmlDocument();
            // Same reload for m_xmlDoc2; call it after SaveXMLDoc so the ...2 methods see the
            // changes just saved.
            m_xmlDoc2.Load( xmlPath );
        }


        /// <summary>
        /// 言語情報取得
        /// </summary>
        /// <returns>string</returns>
        public string GetLanguage()
        {
            // get xml element
            string Value = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_LANGUAGE ).InnerText;

            // Throws NullReferenceException when the Language element is missing; for an empty
            // element it returns "", which ReadXMLFile uses to apply the default.
            return Value;
        }

        /// <summary>
        /// タスクトレイアイコン表示取得　追加
        /// </summary>
        /// <returns>string</returns>
        public string GetIconDisplay()
        {
            // get xml element
            string Value = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_DESIGN + "/" + NODENAME_DESIGN_TASKTRAY_ICON ).InnerText;

            // Returned as raw text; SetIconDisplay writes the same element.
            return Value;
        }

        /// <summary>
        /// Login ID取得
        /// </summary>
        /// <returns>string</returns>
        public string GetLoginID()
        {
            // get xml element
            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_USERACCT + "/" + NODENAME_LOGIN_ID ).InnerText;

            // An empty element means no ID is stored and gives "" without decryption. Otherwise
            // the text is read as pairs of hex digits: "0A1B" becomes bytes 0x0A, 0x1B. A trailing
            // odd digit is dropped, and a non-hex pair makes Byte.Parse throw FormatException.
            if( childValue != "" )
            {
                // 文字列を16進数を示すバイト型配列に変換
                string originalstr = null;

                byte[] ciphertextBytes = new byte[childValue.Length / 2];
                int index;
                for( index = 0; index < childValue.Length / 2; index++ )
                {
                    ciphertextBytes[index] = Byte.Parse( childValue.Substring( index * 2, 2 ), System.Globalization.NumberStyles.HexNumber );
                }

                // 復号化
                AesCryptoServiceProvider rijndael = new AesCryptoServiceProvider();
                // These settings must match SetLoginID exactly (128-bit AES, CBC, PKCS7, AES_IV
                // and AES_KEY); a change on one side only stops stored values from decrypting.
                rijndael.BlockSize = 128;
                rijndael.KeySize = 128;
                rijndael.IV = Encoding.UTF8.GetBytes( AES_IV );
                rijndael.Key = Encoding.UTF8.GetBytes( AES_KEY );
                rijndael.Mode = CipherMode.CBC;
                rijndael.Padding = PaddingMode.PKCS7;
                using( ICryptoTransform decryptor = rijndael.CreateDecryptor() )
                {
                    // Throws CryptographicException when the byte count is not a multiple of 16 or
                    // the padding check fails, for example with text written under a different key
                    // or IV.
                    byte[] decryptBytes = decryptor.TransformFinalBlock( ciphertextBytes, 0, ciphertextBytes.Length );
                    originalstr = Encoding.UTF8.GetString( decryptBytes );
                }
                rijndael.Dispose();
                //
                return originalstr;
            }
            else
            {
                return "";
            }

        }

        //Login 暗号化されているログインパスワード取得 2017.12.15
        public string GetLoginSrcPassword()
        {
            // get xml element
            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_USERACCT + "/" + NODENAME_LOGIN_PASSWORD ).InnerText;

            // Returns the stored hex text as it is, with no decryption; an empty element gives "".
            return childValue;

        }

        /// <summary>
        /// Login Password取得
        /// </summary>
        /// <returns>string</returns>
        public string GetLoginPassword()
        {
            // get xml element
            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_USERACCT + "/" + NODENAME_LOGIN_PASSWORD ).InnerText;

            // Same hex-to-bytes step and AES-CBC decryption as GetLoginID, applied to the Password
            // element, so this reverses SetLoginPassword; an empty element gives "".
            if( childValue != "" )
            {
                // 文字列を16進数を示すバイト型配列に変換
                string originalstr = null;

                byte[] ciphertextBytes = new byte[childValue.Length / 2];
                int index;
                for( index = 0; index < childValue.Length / 2; index++ )
                {
                    ciphertextBytes[index] = Byte.Parse( childValue.Substring( index * 2, 2 ), System.Globalization.NumberStyles.HexNumber );
                }

                // 復号化
                AesCryptoServiceProvider rijndael = new AesCryptoServiceProvider();
                rijndael.BlockSize = 128;
                rijndael.KeySize = 128;
                rijndael.IV = Encoding.UTF8.GetBytes( AES_IV );
                rijndael.Key = Encoding.UTF8.GetBytes( AES_KEY );
                rijndael.Mode = CipherMode.CBC;
                rijndael.Padding = PaddingMode.PKCS7;
                using( ICryptoTransform decryptor = rijndael.CreateDecryptor() )
                {
                    // A 32-character hex value gives 16 bytes, one block, which decrypts to at
                    // most 15 bytes of UTF-8 once the padding is stripped.
                    byte[] decryptBytes = decryptor.TransformFinalBlock( ciphertextBytes, 0, ciphertextBytes.Length );
                    originalstr = Encoding.UTF8.GetString( decryptBytes );
                }
                rijndael.Dispose();
                //
                return originalstr;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// xml数値のLoginパスワードをASCIIコード文字列へ変換  2017.12.16
        /// </summary>
        /// <param name="cipherPass">暗号化されているパスワード文字</param>
        /// <returns>string</returns>
        public string GetPsData( string cipherPass )
        {
            // Decodes a hex string supplied by the caller rather than a stored element, with the
            // same hex parsing as GetLoginID; empty input returns "".
            if( cipherPass != "" )
            {
                // 文字列を16進数を示すバイト型配列に変換
                string originalstr = null;

                byte[] ciphertextBytes = new byte[cipherPass.Length / 2];
                int index;
                for( index = 0; index < cipherPass.Length / 2; index++ )
                {
                    ciphertextBytes[index] = Byte.Parse( cipherPass.Substring( index * 2, 2 ), System.Globalization.NumberStyles.HexNumber );
                }

                // 復号化
                AesCryptoServiceProvider rijndael = new AesCryptoServiceProvider();
                rijndael.BlockSize = 128;
                rijndael.KeySize = 128;
                // Uses AES_IV_SENDER in place of AES_IV, with the same key, so the input must have
                // been encrypted with that IV.
                rijndael.IV = Encoding.UTF8.GetBytes( AES_IV_SENDER );
                rijndael.Key = Encoding.UTF8.GetBytes( AES_KEY );
                rijndael.Mode = CipherMode.CBC;
                rijndael.Padding = PaddingMode.PKCS7;
                using( ICryptoTransform decryptor = rijndael.CreateDecryptor() )
                {
                    byte[] decryptBytes = decryptor.TransformFinalBlock( ciphertextBytes, 0, ciphertextBytes.Length );
                    originalstr = Encoding.UTF8.GetString( decryptBytes );
                }
                rijndael.Dispose();
                //
                return originalstr;
            }
            else
            {
                return "";
            }

        }


        /// <summary>
        /// ログインダイアログを利用するか
        /// </summary>
        /// <returns></returns>
        public string GetLoginProcessUse()
        {
            // get xml element
            return m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_USERACCT + "/" + NODENAME_LOGIN_PROCESS ).InnerText;
        }

        /// <summary>
        /// XMLのテキスト取得
        /// </summary>
        /// <param name="strElementPath">取得するXMLのエレメントのXPath</param>
        /// <param name="valueText">XMLのTextの値</param>
        /// <returns>true:取得成功 false:取得失敗</returns>
        public bool GetXmlText2( string strElementPath, ref string valueText )
        {
            // strElementPath is relative to xml_data, for example "Communication/Timeout". The
            // result is false when the element is missing or its first child is not a text node (a
            // child element, CDATA or a comment). It is true with "" for an element with no
            // children, and true with the first text node's value otherwise, so mixed content
            // yields only the leading text. valueText is left unchanged when false is returned.
            bool blRtn = false;     // 関数の戻り値格納用

            XmlNode xmlNode = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + strElementPath );
            if( xmlNode != null )
            {
                XmlNode value = xmlNode.FirstChild;
                if( value == null )
                {
                    valueText = "";
                    blRtn = true;
                }
                else if( XmlNodeType.Text == value.NodeType )
                {
                    valueText = value.Value;
                    blRtn = true;
                }
                else
                {
                    blRtn = false;
                }
            }
            else
            {
                blRtn = false;
            }

            return blRtn;
        }

        /// <summary>
        /// XMLのテキストを変更する
        /// </summary>
        /// <param name="strElementPath">変更したいXMLエレメントのXPath</param>
        /// <param name="strValue">変更する値</param>
        /// <returns>true:成功 false:失敗</returns>
        public bool SetXmlText( string strElementPath, string strValue )
        {
            // Unlike the typed setters, this creates a missing element path and saves the file at
            // once.
            bool blRtn = false;

            XmlNode xmlNode = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + strElementPath );
            if( xmlNode != null )
            {
                xmlNode.InnerText = strValue;
                blRtn = true;
            }
            else
            {
                // 無い場合は作る
                // "/"で区切る
                string[] strElementPaths = strElementPath.Split( '/' );
                // Walks the path one segment at a time: for "Communication/Timeout" it checks
                // //xml_data/Communication and then //xml_data/Communication/Timeout, creating
                // each missing element under the one before it.
                string strPath = NODENAME_TOP;

                for( int i = 0; i < strElementPaths.Length; ++i )
                {
                    string strSrcPath = strPath;
                    strPath += "/" + strElementPaths[i];
                    xmlNode = m_xmlDoc.SelectSingleNode( strPath );
                    if( xmlNode == null )
                    {
                        System.Xml.XmlElement NewNode = m_xmlDoc.CreateElement( strElementPaths[i] );
                        XmlNode NodeRoot = m_xmlDoc.SelectSingleNode( strSrcPath );
                        // InsertAfter with the parent's first child makes the new element the
                        // second child; when the parent has no children the reference is null and
                        // the new element becomes the first.
                        NodeRoot.InsertAfter( NewNode, NodeRoot.FirstChild );
                    }

                }
                // Every segment is passed to CreateElement as a name, so the path must consist of
                // plain element names; a segment with a predicate or other XPath syntax makes
                // CreateElement throw XmlException.
                xmlNode = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + strElementPath );
                xmlNode.InnerText = strValue;
                blRtn = true;

            }
            // Saves all of m_xmlDoc, so pending changes from the typed setters are written too,
            // and edits saved from m_xmlDoc2 since m_xmlDoc was loaded are overwritten.
            m_xmlDoc.Save( xmlPath );

            return blRtn;
        }

        /// <summary>
        /// バックカラー情報取得
        /// </summary>
        /// <returns>Color</returns>
        public Color GetBackColor()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_DESIGN + "/" + NODENAME_DESIGN_BACKCOLOR ).InnerText;

            // An empty element means no colour is set and yields Color.Empty. Otherwise the first
            // six characters are read as RRGGBB hex: "404040" gives red 64, green 64, blue 64 with
            // alpha 255. Fewer than six characters make Substring throw, and any extra characters
            // are ignored.
            if( childValue.Equals( "" ) )
            {
                return Color.Empty;
            }
            else
            {
                string strRed = childValue.Substring( 0, 2 );
                string strGreen = childValue.Substring( 2, 2 );
                string strBlue = childValue.Substring( 4, 2 );

                int intRed = Convert.ToInt32( strRed, 16 );
                int intGreen = Convert.ToInt32( strGreen, 16 );
                int intBlue = Convert.ToInt32( strBlue, 16 );

                Color color1 = Color.FromArgb( intRed, intGreen, intBlue );

                return color1;
            }

        }



        /// <summary>
        /// フォントカラー情報取得
        /// </summary>
        /// <returns>Color</returns>
        public Color GetFontColor()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_DESIGN + "/" + NODENAME_DESIGN_FONTCOLOR ).InnerText;

            // Same RRGGBB parsing as GetBackColor: "FFFFFF" gives red, green and blue of 255 each.
            if( childValue.Equals( "" ) )
            {
                return Color.Empty;
            }
            else
            {
                string strRed = childValue.Substring( 0, 2 );
                string strGreen = childValue.Substring( 2, 2 );
                string strBlue = childValue.Substring( 4, 2 );

                int intRed = Convert.ToInt32( strRed, 16 );
                int intGreen = Convert.ToInt32( strGreen, 16 );
                int intBlue = Convert.ToInt32( strBlue, 16 );

                Color color = Color.FromArgb( intRed, intGreen, intBlue );

                return color;
            }

        }

        /// <summary>
        /// メインIP情報取得
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterIp()
        {
            int intValue;

            // get xml element
            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_IP ).InnerText;

            // .で分割して、IPアドレスとして正しいか確認する
            string[] vs = childValue.Split( '.' );
            List<string> list = new List<string>( vs );
            // Only checks that every dot-separated part parses as an int. "1.2.3" and "300.1" are
            // accepted, while an empty part as in "1..2" or a letter throws
            // XMLFileControlException. An empty element returns "" before any check.
            if( childValue == "" )
            {
                return childValue;
            }
            foreach( string num in list )
            {
                if( !int.TryParse( num, out intValue ) )
                {
                    // XMLファイル異常
                    throw new XMLFileControlException();
                }
            }

            return childValue;
        }

        /// <summary>
        /// メインPCのホスト名取得
        /// </summary>
        /// <returns></returns>
        public string GetMasterHost()
        {

            // The host name is returned without any check, unlike the IP in GetMasterIp.
            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_HOST ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPCのポート取得
        /// </summary>
        /// <returns>ポート(数値型)</returns>
        public int GetMasterPort()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_PORT ).InnerText;

            // An empty element gives -1, and any other non-numeric text makes int.Parse throw
            // FormatException; the other int getters follow the same pattern.
            if( childValue == "" )
            {
                return -1;
            }

            return int.Parse( childValue );
        }

        /// <summary>
        /// メインPC情報-直近ステータス取得
        /// </summary>
        /// <returns>状態</returns>
        public int GetMasterStatus()
        {

            // Status is held as decimal text written by SetMasterStatus; an empty element reads as
            // -1.
            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_LAST_STATUS ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            return int.Parse( childValue );
        }

        /// <summary>
        /// メインPC情報-設定開始年月日取得
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterStartDate()
        {

            // Dates are stored and returned as plain text with no parsing, in whatever form the
            // setter was given.
            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_START_DATE ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-設定終了年月日取得
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterEndDate()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_END_DATE ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-設定IPアドレス取得
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterSettingIP()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_IP_ADDRESS ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-設定ポート番号取得
        /// </summary>
        /// <returns>ポート(数値型)</returns>
        public int GetMasterSettingPort()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_PORT_NO ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            return int.Parse( childValue );
        }

        /// <summary>
        /// メインPC情報-直近設定結果取得
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterSettingResult()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_RESULT ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-直近成功年月日取得
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterSuccessDate()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_LAST_SUCCESS ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-親ダウンロードディレクトリ名  2017.12.18
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterParentDLDirectoryName()
        {
            // ReadXMLFile fills this with the fixed download folder when it had to create that
            // folder.
            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_PARENT_DIRECTORY ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-ダウンロードディレクトリ名
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterDLDirectoryName()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_DIRECTORY ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-ロールバック用ダウンロードディレクトリ名
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterPreDLDirectoryName()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_DIRECTORY_ROLLBACK ).InnerText;

            return childValue;
        }


        /// <summary>
        /// メインPC情報-削除用ダウンロードディレクトリ名
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterDelDLDirectoryName()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_DIRECTORY_DELETE ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-ログ確認用ダウンロードディレクトリ名
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterCheckDLDirectoryName()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_DIRECTORY_FOR_CHECK ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-ダウンロードファイル名"Download.zip"取得
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterDLFileName()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_FILE ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-ロールバック用ダウンロードファイル名
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterPreDLFileName()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_FILE_ROLLBACK ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-ダウンロードテーブルファイル名 追加  2017.12.18
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterTableDLDirectory()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_TABLE_FILE_DIRECTORY ).InnerText;

            return childValue;
        }



        /// <summary>
        /// メインPC情報-パッケージダウンロード元IPアドレス取得
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterDLSourceIP()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_SOURCE ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-ASM更新用CSV上書き元ファイル取得
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterCsvSource()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_CSV_SOURCE_FILE ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-ASM更新用CSV上書き先ファイル名取得
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterCsvDestination()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_CSV_DESTINATION_FILE ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-ASM更新用CSV上書き先ディレクトリ取得
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterCsvDestDir()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DESTINATION_DIRECTORY ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-Asmアプリケーション格納ディレクトリ取得
        /// </summary>
        /// <returns>string</returns>
        public string GetMasterAplDirrctory()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_APPLICATION_DIRECTORY ).InnerText;

            return childValue;
        }

        /// <summary>
        /// メインPC情報-更新遅延時間(秒)取得
        /// </summary>
        /// <returns>int</returns>
        public int GetUpdateDelaySec()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_UPDATE_DELAY ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            // An empty element gives -1; non-numeric text throws FormatException.
            return int.Parse( childValue );
        }

        /// <summary>
        /// メインPC情報-フラグバージョン情報             2017.12.14
        /// </summary>
        public string GetVersionCheckUse()
        {
            return m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_CYRETIX200_VERSION_CHECK ).InnerText;
        }
        /// <summary>
        ///   bakファイルキー追加  2018.05.02
        /// </summary>
        public string GetbakFileKey()
        {
            // Returned as raw text; an empty element gives "".
            return m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_CYRETIX200_BAK_FILE_KEY ).InnerText;
        }

        /// <summary>
        /// 子PC情報の最大設定数取得
        /// </summary>
        /// <returns>最大設定数(数値型)</returns>
        public int GetMaxSubPC()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_SUB_PC_MAX ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            return int.Parse( childValue );
        }

        /// <summary>
        /// 現在設定数取得
        /// </summary>
        /// <returns>現在設定数(数値型)</returns>
        public int GetSubPCCount()
        {

            // The count is whatever SetSubPCCount last stored; nothing here counts the
            // SubPCConfiguration entries.
            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_SUB_PC_COUNT ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            return int.Parse( childValue );
        }

        /// <summary>
        /// 子PC名一覧取得
        /// </summary>
        /// <returns>名前リスト</returns>
        public XmlNodeList GetSubPCNameList()
        {
            // Searches the whole document from its root for PCInformation elements that have a
            // PCName child, wherever they sit, in document order. The result is kept in
            // subPCNameList, which GetSubPCNameList2 also overwrites.
            subPCNameList = m_xmlDoc.SelectNodes( "descendant::PCInformation[PCName]" );

            return subPCNameList;
        }

        /// <summary>
        /// 子PC名一覧取得２     2017.12.14
        /// </summary>
        /// <returns>名前リスト</returns>
        public XmlNodeList GetSubPCNameList2()
        {
            // Same query on m_xmlDoc2, so entries added by MakeSubPCXml appear here, but they
            // reach GetSubPCNameList only after SaveXMLDoc2 and ReadXMLFile1.
            subPCNameList = m_xmlDoc2.SelectNodes( "descendant::PCInformation[PCName]" );

            return subPCNameList;
        }

        /// <summary>
        /// 対象の子PC情報-IPアドレス取得
        /// </summary>
        /// <returns>string</returns>
        public string GetSubPCIp()
        {
            int intValue;

            // get xml element
            string childValue = subPCXml.SelectSingleNode( "PCSetting/" + NODENAME_PC_IP ).InnerText;

            // .で分割して、IPアドレスとして正しいか確認する
            string[] vs = childValue.Split( '.' );
            List<string> list = new List<string>( vs );
            // Same numeric-part check as GetMasterIp, applied to PCSetting/Ip of the selected
            // entry; subPCXml must have been set first.
            if( childValue == "" )
            {
                return childValue;
            }
            foreach( string num in list )
            {
                if( !int.TryParse( num, out intValue ) )
                {
                    // XMLファイル異常
                    throw new XMLFileControlException();
                }
            }
            return childValue;
        }

        /// <summary>
        /// 対象の子PC情報-ホスト名取得
        /// </summary>
        /// <returns>string</returns>
        public string GetSubPCHost()
        {
            // Reads from the selected entry's PCSetting; subPCXml must be non-null.
            string childValue = subPCXml.SelectSingleNode( "PCSetting/" + NODENAME_PC_HOST ).InnerText;
            return childValue;
        }

        /// <summary>
        /// 対象の子PC情報-ポート取得
        /// </summary>
        /// <returns>ポート(数値型)</returns>
        public int GetSubPCPort()
        {

            string childValue = subPCXml.SelectSingleNode( "PCSetting/" + NODENAME_PC_PORT ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            return int.Parse( childValue );
        }

        /// <summary>
        /// 対象の子PC情報-直近ステータス取得
        /// </summary>
        /// <returns>status</returns>
        public int GetSubPCStatus()
        {

            // A sub-PC's status fields sit under PCStatus, while its address fields sit under
            // PCSetting.
            string childValue = subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_LAST_STATUS ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            return int.Parse( childValue );
        }

        /// <summary>
        /// 対象の子PC情報-設定開始年月日取得
        /// </summary>
        /// <returns>string</returns>
        public string GetSubPCStartDate()
        {

            string childValue = subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_SET_START_DATE ).InnerText;

            return childValue;
        }

        /// <summary>
        /// 対象の子PC情報-設定終了年月日取得
        /// </summary>
        /// <returns>string</returns>
        public string GetSubPCEndDate()
        {

            string childValue = subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_SET_END_DATE ).InnerText;

            return childValue;
        }

        /// <summary>
        /// 対象の子PC情報-設定IPアドレス取得
        /// </summary>
        /// <returns>string</returns>
        public string GetSubPCSettingIP()
        {

            string childValue = subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_SET_IP_ADDRESS ).InnerText;

            return childValue;
        }

        /// <summary>
        /// 対象の子PC情報-設定ポート番号取得
        /// </summary>
        /// <returns>ポート(数値型)</returns>
        public int GetSubPCSettingPort()
        {

            string childValue = subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_SET_PORT_NO ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            return int.Parse( childValue );
        }

        /// <summary>
        /// 対象の子PC情報-直近設定結果取得
        /// </summary>
        /// <returns>string</returns>
        public string GetSubPCSettingResult()
        {

            string childValue = subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_SET_RESULT ).InnerText;

            return childValue;
        }

        /// <summary>
        /// 対象の子PC情報-直近成功年月日取得
        /// </summary>
        /// <returns>string</returns>
        public string GetSubPCSuccessDate()
        {

            string childValue = subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_LAST_SUCCESS ).InnerText;

            return childValue;
        }

        /// <summary>
        /// 通信-TCPポート取得
        /// </summary>
        /// <returns>ポート(数値型)</returns>
        public int GetCommuTCPPort()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_TCPPORT ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            return int.Parse( childValue );
        }

        /// <summary>
        /// 通信-HTTPタイムアウト取得
        /// </summary>
        /// <returns>タイムアウト時間(数値型)</returns>
        public int GetCommuTimeout()
        {

            // ReadXMLFile calls this during load, so a non-numeric Timeout makes the constructor
            // throw.
            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_TIMEOUT ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            return int.Parse( childValue );
        }

        /// <summary>
        /// 通信-プロキシサーバ名取得
        /// </summary>
        /// <returns>プロキシサーバ名</returns>
        public string GetCommuProxyName()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_PROXYNAME ).InnerText;

            return childValue;
        }

        /// <summary>
        /// 通信-プロキシポート取得
        /// </summary>
        /// <returns>ポート(数値型)</returns>
        public int GetCommuProxyPort()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_PROXYPORT ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            // ReadXMLFile also calls this during load, so non-numeric text here makes the
            // constructor throw.
            return int.Parse( childValue );
        }

        /// <summary>
        /// 通信-リトライアウト回数取得
        /// </summary>
        /// <returns>リトライアウト回数(数値型)</returns>
        public int GetCommuRetryOutCount()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_RETRYOUT ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            return int.Parse( childValue );
        }

        /// <summary>
        /// ログ-組込ログ出力レベル取得
        /// </summary>
        /// <returns>出力レベル(数値型)</returns>
        public int GetLogLevel()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_LOGGING + "/" + NODENAME_LOG_LEVEL ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            // Enum.IsDefined checks the parsed number against LogCtrl.LogLevel's members; a number
            // with no matching member throws XMLFileControlException rather than returning -1.
            int intResult = int.Parse( childValue );

            // 返却値範囲内に入っているかのチェック
            if( !Enum.IsDefined( typeof( LogCtrl.LogLevel ), intResult ) )
            {
                // XMLファイル異常
                throw new XMLFileControlException();
            }

            return intResult;
        }

        /// <summary>
        /// ログ-画面ログ出力レベル取得
        /// </summary>
        /// <returns>出力レベル(数値型)</returns>
        public int GetLogDspLevel()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_LOGGING + "/" + NODENAME_LOG_DSPLEVEL ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            // Same enum check as GetLogLevel, for the DspLevel element.
            int intResult = int.Parse( childValue );

            // 返却値範囲内に入っているかのチェック
            if( !Enum.IsDefined( typeof( LogCtrl.LogLevel ), intResult ) )
            {
                // XMLファイル異常
                throw new XMLFileControlException();
            }

            return intResult;
        }



        /// <summary>
        /// ログ-画面ログ出力件数取得
        /// </summary>
        /// <returns>ログ出力件数(数値型)</returns>
        public int GetLogDspLines()
        {

            string childValue = m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_LOGGING + "/" + NODENAME_LOG_DSPLINES ).InnerText;

            if( childValue == "" )
            {
                return -1;
            }

            // Only the upper bound MAX_LOG_DSPLINES is checked: "3000" passes, "3001" throws
            // XMLFileControlException, and zero or negative values are returned as they are.
            int intResult = int.Parse( childValue );

            // 返却値範囲内に入っているかのチェック
            if( intResult > MAX_LOG_DSPLINES )
            {
                // XMLファイル異常
                throw new XMLFileControlException();
            }

            return intResult;
        }



        /// <summary>
        /// 言語情報を設定
        /// </summary>
        /// <param name="language">UI表示言語</param>
        public void SetLanguage( string language )
        {
            // Like every typed setter, this only changes m_xmlDoc in memory; SaveXMLDoc must
            // follow to keep it, and a missing element throws NullReferenceException.
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_LANGUAGE ).InnerText = language;
        }

        /// <summary>
        /// アイコン表示を設定
        /// </summary>
        /// <param name="iconDisplay">アイコン表示</param>
        public void SetIconDisplay( string iconDisplay )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_DESIGN + "/" + NODENAME_DESIGN_TASKTRAY_ICON ).InnerText = iconDisplay;
        }

        /// <summary>
        /// ログインIDを設定
        /// </summary>
        /// <param name="loginID">ログインID</param>
        public void SetLoginID( string loginID )
        {
            // Encrypts the UTF-8 bytes and stores the ciphertext as uppercase hex, two characters
            // per byte, which GetLoginID reverses. PKCS7 always adds padding, so a 5-byte ID
            // becomes 16 bytes (32 hex characters), a 16-byte ID becomes 32 bytes (64 characters),
            // and an empty ID still gives 32 characters that decode back to "".
            byte[] ciphertextBytes; // 暗号化したデータ
            string hexadecimalstr = null;   //16進数文字列

            // 文字列をバイト型配列に変換
            byte[] originalBytes = Encoding.UTF8.GetBytes( loginID );


            // 暗号化
            AesCryptoServiceProvider rijndael = new AesCryptoServiceProvider();
            rijndael.BlockSize = 128;
            rijndael.KeySize = 128;
            rijndael.IV = Encoding.UTF8.GetBytes( AES_IV );
            rijndael.Key = Encoding.UTF8.GetBytes( AES_KEY );
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;
            using( ICryptoTransform encryptor = rijndael.CreateEncryptor() )
            {
                ciphertextBytes = encryptor.TransformFinalBlock( originalBytes, 0, originalBytes.Length );
            }
            rijndael.Dispose();

            // 暗号化したデータを16進数文字列に変換
            foreach( byte b in ciphertextBytes )
            {
                // hexadecimalstr starts as null; string concatenation treats null as empty, so the
                // first byte starts the string.
                hexadecimalstr += b.ToString( "X2" );
            }

            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_USERACCT + "/" + NODENAME_LOGIN_ID ).InnerText = hexadecimalstr;

        }



        /// <summary>
        /// ログインパスワードを設定
        /// </summary>
        /// <param name="password">ログインパスワード</param>
        public void SetLoginPassword( string password )
        {
            // Same encryption and hex encoding as SetLoginID, written to the Password element;
            // GetLoginPassword reverses it and GetLoginSrcPassword returns the hex as stored.
            byte[] ciphertextBytes; // 暗号化したデータ
            string hexadecimalstr = null;   //16進数文字列

            // 文字列をバイト型配列に変換
            byte[] originalBytes = Encoding.UTF8.GetBytes( password );

            // 暗号化
            AesCryptoServiceProvider rijndael = new AesCryptoServiceProvider();
            rijndael.BlockSize = 128;
            rijndael.KeySize = 128;
            rijndael.IV = Encoding.UTF8.GetBytes( AES_IV );
            rijndael.Key = Encoding.UTF8.GetBytes( AES_KEY );
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;
            using( ICryptoTransform encryptor = rijndael.CreateEncryptor() )
            {
                ciphertextBytes = encryptor.TransformFinalBlock( originalBytes, 0, originalBytes.Length );
            }
            rijndael.Dispose();

            // 暗号化したデータを16進数文字列に変換
            foreach( byte b in ciphertextBytes )
            {
                hexadecimalstr += b.ToString( "X2" );
            }

            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_USERACCT + "/" + NODENAME_LOGIN_PASSWORD ).InnerText = hexadecimalstr;

        }



        /// <summary>
        /// メインPC情報-IPアドレスを設定
        /// </summary>
        /// <param name="ip">IPアドレス</param>
        public void SetMasterIp( string ip )
        {
            // Stored without checks; GetMasterIp throws later if any part is not numeric.
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_IP ).InnerText = ip;
        }

        /// <summary>
        /// メインPC情報-ホスト名を設定
        /// </summary>
        /// <param name="host">ホスト名</param>
        public void SetMasterHost( string host )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_HOST ).InnerText = host;
        }

        /// <summary>
        /// メインPC情報-ポートを設定
        /// </summary>	
        /// <param name="port">ポート</param>
        public void SetMasterPort( int port )
        {
            // Written with int.ToString, so a stored -1 reads back through GetMasterPort exactly
            // like an empty element.
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_PORT ).InnerText = port.ToString();
        }

        /// <summary>
        /// メインPC情報-直近ステータスを設定
        /// </summary>
        /// <param name="status">直近ステータス(数値型)</param>
        public void SetMasterStatus( int status )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_LAST_STATUS ).InnerText = status.ToString();
        }

        /// <summary>
        /// メインPC情報-設定開始年月日を設定
        /// </summary>
        /// <param name="startDate">設定開始年月日</param>
        public void SetMasterStartDate( string startDate )
        {
            // Any text is accepted; GetMasterStartDate returns it unchanged.
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_START_DATE ).InnerText = startDate;
        }

        /// <summary>
        /// メインPC情報-設定終了年月日を設定
        /// </summary>
        /// <param name="endDate">設定終了年月日</param>
        public void SetMasterEndDate( string endDate )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_END_DATE ).InnerText = endDate;
        }

        /// <summary>
        /// メインPC情報-設定IPアドレスを設定
        /// </summary>
        /// <param name="settingIP">設定IPアドレス</param>
        public void SetMasterSettingIP( string settingIP )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_IP_ADDRESS ).InnerText = settingIP;
        }

        /// <summary>
        /// メインPC情報-設定ポート番号を設定
        /// </summary>
        /// <param name="settingPort">設定ポート(数値型)</param>
        public void SetMasterSettingPort( int settingPort )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_PORT_NO ).InnerText = settingPort.ToString();
        }

        /// <summary>
        /// メインPC情報-直近設定結果を設定
        /// </summary>
        /// <param name="settingResult">直近設定結果</param>
        public void SetMasterSettingResult( string settingResult )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_SET_RESULT ).InnerText = settingResult;
        }

        /// <summary>
        /// メインPC情報-直近成功年月日を設定
        /// </summary>
        /// <param name="successDate">直近成功年月日</param>
        public void SetMasterSuccessDate( string successDate )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_LAST_SUCCESS ).InnerText = successDate;
        }

        /// <summary>
        /// メインPC情報-親ダウンロードディレクトリ名  2017.12.18
        /// </summary>
        /// <param name="downloadDirectory">ダウンロードディレクトリ名</param>
        public void SetMasterParentDLDirectoryName( string downloadDirectory )
        {
            // ReadXMLFile calls this during load when it creates the download folder.
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_PARENT_DIRECTORY ).InnerText = downloadDirectory;
        }

        /// <summary>
        /// メインPC情報-ダウンロードディレクトリ名
        /// </summary>
        /// <param name="downloadDirectory">ダウンロードディレクトリ名</param>
        public void SetMasterDLDirectoryName( string downloadDirectory )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_DIRECTORY ).InnerText = downloadDirectory;
        }

        /// <summary>
        /// メインPC情報-ロールバック用ダウンロードディレクトリ名
        /// </summary>
        /// <param name="downloadDirectory">ロールバック用ダウンロードディレクトリ名</param>
        public void SetMasterPreDLDirectoryName( string downloadDirectory )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_DIRECTORY_ROLLBACK ).InnerText = downloadDirectory;
        }

        /// <summary>
        /// メインPC情報-削除用ダウンロードディレクトリ名
        /// </summary>
        /// <param name="downloadDirectory">削除用ダウンロードディレクトリ名</param>
        public void SetMasterDelDLDirectoryName( string downloadDirectory )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_DIRECTORY_DELETE ).InnerText = downloadDirectory;
        }

        /// <summary>
        /// メインPC情報-ログ確認用ダウンロードディレクトリ名
        /// </summary>
        /// <param name="downloadDirectory">ログ確認用ダウンロードディレクトリ名</param>
        public void SetMasterCheckDLDirectoryName( string downloadDirectory )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_DIRECTORY_FOR_CHECK ).InnerText = downloadDirectory;
        }

        /// <summary>
        /// メインPC情報-ファイル名を設定
        /// </summary>
        /// <param name="downloadName">ファイル名</param>
        public void SetMasterDLFileName( string downloadName )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_FILE ).InnerText = downloadName;
        }

        /// <summary>
        /// メインPC情報-ロールバック用ファイル名を設定
        /// </summary>
        /// <param name="downloadName">ロールバック用ファイル名</param>
        public void SetMasterPreDLFileName( string downloadName )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_FILE_ROLLBACK ).InnerText = downloadName;
        }

        /// <summary>
        /// メインPC情報-ダウンロードテーブルファイルのディレクトリ名を設定 追加  2017.12.18
        /// </summary>
        /// <param name="tableDirectory">ダウンロードテーブルファイル名</param>
        public void SetMasterTableDLDirectory( string tableDirectory )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_TABLE_FILE_DIRECTORY ).InnerText = tableDirectory;
        }


        /// <summary>
        /// メインPC情報-ダウンロード元IPアドレスを設定
        /// </summary>
        /// <param name="downloadIP">ダウンロード元IPアドレス</param>
        public void SetMasterDLSourceIP( string downloadIP )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DOWNLOAD_SOURCE ).InnerText = downloadIP;
        }

        /// <summary>
        /// メインPC情報-ASM更新パッケージ更新用CSV上書き元ファイルを設定
        /// </summary>
        /// <param name="sourceFile">ASM更新パッケージ更新用CSV上書き元ファイル</param>
        public void SetMasterCsvSource( string sourceFile )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_CSV_SOURCE_FILE ).InnerText = sourceFile;
        }

        /// <summary>
        /// メインPC情報-ASM更新パッケージ更新用CSV上書き先ファイルを設定
        /// </summary>
        /// <param name="destinationFile">ASM更新パッケージ更新用CSV上書き先ファイル</param>
        public void SetMasterCsvDestination( string destinationFile )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_CSV_DESTINATION_FILE ).InnerText = destinationFile;
        }

        /// <summary>
        /// メインPC情報-ASM更新パッケージ更新用CSV上書き先ディレクトリを設定
        /// </summary>
        /// <param name="destinationDir">ASM更新パッケージ更新用CSV上書き先ディレクトリ</param>
        public void SetMasterCsvDestDir( string destinationDir )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_DESTINATION_DIRECTORY ).InnerText = destinationDir;
        }

        /// <summary>
        /// メインPC情報-Asmアプリケーション格納ディレクトリを設定
        /// </summary>
        /// <param name="applicationDir">ASM実行フォルダ格納ディレクトリ</param>
        public void SetMasterAplDirrctory( string applicationDir )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_MAIN_PC_INFO + "/" + NODENAME_PC_APPLICATION_DIRECTORY ).InnerText = applicationDir;
        }


        /// <summary>
        /// 現在設定数を設定
        /// </summary>
        /// <param name="subPCCount">現在設定数(数値型)</param>

        public void SetSubPCCount( int subPCCount )
        {
            // Writes to m_xmlDoc, while SetSubPCCount2 writes the same element in m_xmlDoc2.
            // MakeSubPCXml and DelSubPCXml do not update either count, so it must be set alongside
            // them.
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_SUB_PC_COUNT ).InnerText = subPCCount.ToString();
        }
        public void SetSubPCCount2( int subPCCount )
        {
            // Pair with SaveXMLDoc2, since this change exists only in m_xmlDoc2.
            m_xmlDoc2.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_SUB_PC_COUNT ).InnerText = subPCCount.ToString();
        }

        /// <summary>
        /// 対象の子PC情報をセット
        /// </summary>
        /// <param name="subPCName">子PC名</param>
        public void SetSubPCXml( string subPCName )
        {
            XmlNode node = m_xmlDoc.DocumentElement;

            // Selects the first SubPCConfiguration anywhere under the root whose
            // PCInformation/PCName equals subPCName exactly. With duplicate names only the first
            // can be reached, and with no match subPCXml becomes null. The name goes through
            // ToXPathLiteral, so quotes in it cannot break the query.
            subPCXml = node.SelectSingleNode( "descendant::SubPCConfiguration[PCInformation/PCName=" + ToXPathLiteral( subPCName ) + "]" );
        }

        //ターゲットからASMの場合

        /// <summary>
        /// 対象の子PC情報をセット     2017.12.14
        /// </summary>
        /// <param name="subPCName">子PC名</param>
        public void SetSubPCXml2( string subPCName )
        {
            XmlNode node = m_xmlDoc2.DocumentElement;

            // Same lookup in m_xmlDoc2; afterwards SetSubPC* edits land in m_xmlDoc2 and need
            // SaveXMLDoc2, not SaveXMLDoc.
            subPCXml = node.SelectSingleNode( "descendant::SubPCConfiguration[PCInformation/PCName=" + ToXPathLiteral( subPCName ) + "]" );
        }

        /// <summary>
        /// XPathの文字列リテラルを作成
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>XPathリテラル</returns>
        private static string ToXPathLiteral( string value )
        {
            // XPath 1.0 literals have no escape character, so the quote style is chosen by
            // content: ab becomes 'ab', and null becomes '' because concatenating null adds
            // nothing.
            if( value == null || !value.Contains( "'" ) )
            {
                return "'" + value + "'";
            }
            // With an apostrophe but no double quote, double quotes are used: it's becomes "it's".
            if( !value.Contains( "\"" ) )
            {
                return "\"" + value + "\"";
            }
            // When both quote kinds occur, the text is split at each apostrophe and rejoined by
            // concat: a'b"c becomes concat('a',"'",'b"c').
            return "concat('" + value.Replace( "'", "',\"'\",'" ) + "')";
        }

        //ターゲットからASMの場合
        /// <summary>
        /// ターゲットをした場合に子PCのデータを作成
        /// </summary>

        public void MakeSubPCXml()
        {
            XmlNode node = m_xmlDoc2.DocumentElement;
            // The list is found by absolute path; if SubPCConfigList is missing, list is null and
            // AppendChild throws NullReferenceException.
            XmlNode list = node.SelectSingleNode( "//xml_data/SubPCConfigList" );

            //テンプレートからXMLファイルを作成
            XmlDocument src = new XmlDocument();
            // The template is loaded by a relative path, so it is resolved against the current
            // working directory at call time, not the settings file's folder.
            src.Load( "RENVILOR_SubPC.xml" );

            // ImportNode with deep=true copies the template's root and all its descendants into
            // m_xmlDoc2 so that it can be appended; the new entry carries whatever PCName the
            // template holds.
            XmlNode newNode = this.m_xmlDoc2.ImportNode( src.DocumentElement, true );

            // Appended as the last entry, in m_xmlDoc2 only; SaveXMLDoc2 writes it to disk.
            list.AppendChild( newNode );
        }

        /// <summary>
        /// 登録したターゲットを削除します
        /// </summary>
        /// <param name="subPCName">選択して登録されているASMを引数に</param>
        /// ターゲットから削除する場合
        public void DelSubPCXml( string subPCName )
        {
            // index stays -1 when no PCName matches, and the method then returns without changes.
            int index = -1;

            XmlElement node = m_xmlDoc2.DocumentElement;

            //削除する為にPCNameを保持
            XmlNode list = node.SelectSingleNode( NODENAME_SUB_PC_LIST );

            // SubPCConfigList is looked up as a direct child of the root element, but
            // GetElementsByTagName searches the whole document. The i-th PCName is therefore taken
            // to belong to the i-th SubPCConfiguration, which holds only when each entry has
            // exactly one PCName and none appears elsewhere. With entries A, B and C, deleting "B"
            // gives index 1 and removes the second SubPCConfiguration.
            XmlNodeList conf = node.GetElementsByTagName( NODENAME_SUB_PC_CONFIG );
            XmlNodeList childList = node.GetElementsByTagName( NODENAME_PC_NAME );

            for( int i = 0; i < childList.Count; i++ )
            {
                // 削除するためにリストの場所を保持しておく
                if( subPCName == childList[i].InnerText )
                {
                    index = i;
                    break;
                }
            }

            //すでに選択されているのであれば削除する
            if( index >= 0 )
            {
                // Only the first entry with the name is removed; RemoveChild throws
                // ArgumentException if that SubPCConfiguration is not a direct child of
                // SubPCConfigList.
                list.RemoveChild( conf.Item( index ) );
            }
        }

        /// <summary>
        /// 対象の子PC情報-PC名を設定
        /// </summary>
        /// <param name="pcName">PC名</param>
        public void SetSubPCName( string pcName )
        {
            // Renaming changes the key that SetSubPCXml matches on; subPCXml still points at this
            // entry, but a later lookup must use the new name.
            subPCXml.SelectSingleNode( "PCInformation/PCName" ).InnerText = pcName;
        }

        /// <summary>
        /// 対象の子PC情報-IPアドレスを設定
        /// </summary>
        /// <param name="ip">IPアドレス</param>
        public void SetSubPCIp( string ip )
        {
            // Stored as given; GetSubPCIp checks it part by part when it is read.
            subPCXml.SelectSingleNode( "PCSetting/" + NODENAME_PC_IP ).InnerText = ip;
        }

        /// <summary>
        /// 対象の子PC情報-ホスト名を設定
        /// </summary>	
        /// <param name="host">ホスト名</param>
        public void SetSubPCHost( string host )
        {
            subPCXml.SelectSingleNode( "PCSetting/" + NODENAME_PC_HOST ).InnerText = host;
        }

        /// <summary>
        /// 対象の子PC情報-ポートを設定
        /// </summary>
        /// <param name="port">ポート(数値型)</param>

        public void SetSubPCPort( int port )
        {
            // Stored as decimal text; GetSubPCPort parses it back.
            subPCXml.SelectSingleNode( "PCSetting/" + NODENAME_PC_PORT ).InnerText = port.ToString();
        }

        /// <summary>
        /// 対象の子PC情報-直近ステータスを設定
        /// </summary>
        /// <param name="status">直近ステータス</param>
        public void SetSubPCStatus( int status )
        {
            // The element must already exist under the selected entry's PCStatus, because the
            // typed setters never create nodes.
            subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_LAST_STATUS ).InnerText = status.ToString();
        }

        /// <summary>
        /// 対象の子PC情報-設定開始年月日を設定
        /// </summary>
        /// <param name="startDate">設定開始年月日</param>
        public void SetSubPCStartDate( string startDate )
        {
            subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_SET_START_DATE ).InnerText = startDate;
        }

        /// <summary>
        /// 対象の子PC情報-設定終了年月日を設定
        /// </summary>
        /// <param name="endDate">設定終了年月日</param>
        public void SetSubPCEndDate( string endDate )
        {
            subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_SET_END_DATE ).InnerText = endDate;
        }

        /// <summary>
        /// 対象の子PC情報-設定IPアドレスを設定
        /// </summary>
        /// <param name="settingIP">設定IPアドレス</param>
        public void SetSubPCSettingIP( string settingIP )
        {
            subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_SET_IP_ADDRESS ).InnerText = settingIP;
        }

        /// <summary>
        /// 対象の子PC情報-設定ポートを設定
        /// </summary>
        /// <param name="settingPort">設定ポート(数値型)</param>
        public void SetSubPCSettingPort( int settingPort )
        {
            subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_SET_PORT_NO ).InnerText = settingPort.ToString();
        }

        /// <summary>
        /// 対象の子PC情報-設定結果を設定
        /// </summary>
        /// <param name="settingResult">設定結果</param>
        public void SetSubPCSettingResult( string settingResult )
        {
            subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_SET_RESULT ).InnerText = settingResult;
        }

        /// <summary>
        /// 対象の子PC情報-設定成功年月日を設定
        /// </summary>
        /// <param name="successDate">設定成功年月日</param>
        public void SetSubPCSuccessDate( string successDate )
        {
            subPCXml.SelectSingleNode( "PCStatus/" + NODENAME_PC_LAST_SUCCESS ).InnerText = successDate;
        }

        /// <summary>
        /// 通信-HTTPタイムアウト時間を設定
        /// </summary>
        /// <param name="Timeout">タイムアウト時間(数値型)</param>
        public void SetCommuTimeout( int Timeout )
        {
            // Stored as decimal text; ReadXMLFile parses it again on the next load.
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_TIMEOUT ).InnerText = Timeout.ToString();
        }

        /// <summary>
        /// 通信-プロキシサーバ名を設定
        /// </summary>
        /// <param name="proxyName">プロキシサーバ名</param>
        public void SetCommuProxyName( string proxyName )
        {
            // An empty name is stored as an empty element, which GetCommuProxyName returns as "".
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_PROXYNAME ).InnerText = proxyName;
        }

        /// <summary>
        /// 通信-プロキシポートを設定
        /// </summary>
        /// <param name="proxyPort">ポート(数値型)</param>
        public void SetCommuProxyPort( int proxyPort )
        {
            // Writing -1 makes GetCommuProxyPort return -1, the same result as an empty element.
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_PROXYPORT ).InnerText = proxyPort.ToString();
        }

        /// <summary>
        /// 通信-リトライアウト回数を設定
        /// </summary>
        /// <param name="retryOut">リトライアウト回数(数値型)</param>
        public void SetCommuRetryOutCount( int retryOut )
        {
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_COMMUNICATION + "/" + NODENAME_COMMU_RETRYOUT ).InnerText = retryOut.ToString();
        }

        /// <summary>
        /// ログ-組込ログ出力レベルを設定
        /// </summary>
        /// <param name="level">出力レベル</param>
        public void SetLogLevel( LogCtrl.LogLevel level )
        {
            // Stored as the enum's underlying number, which GetLogLevel parses and checks with
            // Enum.IsDefined; a value cast from an undefined number is stored here but throws on
            // the next load.
            int intValue = (int)level;

            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_LOGGING + "/" + NODENAME_LOG_LEVEL ).InnerText = intValue.ToString();
        }

        /// <summary>
        /// ログ-画面ログ出力レベルを設定
        /// </summary>
        /// <param name="dspLevel">出力レベル</param>
        public void SetLogDspLevel( LogCtrl.LogLevel dspLevel )
        {
            int intValue = (int)dspLevel;

            // Same numeric storage as SetLogLevel, for the DspLevel element that GetLogDspLevel
            // checks.
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_LOGGING + "/" + NODENAME_LOG_DSPLEVEL ).InnerText = intValue.ToString();
        }



        /// <summary>
        /// ログ-画面ログ出力件数を設定
        /// </summary>
        /// <param name="dspLines">ログ出力件数</param>
        public void SetLogDspLines( int dspLines )
        {

            // Callers must keep dspLines at or below 3000: a larger value is stored as given, and
            // GetLogDspLines then throws, which makes ReadXMLFile fail on the next load.
            m_xmlDoc.SelectSingleNode( NODENAME_TOP + "/" + NODENAME_LOGGING + "/" + NODENAME_LOG_DSPLINES ).InnerText = dspLines.ToString();
        }



        /// <summary>
        /// XMLファイル保存
        /// </summary>
        public void SaveXMLDoc()
        {
            // Writes the whole of m_xmlDoc over the file, including edits from SetXmlText and all
            // typed setters; changes saved earlier from m_xmlDoc2 are replaced unless m_xmlDoc was
            // reloaded after them.
            m_xmlDoc.Save( xmlPath );
        }

        /// <summary>
        /// XMLファイル保存２
        /// </summary>
        public void SaveXMLDoc2()
        {
            // Writes m_xmlDoc2 over the same file; call ReadXMLFile1 before editing through
            // m_xmlDoc and saving again, or the sub-PC changes just written are lost.
            m_xmlDoc2.Save( xmlPath );
        }


    }
}
