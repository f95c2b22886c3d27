namespace ZenviNia
{
    partial class SelectNetworkCardForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectNetworkCardForm));
            this.slblDescription = new System.Windows.Forms.Label();
            this.cmbNic = new ComboBoxExt();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblMacAddress = new System.Windows.Forms.Label();
            this.lblIPv4Address = new System.Windows.Forms.Label();
            this.lblSelectedNicMacAddress = new System.Windows.Forms.Label();
            this.lblSelectedNicIPv4Address = new System.Windows.Forms.Label();
            this.slblStartDetectExposition = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // slblDescription
            // 
            this.slblDescription.ForeColor = System.Drawing.Color.White;
            this.slblDescription.Location = new System.Drawing.Point(6, 9);
            this.slblDescription.Name = "slblDescription";
            this.slblDescription.Size = new System.Drawing.Size(460, 26);
            this.slblDescription.TabIndex = 0;
            this.slblDescription.Text = "使用するネットワークアダプタを選択して下さい";
            this.slblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbNic
            // 
            this.cmbNic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNic.DropDownWidth = 470;
            this.cmbNic.FormattingEnabled = true;
            this.cmbNic.Location = new System.Drawing.Point(12, 43);
            this.cmbNic.Name = "cmbNic";
            this.cmbNic.Size = new System.Drawing.Size(480, 22);
            this.cmbNic.TabIndex = 1;
            this.cmbNic.SelectedIndexChanged += new System.EventHandler(this.cmbNic_SelectedIndexChanged);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(210, 178);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(81, 24);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // lblMacAddress
            // 
            this.lblMacAddress.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.lblMacAddress.ForeColor = System.Drawing.Color.White;
            this.lblMacAddress.Location = new System.Drawing.Point(18, 73);
            this.lblMacAddress.Name = "lblMacAddress";
            this.lblMacAddress.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblMacAddress.Size = new System.Drawing.Size(121, 26);
            this.lblMacAddress.TabIndex = 3;
            this.lblMacAddress.Text = "MAC Address";
            this.lblMacAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblIPv4Address
            // 
            this.lblIPv4Address.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.lblIPv4Address.ForeColor = System.Drawing.Color.White;
            this.lblIPv4Address.Location = new System.Drawing.Point(18, 101);
            this.lblIPv4Address.Name = "lblIPv4Address";
            this.lblIPv4Address.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblIPv4Address.Size = new System.Drawing.Size(121, 24);
            this.lblIPv4Address.TabIndex = 3;
            this.lblIPv4Address.Text = "IPv4 Address";
            this.lblIPv4Address.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSelectedNicMacAddress
            // 
            this.lblSelectedNicMacAddress.BackColor = System.Drawing.SystemColors.Window;
            this.lblSelectedNicMacAddress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSelectedNicMacAddress.Location = new System.Drawing.Point(140, 73);
            this.lblSelectedNicMacAddress.Name = "lblSelectedNicMacAddress";
            this.lblSelectedNicMacAddress.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblSelectedNicMacAddress.Size = new System.Drawing.Size(340, 26);
            this.lblSelectedNicMacAddress.TabIndex = 3;
            this.lblSelectedNicMacAddress.Text = "00-01-02-03-04-05";
            this.lblSelectedNicMacAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSelectedNicIPv4Address
            // 
            this.lblSelectedNicIPv4Address.BackColor = System.Drawing.SystemColors.Window;
            this.lblSelectedNicIPv4Address.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSelectedNicIPv4Address.Location = new System.Drawing.Point(140, 101);
            this.lblSelectedNicIPv4Address.Name = "lblSelectedNicIPv4Address";
            this.lblSelectedNicIPv4Address.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblSelectedNicIPv4Address.Size = new System.Drawing.Size(340, 24);
            this.lblSelectedNicIPv4Address.TabIndex = 3;
            this.lblSelectedNicIPv4Address.Text = "192.168.0.1";
            this.lblSelectedNicIPv4Address.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // slblStartDetectExposition
            // 
            this.slblStartDetectExposition.ForeColor = System.Drawing.Color.White;
            this.slblStartDetectExposition.Location = new System.Drawing.Point(18, 129);
            this.slblStartDetectExposition.Name = "slblStartDetectExposition";
            this.slblStartDetectExposition.Size = new System.Drawing.Size(480, 46);
            this.slblStartDetectExposition.TabIndex = 9;
            this.slblStartDetectExposition.Text = "次回から、選択された項目を記憶して動作します。\r\n設定の変更を行う場合、メニュー「オプション」の\r\n「ネットワーク設定」から設定を変更してください。";
            // 
            // SelectNetworkCardForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.ClientSize = new System.Drawing.Size(500, 213);
            this.Controls.Add(this.slblStartDetectExposition);
            this.Controls.Add(this.lblSelectedNicIPv4Address);
            this.Controls.Add(this.lblIPv4Address);
            this.Controls.Add(this.lblSelectedNicMacAddress);
            this.Controls.Add(this.lblMacAddress);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbNic);
            this.Controls.Add(this.slblDescription);
            this.Font = new System.Drawing.Font("Arial", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectNetworkCardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SelectNetworkCardForm";
            this.Load += new System.EventHandler(this.SelectNetworkCardForm_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label slblDescription;
        private ComboBoxExt cmbNic;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblMacAddress;
        private System.Windows.Forms.Label lblIPv4Address;
        private System.Windows.Forms.Label lblSelectedNicMacAddress;
        private System.Windows.Forms.Label lblSelectedNicIPv4Address;
        private System.Windows.Forms.Label slblStartDetectExposition;
    }
}
