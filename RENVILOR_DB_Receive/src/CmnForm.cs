/*
 * Serves as the base form that adds common behavior to derived dialogs. It offers delayed
 * tooltips: SetToolTip registers a control and its text, OnMouseMove starts a 250 ms timer when
 * the cursor enters a registered control, and OnTickTimerTipHelp shows that control's text near
 * the cursor. It also provides helpers that act on the control tree recursively (fonts, ComboBox
 * drop-down heights), centering on a parent, a simple Panel copy, and blocking until a modeless
 * dialog signals an AutoResetEvent. Load applies the ComboBox settings, and FormClosing records
 * the closing state and hides any tooltip.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Timer = System.Windows.Forms.Timer;

namespace RENVILOR_DB_Receive
{
    // フォーム
    public class CmnForm : System.Windows.Forms.Form
    {
        #region 宣言
        #region デリゲート
        /// <summary>
        /// LocationCenterParentメソッドのInvokeRequired対策用。
        /// </summary>
        private delegate System.Drawing.Point DelegateLocationCenterParent(System.Windows.Forms.Form owner);

        /// <summary>
        /// WaitForCloseModelessDlgメソッドのInvokeRequired対策用。
        /// </summary>
        private delegate void DelegateWaitForCloseModelessDlg();
        #endregion

        #region 列挙型
        /// <summary>
        /// Timing values in milliseconds: DelayTime is the timer interval before a tip appears, and
        /// DisplayTime is how long ToolTip.Show keeps it visible.
        /// </summary>
        public enum eTipHelp
        {
            Dummy = 0,

            DelayTime       = 250,

            DisplayTime     = 4750,
        }
        #endregion

        #region メンバー変数
        /// <summary>
        /// Maps each registered control to its tip text. It is created lazily by SetToolTip, and
        /// null means no tips are registered.
        /// </summary>
        protected Dictionary<Control, string> m_tooltipDic;

        /// <summary>
        /// Holds the control whose tip timer was last started, so hovering within the same control
        /// does not restart the timer. It is cleared when the cursor leaves every registered
        /// control.
        /// </summary>
        private Control m_ShowingToolTipCtrl;

        private ToolTip m_toolTip = new ToolTip();

        /// <summary>
        /// Public field and the same object that the WatchTimer property exposes; setting either
        /// one replaces it for both.
        /// </summary>
        public Timer m_WatchTimer         = new Timer();

        /// <summary>
        /// Set by callers. WaitForCloseModelessDlg waits on it once and then clears it.
        /// </summary>
        private AutoResetEvent m_modelessEvent;

        /// <summary>
        /// True from the timer start until the tick handler runs; while true, mouse moves are
        /// ignored.
        /// </summary>
        private bool m_bActivateTimerEvent;

        private Timer m_tiphelpTimer;

        /// <summary>
        /// Set to true by OnFormClosing and readable or writable through IsClosingForm.
        /// </summary>
        private bool m_bClosingForm = false;
        #endregion

        #region プロパティ
        public ToolTip TipHelp
        {
            get
            {
                return m_toolTip;
            }
        }

        public AutoResetEvent ModelessEvent
        {
            get
            {
                return m_modelessEvent;
            }
            set
            {
                m_modelessEvent = value;
            }
        }

        public Timer WatchTimer
        {
            get
            {
                return m_WatchTimer;
            }
            set
            {
                m_WatchTimer = value;
            }
        }

        public Boolean IsClosingForm
        {
            get
            {
                return m_bClosingForm;
            }
            set
            {
                m_bClosingForm = value;
            }
        }
        #endregion

        #region コンストラクタ
        public CmnForm()
        {
            // The form's own MouseMove is wired here; child controls are wired per tooltip in
            // SetToolTip.
            Load            += new EventHandler(CmnForm_Load);
            MouseMove       += new MouseEventHandler(OnMouseMove);
            FormClosing     += new FormClosingEventHandler(OnFormClosing);
            // ダイアログを親の中央に表示する
            this.StartPosition = FormStartPosition.CenterParent;
        }
        #endregion
        #endregion

        #region メソッド
        /// <summary>
        /// Empty hook for derived forms to override.
        /// </summary>
        public virtual void TaskResultCallback(int nTaskType, int nRet)
        {   }        

        /// <summary>
        /// モードレスダイアログを閉じるまで待つ
        /// </summary>
        public void WaitForCloseModelessDlg()
        {
            // Calls from other threads are marshaled to the UI thread, and Invoke blocks the
            // caller until the wait has finished there.
            if (InvokeRequired == true)
            {
                Invoke(new DelegateWaitForCloseModelessDlg(WaitForCloseModelessDlg));
                return;
            }

            if (null == ModelessEvent)
            {
                // モードレスダイアログ無し
                return;
            }

            // Blocks the UI thread until another thread signals the event. The event is then
            // cleared, so a second call returns at once.
            ModelessEvent.WaitOne();
            ModelessEvent = null;
        }

        /// <summary>
        ///　親の中央に表示する
        /// オープンしてないと位置が取れないから
        /// </summary>
        protected System.Drawing.Point LocationCenterParent(System.Windows.Forms.Form owner)
        {
            // A null owner shows a warning and yields Point(0,0) instead of throwing.
            if (owner == null)
            {
                MessageBox.Show("Bad param. CmnForm.LocationCenterParent", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1, 0);
                return new Point();
            }

            if (InvokeRequired == true)
            {
                DelegateLocationCenterParent d = new DelegateLocationCenterParent(LocationCenterParent);
                Object[] args = { owner };
                return (System.Drawing.Point)Invoke(d, args);
            }

            // Integer arithmetic. Example: owner at (100,50) sized 800x600 and this form 400x300
            // give (100+200, 50+150) = (300,200).
            return new System.Drawing.Point( 
                 owner.Location.X + ((owner.Size.Width - Width) / 2)
                , owner.Location.Y + ((owner.Size.Height - Height) / 2));
        }

        private void CmnForm_Load(object sender, EventArgs e)
        {
            // Runs at Load, after derived constructors have added their controls, so the whole
            // control tree is covered.
            ApplyStandardFormProperty();
        }

        /// <summary>
        /// フォーム描画時に共通的に設定する項目
        /// </summary>
        protected virtual void ApplyStandardFormProperty()
        {
            //コンボボックスの全てのドロップダウンの高さを500に設定
            SetComboboxProperties(this, 500);
        }

        /// <summary>
        /// フォーム上のコントロール配下すべてのFontを、指定した
        /// フォント名・フォントサイズに変更する
        /// </summary>
        /// <param name="anyItem">自分もしくは、自分の配下のコントロール</param>
        /// <param name="fontFaceName">この名前をフォントに適用する</param>
        /// <param name="fontSize">フォントのサイズ</param>
        public static void UpdateFontAll(Control anyItem, 
            string fontFaceName, float fontSize)
        {
            // Each of these guards returns without changing anything: an empty face name, a size
            // of zero or less, or a null control.
            if (string.IsNullOrEmpty(fontFaceName))
            {
                return;
            }

            if (0 >= fontSize)
            {
                return;
            }

            if (null == anyItem)
            {
                return;
            }
            
            // For each direct child, a child that has its own controls is recursed into before its
            // own Font is replaced. anyItem itself is updated last.
            int iMax = anyItem.Controls.Count;

            for (int idx = 0; idx < iMax; idx++)
            {                
                // もし、パネルなどだった場合は
                // その配下のコントロールもすべて対象とする                
                int max = anyItem.Controls[idx].Controls.Count;
                for (int ii = 0; ii < max; ii++)
                {
                    UpdateFontAll(anyItem.Controls[idx], fontFaceName, fontSize);
                }

                // Each control gets a newly created Font object.
                anyItem.Controls[idx].Font = new System.Drawing.Font(fontFaceName, fontSize);
            }

            anyItem.Font = new System.Drawing.Font(fontFaceName, fontSize);
        }

        /// <summary>
        /// フォーム上のコントロール配下すべてのComboBoxの
        /// DropDownHeightを、指定した値に変更する
        /// </summary>
        /// <param name="anyItem">自分もしくは、自分の配下のコントロール</param>
        /// <param name="dropDownHeight">ComboBoxのドロップダウンの高さ</param>
        public void SetComboboxProperties(Control anyItem, int dropDownHeight)
        {
            if (null == anyItem)
            {
                return;
            }

            int iMax = anyItem.Controls.Count;
            for (int idx = 0; idx < iMax; idx++)
            {
                // もし、パネルなどだった場合は
                // その配下のコントロールもすべて対象とする                
                int max = anyItem.Controls[idx].Controls.Count;
                for (int ii = 0; ii < max; ii++)
                {
                    SetComboboxProperties(anyItem.Controls[idx], 
                        dropDownHeight);
                }

                // Matching uses the exact runtime type name, so a ComboBox subclass with any other
                // name is skipped. The cast also requires ComboBoxExt to be a ComboBox.
                if (anyItem.Controls[idx].GetType().Name == "ComboBox" ||
                    anyItem.Controls[idx].GetType().Name == "ComboBoxExt")
                {
                    ((ComboBox)anyItem.Controls[idx]).DropDownHeight = dropDownHeight;
                }
            }

            // Also covers the case where anyItem is itself a combo box.
            if (anyItem.GetType().Name == "ComboBox" ||
                anyItem.GetType().Name == "ComboBoxExt")
            {
                ((ComboBox)anyItem).DropDownHeight = dropDownHeight;
            }
        }

        /// <summary>
        /// Empty hook for derived forms to override.
        /// </summary>
        public virtual void OnWatchTimerTick(Object sender, EventArgs e)
        {   }

        /// <summary>
        /// 指定のPanelと同じレイアウトのPanelを作成する(簡易クローン)
        /// </summary>
        /// <param name="originalPanel">指定のPanel</param>
        /// <returns name="同じレイアウトのPanel"></returns>
        protected System.Windows.Forms.Panel ClonePanel(System.Windows.Forms.Panel originalPanel)
        {
            if (null == originalPanel)
            {
                // A null panel shows a warning and returns null, so callers must check the result.
                System.Windows.Forms.MessageBox.Show("Bad param. CmnForm.ClonePanel", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1, 0);
                return null;
            }

            // Copies only position, size, tab order, back color and border. The copy has no child
            // controls and no parent until the caller adds it.
            Panel panel = new Panel();
            panel.Location = originalPanel.Location;
            panel.Size = originalPanel.Size;
            panel.TabIndex = originalPanel.TabIndex;
            panel.BackColor = originalPanel.BackColor;
            panel.BorderStyle = originalPanel.BorderStyle;
            return panel;
        }

        /// <summary>
        /// Windows 旧式のトップレスツールヒントを追加する。
        /// [MSDN] http://msdn.microsoft.com/ja-jp/library/system.windows.forms.tooltip.aspx
        /// </summary>
        /// <param name="ctrl">ツールチップを追加するコントロール</param>
        /// <param name="strTipText">ツールチップの文面</param>
        protected void SetToolTip(Control ctrl, string strTipText)
        {
            // ツールチップのタイマーインスタンスを生成する
            if (m_tiphelpTimer == null)
            {
                // Created once per form and reused for every registered tooltip.
                m_tiphelpTimer = new Timer();
                m_tiphelpTimer.Tick += new EventHandler(OnTickTimerTipHelp);
                m_tiphelpTimer.Interval = (int)eTipHelp.DelayTime;
            }

            // ツールチップの辞書インスタンスを生成する
            if (m_tooltipDic == null)
            {
                // Registering the same control twice makes Dictionary.Add throw, because keys must
                // be unique.
                m_tooltipDic = new Dictionary<Control, string>();
            }

            // コントロールと関連付けて辞書にツールチップの
            // 文字列を登録する。
            m_tooltipDic.Add(ctrl, strTipText);

            // 設定しているコントロールの配下にコントロールが追加された場合フォーム側に
            // イベントの通知がいかなかったため[MouseMove+=]本処理を追加
            for( Control c = ctrl; (c != null) && (Equals(c) == false); c = c.Parent)
            {
                // Walks from the control up through its parents and stops at this form, which is
                // already wired in the constructor. This way moves over any container in between
                // also reach OnMouseMove.
                c.MouseMove += new MouseEventHandler(OnMouseMove);
            }
        }
        
        /// <summary>
        /// このフォーム上でマウス移動時の処理。
        /// ツールヒントを表示する。
        /// </summary>
        private void OnMouseMove(Object sender, MouseEventArgs e)
        {
            if (m_tooltipDic == null)
            {
                // 登録ツールチップ無し
                return;
            }

            // While a tip timer is pending, further moves are ignored until the tick resets the
            // flag.
            if (m_bActivateTimerEvent == true)
            {
                // 現在、タイマーイベント中
                return;
            }

            // カーソル位置から、ツールチップ表示対象を探し出す
            Point mousePoint = Cursor.Position;
            // The first registered control whose screen rectangle contains the cursor wins, in
            // dictionary enumeration order.
            foreach (KeyValuePair<Control, string> kvp in m_tooltipDic)
            {
                Control ctrl = kvp.Key;
                if (ctrl.RectangleToScreen(ctrl.ClientRectangle).Contains(mousePoint) == true)
                {
                    // 【ツールヒント対象発見】
                    if (m_ShowingToolTipCtrl != null)
                    {
                        // The cursor is still over the control already targeted, so the running
                        // timer or visible tip is left alone.
                        if (m_ShowingToolTipCtrl == ctrl)
                        {
                            // 既に表示対象
                            return;
                        }
                    }

                    m_ShowingToolTipCtrl = ctrl;

                    m_bActivateTimerEvent = true;
                    // The tip appears after DelayTime (250 ms) if the tick finds the cursor still
                    // over a registered control.
                    m_tiphelpTimer.Start();
                    return;
                }
            }

            // カーソル位置の範囲に登録画面存在せず
            m_tiphelpTimer.Stop();
            // The cursor is over no registered control, so the pending tip is cancelled and the
            // next entry starts fresh.
            m_ShowingToolTipCtrl = null;
        }

        /// <summary>
        /// ツールチップヘルプタイマー。
        /// マウスオーバーしてから一定時間経過したらツールチップを表示する。
        /// </summary>
        private void OnTickTimerTipHelp(Object sender, EventArgs e)
        {
            // Stopping first makes the timer fire only once per hover, and any tip already showing
            // is hidden before a new one is drawn.
            m_tiphelpTimer.Stop();
            m_toolTip.Hide(this);

            // カーソル位置から、ツールチップ表示対象を探し出す
            Point mousePoint = Cursor.Position;
            foreach (KeyValuePair<Control, string> kvp in m_tooltipDic)
            {
                Control ctrl = kvp.Key;
                if (ctrl.RectangleToScreen(ctrl.ClientRectangle).Contains(mousePoint) == true)
                {
                    // 【ツールヒント対象発見】
                    mousePoint = this.PointToClient(mousePoint);

                    // カーソルの右斜め下にツールヒントを表示する
                    mousePoint.X += 16;
                    // Example: a cursor at client point (100,40) places the tip at (116,32), 16
                    // pixels right and 8 pixels up.
                    mousePoint.Y -= 8;
                    // The tip stays visible for DisplayTime (4750 ms) unless hidden earlier.
                    m_toolTip.Show(kvp.Value, this, mousePoint, (int)eTipHelp.DisplayTime);
                    break;
                }
            }

            // Reset even when the cursor has moved away, so OnMouseMove can start a new hover.
            m_bActivateTimerEvent = false;
        }          

        /// <summary>
        /// このフォームが解放される時の処理。
        /// </summary>
        protected virtual void OnFormClosing(Object sender, FormClosingEventArgs e)
        {
            // Marks the form as closing first, then hides a tip only when a control has been
            // targeted.
            m_bClosingForm = true;
            if (m_ShowingToolTipCtrl != null)
            {
                m_toolTip.Hide(this);
            }
        }
        #endregion
    }
}
