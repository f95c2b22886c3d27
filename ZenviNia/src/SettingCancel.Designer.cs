namespace ZenviNia
{
    partial class SettingCancel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingCancel));
            this.cancelMsg1Label = new System.Windows.Forms.Label();
            this.cancelMsg2Label = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cancelMsg1Label
            // 
            this.cancelMsg1Label.ForeColor = System.Drawing.SystemColors.Window;
            this.cancelMsg1Label.Location = new System.Drawing.Point(19, 18);
            this.cancelMsg1Label.Name = "cancelMsg1Label";
            this.cancelMsg1Label.Size = new System.Drawing.Size(285, 17);
            this.cancelMsg1Label.TabIndex = 0;
            this.cancelMsg1Label.Text = "設定データは、登録されません。";
            // 
            // cancelMsg2Label
            // 
            this.cancelMsg2Label.ForeColor = System.Drawing.SystemColors.Window;
            this.cancelMsg2Label.Location = new System.Drawing.Point(21, 41);
            this.cancelMsg2Label.Name = "cancelMsg2Label";
            this.cancelMsg2Label.Size = new System.Drawing.Size(283, 17);
            this.cancelMsg2Label.TabIndex = 1;
            this.cancelMsg2Label.Text = "よろしいですか？";
            // 
            // okButton
            // 
            this.okButton.BackColor = System.Drawing.SystemColors.Window;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(135, 70);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "はい";
            this.okButton.UseVisualStyleBackColor = false;
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = System.Drawing.SystemColors.Window;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(232, 71);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "いいえ";
            this.cancelButton.UseVisualStyleBackColor = false;
            // 
            // SettingCancel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.ClientSize = new System.Drawing.Size(319, 106);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelMsg2Label);
            this.Controls.Add(this.cancelMsg1Label);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SettingCancel";
            this.Text = "設定Cancel";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label cancelMsg1Label;
        private System.Windows.Forms.Label cancelMsg2Label;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
