namespace ZenviNia
{
    partial class ChangeAppAccountForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージリソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeAppAccountForm));
            this.labelCurPassword = new System.Windows.Forms.Label();
            this.txtCurPasswd = new ZenviNia.TextBoxExt();
            this.txtConfirmNewPasswd = new ZenviNia.TextBoxExtUserPass();
            this.labelConfirmPassword = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtNewPasswd = new ZenviNia.TextBoxExtUserPass();
            this.labelNewPassword = new System.Windows.Forms.Label();
            this.txtUserName = new ZenviNia.TextBoxExtUserPass();
            this.labelUserName = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkPasswordDisplayChange = new System.Windows.Forms.CheckBox();
            this.lblDescPwdRule = new System.Windows.Forms.Label();
            this.lblStorage = new System.Windows.Forms.Label();
            this.lblMainTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelCurPassword
            // 
            this.labelCurPassword.ForeColor = System.Drawing.Color.White;
            this.labelCurPassword.Location = new System.Drawing.Point(15, 86);
            this.labelCurPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCurPassword.Name = "labelCurPassword";
            this.labelCurPassword.Size = new System.Drawing.Size(211, 25);
            this.labelCurPassword.TabIndex = 39;
            this.labelCurPassword.Text = "現在のパスワード";
            this.labelCurPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCurPasswd
            // 
            this.txtCurPasswd.EnableCopyPaste = true;
            this.txtCurPasswd.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtCurPasswd.LimitedMode = true;
            this.txtCurPasswd.Location = new System.Drawing.Point(237, 88);
            this.txtCurPasswd.Margin = new System.Windows.Forms.Padding(2);
            this.txtCurPasswd.MaxLength = 8;
            this.txtCurPasswd.Name = "txtCurPasswd";
            this.txtCurPasswd.ShortcutsEnabled = false;
            this.txtCurPasswd.Size = new System.Drawing.Size(416, 20);
            this.txtCurPasswd.TabIndex = 31;
            this.txtCurPasswd.UseSystemPasswordChar = true;
            this.txtCurPasswd.ValidCharcters = "";
            this.txtCurPasswd.TextChanged += new System.EventHandler(this.UserAccount_TextChanged);
            // 
            // txtConfirmNewPasswd
            // 
            this.txtConfirmNewPasswd.BackColor = System.Drawing.Color.White;
            this.txtConfirmNewPasswd.EnableCopyPaste = true;
            this.txtConfirmNewPasswd.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtConfirmNewPasswd.InputTarget = (int)TextBoxExtUserPass.InputTaget.User;
            this.txtConfirmNewPasswd.LimitedMode = true;
            this.txtConfirmNewPasswd.Location = new System.Drawing.Point(237, 154);
            this.txtConfirmNewPasswd.Margin = new System.Windows.Forms.Padding(2);
            this.txtConfirmNewPasswd.MaxLength = 8;
            this.txtConfirmNewPasswd.Name = "txtConfirmNewPasswd";
            this.txtConfirmNewPasswd.PairTxtPassword = null;
            this.txtConfirmNewPasswd.PasswordType = (int)CheckParam.ePasswordType.None;
            this.txtConfirmNewPasswd.RequiredMaximum = 0;
            this.txtConfirmNewPasswd.RequiredMinimum = 0;
            this.txtConfirmNewPasswd.ShortcutsEnabled = false;
            this.txtConfirmNewPasswd.Size = new System.Drawing.Size(416, 20);
            this.txtConfirmNewPasswd.TabIndex = 33;
            this.txtConfirmNewPasswd.UseSystemPasswordChar = true;
            this.txtConfirmNewPasswd.ValidCharcters = "";
            this.txtConfirmNewPasswd.TextChanged += new System.EventHandler(this.UserAccount_TextChanged);
            // 
            // labelConfirmPassword
            // 
            this.labelConfirmPassword.ForeColor = System.Drawing.Color.White;
            this.labelConfirmPassword.Location = new System.Drawing.Point(15, 152);
            this.labelConfirmPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelConfirmPassword.Name = "labelConfirmPassword";
            this.labelConfirmPassword.Size = new System.Drawing.Size(211, 25);
            this.labelConfirmPassword.TabIndex = 38;
            this.labelConfirmPassword.Text = "新しいパスワード(再入力)";
            this.labelConfirmPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Location = new System.Drawing.Point(347, 283);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 35;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnOK.ForeColor = System.Drawing.Color.Black;
            this.btnOK.Location = new System.Drawing.Point(237, 283);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 34;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtNewPasswd
            // 
            this.txtNewPasswd.BackColor = System.Drawing.Color.White;
            this.txtNewPasswd.EnableCopyPaste = true;
            this.txtNewPasswd.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtNewPasswd.InputTarget = (int)TextBoxExtUserPass.InputTaget.User;
            this.txtNewPasswd.LimitedMode = true;
            this.txtNewPasswd.Location = new System.Drawing.Point(237, 121);
            this.txtNewPasswd.Margin = new System.Windows.Forms.Padding(2);
            this.txtNewPasswd.MaxLength = 8;
            this.txtNewPasswd.Name = "txtNewPasswd";
            this.txtNewPasswd.PairTxtPassword = null;
            this.txtNewPasswd.PasswordType = (int)CheckParam.ePasswordType.None;
            this.txtNewPasswd.RequiredMaximum = 0;
            this.txtNewPasswd.RequiredMinimum = 0;
            this.txtNewPasswd.ShortcutsEnabled = false;
            this.txtNewPasswd.Size = new System.Drawing.Size(416, 20);
            this.txtNewPasswd.TabIndex = 32;
            this.txtNewPasswd.UseSystemPasswordChar = true;
            this.txtNewPasswd.ValidCharcters = "";
            this.txtNewPasswd.TextChanged += new System.EventHandler(this.UserAccount_TextChanged);
            // 
            // labelNewPassword
            // 
            this.labelNewPassword.ForeColor = System.Drawing.Color.White;
            this.labelNewPassword.Location = new System.Drawing.Point(15, 119);
            this.labelNewPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelNewPassword.Name = "labelNewPassword";
            this.labelNewPassword.Size = new System.Drawing.Size(211, 25);
            this.labelNewPassword.TabIndex = 37;
            this.labelNewPassword.Text = "新しいパスワード(5～8文字)";
            this.labelNewPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUserName
            // 
            this.txtUserName.BackColor = System.Drawing.Color.White;
            this.txtUserName.EnableCopyPaste = true;
            this.txtUserName.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtUserName.InputTarget = (int)TextBoxExtUserPass.InputTaget.User;
            this.txtUserName.LimitedMode = true;
            this.txtUserName.Location = new System.Drawing.Point(237, 55);
            this.txtUserName.Margin = new System.Windows.Forms.Padding(2);
            this.txtUserName.MaxLength = 14;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.PairTxtPassword = null;
            this.txtUserName.PasswordType = (int)CheckParam.ePasswordType.None;
            this.txtUserName.RequiredMaximum = 0;
            this.txtUserName.RequiredMinimum = 0;
            this.txtUserName.ShortcutsEnabled = false;
            this.txtUserName.Size = new System.Drawing.Size(416, 20);
            this.txtUserName.TabIndex = 30;
            this.txtUserName.ValidCharcters = "";
            this.txtUserName.TextChanged += new System.EventHandler(this.UserAccount_TextChanged);
            // 
            // labelUserName
            // 
            this.labelUserName.ForeColor = System.Drawing.Color.White;
            this.labelUserName.Location = new System.Drawing.Point(15, 55);
            this.labelUserName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(211, 20);
            this.labelUserName.TabIndex = 36;
            this.labelUserName.Text = "新しいユーザー名(5～14文字)";
            this.labelUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(229, 277);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(208, 37);
            this.panel1.TabIndex = 40;
            // 
            // chkPasswordDisplayChange
            // 
            this.chkPasswordDisplayChange.AutoSize = true;
            this.chkPasswordDisplayChange.ForeColor = System.Drawing.Color.White;
            this.chkPasswordDisplayChange.Location = new System.Drawing.Point(252, 182);
            this.chkPasswordDisplayChange.Name = "chkPasswordDisplayChange";
            this.chkPasswordDisplayChange.Size = new System.Drawing.Size(131, 18);
            this.chkPasswordDisplayChange.TabIndex = 50;
            this.chkPasswordDisplayChange.Text = "パスワードの表示切替";
            this.chkPasswordDisplayChange.UseVisualStyleBackColor = true;
            this.chkPasswordDisplayChange.CheckedChanged += new System.EventHandler(this.chkPasswordDisplayChange_CheckedChanged);
            // 
            // lblDescPwdRule
            // 
            this.lblDescPwdRule.ForeColor = System.Drawing.Color.White;
            this.lblDescPwdRule.Location = new System.Drawing.Point(15, 216);
            this.lblDescPwdRule.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDescPwdRule.Name = "lblDescPwdRule";
            this.lblDescPwdRule.Size = new System.Drawing.Size(495, 29);
            this.lblDescPwdRule.TabIndex = 51;
            this.lblDescPwdRule.Text = "*3種混合で入力してください。";
            this.lblDescPwdRule.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStorage
            // 
            this.lblStorage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStorage.ForeColor = System.Drawing.Color.White;
            this.lblStorage.Location = new System.Drawing.Point(15, 245);
            this.lblStorage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblStorage.Name = "lblStorage";
            this.lblStorage.Size = new System.Drawing.Size(495, 29);
            this.lblStorage.TabIndex = 52;
            this.lblStorage.Text = "ユーザー名、パスワードは忘れないように保管してください。";
            this.lblStorage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMainTitle
            // 
            this.lblMainTitle.ForeColor = System.Drawing.Color.White;
            this.lblMainTitle.Location = new System.Drawing.Point(15, 4);
            this.lblMainTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblMainTitle.Name = "lblMainTitle";
            this.lblMainTitle.Size = new System.Drawing.Size(495, 43);
            this.lblMainTitle.TabIndex = 53;
            this.lblMainTitle.Text = "本ツールの起動ユーザー情報設定を行ってください。";
            this.lblMainTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ChangeAppAccountForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(666, 318);
            this.Controls.Add(this.lblMainTitle);
            this.Controls.Add(this.lblStorage);
            this.Controls.Add(this.lblDescPwdRule);
            this.Controls.Add(this.chkPasswordDisplayChange);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.labelCurPassword);
            this.Controls.Add(this.labelConfirmPassword);
            this.Controls.Add(this.labelNewPassword);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txtCurPasswd);
            this.Controls.Add(this.txtConfirmNewPasswd);
            this.Controls.Add(this.txtNewPasswd);
            this.Controls.Add(this.txtUserName);
            this.Font = new System.Drawing.Font("Arial", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeAppAccountForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ChangeAppAccountForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelCurPassword;
        private TextBoxExt txtCurPasswd;
        private TextBoxExtUserPass txtConfirmNewPasswd;
        private System.Windows.Forms.Label labelConfirmPassword;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private TextBoxExtUserPass txtNewPasswd;
        private System.Windows.Forms.Label labelNewPassword;
        private TextBoxExtUserPass txtUserName;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkPasswordDisplayChange;
        private System.Windows.Forms.Label lblDescPwdRule;
        private System.Windows.Forms.Label lblStorage;
        private System.Windows.Forms.Label lblMainTitle;
    }
}
