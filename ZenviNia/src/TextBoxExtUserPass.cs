/*
 * A text box for a user name, a new password or its re-entry. It judges its own text on every
 * change and shows the verdict as a background colour: white when empty, pink when the length or
 * rule check fails, light green otherwise. The verdict depends on InputTarget, the length bounds
 * and, for passwords, PasswordType and the paired box. A password box empties its paired re-entry
 * box on every change and enables it only while the password passes. A re-entry box stays pink
 * until it equals its pair's text.
 */
using System;

using System.Drawing;
using System.Windows.Forms;


namespace ZenviNia
{
    /// <summary>
    /// TextBoxExtUserPassのｸﾗｽ（TextBoxExtを拡張したｸﾗｽ）
    /// </summary>
    public class TextBoxExtUserPass : TextBoxExt
    {

        #region -----   Status & Define Constants & Enumrater   -----

        /// <summary>
        /// Holds an InputTaget value as an int. The default User checks length only.
        /// </summary>
        private int m_inputTarget = (int)InputTaget.User;

        /// <summary>
        /// Both bounds go to CheckParam.NumberDigitsCheck before any role-specific check.
        /// </summary>
        private int m_requiredMinimum = 0;

        private int m_requiredMaximum = 0;

        /// <summary>
        /// Cast to CheckParam.ePasswordType for PasswordEffectCheck; the constructor sets the
        /// starting value.
        /// </summary>
        private Int32 m_passwordType;

        /// <summary>
        /// For a Password box this is the re-entry box to clear and enable; for a RePassword box it
        /// is the box whose text must be matched.
        /// </summary>
        private TextBoxExtUserPass m_pairTxtPassword = null;


       /// <summary>
        /// テキストボックスへの入力判定に用いる
        /// </summary>
        public enum InputTaget
        {
            /// <summary>
            /// User名 
            /// </summary>
            User,
            /// <summary>
            /// 新しいPassword
            /// </summary>
            Password,
            /// <summary>
            /// 新しいPassword再入力
            /// </summary>
            RePassword,
        }

        public int InputTarget
        { 
            get { return m_inputTarget; }
            set { m_inputTarget = value; }
        }

        public int RequiredMinimum
        {
            get { return m_requiredMinimum; }
            set { m_requiredMinimum = value; }
        }

        public int RequiredMaximum
        {
            get { return m_requiredMaximum; }
            set { m_requiredMaximum = value; }
        }

        public int PasswordType
        {
            get { return m_passwordType; }
            set { m_passwordType = value; }
        }
       
        public TextBoxExtUserPass PairTxtPassword
        {
            get { return m_pairTxtPassword; }
            set
            {
                m_pairTxtPassword = value;
                //ペアのテキストボックスが設定されたため、表示を更新する。
                TextBoxExtUserPass.eJudgeResult judge = JudgmentState(this.Text);
                this.TextBoxBackColorCtrl(judge);
            }
        }

        public enum eJudgeResult
        {
            NONE,
            ERROR,      //PINK
            YELLOW,
            ALLGREEN,   //LightGreen 
        }
        #endregion

        #region ----- Constructor -----

        public TextBoxExtUserPass()
        {
            this.m_passwordType = 4;
            m_pairTxtPassword = null;
            this.TextChanged += new EventHandler(TextBoxExtUserPass_TextChanged);
            this.Text = string.Empty;

        }
        #endregion

        #region ----- private Method -----

        /// <summary>
        /// UserPassword入力ボックス、入力内容変更時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxExtUserPass_TextChanged(object sender, EventArgs e)
        {
            eJudgeResult eJudge = this.JudgmentState(this.Text);
            this.TextBoxBackColorCtrl(eJudge);
        }

        private void TextBoxBackColorCtrl(eJudgeResult judge)
        {
            switch (judge)
            {
                case eJudgeResult.NONE:
                    this.BackColor = Color.White;
                    break;
                case eJudgeResult.ERROR:
                    this.BackColor = Color.Pink;
                    break;
                case eJudgeResult.YELLOW:
                    this.BackColor = Color.Yellow;
                    break;
                case eJudgeResult.ALLGREEN:
                    this.BackColor = Color.LightGreen;
                    break;
                default:
                    break;
            }

            // Only a Password box with a pair controls that pair. ALLGREEN or YELLOW enables it,
            // while NONE and ERROR disable it, so re-entry stays locked while the password is
            // empty or failing.
            if ((m_inputTarget == (Int32)InputTaget.Password) && (m_pairTxtPassword != null))
            {
                if ((judge == eJudgeResult.ALLGREEN)
                    || (judge == eJudgeResult.YELLOW))
                {
                    m_pairTxtPassword.Enabled = true;
                }
                else
                {
                    m_pairTxtPassword.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 入力状態判定処理（内部処理）
        /// </summary>
        /// <param name="inputStr"></param>
        /// <returns></returns>
        private eJudgeResult JudgmentState(string inputStr)
        {
            //パスワードが変更された場合、再入力欄をクリアする
            if ((this.m_inputTarget == (Int32)InputTaget.Password) && (m_pairTxtPassword != null))
            {
                //再入力欄を空にする
                m_pairTxtPassword.Text = string.Empty;
            }

            // Callers pass this.Text as inputStr, so this empty test and the checks below see the
            // same string.
            if (this.Text.Length == 0)
            {
                return eJudgeResult.NONE;
            }

            // A failed length check wins over every role check, so even a user name can turn pink.
            if (!CheckParam.NumberDigitsCheck(inputStr, this.m_requiredMinimum, this.m_requiredMaximum))
            {
                return eJudgeResult.ERROR;
            }

            //ユーザー名
            if (this.m_inputTarget == (Int32)InputTaget.User)
            {
            }
            //パスワード
            else if (this.m_inputTarget == (Int32)InputTaget.Password)
            {
                // Zero from PasswordEffectCheck means the rules pass; any other value turns the
                // box pink.
                if (0 == CheckParam.PasswordEffectCheck(inputStr, null, true, (CheckParam.ePasswordType)m_passwordType))
                {
                }
                else
                {
                    return (eJudgeResult.ERROR);
                }
            }

            //同一パスワード
            else if (this.m_inputTarget == (Int32)InputTaget.RePassword)
            {
                // Without a pair, a re-entry box that passes the length check judges ALLGREEN.
                if (null != this.m_pairTxtPassword)
                {
                    // Example: "abc1" against pair "abc1" compares 0 and falls through to
                    // ALLGREEN, while "abc" against the same pair gives ERROR.
                    if (0 != String.Compare(inputStr, this.m_pairTxtPassword.Text))
                    {
                        return (eJudgeResult.ERROR);
                    }
                }
            }

            return eJudgeResult.ALLGREEN;

        }


        #endregion

    }
}
