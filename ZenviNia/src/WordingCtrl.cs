/*
 * Loads one language column of a tab-separated UTF-8 table into an id-to-text dictionary that
 * GetSentence serves. The path is chosen from the OS bitness, and the constructor only reports
 * whether the file exists. SelectLanguage must run before GetSentence or GetLanguageList return
 * anything, and each call rereads the file and rebuilds the table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZenviNia
{
    /// <summary>
    /// テキスト制御クラス
    /// </summary>
    public class WordingCtrl
    {
        #region 変数
        private const string LANGUAGE_FILE_PATH1 = @"C:\Program Files\Lorvolin\renvilor_Sync\Language.csv";                 // 言語ファイルパス
        private const string LANGUAGE_FILE_PATH2 = @"C:\Program Files (x86)\Lorvolin\renvilor_Sync\Language.csv";           // 言語ファイルパス

        /// <summary>
        /// Language names from the header row, without its first column, sorted; null until
        /// SelectLanguage runs.
        /// </summary>
        private List<string> m_langList;
        private Dictionary<int, string> m_langTable;               // 多言語テーブル
        private StreamReader m_strReader;

        private string LANGUAGE_FILE_PATH;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// テキスト制御クラスコンストラクタ
        /// </summary>
        /// <param name="exist"></param>
        public WordingCtrl(ref bool exist)
        {
            if (Environment.Is64BitOperatingSystem)
            {
                LANGUAGE_FILE_PATH = LANGUAGE_FILE_PATH2;
            }
            else
            {
                LANGUAGE_FILE_PATH = LANGUAGE_FILE_PATH1;

            }
            exist = File.Exists(LANGUAGE_FILE_PATH);
        }
        #endregion

        #region 文言取得
        /// <summary>
        /// 文言取得
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public String GetSentence(int key)
        {
            // Throws if the key is missing for the selected language, or if no language has been
            // loaded.
            return m_langTable[key];
        }
        #endregion

        #region 言語取得
        /// <summary>
        /// 言語取得
        /// </summary>
        /// <param name="newLanguage"></param>
        public void SelectLanguage(String newLanguage)
        {
            string[] values;
            int languageIndex = 0;
            // A single tab character, the column separator.
            String tab = "	";
            String line;

            this.OpenLangFile();

            m_langTable.Clear();

            line = m_strReader.ReadLine();
            if (line == null)
            {
                m_strReader.Close();
                throw new LanguageFileFormatException();
            }
            m_langList = new List<string>(line.Split(tab.ToCharArray()));

            // The header must start with Number; the other header cells name the languages.
            if (m_langList[0] != "Number")
            {
                m_strReader.Close();
                throw new LanguageFileFormatException();
            }

            // If the name appears in several columns, the last one wins. No match, or a match only
            // on the first column, leaves the index at 0 and rejects the file.
            for (int index = 0; index < m_langList.Count; index++)
            {
                if (m_langList[index].Equals(newLanguage))
                {
                    languageIndex = index;
                }
            }
            if (languageIndex == 0)
            {
                m_strReader.Close();
                throw new LanguageFileFormatException();
            }

            m_langList.RemoveAt(0);
            m_langList.Sort();

            // The header is row 1, so the first data row is 2, matching the row in the error text;
            // the reported column is 1-based.
            int row = 1;
            while ((line = m_strReader.ReadLine()) != null)
            {
                row++;
                try
                {
                    values = line.Split(tab.ToCharArray());
                    // A literal backslash-r backslash-n sequence in a cell becomes a real line
                    // break. A row too short for the language column, a non-numeric id or a
                    // duplicate id ends loading with LanguageFileFormatException.
                    String sentence = values[languageIndex].Replace("\\r\\n", Environment.NewLine);
                    m_langTable.Add(Int32.Parse(values[0]), sentence);
                }
                catch (Exception e)
                {
                    m_strReader.Close();
                    throw new LanguageFileFormatException(e.StackTrace + "Row:" + row + ",column:" + (languageIndex + 1));
                }
            }
            // ファイルを閉じる
            m_strReader.Close();
        }
        #endregion

        #region 言語ファイルオープン
        /// <summary>
        /// 言語ファイルオープン
        /// </summary>
        private void OpenLangFile()
        {
            // Each call also replaces the table with a new empty dictionary, so a load that fails
            // part way leaves only the rows read so far.
            m_strReader = new StreamReader(LANGUAGE_FILE_PATH, Encoding.GetEncoding("UTF-8"));
            m_langTable = new Dictionary< int, string>();
        }
        #endregion

        #region 言語リスト取得
        /// <summary>
        /// 言語リスト取得
        /// </summary>
        /// <returns></returns>
        public List<string> GetLanguageList()
        {
            return m_langList;
        }
        #endregion
    }
}
