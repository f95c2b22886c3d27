/*
 * Validation rules for account names, passwords and setup file names, together with the enums and
 * symbol sets that describe them. Length limits live in MaxSize and MinSize, character classes in
 * the eChars bit flags, and the allowed symbols in static string properties that forms such as
 * ChangeAppAccountForm pass to their text boxes. The per-character tests share the ASCII range
 * helpers at the bottom. PasswordEffectCheck combines those helpers to classify a password by
 * which kinds of characters it contains. The only per-instance state is the reserved user list
 * filled by the constructor.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace ZenviNia
{
    #region パラメータチェック定義クラス
    /// <summary>
    ///文字チェック用
    /// </summary>
    public class CheckParam
    {
        #region 定数
        /// <summary>
        /// 文字チェックの戻り値
        /// </summary>
        public enum ChkRet
        {
            /// <summary>
            /// 0:正常
            /// </summary>
            RetOk = 0,
            /// <summary>
            /// 1:パラメータ異常
            /// </summary>
            ErrorBadParameter = 1,
            /// <summary>
            /// 2:時系列が不正
            /// </summary>
            RetTimeSeries,
            /// <summary>
            /// 3:時刻レンジが不正
            /// </summary>
            RetTimeRange,
            /// <summary>
            /// 4:ポート番号が不正
            /// </summary>
            RetPortNum,
            /// <summary>
            /// 5:IPアドレスの形式が不正
            /// </summary>
            RetFormatV4,
            /// <summary>
            /// 6
            /// </summary>
            RetFormatV6,
            /// <summary>
            /// 7　ホスト名の形式が不正
            /// </summary>
            RetFormatHost,
            /// <summary>
            /// 8:Ｅメールアドレスの形式が不正
            /// </summary>
            RetFormatMail,
            /// <summary>
            /// 9:セットアップの形式が不正
            /// </summary>
            RetFormatSetup,
            /// <summary>
            ///10:その他形式が不正
            /// </summary>
            RetFormatOther,
            /// <summary>
            /// 11
            /// </summary>
            RetUserName,
            /// <summary>
            /// 12
            /// </summary>
            RetFormatFirmFile,
            /// <summary>
            /// 13
            /// </summary>
            RetFormatFirmFileContainKanji,
        }

        /// <summary>
        /// MaxSize
        /// </summary>
        public enum MaxSize
        {
            /// <summary>
            /// Dummy
            /// </summary>
            Dummy = 0,
            /// <summary>
            /// ユーザ登録名
            /// </summary>
            RegistUserNameLength = 32,
            /// <summary>
            /// ユーザ登録パスワード
            /// </summary>
            RegistPasswordLength = 32,
            /// <summary>
            /// ユーザ
            /// </summary>
            DeviceAccessUserNameLength = 32,
            /// <summary>
            /// BB用ユーザ
            /// </summary>
            DeviceAccessUserNameLength_BB = 15,
            /// <summary>
            /// REC用ユーザ
            /// </summary>
            DeviceAccessUserNameLength_Rec = 14,
            /// <summary>
            /// パスワード
            /// </summary>
            DeviceAccessPasswordLength = 32,
            /// <summary>
            /// BB用パスワード
            /// </summary>
            DeviceAccessPasswordLength_BB = 15,
            /// <summary>
            /// REC用パスワード
            /// </summary>
            DeviceAccessPasswordLength_Rec = 8,
            /// <summary>
            /// カメラのタイトル名の最大値
            /// </summary>
            CameraTitleLen = 16,
            /// <summary>
            /// カメラのタイトル名の最大値(2)
            /// </summary>
            CameraTitleLen_2 = 20,
            /// <summary>
            /// 個別カメラ設定のCAMの最大値
            /// </summary>
            CameraID = 20,
        };
        /// <summary>
        /// MinSize
        /// </summary>
        public enum MinSize
        {
            /// <summary>
            /// ダミー
            /// </summary>
            Dummy = 0,
            /// <summary>
            /// ユーザ登録名
            /// </summary>
            RegistUserNameLength = 5,
            /// <summary>
            /// ユーザ登録パスワード
            /// </summary>
            RegistPasswordLength = 8,
            /// <summary>
            /// ユーザ
            /// </summary>
            DeviceAccessUserNameLength = 1,
            /// <summary>
            /// BB用ユーザ
            /// </summary>
            DeviceAccessUserNameLength_BB = 6,
            /// <summary>
            /// REC用ユーザ
            /// </summary>
            DeviceAccessUserNameLength_Rec = 5,
            /// <summary>
            /// パスワード
            /// </summary>
            DeviceAccessPasswordLength = 1,
            /// <summary>
            /// 地上デジタル基本機能セットアッパ用パスワード
            /// </summary>
            DeviceAccessPasswordLength_2 = 4,
            /// <summary>
            ///  CAM用デバイスコードパスワード
            /// </summary>
            DeviceAccessPasswordLength_Cam = 8,
            /// <summary>
            /// BB用パスワード
            /// </summary>
            DeviceAccessPasswordLength_BB = 6,
            /// <summary>
            /// REC用パスワード
            /// </summary>
            DeviceAccessPasswordLength_Rec = 5,
            /// <summary>
            /// カメラのタイトル名の最小値
            /// </summary>
            CameraTitleLen = 1,
            /// <summary>
            /// カメラのタイトル名の最小値(2)
            /// </summary>
            CameraTitleLen_2 = 0,
            /// <summary>
            /// 個別カメラ設定のCAMの最小値
            /// </summary>
            CameraID = 0,
        };
        /// <summary>
        /// パスワードの使用できる文字
        /// </summary>
        public enum eChars
        {
            /// <summary>
            /// ダミー
            /// </summary>
            Dummy = 0,
            /// <summary>
            /// 数値
            /// </summary>
            Numeric = 1,
            /// <summary>
            /// 英字
            /// </summary>
            Alpha = (1 << 1),
            /// <summary>
            /// 英数字
            /// </summary>
            AlphaNum = (1 << 2),
            /// <summary>
            /// 漢字
            /// </summary>
            Kanji = (1 << 4),
        }
        #endregion

        #region パスワードチェック用定数
        /// <summary>
        /// パスワードチェックの結果
        /// </summary>
        public enum ePasswordCheckResult
        {
            /// <summary>
            /// 正常
            /// </summary>
            NO_ERROR = 0,
            /// <summary>
            /// パスワードの文字数制限を満たしていない
            /// </summary>
            ERR_CHAR_NUM,
            /// <summary>
            /// パスワードの文字種制限を満たしていない
            /// </summary>
            ERR_CHAR_TYPE,
            /// <summary>
            /// パスワードに禁止単語が含まれている
            /// </summary>
            ERR_NGWORD,
        }
        /// <summary>
        /// パスワードの文字種制限
        /// </summary>
        public enum ePasswordType
        {
            /// <summary>
            /// ダミー
            /// </summary>
            Dummy = 0,
            /// <summary>
            /// 英数字
            /// </summary>
            AlphaNumeric = 1,
            /// <summary>
            /// 英数記号 (決まった 2 文字種以上の組み合わせ)
            /// </summary>
            AlphaNumericSign_2TypesMix,
            /// <summary>
            /// 英数記号 (決まった 3 文字種以上の組み合わせ)
            /// </summary>
            AlphaNumericSign_3TypesMix,
            /// <summary>
            /// 文字指定なし
            /// </summary>
            None,
        }
        #endregion

        #region 非公開メンバ変数
        /// <summary>
        /// Created and filled in the constructor, so each CheckParam instance holds its own list.
        /// </summary>
        private ArrayList m_listReservedUser;  // 予約ユーザーリスト
        #endregion

        #region PSSCTアクセスユーザ許容記号取得プロパティ
        /// <summary>
        /// PSSCTアクセスユーザ許容記号取得プロパティ
        /// </summary>
        public static string ValidSpecialStringsPSSCTAccessUserName
        {
            get   {
                 // This returns the same characters as the PSSCT password set.
                 // ChangeAppAccountForm uses it for both the user-name box and the
                 // current-password box.
                 return ("!#$%()*+,./<>?@[]^_`{|}~");
            }
        }
        #endregion

        #region PSSCTアクセスパスワード許容記号取得プロパティ
        /// <summary>
        /// PSSCTアクセスパスワード許容記号取得プロパティ
        /// </summary>
        public static string ValidSpecialStringsPSSCTAccessPassword
        {
            get
            {
                // The symbols are identical to the PSSCT user-name set, so swapping the two
                // properties does not change which symbols a box accepts.
                return ("!#$%()*+,./<>?@[]^_`{|}~");
            }
        }
        #endregion

        #region デバイスアクセスユーザ許容記号取得プロパティ
        /// <summary>
        /// デバイスアクセスユーザ許容記号取得プロパティ
        /// </summary>
        private static string ValidSpecialStringsDeviceAccessUserName
        {
            get
            {
                // Space plus every ASCII punctuation character, with the double quote and
                // backslash escaped in the literal. CheckDeviceAccessUserName tests characters
                // against this set.
                return (" !\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~");
            }
        }
        #endregion

        #region デバイスアクセスパスワード許容記号取得プロパティ
        /// <summary>
        /// デバイスアクセスパスワード許容記号取得プロパティ
        /// </summary>
        private static string ValidSpecialStringsDeviceAccessPassword
        {
            get
            {
                // Passwords share the user-name literal, so editing that one string changes both
                // rules.
                return ValidSpecialStringsDeviceAccessUserName;
            }
        }
        #endregion

        #region IPDDデバイスアクセスユーザ許容記号取得プロパティ
        /// <summary>
        /// IPDDデバイスアクセスユーザ許容記号取得プロパティ
        /// </summary>
        private static string ValidSpecialStringsDeviceAccessUserName2
        {
            get
            {
                // Leaves out the double quote, ampersand, colon, semicolon and backslash that the
                // non-IPDD set allows.
                return (" !#$%'()*+,-./<=>?@[]^_`{|}~");
            }
        }
        #endregion

        #region IPDDデバイスアクセスパスワード許容記号取得プロパティ
        /// <summary>
        /// IPDDデバイスアクセスパスワード許容記号取得プロパティ
        /// </summary>
        private static string ValidSpecialStringsDeviceAccessPassword2
        {
            get
            {
                // Differs from the IPDD user set by also allowing colon, semicolon and backslash.
                // PasswordEffectCheck uses this set to decide what counts as a symbol.
                return (" !#$%'()*+,-./:;<=>?@[\\]^_`{|}~");
            }
        }
        #endregion

        /// <summary>
        /// 予約ユーザーリストプロパティ
        /// </summary>
        public ArrayList ReservedUserList
        {
            get
            {
                // Returns the instance's own ArrayList rather than a copy, so a change a caller
                // makes is seen by later reads on this instance.
                return m_listReservedUser;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CheckParam()
        {
            //予約ユーザー
            m_listReservedUser = new ArrayList();
            // Each new CheckParam starts with these five names in this order.
            m_listReservedUser.Add("root");
            m_listReservedUser.Add("bin");
            m_listReservedUser.Add("daemon");
            m_listReservedUser.Add("ftp");
            m_listReservedUser.Add("nobody");
        }

        /// <summary>
        /// ユーザ登録名の文字チェック
        /// </summary>
        /// <param name="userName">ユーザ登録名</param>
        /// <returns>ｔｒｕｅ：ＯＫ、ｆａｌｓｅ：ＮＧ</returns>
        private bool CheckRegistUserName(string userName)
        {
            //最小文字数は5文字、最大文字数は32文字
            return CheckRegistUserName(userName, (int)MinSize.RegistUserNameLength, (int)MaxSize.RegistUserNameLength);
        }

        /// <summary>
        /// ユーザ登録名の文字チェック
        /// </summary>
        /// <param name="userName">ユーザ登録名</param>
        /// <param name="minLength">最小文字数</param>
        /// <param name="maxLength">最大文字数</param>
        /// <returns>ｔｒｕｅ：ＯＫ、ｆａｌｓｅ：ＮＧ</returns>
        private bool CheckRegistUserName(string userName, int minLength, int maxLength)
        {
            //ポインタチェック
            if (string.IsNullOrEmpty(userName))
            {
                // Null and empty names fail before any pattern is built.
                return false;
            }

            //最小文字数が最大文字数より大きい場合
            if (minLength > maxLength)
            {
                // Needed because a quantifier such as {8,5} makes Regex throw. This guard returns
                // false before that can happen.
                return false;
            }

            bool bRet = true;

            try
            {
                //文字チェック
                string strPattern = "^[0-9A-Za-z]{" + minLength + "," + maxLength + "}$";
                // With the one-argument overload the pattern is ^[0-9A-Za-z]{5,32}$. So "user1"
                // matches, "usr" is too short, and "user_1" fails on the underscore because no
                // symbols are allowed.
                if (!System.Text.RegularExpressions.Regex.IsMatch(userName, strPattern))
                {
                    bRet = false;
                }
                else
                {
                    bRet = true;
                }
            }
            catch (System.Exception)
            {
                // Any exception while building or running the pattern counts as a failed check,
                // not an error for the caller.
                bRet = false;
            }

            //戻り値を返す
            return bRet;
        }

        #region デバイスアクセスユーザーの文字チェック

        /// <summary>
        /// デバイスアクセスユーザーの文字チェック
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        private bool CheckDeviceAccessUserName(string userName)
        {
            //ポインタチェック
            if (string.IsNullOrEmpty(userName))
            {
                // Without this test an empty string would pass, because the loop below would have
                // no character to reject.
                return false;
            }

            bool bRet = true;

            try
            {
                // Every character must be an ASCII letter, a digit or one of the symbol set.
                // "abc" and "a!c" pass, while "aé!" fails.
                int iRetIndex = 0;
                foreach (char targetChar in userName)
                {
                    //入力許容記号か英数字か調べる
                    iRetIndex = ValidSpecialStringsDeviceAccessUserName.IndexOf(targetChar);
                    // IndexOf gives -1 when the character is missing from the symbol set. The
                    // character is rejected only when it is also neither an ASCII letter nor an
                    // ASCII digit.
                    if (0 > iRetIndex && !IsAlphaLargeCheck(targetChar) && !IsAlphaSmallCheck(targetChar) && !IsNumericCheck(targetChar))
                    {
                        //許容外の文字が出てきたらそこで終了
                        bRet = false;
                        // The first rejected character settles the result, and later characters
                        // are not examined.
                        break;
                    }
                }
            }
            catch (System.Exception)
            {
                bRet = false;
            }

            //戻り値を返す
            return bRet;
        }
        #endregion

        #region デバイスアクセスパスワードの文字チェック

        /// <summary>
        /// デバイスアクセスパスワードの文字チェック
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        private bool CheckDeviceAccessPassword(string password)
        {
            //文字チェックはユーザ名と同じ
            return CheckDeviceAccessUserName(password);
        }
        #endregion

        /// <summary>
        /// セットアップファイルのファイル名形式かどうかチェックする
        /// ファイル名は以下の形式となっている
        /// ******_[IP Address]_[記録L番号]
        /// </summary>
        /// <param name="pathName">ファイルの絶対パス</param>
        /// <param name="nameBlock">ファイル名をブロック分けした情報</param>
        /// <returns></returns>
        private int IsSetupNameFormat(string pathName, ref string[] nameBlock)
        {
            // ポインタチェック
            if (string.IsNullOrEmpty(pathName))
            {
                // A missing path gets RetFormatOther, the same code this method returns for every
                // kind of failure.
                return (int)ChkRet.RetFormatOther;
            }

            //ファイル名を切り出す
            int iLastIndex = pathName.LastIndexOf("\\");
            // With no backslash, LastIndexOf gives -1, so Substring(0) keeps the whole string. A
            // path ending in a backslash leaves an empty name, which the next test rejects.
            string strFileName = pathName.Substring(iLastIndex + 1);
            if (string.IsNullOrEmpty(strFileName))
            {
                return (int)ChkRet.RetFormatOther;
            }

            //ブロック単位に展開
            string[] splitWord = strFileName.Split('_');

            // 分割された数をチェックする
            if (splitWord.Length < 3)
            {
                // At least three underscore-separated parts are required, and extra parts are
                // accepted and kept in nameBlock. For "a_b" the split gives two parts and fails
                // here.
                return (int)ChkRet.RetFormatOther;
            }

            // IPのフォーマットチェック
            if (!System.Text.RegularExpressions.Regex.IsMatch(splitWord[1],
                    "^[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}$"))
            {
                // The second part must be four dot-separated groups of one to three digits. Only
                // the shape is tested, not the numeric range of each group.
                return (int)ChkRet.RetFormatOther;
            }

            // REC名称の入力の有無の判定
            if (!System.Text.RegularExpressions.Regex.IsMatch(splitWord[2], "[0-9]"))
            {
                // The pattern is unanchored, so the third part passes if it contains a digit
                // anywhere: "L3" passes and "LX" fails.
                return (int)ChkRet.RetFormatOther;
            }

            // 文に構成要素をブロック単位で取得(引数格納)
            nameBlock = splitWord;

            // nameBlock is assigned only on success, so on any failure the caller's array is left
            // as it was.
            return (int)ChkRet.RetFormatSetup;
        }

        /// <summary>
        /// 数値の桁チェック
        /// </summary>
        /// <param name="name">対象文字列</param>
        /// <param name="minLength">最小桁</param>
        /// <param name="maxLength">最大桁</param>
        /// <returns>true:OK / false:NG</returns>
        public static bool NumberDigitsCheck(string name, int minLength, int maxLength)
        {
            // Null or empty input returns false whatever the range, and so does any length outside
            // it.
            bool ret = false;

            if (string.IsNullOrEmpty(name))
            {
                return ret;
            }

            // 長さは指定範囲内か？
            if ((name.Length >= minLength) &&
                (name.Length <= maxLength))
            {
                // Only Length is compared, with both bounds inclusive. With a range of 1 to 5,
                // "12345" gives true and "123456" gives false; the characters themselves are not
                // examined.
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// パスワードの要件チェック
        /// </summary>
        /// <param name="strPassword">チェック対象のパスワード文字列</param>
        /// <param name="strNGWord">パスワードに含むN文字数列</param>
        /// <param name="bMode">パスワード要件の有無</param>
        /// <param name="type">パスワードの文字種制限</param>
        /// <returns></returns>
        public static int PasswordEffectCheck(string strPassword, string strNGWord, bool bMode, ePasswordType type)
        {
            int iRet;

            bool bAlpha = false;                //英字
            bool bAlphaLarge = false;           //英大文字
            bool bAlphaSmall = false;           //英小文字
            bool bNum = false;                  //数字
            bool bSign = false;                 //記号

            // 初期値で入力されているかどうかをチェック
            if(string.IsNullOrEmpty(strPassword))
            {
                // An empty password always returns ERR_CHAR_NUM, even when bMode is false. No
                // other length limit is checked in this method.
                return ((int)ePasswordCheckResult.ERR_CHAR_NUM);
            }

            // 禁止文字列指定あり
            if(!string.IsNullOrEmpty(strNGWord))
            {
                // 禁止文字列を含んでいないか
                if (strPassword.IndexOf(strNGWord) != (-1))
                {
                    // The forbidden-word test runs before any type rule, so it applies even when
                    // bMode is false. It uses the culture-sensitive string IndexOf overload.
                    return ((int)ePasswordCheckResult.ERR_NGWORD);
                }
            }

            // A character can set at most one class flag, plus bAlpha for either letter case. A
            // character outside these classes, such as an ampersand, a double quote or a non-ASCII
            // letter, sets nothing.
            foreach(char chrPass in strPassword.ToCharArray())
            {
                // 英大文字
                if (IsAlphaLargeCheck(chrPass) == true)
                {
                    bAlphaLarge = true;
                    bAlpha = true;
                }
                // 英小文字
                if (IsAlphaSmallCheck(chrPass) == true)
                {
                    bAlphaSmall = true;
                    bAlpha = true;
                }
                // 数値
                if (IsNumericCheck(chrPass) == true)
                {
                    bNum = true;
                }
                // 記号
                if (IsSignCheck(chrPass, CheckParam.ValidSpecialStringsDeviceAccessPassword2) == true)
                {
                    bSign = true;
                }
            }
                // パスワード種別
                if (bMode == true)
                {
                    // The result defaults to ERR_CHAR_TYPE, so a type that no branch below
                    // handles, such as Dummy, fails.
                    iRet = (int)ePasswordCheckResult.ERR_CHAR_TYPE;
                    // AlphaNumeric needs at least one letter and one digit: "a1" passes, while
                    // "abc" and "123" fail.
                    if (type == ePasswordType.AlphaNumeric)
                    {
                        // 英数の組み合わせ
                        if (bAlpha == true)
                        {
                            if (bNum == true)  // 英数
                            {
                                iRet = (int)ePasswordCheckResult.NO_ERROR;
                            }
                        }
                    }
                    else if (type == ePasswordType.AlphaNumericSign_2TypesMix)
                    {
                        // 英数記号などの決まった 2 文字種以上の組み合わせ
                        if (((bAlpha == true) && (bNum == true)) ||
                            ((bAlpha == true) && (bSign == true)) ||
                            ((bNum == true) && (bSign == true)))
                        {
                            // Here upper and lower case count as one kind. "abc!" passes with
                            // letter plus symbol, while "abcABC" fails with a single kind.
                            iRet = (int)ePasswordCheckResult.NO_ERROR;
                        }
                    }
                    else if (type == ePasswordType.AlphaNumericSign_3TypesMix)
                    {
                        // 英数記号などの決まった 3 文字種以上の組み合わせ
                        int count = 0;
                        // Here upper and lower case count separately, giving four possible kinds.
                        // "Abc123" scores 3 and passes, "abc123" scores 2 and fails, and "Ab1!"
                        // scores 4.
                        if (bAlphaLarge == true) count ++;
                        if (bAlphaSmall == true) count ++;
                        if (bNum == true) count ++;
                        if (bSign == true) count ++;
                        if (count >= 3)
                        {
                            iRet = (int)ePasswordCheckResult.NO_ERROR;
                        }
                    }
                    else if (type == ePasswordType.None)
                    {
                        // None accepts any non-empty password that passed the forbidden-word test.
                        iRet = (int)ePasswordCheckResult.NO_ERROR;
                    }
            }
            else
            {
                // 指定なし
                iRet = (int)ePasswordCheckResult.NO_ERROR;
            }
            return (iRet);
        }

        /// <summary>
        /// 英大文字チェック
        /// </summary>
        /// <param name="chr">文字</param>
        /// <returns>true：英大文字</returns>
        private static bool IsAlphaLargeCheck(char chr)
        {
            bool ret = false;

            // This is an ASCII range test only, so full-width or accented capitals return false.
            if (('A' <= chr) && ('Z' >= chr))
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// 英小文字チェック
        /// </summary>
        /// <param name="chr">文字</param>
        /// <returns>true：英小文字</returns>
        private static bool IsAlphaSmallCheck(char chr)
        {
            bool ret = false;

            if (('a' <= chr) && ('z' >= chr))
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// 数値チェック
        /// </summary>
        /// <param name="chr">文字</param>
        /// <returns>true：数値</returns>
        private static bool IsNumericCheck(char chr)
        {
            bool ret = false;

            // Only ASCII '0' to '9' count, so full-width and other Unicode digits return false.
            if (('0' <= chr) && ('9' >= chr))
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// 記号チェック
        /// </summary>
        /// <param name="chr">対象文字</param>
        /// <param name="signs">記号一覧</param>
        /// <returns>チェック結果</returns>
        private static bool IsSignCheck(char chr, string signs)
        {
            bool ret = false;

            // A null signs string would throw here. Callers in this class always pass a fixed
            // literal.
            char[] arrChr = signs.ToCharArray();

            // A linear scan in which the first matching symbol ends the loop, so an empty signs
            // string always gives false.
            foreach (char tmp in arrChr)
            {
                if (chr == tmp)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }
    };
    #endregion
}
