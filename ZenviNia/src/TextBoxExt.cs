/*
 * A TextBox that filters what can be typed or pasted, using a set of InputModes flags plus an
 * extra list of allowed characters, and that can turn copy and paste off. WndProc intercepts
 * paste, copy and character messages. Pastes go through OnPaste, Ctrl+C through OnCopy, and each
 * typed character through IsValidChar. The IsValidChar verdict is kept when LimitedMode is true
 * and inverted when it is false. SetInputMode sets the flags and the IME mode and clears the
 * allowed-character list, so the two-argument overload is the one to use when extra characters are
 * needed. Focusing the box selects all its text.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace ZenviNia
{
    /// <summary>
    /// TextBoxの拡張クラス
    /// </summary>
    public class TextBoxExt : TextBox
    {
        /// <summary>
        /// 入力モード
        /// </summary>
        [Flags]
        public enum InputModes
        {
            /// <summary>
            /// 入力可能な種別なし（有効文字のみ入力可）
            /// </summary>
            None = 0x00,
            /// <summary>
            /// アルファベットの入力を可とする
            /// </summary>
            Alpha = 0x01,
            /// <summary>
            /// 数値の入力を可とする
            /// </summary>
            Numeric = 0x02,
            /// <summary>
            /// アルファベットおよび数値を可とする
            /// </summary>
            Alphanumeric = (Alpha | Numeric),
            /// <summary>
            /// 半角カタカナの入力を可とする．
            /// </summary>
            KanaHalf = 0x04,
            /// <summary>
            /// 漢字入力を可とする．
            /// </summary>
            Kanji = 0x08,
            /// <summary>
            /// すべての入力を可とする．
            /// </summary>
            Any = 0x0F
        };

        /// <summary>
        /// Windowsのイベントメッセージ
        /// </summary>
        protected enum WindowsEventMessage
        {
            /// <summary>ダミー</summary>
            Dummy = 0,
            /// <summary>WM_KEYDOWN</summary>
            KeyDown = 0x0100,
            /// <summary>WM_CHAR</summary>
            Char = 0x0102,
            /// <summary>WM_PASTE</summary>
            Paste = 0x0302,
            /// <summary>WM_COPY</summary>
            Copy = 0x0301,
        }

        /// <summary>
        /// 制限モードの取得or設定
        /// </summary>
        public Boolean LimitedMode
        {
            // When true, only characters that IsValidChar accepts are kept; when false, the check
            // is inverted and those are the characters dropped. SetInputMode reads this flag to
            // pick the IME mode, so set it first.
            get { return m_limitedMode; }
            set { m_limitedMode = value; }
        }

        /// <summary>
        /// コピー＆ペースト可否の取得or設定
        /// </summary>
        public Boolean EnableCopyPaste
        {
            // WndProc reads this on every paste and copy message. False drops WM_PASTE, WM_COPY,
            // Ctrl+V and Ctrl+C outright.
            get { return CanCopyPaste; }
            set { CanCopyPaste = value; }
        }

        /// <summary>
        /// 有効文字の取得or設定
        /// </summary>
        public String ValidCharcters
        {
            // Characters accepted on top of the mode flags, matched one by one in IsValidChar.
            // SetInputMode(mode) resets this to empty, so assigning it before that call has no
            // lasting effect.
            get { return m_validChars; }
            set { m_validChars = value; }
        }

        /// <summary>
        /// A bit set of InputModes stored as int. The default Any makes IsValidChar accept every
        /// character.
        /// </summary>
        private Int32 m_inputMode = (int)TextBoxExt.InputModes.Any;     //入力モード
        private String m_validChars = String.Empty;                     //有効な文字
        /// <summary>
        /// Verdict on the last typed character, set in WndProc. OnPaste resets it to true, and
        /// Clone copies it.
        /// </summary>
        private bool m_validKey = true;                               //直前の文字の有効判定結果
        private Boolean m_limitedMode = true;                           //制限モード
        private Boolean CanCopyPaste = true;                            //コピー＆ペースト可否

        /// <summary>
        /// Constractor
        /// </summary>
        public TextBoxExt()
        {
            // Repeats the field initialisers, so a new box accepts everything in limited mode
            // until SetInputMode narrows it.
            m_inputMode = (int)TextBoxExt.InputModes.Any;
            m_limitedMode = true;
            // Because focus selects all, the next typed or pasted text replaces the whole content.
            // OnPaste allows for this by counting the selection as free space.
            this.GotFocus += new System.EventHandler(TextBoxExt_GotFocus);
        }

        /// <summary>
        /// TextBoxExtにフォーカスが移ったときのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxExt_GotFocus(object sender, EventArgs e)
        {
            //範囲指定する
            this.SelectAll();
        }

        /// <summary>
        ///入力モードの設定
        /// </summary>
        /// <param name="mode"></param>
        public void SetInputMode(Int32 mode)
        {
            //入力モードセットして、、
            this.m_inputMode = mode;
            //制限モードならば
            if (m_limitedMode)
            {
                //漢字入力かKana入力なら
                if ((((int)TextBoxExt.InputModes.Kanji) == ((int)TextBoxExt.InputModes.Kanji & this.m_inputMode)) ||
                    (((int)TextBoxExt.InputModes.KanaHalf) == ((int)TextBoxExt.InputModes.KanaHalf & this.m_inputMode)))
                {
                    //通常のキーボードモードなら
                    this.ImeMode = ImeMode.NoControl;
                }
                else
                {
                    //半角入力固定
                    this.ImeMode = ImeMode.Disable;
                }
            }
            else
            {
                // Outside limited mode the flags name characters to reject, so the IME is switched
                // off only when both kanji and half-width kana are rejected. Example:
                // Kanji|KanaHalf with LimitedMode false gives ImeMode.Disable, while the same mode
                // with LimitedMode true gives NoControl.
                if ((((int)TextBoxExt.InputModes.Kanji) == ((int)TextBoxExt.InputModes.Kanji & this.m_inputMode)) &&
                    (((int)TextBoxExt.InputModes.KanaHalf) == ((int)TextBoxExt.InputModes.KanaHalf & this.m_inputMode)))
                {
                    //半角入力固定
                    this.ImeMode = ImeMode.Disable;
                }
                else
                {
                    //通常のキーボードモード
                    this.ImeMode = ImeMode.NoControl;
                }
            }

            //有効文字列変数のリセット
            this.m_validChars = String.Empty;
        }

        /// <summary>
        /// 入力モードの設定。
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="validChars"></param>
        public void SetInputMode(Int32 mode, string validChars)
        {
            //入力モードセットして、，
            this.SetInputMode(mode);
            //有効文字列を再度セット
            this.m_validChars = validChars;

        }

        /// <summary>
        /// クローンするClassのインスタンスを作成する．
        /// </summary>
        /// <returns></returns>
        public TextBoxExt Clone()
        {
            //クローン用のインスタンスを生成する。
            TextBoxExt c = new TextBoxExt();

            //各プロパティをセット
            c.Location = this.Location;
            // Copies layout, appearance and filtering state only. The clone is not added to any
            // parent, and handlers subscribed from outside are not carried over.
            c.Dock = this.Dock;
            c.Size = this.Size;
            c.TabIndex = this.TabIndex;
            c.TabStop = this.TabStop;
            c.Tag = this.Tag;
            c.MaxLength = this.MaxLength;

            c.ForeColor = this.ForeColor;
            c.BackColor = this.BackColor;
            c.Enabled = this.Enabled;

            c.LimitedMode = this.LimitedMode;
            // ImeMode is copied directly rather than through SetInputMode, which would also reset
            // m_validChars.
            c.ImeMode = this.ImeMode;
            c.Text = this.Text;

            c.UseSystemPasswordChar = this.UseSystemPasswordChar;

            // Private fields are copied last; m_limitedMode repeats the LimitedMode assignment
            // above.
            c.m_inputMode = this.m_inputMode;
            c.m_validChars = this.m_validChars;
            c.m_validKey = this.m_validKey;
            c.m_limitedMode = this.m_limitedMode;
            c.CanCopyPaste = this.CanCopyPaste;
            return (c);
        }

        /// <summary>
        /// テキストの貼り付けリクエストを処理する
        /// </summary>
        virtual protected void OnPaste()
        {
            try
            {
                // Non-text clipboard content is ignored, and the current text is left unchanged.
                if (!Clipboard.ContainsText())
                {
                    return;
                }

                string sText = string.Empty;

                //選択Textの長さが0より大きかった場合（テキストの編集、テキストの追加）
                int availableChars;
                 // Selected characters will be replaced, so they count as free space. Example:
                 // MaxLength 32 and 30 characters with 5 selected gives 32 - (30 - 5) = 7; with
                 // nothing selected it would be 2.
                 if (0 < this.SelectedText.Length)
                {
                    availableChars = this.MaxLength - (this.TextLength - this.SelectedText.Length);
                }
                else
                {
                    availableChars = this.MaxLength - this.TextLength;
                }


                //クリップボードのテキストを取得する
                string clipboardText = Clipboard.GetText();
                // Cleared before filtering, because a paste is judged per character below rather
                // than by the last typed key.
                this.m_validKey = true;
                
                //すべての入力を可とするモードなら
                if (((int)TextBoxExt.InputModes.Any) == ((int)TextBoxExt.InputModes.Any & this.m_inputMode))
                {
                    //カット＆ペーストした文字数 
                    int cutPasteChar = availableChars - clipboardText.Length;

                    // The clipboard text is longer than the free space, so it is cut to the first
                    // availableChars characters, or to none when the text already exceeds MaxLength.
                    if (0 > cutPasteChar)
                    {
                        //テキストボックスの入力文字数 < ペーストした文字数 になってしまう場合
                        sText = clipboardText.Substring(0, Math.Max(availableChars, 0));
                    }
                    else
                    {
                        // In Any mode the text is only trimmed to fit, with no per-character check
                        // and no regard to LimitedMode. Example: 7 free characters and a
                        // 5-character clipboard give cutPasteChar 2, so all 5 are pasted.
                        sText = clipboardText;
                    }
                }
                else
                {
                    // Outside Any mode each clipboard character is tested, and rejected characters
                    // take up no space. Example: 3 free characters and clipboard "a-b1c" in
                    // Alphanumeric with no extras keeps "ab1".
                    StringBuilder sb = new StringBuilder();

                    for (int index = 0, strLength = clipboardText.Length; index < strLength; index++)
                    {
                        // availableChars is zero or negative when the text already fills or
                        // exceeds MaxLength; in that case nothing is appended.
                        if (sb.Length >= availableChars)
                        {
                            break;
                        }
                        //もし，制限モードon かつ 有効文字列ならば || 制限モードoff かつ 無効モードならば
                        if ((this.m_limitedMode && this.IsValidChar(clipboardText[index], true))
                            || (!this.m_limitedMode && !this.IsValidChar(clipboardText[index], true)))
                        {
                            // IsValidChar gets isPaste true, so a held Shift key does not block
                            // digits. The verdict is kept in limited mode and inverted outside it,
                            // matching WndProc.
                            sb.Append(clipboardText[index]);
                        }
                    }
                    sText = sb.ToString();
                }

                // Replaces the selection, or inserts at the caret when nothing is selected. An
                // empty sText therefore just deletes the selection.
                this.SelectedText = sText;
            }
            catch (ExternalException ex)
            {
                // ExternalException comes from a failed clipboard access. It and any other error
                // are shown in a warning box instead of propagating, and the paste is dropped.
                MessageBox.Show(ex.Message, "Error",
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Warning,
                          MessageBoxDefaultButton.Button1,
                          (MessageBoxOptions)0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error",
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Warning,
                          MessageBoxDefaultButton.Button1,
                          (MessageBoxOptions)0);
            }

            return;
        }

        /// <summary>
        /// テキストコピーリクエストを処理する
        /// </summary>
        virtual protected void OnCopy()
        {
            try
            {
                // With nothing selected, or in a password box, the clipboard is left as it was, not
                // cleared.
                if (0 == this.SelectedText.Length || this.UseSystemPasswordChar)
                {
                    return;
                }

                // Copies only the selection, as plain text, replacing whatever the clipboard held.
                Clipboard.SetText(this.SelectedText);
            }
            catch (ExternalException ex)
            {
                // Handled as in OnPaste: a warning box instead of a thrown exception.
                MessageBox.Show(ex.Message, "Error",
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Warning,
                          MessageBoxDefaultButton.Button1,
                          (MessageBoxOptions)0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error",
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Warning,
                          MessageBoxDefaultButton.Button1,
                          (MessageBoxOptions)0);
            }
            return;
        }

        /// <summary>
        /// 文字が有効であるかを判定する
        /// </summary>
        /// <param name="characterCode"></param>
        /// <param name="isPaste">true for pasted text, where a held Shift key does not change the character</param>
        /// <returns></returns>
        protected Boolean IsValidChar(char characterCode, bool isPaste = false)
        {
            //判定用の初期フラグ
            Boolean IsValidChar = false;
            //Shiftキー押下フラグ
            Boolean IsShiftOn = false;
            
            //現在キーボードでShiftキーが押されているかをチェック
            if (!isPaste && Keys.Shift == (Control.ModifierKeys & Keys.Shift))
            {
                // Read at call time for typed keys only, so a paste with Shift+Insert keeps digits.
                IsShiftOn = true;
            }

            //すべての入力を可とするモードなら
            if (((int)TextBoxExt.InputModes.Any) == ((int)TextBoxExt.InputModes.Any & this.m_inputMode))
            {
                // As in OnPaste, Any mode accepts every character, symbols included.
                return true;
            }

            //アルファベットの入力が可なら
            if (((int)TextBoxExt.InputModes.Alpha) == ((int)TextBoxExt.InputModes.Alpha & this.m_inputMode))
            {
                //キーコードがアルファベットならば
                if (IsValidChar == false)
                {
                    // Each IsValidChar == false guard lets the first flag that matches win, so
                    // later checks cannot overwrite a true result.
                    IsValidChar = IsAlpha(characterCode);
                }
            }

            //数値の入力が可なら
            if (((int)TextBoxExt.InputModes.Numeric) == ((int)TextBoxExt.InputModes.Numeric & this.m_inputMode))
            {
                //Shiftキーが押されておらず、キーコードが数値ならば
                if ((IsValidChar == false) && (IsShiftOn == false))
                {
                    // Shift blocks digits only for typed keys; pasted text passes isPaste true and
                    // leaves IsShiftOn false. A blocked digit can still pass through m_validChars
                    // below.
                    IsValidChar = IsNumeric(characterCode);
                }
            }

            //半角カナ入力なら
            if (((int)TextBoxExt.InputModes.KanaHalf) == ((int)TextBoxExt.InputModes.KanaHalf & this.m_inputMode))
            {
                //キーコードが半角カナならば
                if (IsValidChar == false)
                {
                    // Tested only if neither letters nor digits matched.
                    IsValidChar = IsHalfKana(characterCode);
                }
            }

            //漢字入力方式
            if ((((int)TextBoxExt.InputModes.Kanji) == ((int)TextBoxExt.InputModes.Kanji & this.m_inputMode)) && (IsValidChar == false))
            {
                //まだ判定が終わっていない場合
                if (IsValidChar == false)
                {
                    //まず「ひらがな」を入力できるか判定する
                    IsValidChar = IsKanjiHirakana(characterCode);
                }

                //まだ判定が終わっていない場合
                if (IsValidChar == false)
                {
                    //次に「カタカナ」を入力できるか判定する
                    IsValidChar = IsKanjiKana(characterCode);
                }

                //まだ判定が終わっていない場合
                if (IsValidChar == false)
                {
                    //最後に「漢字」を入力できるか判定する
                    IsValidChar = IsKanji(characterCode);
                }
            }

            //有効な文字が指定されていた場合
            if ((!IsValidChar) && (!String.IsNullOrEmpty(this.m_validChars)))
            {
                //有効な文字の配列を取得する
                Char[] charArray = this.m_validChars.ToCharArray();

                //有効文字配列の存在チェック
                for (Int32 index = 0; index < charArray.Length; index++)
                {
                    //指定のキーが有効文字列の一つを含んでいる場合
                    if (characterCode == charArray[index])
                    {
                        //判定フラグを有効にする
                        IsValidChar = true;
                        // One match is enough, so the scan stops. Example: with m_validChars "-_",
                        // '_' matches at index 1.
                        break;
                    }
                }
            }

            //判定結果を返す
            return IsValidChar;
        }


        /// <summary>
        /// 半角文字を判定する
        /// </summary>
        /// <param name="chr"></param>
        /// <returns></returns>
        private static Boolean IsAlpha(Char chr)
        {
            // Accepts ASCII letters only; accented or full-width letters fall through to the other
            // checks.
            Boolean isRet = false;

            if ((('a' <= chr) && ('z' >= chr)) ||
                (('A' <= chr) && ('Z' >= chr)))
            {
                isRet = true;
            }
            return (isRet);
        }

        /// <summary>
        /// 数値を判定する
        /// </summary>
        /// <param name="chr"></param>
        /// <returns></returns>
        private static Boolean IsNumeric(Char chr)
        {
            // Accepts ASCII digits only; full-width digits are covered by the full-width range in
            // IsKanji.
            Boolean isRet = false;

            if (('0' <= chr) && ('9' >= chr))
            {
                isRet = true;
            }
            return (isRet);
        }

        /// <summary>
        /// 半角カナを判定する
        /// </summary>
        /// <param name="chr"></param>
        /// <returns></returns>
        private static Boolean IsHalfKana(Char chr)
        {
            // The range spans the half-width katakana block from the middle dot to the semi-voiced
            // mark, with both ends included.
            Boolean isRet = false;

            //半角カナのキーコード
            if (('\uFF65' <= chr) && ('ﾟ' >= chr))
            {
                isRet = true;
            }
            return (isRet);
        }

        /// <summary>
        /// 漢字入力方式時のひらがなを判定する
        /// </summary>
        /// <param name="chr"></param>
        /// <returns></returns>
        private static Boolean IsKanjiHirakana(Char chr)
        {
            // Covers the whole hiragana block, with both ends included.
            Boolean isRet = false;
            
            //ひらがなのキーコードの範囲
            if (('\u3040' <= chr) && ('ゟ' >= chr))
            {
                isRet = true;
            }

            //ひらがなならば結果を返す
            return (isRet);
        }

        /// <summary>
        /// 漢字入力方式時のカタカナを判定する
        /// </summary>
        /// <param name="chr"></param>
        /// <returns></returns>
        private static Boolean IsKanjiKana(Char chr)
        {
            // Covers the full-width katakana block only; half-width kana are checked separately by
            // IsHalfKana.
            Boolean isRet = false;

            //カナのキーコードの範囲
            if (('\u30A0' <= chr) && ('ヿ' >= chr))
            {
                isRet = true;
            }
            //キーコード判定結果を返す
            return (isRet);
        }

        /// <summary>
        /// 漢字入力方式時の漢字を判定する
        /// </summary>
        /// <param name="chr"></param>
        /// <returns></returns>
        private static Boolean IsKanji(Char chr)
        {
            Boolean isRet = false;


            // Any one of these ranges is enough. They include the ideographic space, CJK
            // punctuation and full-width ASCII forms, so under the Kanji flag full-width spaces,
            // digits and symbols are accepted as well.
            if ((('①' <= chr) && ('⑳' >= chr)) ||           //丸数字
                (('\u3000' <= chr) && ('\u301F' >= chr)) ||   //CJKの記号及び句読点
                (('一' <= chr) && ('\u9FFF' >= chr)) ||       //漢字
                (('\uF900' <= chr) && ('\uFA2D' >= chr)) ||  //CJK互換漢字
                (('！' <= chr) && ('～' >= chr)) ||           //全角英数記号
                (('\uFFE0' <= chr) && ('\uFFE5' >= chr))      //全角記号
                )
            {
                isRet = true;
            }
            return (isRet);
        }

        /// <summary>
        /// Processes Windows messages.
        /// </summary>
        /// <param name="m"></param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            //貼り付けメッセージ
            if ((Int32)TextBoxExt.WindowsEventMessage.Paste == m.Msg)
            {
                // The default paste never runs. With copy and paste enabled, OnPaste inserts
                // filtered text itself; otherwise the message is dropped.
                if (this.EnableCopyPaste)
                {
                    this.OnPaste();
                }
                return;
            }
            //コピーメッセージ
            else if ((Int32)TextBoxExt.WindowsEventMessage.Copy == m.Msg)
            {
                // Unlike paste, an allowed WM_COPY goes to the base TextBox rather than to OnCopy.
                if (!this.EnableCopyPaste)
                {
                    return;
                }

                //通常のコピー処理である
                base.WndProc(ref m);
            }
            //文字のメッセージであるなら
            else if ((Int32)TextBoxExt.WindowsEventMessage.Char == m.Msg)
            {
                //CTRLキーが押されていたら
                if (Keys.Control == (Control.ModifierKeys & Keys.Control))
                {
                    //押されたキーが「v」（貼りつける）
                    if (0x16 == (UInt16)m.WParam)
                    {
                        // Handled like WM_PASTE, so typed and menu pastes go through the same
                        // filter.
                        if (this.EnableCopyPaste)
                        {
                            this.OnPaste();
                        }
                        return;
                    }
                    //押されたキーが「c」（コピーする）
                    else if (0x03 == (UInt16)m.WParam)
                    {
                        // Routed through OnCopy, which leaves the clipboard alone for a password
                        // box or an empty selection.
                        if (this.EnableCopyPaste)
                        {
                            this.OnCopy();
                        }
                        return;
                    }
                }

                //Shiftキーが同時に押されているかを判定
                Boolean isHoldingShift = false;
                // Shift is read when the message is processed, not when the key went down.
                if (Keys.Shift == (Control.ModifierKeys & Keys.Shift))
                {
                    isHoldingShift = true;
                }

                //何かしらのキーが押されているかを判定
                //Note:8 = Backspace, 35 = End, 36 = Home, 37 = 左矢印, 38 = 上矢印, '
                //40 = 下矢印, 16=SHIFT, 27 = ESC, 144 = テンキーを抑えた場合のキー
                if ((8 != (UInt16)m.WParam) || isHoldingShift)
                {
                    // Together with the test just above, any listed code goes straight to
                    // base.WndProc while Shift is up. With Shift down, every code continues to the
                    // character check.
                    if ((27 != (UInt16)m.WParam) || isHoldingShift)
                    {
                        if ((37 != (UInt16)m.WParam) || isHoldingShift)
                        {
                            if ((38 != (UInt16)m.WParam) || isHoldingShift)
                            {
                                if ((40 != (UInt16)m.WParam) || isHoldingShift)
                                {
                                    if ((36 != (UInt16)m.WParam) || isHoldingShift)
                                    {
                                        if ((35 != (UInt16)m.WParam) || isHoldingShift)
                                        {
                                            if ((144 != (UInt16)m.WParam) || isHoldingShift)
                                            {
                                                // Code 16 and control characters (Ctrl+X, Ctrl+A, Ctrl+Z,
                                                // Enter) skip the check even when Shift is held.
                                                if (16 != (UInt16)m.WParam && !Char.IsControl((char)m.WParam))
                                                {
                                                    //なんかしらの文字が押されたようだ
                                                    this.m_validKey = this.IsValidChar((char)m.WParam);

                                                    //制限モード , 
                                                    //If a mode=1 && key is invalid combined ||
                                                    //mode=0 && key is valid combined 
                                                    if (((!this.m_limitedMode) && this.m_validKey) ||
                                                        (this.m_limitedMode && (!this.m_validKey)))
                                                    {
                                                        // Returning without calling base.WndProc discards
                                                        // the character. Example: Alphanumeric with
                                                        // LimitedMode true drops '@' when it is not in
                                                        // m_validChars and inserts 'a'; with LimitedMode
                                                        // false the reverse happens.
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //通常の文字設定である
                base.WndProc(ref m);

            }
            else
            {
                //通常の文字設定である
                base.WndProc(ref m);
            }

        }
    }
}
