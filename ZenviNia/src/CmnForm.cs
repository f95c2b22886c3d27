/*
 * Serves as a base form that other windows derive from. On load it walks the control tree and sets
 * the drop-down height of every combo box. It also provides a delayed hover tooltip, a centering
 * helper, a blocking wait on a modeless-dialog event and a shallow panel copy. A mouse move over a
 * registered control records that control and starts a delay timer; the timer's tick then shows
 * the control's text near the cursor. m_bActivateTimerEvent and m_ShowingToolTipCtrl are shared by
 * the move handler and the tick, so only one delay runs at a time. Closing the form sets the
 * closing flag and hides any tooltip that is showing.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;

namespace ZenviNia
{
	/// <summary>
	/// Form の概要の説明です。
	/// </summary>
	public class CmnForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// These values are used as millisecond counts: DelayTime is the hover timer's interval and
		/// DisplayTime is the duration passed to ToolTip.Show.
		/// </summary>
		public enum eTipHelp
		{
			Dummy			= 0,
			DelayTime		= 250,	//msec
            DisplayTime     = 4750, //msec
		}
		
		private	ToolTip		 m_toolTip			= new ToolTip();
		public System.Windows.Forms.Timer		 m_WatchTimer		= new System.Windows.Forms.Timer();
		
		/// <summary>
		/// This map stays null until the first SetToolTip call, and OnMouseMove does nothing while
		/// it is null.
		/// </summary>
		protected Dictionary<Control, string> m_tooltipDic;
		private Control					      m_ShowingToolTipCtrl;
		private AutoResetEvent				  m_modelessEvent;					// モードレス登録時に、呼び元に結果を通知

		// ======================================================================
		//  ダイヤログ終了を待つ
		// ======================================================================
		private delegate void DelegateWaitForCloseModelessDlg();

		private delegate Point DelegateLocationCenterParent(Form owner);

		public ToolTip TipHelp
		{
			get { return m_toolTip; }
		}
		/// <summary>
		/// WaitForCloseModelessDlg blocks on this event and then sets it back to null.
		/// </summary>
		public AutoResetEvent ModelessEvent
		{
			get { return m_modelessEvent; }
			set
			{
				m_modelessEvent = value;
			}
		}
		public System.Windows.Forms.Timer WatchTimer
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

		private bool m_bActivateTimerEvent;
		private bool m_bClosingForm;

		public bool IsClosingForm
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

		private System.Windows.Forms.Timer					m_tiphelpTimer;

		public CmnForm()
		{
			Load += new EventHandler(CmnForm_Load);
			MouseMove += new MouseEventHandler(OnMouseMove);
			FormClosing += new FormClosingEventHandler(OnFormClosing);
			StartPosition = FormStartPosition.CenterParent;
		}
		
		public virtual void TaskResultCallback(int nTaskType, int nRet)
		{
		}
		/// <summary>
		/// ダイヤログ終了を待つ
		/// 外部から使えて、Invokeを使ったら呼べる WaitForClose 
		/// </summary>
		public void WaitForCloseModelessDlg()
		{
			// A call from another thread is re-run on the form's thread through Invoke, which
			// returns only after the wait there has finished.
			if (this.InvokeRequired)
			{
				Invoke(new DelegateWaitForCloseModelessDlg(this.WaitForCloseModelessDlg));
				return;
			}

			if (ModelessEvent == null)
				return;

			// The wait lasts until other code sets the event; clearing it afterwards makes later
			// calls return at once until a new event is assigned.
			ModelessEvent.WaitOne();	// モードレスダイヤログ
			ModelessEvent = null;
		}

		/// <summary>
		/// ownerのCenterに配置する位置を返す
		/// </summary>
		/// <param name="owner">owner</param>
		protected Point LocationCenterParent(Form owner)
		{
			// A null owner shows a warning box and returns the point (0,0).
			if (owner == null)
			{
				MessageBox.Show("Bad param. CmnForm.LocationCenterParent", "Error",
								MessageBoxButtons.OK, MessageBoxIcon.Warning,
								MessageBoxDefaultButton.Button1, 0);
				return new Point();
			}
			if (this.InvokeRequired)
			{
				return (Point)Invoke(new DelegateLocationCenterParent(this.LocationCenterParent), owner);
			}
			// For example, an owner at (100,50) sized 800x600 and this form sized 400x300 give
			// (300,200); a form larger than its owner gets a position left of or above the owner.
			return new Point(
				owner.Location.X + (owner.Size.Width - this.Width) / 2,
				owner.Location.Y + (owner.Size.Height - this.Height) / 2
			);
		}

		private void CmnForm_Load(object sender, EventArgs e)
		{
			ApplyStandardFormProperty();
		}

		/// <summary>
		/// 標準的なフォーム属性を適用する
		/// </summary>
		protected virtual void ApplyStandardFormProperty()
		{
			// Every combo box on the form gets a drop-down height of 500.
			SetComboboxProperties(this, 500);
		}

		/// <summary>
		/// An empty face name, a size of zero or less, or a null control leaves every font
		/// unchanged; otherwise each descendant gets a new Font before its parent does, and the
		/// root is set last.
		/// </summary>
		public static void UpdateFontAll(Control anyItem, string fontFaceName, float fontSize)
		{
			if (String.IsNullOrEmpty(fontFaceName))
				return;
			if (0 >= fontSize)
				return;
			if (anyItem == null)
				return;

			int w_nChildren;
			for (int i = anyItem.Controls.Count; i > 0; i--)
			{
				for (w_nChildren = anyItem.Controls[i - 1].Controls.Count; w_nChildren > 0; w_nChildren--)
				{
					UpdateFontAll(anyItem.Controls[i - 1], fontFaceName, fontSize);
				}
				anyItem.Controls[i - 1].Font = new Font(fontFaceName, fontSize);
			}
			anyItem.Font = new Font(fontFaceName, fontSize);
		}

		public void SetComboboxProperties(Control anyItem, int dropDownHeight)
		{
			if (anyItem == null)
				return;

			int w_nChildren;
			System.Type	w_objectTypeInfo;

			for (int i = anyItem.Controls.Count; i > 0; i--)
			{
				for (w_nChildren = anyItem.Controls[i - 1].Controls.Count; w_nChildren > 0; w_nChildren--)
				{
					SetComboboxProperties(anyItem.Controls[i - 1], dropDownHeight);
				}

				w_objectTypeInfo = anyItem.Controls[i - 1].GetType();
				// Controls are matched by their type name, so a subclass with any other name is
				// skipped, and a type named ComboBoxExt must derive from ComboBox or the cast
				// throws.
				if ((w_objectTypeInfo.Name == "ComboBox") || (w_objectTypeInfo.Name == "ComboBoxExt"))
					((ComboBox)anyItem.Controls[i - 1]).DropDownHeight = dropDownHeight;
			}

			w_objectTypeInfo = anyItem.GetType();
			if ((w_objectTypeInfo.Name == "ComboBox") || (w_objectTypeInfo.Name == "ComboBoxExt"))
				((ComboBox)anyItem).DropDownHeight = dropDownHeight;
		}

		public virtual void OnWatchTimerTick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// 指定した「Panel」を複製する（新規オブジェクトを作る）
		/// </summary>
		/// <param name="originalPanel">
		/// 複製したい「Panel」
		/// </param>
		/// <returns>
		/// 複製した「Panel」
		/// </returns>
		protected Panel ClonePanel(Panel originalPanel)
		{
			// A null argument shows a warning box and returns null, so callers must check the
			// result.
			if (originalPanel == null)
			{
				MessageBox.Show("Bad param. CmnForm.ClonePanel", "Error",
								MessageBoxButtons.OK, MessageBoxIcon.Warning,
								MessageBoxDefaultButton.Button1, 0);
				return null;
			}

			// 複製先の「Panel」を生成
			Panel cloneResultPanel = new Panel();

			// 位置を複製
			cloneResultPanel.Location = originalPanel.Location;

			// サイズを複製
			cloneResultPanel.Size = originalPanel.Size;

			// タブ順序を複製
			cloneResultPanel.TabIndex = originalPanel.TabIndex;

			// 背景色を複製
			cloneResultPanel.BackColor = originalPanel.BackColor;

			// ボーダースタイルを複製
			cloneResultPanel.BorderStyle = originalPanel.BorderStyle;

			// 各コントローラの追加処理は、派生クラス側でそれぞれやるので、ここでは何も行わない

			return cloneResultPanel;
		}

		//チップヘルプの登録
		protected void SetToolTip(Control ctrl, string strTipText)
		{
			// The delay timer is created on the first registration, so its Tick handler is
			// attached only once.
			if (m_tiphelpTimer == null)
			{
				m_tiphelpTimer = new System.Windows.Forms.Timer();
				m_tiphelpTimer.Tick += new EventHandler(this.OnTickTimerTipHelp);
				m_tiphelpTimer.Interval = (int)eTipHelp.DelayTime;
			}

			if (m_tooltipDic == null)
				m_tooltipDic = new Dictionary<Control, string>();

			// Dictionary.Add throws if the same control is registered twice.
			m_tooltipDic.Add(ctrl, strTipText);
			// The handler is attached to the control and to each ancestor below this form, because
			// the form's own MouseMove is already hooked in the constructor; a parent shared by
			// two registered controls receives the handler twice.
			for (Control w_ctrl = ctrl; w_ctrl != null && !this.Equals(w_ctrl); w_ctrl = w_ctrl.Parent)
			{
				w_ctrl.MouseMove += new MouseEventHandler(OnMouseMove);
			}
		}
		//トリガーのマウスイベント
		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (m_tooltipDic == null)
				return;

			//表示中
			if (m_bActivateTimerEvent)
				return;

			Point cursorPos = Cursor.Position;

			foreach (KeyValuePair<Control, string> kp in m_tooltipDic)
			{
				Control ctrl = kp.Key;
				// Cursor.Position is in screen coordinates, so the client rectangle is converted
				// to screen coordinates before the test.
				if (ctrl.RectangleToScreen(ctrl.ClientRectangle).Contains(cursorPos))
				{
					//同じ場所をチェック中
					if (m_ShowingToolTipCtrl == ctrl)
					{
						return;
					}
						
					m_ShowingToolTipCtrl = ctrl;
					m_bActivateTimerEvent = true;
					m_tiphelpTimer.Start();
					return;
				}
			}

			// The cursor is over no registered control, so the control is forgotten; re-entering
			// it starts a fresh delay.
			m_tiphelpTimer.Stop();
			m_ShowingToolTipCtrl = null;
		}
		private void OnTickTimerTipHelp(object sender, EventArgs e)
		{
			// Stopping first makes each Start produce exactly one tick.
			m_tiphelpTimer.Stop();
			m_toolTip.Hide(this);

			// The cursor may have moved during the delay, so it is tested again; if it is over no
			// registered control, nothing is shown but the flag is still cleared.
			Point cursorPos = Cursor.Position;

			foreach (KeyValuePair<Control, string> kp in m_tooltipDic)
			{
				Control ctrl = kp.Key;
				if (ctrl.RectangleToScreen(ctrl.ClientRectangle).Contains(cursorPos))
				{
					// For example, a cursor at client position (120,40) places the tooltip at
					// (136,32).
					cursorPos = this.PointToClient(cursorPos);
					cursorPos.X += 16;
					cursorPos.Y -= 8;
					m_toolTip.Show(kp.Value, this, cursorPos, (int)eTipHelp.DisplayTime);
					break;
				}
			}
			m_bActivateTimerEvent = false;
		}
		protected virtual void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// From this point on, IsClosingForm reports true.
			m_bClosingForm = true;

			if (m_ShowingToolTipCtrl != null)
			{
				m_toolTip.Hide(this);
			}
		}
	}
}
