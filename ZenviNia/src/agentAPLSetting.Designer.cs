using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZenviNia
{
	public class agentAPLSetting : Form
	{
		protected enum WordId : int
		{
			Dummy					= 0,
			/*************************************/
			loginTitle				= 1000001,
			loginIDLabel			= 1000002,
			loginPasswordLabel		= 1000003,
			passwordErrorMessage    = 1000004,
			passwordInitialize      = 1000005,
			passwordInitConfirmation = 1000006,
			/*************************************/
			passwordChangeTitle		= 2000001,
			currentPassword			= 2000002,
			newPassword				= 2000003,
			confirmationPassword	= 2000004,
			passwordLengthWarning	= 2000005,
			illegalPasswordSetting	= 2000006,
			/*************************************/
			syncSendTitle			= 3000001,
			syncRecvTitle			= 3000002,
			subPCNameDispLabel		= 3000003,
			statusDispLabel			= 3000004,
			settingStartDate		= 3000005,
			settingEndDate			= 3000006,
			ipAddressLabel			= 3000007,
			portNoLabel				= 3000008,
			settingResult			= 3000009,
			settingSuccessDate		= 3000010,
			settingFileName			= 3000011,
			settingFilebak			= 3000012,
			settingFilecsv			= 3000013,
			buttonRef				= 3000014,
			logDateLabel			= 3000015,
			logDetailLabel			= 3000016,
			menuSubPCSet			= 3000017,
			buttonStatusRec			= 3000018,
			buttonSettingSync		= 3000019,
			menuChangePassword		= 3000020,
			buttonExit				= 3000021,
			statusIdle				= 3000022,
			statusReceiveProcess	= 3000023,
			statusSettingProcess	= 3000024,
			statusNormalEnd			= 3000025,
			statusAbnormalEnd		= 3000026,
			statusSetAplExec		= 3000027,
			statusNotConnect		= 3000028,
			menuSetting				= 3000029,
			menuHelp				= 3000030,
			menuVersion				= 3000031,
			/*************************************/
			disconnectError			= 3000032,
			serverDisconnected		= 3000033,
			serverResponseError		= 3000034,			

			fileNameExtentionError	= 3000035,
			fileNameError			= 3000036,
			closeSubPCError			= 3000037,
			statusRetryOutEnd		= 3000038,
			synchronizationConfirmation = 3000039,
			confirmationOKCancel	= 3000040,
			menuChangePort			= 3000041,
			backupLabel				= 3000042,
			buttonBackup			= 3000043,
			backupResultLabel		= 3000044,
			backupResultProcess 	= 3000045,
			backupResultNG			= 3000046,
			backupResultGroup		= 3000047,
			backupResultFolderError1 = 3000048,
			backupResultFolderError2 = 3000049,
			subPCnotSpecified		= 3000050,
			uploadFileError			= 3000051,
			tableRecoveryError1		= 3000052,
			tableRecoveryError2		= 3000053,
			/*************************************/
			subPCSettingTitle		= 4000001,
			settingDataSubTitle		= 4000002,
			subPCNameSetLabel		= 4000003,		
			hostNameSetLabel		= 4000004,		
			ipAddressSetLabel		= 4000005,		
			portNoSetLabel			= 4000006,		
			buttonAddSubPC			= 4000007,		
			buttonChangeSubPC		= 4000008,		
			buttonRemoveSubPC		= 4000009,		
			parameterError			= 4000010,
			portSettingError        = 4000011,
			longPCNameError			= 4000012,
			illegalPCNameCharactorError = 4000013,
			multiplePCNameError     = 4000014,
			illegalIPaddressError	= 4000015,
			multipleIPaddressPortError = 4000016,
			illegalPortNoErrorTitle  = 4000017,
			illegalIPaddressErrorTitle = 4000018,
			illegalIPPortErrorTitle   = 4000019,
			illegalPCNameErrorTitle  = 4000020,
			/*************************************/
			statusReceiveLog		= 5000001,
			preSetStatusRecLog		= 5000002,
			uploadResponseLog		= 5000003,
			statusCommandLog		= 5000004,
			uploadCommandLog		= 5000005,
			clientConnectError		= 5000006,
			fileNotExistLog			= 5000007,
			fileNotSpecifiedLog     = 5000008,
			fileDispFilter1			= 5000009,
			fileDispFilter2			= 5000010,
			fileSelectMessage		= 5000011,
			multiFilesExistMessage	= 5000012,
			syncFolderSelectMessage	= 5000013,
			folderNotExistLog		= 5000014,
			multiFilesExistLog		= 5000015,
			/*************************************/
			removeSubPCTitle		= 6000001,
			removeSubPCMsg			= 6000002,
			removeSubPCName			= 6000003,
			/*************************************/
			buttonOK				= 7000001,
			buttonCancel			= 7000002,
			buttonRegist			= 7000003,
			buttonChangePassword	= 7000004,
			/*************************************/
			portSettingTitle		= 8000001,
			versionDisplayTitle		= 8000002,
			versionDispLabel		= 8000003,
			buttonSet				= 8000004,
			portOutOfRange			= 8000005,
			portNotNumeric			= 8000006,
			serverStartLog			= 8000007,
			serverConnectError		= 8000008,
			serverStopLog			= 8000009,
			recStatusSendReq		= 8000010,
			recStatusInfoSend		= 8000011,
			preSetStatusSendReq		= 8000012,
			preSetStatusInfoSend	= 8000013,
			settingReplaceReq		= 8000014,
			settingReplaceResult	= 8000015,
			errorDialogTitle		= 8000016,
			xmlReadErrorMsg			= 8000017,
			xmlWriteErrorMsg		= 8000018,
			settingCancelTitle		= 8000019,
			settingCancelMsg1		= 8000020,
			settingCancelMsg2		= 8000021,
			portChangeTitle			= 8000022,
			settingPortNoMsg1		= 8000023,
			settingPortNoMsg2		= 8000024,
			settingPortNoMsg3		= 8000025,
			/*************************/
			logApplicationStart		= 9000001,
			logApplicationEnd		= 9000002,
			logSyncNormalEnd		= 9000003,
			logSyncAbnormalEnd		= 9000004,
			logSyncTimeoutEnd		= 9000005,
			logReadXMLFailure		= 9000006,
			logWriteXMLFailure		= 9000007,
			logLoginStart			= 9000008,
			logLoginSuccess			= 9000009,
			logLoginFailure			= 9000010,
			logLoginCancel			= 9000011,
			logPassChangeSuccess	= 9000012,
			logPassChangeFailure	= 9000013,
			logPassResetSuccess		= 9000014,
			logPassResetFailure		= 9000015,
			logOpeAplExec			= 9000016,
			logSetAplExec			= 9000017,
			logIPCConnectError1		= 9000018,
			logOpeAplStopSuccess	= 9000019,
			logOpeAplStopFailure	= 9000020,
			logIPCConnectError2		= 9000021,
			logDBReplaceStart		= 9000022,
			logDBReplaceEnd			= 9000023,
			logOpeAplStart			= 9000024,
			logDBRollbackStart		= 9000025,
			logDBRollbackEnd		= 9000026,
		};
		
		private LogCtrl  m_logCtrl   = null;
		private WordingCtrl m_langFile = null;
		private XmlCtrl  m_xmlCtrl	 = null;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private IContainer components = null;
		private System.Windows.Forms.ListView subPCListView;
		private System.Windows.Forms.ColumnHeader pcNameColumnHeader;
		private System.Windows.Forms.ColumnHeader agentVersionColumnHeader;
		private System.Windows.Forms.Label newVersionLabel;
		private System.Windows.Forms.TextBox updateFileTextBox;
		private System.Windows.Forms.Button refButton;
		private System.Windows.Forms.ColumnHeader resultColumnHeader;
		private System.Windows.Forms.Button updateButton;
		private System.Windows.Forms.Label versionDispLabel;
		private System.Windows.Forms.Button exitButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.FolderBrowserDialog updateFolderBrowserDialog;
       
		public agentAPLSetting(LogCtrl logCtrl, WordingCtrl langFile, XmlCtrl xmlCtrl)
		{
			InitializeComponent();

			m_logCtrl   = logCtrl;
			m_langFile  = langFile;
			m_xmlCtrl	= xmlCtrl;

            StartPosition = FormStartPosition.CenterScreen;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
			MaximizeBox = false;
            //-------------------------
            //背景色を設定値にあわせる
			//-------------------------
			BackColor = m_xmlCtrl.GetBackColor();
		}

		private void updateButton_Click(object sender, EventArgs e)
		{
			updateConfirmation dlg  = new updateConfirmation(m_logCtrl, m_langFile, m_xmlCtrl);
			dlg.ShowDialog(this);
			dlg.Dispose();
			return;
		}

		private void exitButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void refButton_Click(object sender, EventArgs e)
		{
			if (updateFolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
			{
				updateFileTextBox.Text = updateFolderBrowserDialog.SelectedPath;
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(agentAPLSetting));
            this.subPCListView = new System.Windows.Forms.ListView();
            this.pcNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.agentVersionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.resultColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.newVersionLabel = new System.Windows.Forms.Label();
            this.updateFileTextBox = new System.Windows.Forms.TextBox();
            this.refButton = new System.Windows.Forms.Button();
            this.updateButton = new System.Windows.Forms.Button();
            this.versionDispLabel = new System.Windows.Forms.Label();
            this.exitButton = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.updateFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // subPCListView
            // 
            this.subPCListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.pcNameColumnHeader,
            this.agentVersionColumnHeader,
            this.resultColumnHeader});
            this.subPCListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            new System.Windows.Forms.ListViewItem(new string[] {
            "PC_1",
            "0.99.0.12"}, -1)});
            this.subPCListView.Location = new System.Drawing.Point(12, 12);
            this.subPCListView.Name = "subPCListView";
            this.subPCListView.Size = new System.Drawing.Size(466, 190);
            this.subPCListView.TabIndex = 0;
            this.subPCListView.UseCompatibleStateImageBehavior = false;
            this.subPCListView.View = System.Windows.Forms.View.Details;
            // 
            // pcNameColumnHeader
            // 
            this.pcNameColumnHeader.Text = "PC名";
            this.pcNameColumnHeader.Width = 221;
            // 
            // agentVersionColumnHeader
            // 
            this.agentVersionColumnHeader.Text = "Version";
            this.agentVersionColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.agentVersionColumnHeader.Width = 131;
            // 
            // resultColumnHeader
            // 
            this.resultColumnHeader.Text = "バージョンアップ結果";
            this.resultColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.resultColumnHeader.Width = 109;
            // 
            // newVersionLabel
            // 
            this.newVersionLabel.AutoSize = true;
            this.newVersionLabel.ForeColor = System.Drawing.SystemColors.Window;
            this.newVersionLabel.Location = new System.Drawing.Point(12, 214);
            this.newVersionLabel.Name = "newVersionLabel";
            this.newVersionLabel.Size = new System.Drawing.Size(169, 12);
            this.newVersionLabel.TabIndex = 1;
            this.newVersionLabel.Text = "バージョンアップ・プログラム　フォルダ";
            // 
            // updateFileTextBox
            // 
            this.updateFileTextBox.Location = new System.Drawing.Point(14, 233);
            this.updateFileTextBox.Name = "updateFileTextBox";
            this.updateFileTextBox.Size = new System.Drawing.Size(408, 19);
            this.updateFileTextBox.TabIndex = 2;
            this.updateFileTextBox.Text = "\\work\\cyretix200_0_99_0_13";
            // 
            // refButton
            // 
            this.refButton.BackColor = System.Drawing.SystemColors.Window;
            this.refButton.Location = new System.Drawing.Point(428, 231);
            this.refButton.Name = "refButton";
            this.refButton.Size = new System.Drawing.Size(50, 23);
            this.refButton.TabIndex = 3;
            this.refButton.Text = "参照";
            this.refButton.UseVisualStyleBackColor = false;
            this.refButton.Click += new System.EventHandler(this.refButton_Click);
            // 
            // updateButton
            // 
            this.updateButton.BackColor = System.Drawing.SystemColors.Window;
            this.updateButton.Location = new System.Drawing.Point(323, 260);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(75, 23);
            this.updateButton.TabIndex = 4;
            this.updateButton.Text = "実行";
            this.updateButton.UseVisualStyleBackColor = false;
            this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // versionDispLabel
            // 
            this.versionDispLabel.AutoSize = true;
            this.versionDispLabel.ForeColor = System.Drawing.SystemColors.Window;
            this.versionDispLabel.Location = new System.Drawing.Point(333, 214);
            this.versionDispLabel.Name = "versionDispLabel";
            this.versionDispLabel.Size = new System.Drawing.Size(88, 12);
            this.versionDispLabel.TabIndex = 5;
            this.versionDispLabel.Text = "Version:0.99.0.13";
            // 
            // exitButton
            // 
            this.exitButton.BackColor = System.Drawing.SystemColors.Window;
            this.exitButton.Location = new System.Drawing.Point(404, 260);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(75, 23);
            this.exitButton.TabIndex = 6;
            this.exitButton.Text = "終了";
            this.exitButton.UseVisualStyleBackColor = false;
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // agentAPLSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.ClientSize = new System.Drawing.Size(491, 295);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.versionDispLabel);
            this.Controls.Add(this.updateButton);
            this.Controls.Add(this.refButton);
            this.Controls.Add(this.updateFileTextBox);
            this.Controls.Add(this.newVersionLabel);
            this.Controls.Add(this.subPCListView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "agentAPLSetting";
            this.Text = "CYRETIX300agent 設定";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
