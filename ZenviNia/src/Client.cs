/*
 * Runs a request and reply exchange, or a short chain of them, with a server over TCP on a
 * background thread. The constructor stores the target address, the port and two byte arrays.
 * StartClient builds the endpoints and starts listenClient. listenClient reads the command code in
 * the first byte of the first array, sends a '?'-separated text request as one UTF-8 line and
 * reads a binary reply. Each reply replaces an array field, so callers fetch results with
 * ReceiveResponse, and execStatus turns false when the worker ends. CloseClient releases the
 * connection and stops the thread.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace ZenviNia
{
    /// <summary>
    ///  Client用クラス
    /// </summary>
    public class Client
    {
        #region 文字ID
        /// <summary>
        /// Keys passed as int to WordingCtrl.GetSentence. Each group starts at an explicit value
        /// such as 1000001 and later members count up by one, so loginIDLabel is 1000002 and
        /// currentPassword is 2000002. Inserting a member shifts every later key in its group.
        /// </summary>
        protected enum WordId
        {
            Dummy = 0,
            loginTitle = 1000001,
            loginIDLabel,
            loginPasswordLabel,
            passwordErrorMessage,
            passwordInitialize,
            passwordInitConfirmation,
            passwordChangeTitle = 2000001,
            currentPassword,
            newPassword,
            confirmationPassword,
            passwordLengthWarning,
            illegalPasswordSetting,
            syncSendTitle = 3000001,
            syncBackTitle,
            subPCNameDispLabel,
            statusDispLabel,
            settingStartDate,
            settingEndDate,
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
            subPCSettingTitle = 4000001,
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
            removeSubPCTitle = 6000001,
            removeSubPCMsg,
            removeSubPCName,
            buttonOK = 7000001,
            buttonCancel,
            buttonRegist,
            buttonChangePassword,
            portSettingTitle = 8000001,
            versionDisplayTitle,
            versionDispLabel,
            buttonSet,
            portOutOfRange,
            portNotNumeric,
            serverStartLog,
            serverConnectError,
            serverStopLog,
            recStatusSendReq,
            recStatusInfoSend,
            preSetStatusSendReq,
            preSetStatusInfoSend,
            settingReplaceReq,
            settingReplaceResult,
            errorDialogTitle,
            xmlReadErrorMsg,
            xmlWriteErrorMsg,
            settingCancelTitle,
            settingCancelMsg1,
            settingCancelMsg2,
            portChangeTitle,
            settingPortNoMsg1,
            settingPortNoMsg2,
            settingPortNoMsg3,
            logApplicationStart = 9000001,
            logApplicationEnd,
            logSyncNormalEnd,
            logSyncAbnormalEnd,
            logSyncTimeoutEnd,
            logReadXMLFailure,
            logWriteXMLFailure,
            logLoginStart,
            logLoginSuccess,
            logLoginFailure,
            logLoginCancel,
            logPassChangeSuccess,
            logPassChangeFailure,
            logPassResetSuccess,
            logPassResetFailure,
            logOpeAplExec,
            logSetAplExec,
            logIPCConnectError1,
            logOpeAplStopSuccess,
            logOpeAplStopFailure,
            logIPCConnectError2,
            logDBReplaceStart,
            logDBReplaceEnd,
            logOpeAplStart,
            logDBRollbackStart,
            logDBRollbackEnd,
        }
        #endregion

        #region 変数
        /// <summary>
        /// Joins request fields. '?' is not in the Base64 alphabet, so it never appears inside the
        /// Base64 fields; file names, the address and the password are sent as plain text.
        /// </summary>
        private const char Separator = '?';
        // client側起動用
        private const Byte command1 = 0x01;         // StatusRecordSend実行要求
        private const Byte command2 = 0x03;         // PreSetStatusRecordSend実行要求
        private const Byte command3 = 0x05;         // データ設定実行要求
        /// <summary>
        /// Each response code is its command code plus one. listenClient checks the first byte of a
        /// reply against these codes.
        /// </summary>
        private const Byte response1 = 0x02;        // StatusRecordSend受信結果
        private const Byte response2 = 0x04;        // PreSetStatusRecordSend受信結果
        private const Byte response3 = 0x06;        // 設定アプリ実行応答
        // サイズ
        private const Byte resp1_size = 45;         // 応答1期待サイズ
        /// <summary>
        /// The receive loop reads until at least this many bytes have arrived, and the validity
        /// check rejects a reply of any other length: 7 bytes for the data-setting reply, 45 for
        /// the other two.
        /// </summary>
        private const Byte resp2_size = 45;         // 応答2期待サイズ
        private const Byte resp3_size = 7;          // 応答3期待サイズ
        //ステータス
        public bool execStatus;
        /// <summary>
        /// Set when the server closes the stream, when a reply fails the validity check or when an
        /// IOException ends the worker; cleared before each reply is read.
        /// </summary>
        public bool responseError;
        // ソケット
        private TcpClient client = null;
        private NetworkStream ns = null;
        private StreamWriter clientWriter = null;
        private FileStream fs = null;
        private MemoryStream ms = null;
        private Thread threadClient = null;
        /// <summary>
        /// Static, so every Client instance shares it: constructing another Client changes the
        /// server this one connects to and names in its messages.
        /// </summary>
        private static IPAddress ipAddress;
        private int portNo;
        /// <summary>
        /// Built by StartClient with port 0, so the system picks the local port each time a new
        /// TcpClient is bound to it.
        /// </summary>
        private IPEndPoint localIPE = null;
        private IPEndPoint hostIPE = null;
        private Socket sock = null;
        //変数
        private byte[] rec_response1;
        private byte[] rec_response2;
        private string sendFileName1;
        private string sendFileName2;
        /// <summary>
        /// sendEnd true ends the send loop after the current reply, and so does sendEnd2 false.
        /// Each command sets both, and a pre-set status reply can change them.
        /// </summary>
        private bool sendEnd;
        private bool sendEnd2;
        /// <summary>
        /// Set from Program.MyIPAddr_IPAddress in the pre-set status branch and read again by the
        /// data-setting branch.
        /// </summary>
        IPAddress clientAddress;           // PCのIPアドレス

        private LogCtrl m_logCtrl;
        private WordingCtrl m_langFile;
        private XmlCtrl m_xmlCtrl;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Client用
        /// </summary>
        /// <param name="ipadrs">IPアドレス</param>
        /// <param name="port">ポート</param>
        /// <param name="response1">対応応答コード</param>
        /// <param name="response2">対応応答コード</param>
        public Client(LogCtrl logCtrl, WordingCtrl langFile, XmlCtrl xmlCtrl, IPAddress ipadrs, int port, ref Byte[] response1, ref Byte[] response2)
        {
            m_logCtrl = logCtrl;
            m_langFile = langFile;
            m_xmlCtrl = xmlCtrl;
            ipAddress = ipadrs;
            portNo = port;
            rec_response1 = response1;
            rec_response2 = response2;
            // Stays true until listenClient finishes, so a caller can poll it to learn the worker
            // is done.
            execStatus = true;
        }
        #endregion

        #region サーバとの通信開始
        /// <summary>
        /// PC_MainDisplay主処理起動時にClient起動
        /// </summary>
        /// <param name="response_1"></param>
        /// <param name="response_2"></param>
        /// <returns></returns>
        public bool StartClient(ref Byte[] response1, ref Byte[] response2, string sendFile1, string sendFile2)
        {
            // The file names are kept for listenClient, which opens them only for the data-setting
            // command. The ref array parameters are not read here.
            sendFileName1 = sendFile1;
            sendFileName2 = sendFile2;
            try
            {
                // Client用ソケットを指定
                localIPE = new IPEndPoint(Program.MyIPAddr_IPAddress, 0); //IPアドレスを指定
                // Both endpoints must exist before the thread starts, because every pass of
                // listenClient binds and connects with them.
                hostIPE = new IPEndPoint(ipAddress, portNo);              //サーバ側のIPEndPointを作る
                //Clientスレッドを作る
                threadClient = new Thread(new ThreadStart(this.listenClient));
                //Clientスレッドを起動
                threadClient.Start();
                // True only means the thread started; connection and protocol results arrive later
                // through responseError, execStatus and ReceiveResponse.
                return true;
            }
            catch
            {
                // False when building an endpoint or starting the thread throws, for example on a
                // null address.
                return false;
            }
        }
        #endregion

        #region サーバからの応答受信
        /// <summary>
        /// 応答受信
        /// </summary>
        /// <param name="response1"></param>
        /// <param name="response2"></param>
        public void ReceiveResponse(ref Byte[] response1, ref Byte[] response2)
        {
            // Hands back the current field arrays. listenClient replaces them with new arrays on
            // each reply, so the arrays the caller passed in do not show the replies. Called
            // before the worker ends, this can still return the old arrays.
            response1 = rec_response1;
            response2 = rec_response2;
        }
        #endregion

        #region 切断処理
        /// <summary>
        /// 切断処理
        /// </summary>
        /// <returns></returns>
        public bool CloseClient()
        {
            // A TcpClient with no underlying socket left only needs closing; the endpoints and the
            // thread are left as they are.
            if (client != null && client.Client == null)
            {
                client.Close();
                return true;
            }
            if (client != null && !client.Connected)
            {
                if (ms != null)
                {
                    ms.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
                if (clientWriter != null)
                {
                    clientWriter.Close();
                }
                if (ns != null)
                {
                    ns.Close();
                }
                client.Close();

            }
            else if (client != null)
            {
                // While still connected, nothing is closed: a message is shown and false is
                // returned with the connection left open.
                MessageBox.Show(string.Format(m_langFile.GetSentence((int)WordId.disconnectError), ipAddress.ToString(), portNo), "Client");
                return false;
            }
            if (sock != null)
            {
                sock.Close();
            }
            if (localIPE != null)
            {
                localIPE = null;
            }
            if (hostIPE != null)
            {
                hostIPE = null;
            }
            if (threadClient != null)
            {
                // Aborts the worker thread whether or not it has already finished.
                threadClient.Abort();
            }
            return true;
        }
        #endregion

        #region Client動作処理
        /// <summary>
        /// 指定したサーバと接続
        /// </summary>
        public void listenClient()
        {
            // UTF-8 is used to write the request line, to build the hash input from file bytes and
            // to read the error number from a reply.
            Encoding encoding = System.Text.Encoding.UTF8;
            try
            {
                // A zero first byte marks rec_response2 as empty, so the first reply of this run
                // is stored there and any later one goes to rec_response1.
                rec_response2[0] = 0;
                MD5 cryptograph = new MD5CryptoServiceProvider();
                // Each pass opens a fresh connection, sends one request chosen by rec_response1[0]
                // and reads one reply. Only the pre-set status request can lead to a second pass,
                // because its reply switches the command to data setting.
                do
                {
                    // The previous pass's connection is closed before a new one is bound to the
                    // same local endpoint.
                    if (client != null)
                    {
                        client.Close();
                    }
                    //　指定したIPアドレスとポートでソケット通信
                    client = new TcpClient(localIPE);
                    sock = client.Client;
                    client.Connect(hostIPE);
                    // コマンド用ストリーム作成
                    ns = client.GetStream();             // TCP/IPによる読み書きに使用するストリームを取得
                    clientWriter = new StreamWriter(ns, encoding);   // ストリーム経由で書き込むためのStreamWriterを作る

                    // If the command byte matches none of the three codes, an empty line is sent.
                    string request = "";
                    if (rec_response1[0] == command1)
                    {               // 1.StatusRecordSend実行要求
                        // データ作成
                        request = System.Convert.ToBase64String(rec_response1, 0, 1);
                        // Status record request: the request is only the command byte in Base64
                        // (0x01 gives AQ==), and one reply ends the loop.
                        sendEnd = true;
                        sendEnd2 = true;
                    }
                    else if (rec_response1[0] == command2)
                    {               // 2.PreSetStatusRecordSend実行要求
                        // Pre-set status request: the command byte, a length prefix, the local
                        // address text, then a length prefix and the password text. Each prefix is
                        // a 4-byte unsigned count in machine byte order, sent as Base64. On a
                        // little-endian machine a 12-character string gives 0C 00 00 00, sent as
                        // DAAAAA==.
                        clientAddress = Program.MyIPAddr_IPAddress;
                        string ipAdd = clientAddress.ToString();
                        var ipLength = ipAdd.Length;
                        var ipLengthCon = (uint)ipLength;
                        var ipbytes = BitConverter.GetBytes(ipLengthCon);

                        // データ作成
                        request = System.Convert.ToBase64String(rec_response1, 0, 1) + Separator +
                                  System.Convert.ToBase64String(ipbytes) + Separator +
                                  ipAdd;

                        // パスワードもセットする
                        string pword = m_xmlCtrl.GetPwString();
                        // The prefix counts the string's characters, not its UTF-8 bytes; ipbytes
                        // is reused for it.
                        var pwLength = pword.Length;
                        var pwLengthCon = (uint)pwLength;
                        ipbytes = BitConverter.GetBytes(pwLengthCon);
                        request = request + Separator +
                         System.Convert.ToBase64String(ipbytes) + Separator +
                         pword;

                        // sendEnd false keeps the loop going, so an accepted reply leads to a
                        // second pass that sends the data-setting request.
                        sendEnd = false;
                        sendEnd2 = true;
                    }
                    else if (rec_response1[0] == command3)
                    {               // 3.データ設定実行要求
                        // ファイル数セット
                        UInt32 fileCon = 2;
                        // An empty second file name sends one file; any other name sends two.
                        if (sendFileName2 == "")
                        {
                            fileCon = 1;
                        }
                        // The file count goes as 4 bytes in Base64; on a little-endian machine 2
                        // becomes AgAAAA==.
                        var fileBytes = System.BitConverter.GetBytes(fileCon);

                        // データ作成
                        request = System.Convert.ToBase64String(rec_response1, 0, 1) + Separator +
                                  System.Convert.ToBase64String(fileBytes);

                        // ファイル名を取得
                        string fileName = System.IO.Path.GetFileNameWithoutExtension(sendFileName1);

                        // ファイルオープン
                        fs = new FileStream(sendFileName1, FileMode.Open, FileAccess.Read);
                        // File to byte
                        byte[] inData = new byte[fs.Length];
                        // Length収得
                        var fileSize = (uint)fs.Length;
                        // ファイルサイズをByte型に変換
                        var sendFileSize = System.BitConverter.GetBytes(fileSize);
                        // ファイルを読み込む
                        fs.Read(inData, 0, inData.Length);
                        // ファイルのクローズ
                        fs.Close();

                        // バイト型からハッシュ値を計算して文字列に変換
                        string text = System.BitConverter.ToString(inData);
                        // The hash is taken over the UTF-8 bytes of BitConverter's hex text (pairs
                        // joined by dashes, such as 0A-1F), not over the raw file bytes.
                        byte[] data = encoding.GetBytes(text);
                        byte[] fileHash = cryptograph.ComputeHash(data);

                        // データ連結
                        request = request + Separator +
                                  fileName + Separator +
                                  System.Convert.ToBase64String(sendFileSize) + Separator +
                                  System.Convert.ToBase64String(inData) + Separator +
                                  System.Convert.ToBase64String(fileHash);

                        // The second file adds its size, content and hash, but no name field.
                        if (fileCon == 2)
                        {
                            // ファイルオープン
                            fs = new FileStream(sendFileName2, FileMode.Open, FileAccess.Read);
                            // File to byte
                            byte[] inData2 = new byte[fs.Length];
                            // Length収得
                            fileSize = (uint)fs.Length;
                            // ファイルサイズをByte型に変換
                            var sendFileSize2 = System.BitConverter.GetBytes(fileSize);
                            // ファイルを読み込む
                            fs.Read(inData2, 0, inData2.Length);
                            // ファイルのクローズ
                            fs.Close();
                            // バイト型からハッシュ値を計算して文字列に変換
                            string text2 = System.BitConverter.ToString(inData2);
                            byte[] data2 = encoding.GetBytes(text2);
                            byte[] fileHash2 = cryptograph.ComputeHash(data2);

                            // データ連結
                            request = request + Separator +
                                      System.Convert.ToBase64String(sendFileSize2) + Separator +
                                      System.Convert.ToBase64String(inData2) + Separator +
                                      System.Convert.ToBase64String(fileHash2);
                        }

                        // IPアドレスもセットする
                        string ipAdd = clientAddress.ToString();
                        // The local address is appended last, with the same length-prefix format
                        // as in the pre-set status request.
                        var ipLength = ipAdd.Length;
                        var ipLengthCon = (uint)ipLength;
                        var ipbytes = System.BitConverter.GetBytes(ipLengthCon);

                        // データ連結
                        request = request + Separator +
                         System.Convert.ToBase64String(ipbytes) + Separator +
                         ipAdd;

                        // The data-setting reply always ends the loop.
                        sendEnd = true;
                        sendEnd2 = true;
                    }
                    // リクエスト送信
                    clientWriter.WriteLine(request);
                    // Flush sends the buffered line before the reply is awaited.
                    clientWriter.Flush();
                    responseError = false;

                    ms = new MemoryStream();
                    // レスポンス受信
                    byte[] resBytes = new byte[256];
                    int bytesize;
                    // Reads in 256-byte chunks until the server closes the stream, or until no
                    // data is waiting and the expected size has arrived: 7 bytes after a
                    // data-setting request, 45 otherwise. A 45-byte reply arriving as 20 and then
                    // 25 bytes takes two reads, since after the first read only 20 of 45 are
                    // buffered.
                    do
                    {
                        // データを受信する
                        bytesize = ns.Read(resBytes, 0, resBytes.Length);
                        // A zero-byte read means the server closed the connection. The message is
                        // shown and the loop condition stops reading.
                        if (bytesize == 0)
                        {
                            MessageBox.Show(string.Format(m_langFile.GetSentence((int)WordId.serverDisconnected), ipAddress.ToString(), portNo), "Client");
                            responseError = true;
                        }
                        ms.Write(resBytes, 0, bytesize);
                    } while (bytesize > 0 && (ns.DataAvailable || ms.Length < (rec_response1[0] == command3 ? resp3_size : resp1_size)));
                    if (!responseError)
                    {
                        // 配列に格納する
                        if (rec_response2[0] == 0)
                        {
                            rec_response2 = ms.ToArray();
                        }
                        else
                        {
                            rec_response1 = ms.ToArray();
                        }
                        ms.Close();
                        // 受信データの妥当性確認
                        if ((rec_response2[0] != response1 || rec_response2.Length != resp1_size) &&
                            (rec_response2[0] != response2 || rec_response2.Length != resp2_size) &&
                            (rec_response1[0] != response3 || rec_response1.Length != resp3_size))
                        {
                            // Reached only when none of these holds: rec_response2 starts with the
                            // status reply code and has 45 bytes; rec_response2 starts with the
                            // pre-set reply code and has 45 bytes; rec_response1 starts with the
                            // setting reply code and has 7 bytes.
                            MessageBox.Show(string.Format(m_langFile.GetSentence((int)WordId.serverResponseError), ipAddress.ToString(), portNo), "Client");
                            responseError = true;
                        }
                        // Fields come from rec_response2 even on a later pass. Bytes 1–2 hold a
                        // return value read as UInt16 in machine byte order, and bytes 3–6 hold an
                        // error number read as four UTF-8 characters.
                        if (!responseError)
                        {
                            // 受信データから戻り値を取得
                            var dataBytes = BitConverter.ToUInt16(rec_response2, 1);
                            // 予備処理ステータス応答の場合、戻り値32768以上は強制終了
                            if ((rec_response2[0] == response2) && (dataBytes >= 32768))
                            {
                                //自身の切断
                                sendEnd = true;
                            }

                            string errNo = encoding.GetString(rec_response2, 3, 4);
                            // Error 5001 in a pre-set status reply ends the loop, as a return
                            // value of 32768 or more does.
                            if ((rec_response2[0] == response2) && (errNo == "5001"))
                            {
                                //自身の切断
                                sendEnd = true;
                            }
                            // Errors 5015 and 5016 in a pre-set status reply end the loop through
                            // sendEnd2 instead of sendEnd.
                            if (rec_response2[0] == response2)
                            {
                                if ((errNo == "5015") || (errNo == "5016"))
                                {
                                    sendEnd2 = false;
                                }
                            }
                            // After any reply other than the data-setting one, the next command
                            // becomes data setting, which the next pass sends if the loop
                            // continues; the original command byte is overwritten.
                            if (rec_response1[0] != response3)
                            {
                                // 切断コマンド格納
                                rec_response1[0] = command3;
                            }
                        }
                    }
                    // The per-pass streams are closed here; the TcpClient is closed at the start
                    // of the next pass or after the loop.
                    clientWriter.Close();
                    ns.Close();
                } while (sendEnd == false && responseError == false && sendEnd2);
                // Reached once sendEnd is true, a response error occurred or sendEnd2 is false.
                client.Close();
            }

            catch (SocketException exception)
            {
                // A connection failure ends the worker with its message shown; responseError is
                // not set here.
                MessageBox.Show(exception.Message, "Client");
            }
            catch (IOException)
            {
                // IO failures, including a missing file or a failed read on the connection, end
                // the worker without a message and set responseError.
                responseError = true;
            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
                if (clientWriter != null)
                {
                    clientWriter.Close();
                }
                if (ns != null)
                {
                    ns.Close();
                }
                if (client != null)
                {
                    client.Close();
                }
            }
            // Reached after normal completion and after the two handled exception types; any other
            // exception leaves execStatus true.
            execStatus = false;
        }
        #endregion
    }
}
