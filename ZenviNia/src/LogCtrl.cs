/*
 * Appends tab-separated log lines to one file and reads them back for display, filtering by
 * numeric level in both directions. The path is chosen once from the OS bitness. The write
 * threshold starts at 0, so every level is written until setLogLevel loads the configured value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ZenviNia
{
    /// <summary>
    /// ログ制御クラス
    /// </summary>
    public class LogCtrl 
    {
        #region ログレベル
        /// <summary>
        /// The values 0–3 are written as the first field of each line, and ReadLog accepts only
        /// lines whose first field is one of them.
        /// </summary>
        public enum LogLevel
        {
            debug = 0,
            info,
            worn,
            error,
        }
        #endregion

        #region 変数
        private const int START_LOG_LEVEL = 0;                              // ログレベルデフォルト
        private const string LOG_FILE_PATH1 = @"C:\Program Files\Lorvolin\renvilor_Sync\RENVILOR_DataSend.log";                // ログファイルパス
        private const string LOG_FILE_PATH2 = @"C:\Program Files (x86)\Lorvolin\renvilor_Sync\RENVILOR_DataSend.log";          // ログファイルパス

        /// <summary>
        /// Write threshold: messages with a lower level are dropped.
        /// </summary>
        private int m_logLevel;
        private string LOG_FILE_PATH;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// ログ制御クラスコンストラクタ
        /// </summary>
        public LogCtrl()
        {
            if (Environment.Is64BitOperatingSystem)
            {
                LOG_FILE_PATH = LOG_FILE_PATH2;
            }
            else
            {
                LOG_FILE_PATH = LOG_FILE_PATH1;

            }
            m_logLevel = START_LOG_LEVEL;
        }
        #endregion

        #region ログレベル設定
        /// <summary>
        /// ログレベル設定
        /// </summary>
        /// <param name="xmlCtrl"></param>
        public void setLogLevel(XmlCtrl xmlCtrl)
        {
            m_logLevel = xmlCtrl.GetLogLevel();
        }
        #endregion

        #region ログ書込み
        /// <summary>
        /// ログ書込み
        /// </summary>
        /// <param name="message">ログメッセージ</param>
        public void WriteLog(string message, LogLevel logLevel, string ipAddress, string port, string error)
        {
            // Any failure, such as a missing folder or no write permission, is shown in a message
            // box instead of reaching the caller.
            try
            {
                WriteLogExec(message, logLevel, ipAddress, port, error);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        public void WriteLogExec(string message, LogLevel logLevel, string ipAddress, string port, string error)
        {
            // The file is opened for append before the level check, so it is created even when the
            // message is filtered out.
            FileStream fs = new FileStream(LOG_FILE_PATH, FileMode.Append, FileAccess.Write);
            int intLogLevel = (int)logLevel;
            if (intLogLevel >= m_logLevel)
            {
                StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("UTF-8"));
                // Fields in order: level number, local time in the current culture's general
                // format, address, port, error and message. ReadLog parses only the first two.
                sw.WriteLine(intLogLevel.ToString() + "\t" + DateTime.Now.ToString("G") + "\t" + ipAddress + "\t" + port + "\t" + error + "\t" + message);
                sw.Close();
            }
            fs.Close();
        }

        #endregion
        #region ログ読込み
        /// <summary>
        /// ログ読み込み
        /// </summary>
        /// <param name="maxDspLine"></param>
        /// <param name="dspLogLevel"></param>
        /// <returns></returns>
        public List<string> ReadLog(int maxDspLine, int dspLogLevel)
        {
            // OpenOrCreate makes an empty file if none exists, so the result is an empty list.
            FileStream fs = new FileStream(LOG_FILE_PATH, FileMode.OpenOrCreate);
            StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("UTF-8"));
            string line;
            List<string> logList = new List<string>();

            while ((line = sr.ReadLine()) != null)
            {
                string[] item = line.Split('\t');

                //フォーマットチェック
                int logLevel;
                DateTime logTime;
                // Lines with fewer than two fields, a non-numeric or undefined level, or an
                // unparsable time are skipped.
                if (item.Length < 2 || !(int.TryParse(item[0], out logLevel) && DateTime.TryParse(item[1], out logTime) && Enum.IsDefined(typeof(LogLevel), logLevel)))
                {
                    continue;
                }

                //ログレベルによる表示行のフィルタ
                if (int.Parse(item[0]) >= dspLogLevel)
                {
                    //List<''>コレクションに格納
                    logList.Add(line);
                }

                //リストにセットする行数を指定
                if (logList.Count > maxDspLine)
                {
                    // Keeps only the newest maxDspLine matches. With maxDspLine 3 and five
                    // matches, matches 3–5 remain, and Reverse returns them as 5, 4, 3, newest
                    // first.
                    logList.RemoveAt(0);
                }
            }
            sr.Close();
            fs.Close();
            //表示形式に合わせて出力順を逆転
            logList.Reverse();
            return logList;
        }
        #endregion
    }
}
