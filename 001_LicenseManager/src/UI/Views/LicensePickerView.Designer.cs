namespace LicenseManager.UI.Views
{
    partial class LicensePickerView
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.labelLicenseCount = new System.Windows.Forms.Label();
            this.listBoxLicenses = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxAlwaysAsk = new System.Windows.Forms.CheckBox();
            this.labelError = new System.Windows.Forms.Label();
            this.checkBoxStandAlone = new System.Windows.Forms.CheckBox();
            this.buttonChangeServer = new System.Windows.Forms.Button();
            this.textBoxServerName = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelLicenseCount
            // 
            this.labelLicenseCount.AutoSize = true;
            this.labelLicenseCount.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelLicenseCount.Location = new System.Drawing.Point(18, 65);
            this.labelLicenseCount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLicenseCount.Name = "labelLicenseCount";
            this.labelLicenseCount.Size = new System.Drawing.Size(210, 15);
            this.labelLicenseCount.TabIndex = 17;
            this.labelLicenseCount.Text = "Available team licenses for product v1:";
            // 
            // listBoxLicenses
            // 
            this.listBoxLicenses.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listBoxLicenses.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.listBoxLicenses.FormattingEnabled = true;
            this.listBoxLicenses.ItemHeight = 15;
            this.listBoxLicenses.Location = new System.Drawing.Point(20, 83);
            this.listBoxLicenses.Name = "listBoxLicenses";
            this.listBoxLicenses.Size = new System.Drawing.Size(501, 109);
            this.listBoxLicenses.TabIndex = 18;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label2.Location = new System.Drawing.Point(17, 9);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 15);
            this.label2.TabIndex = 19;
            this.label2.Text = "License server";
            // 
            // checkBoxAlwaysAsk
            // 
            this.checkBoxAlwaysAsk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.checkBoxAlwaysAsk.AutoSize = true;
            this.checkBoxAlwaysAsk.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.checkBoxAlwaysAsk.Location = new System.Drawing.Point(21, 203);
            this.checkBoxAlwaysAsk.Name = "checkBoxAlwaysAsk";
            this.checkBoxAlwaysAsk.Size = new System.Drawing.Size(152, 19);
            this.checkBoxAlwaysAsk.TabIndex = 20;
            this.checkBoxAlwaysAsk.Text = "Ask me each time I start";
            this.checkBoxAlwaysAsk.UseVisualStyleBackColor = true;
            // 
            // labelError
            // 
            this.labelError.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.labelError.AutoEllipsis = true;
            this.labelError.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(17, 253);
            this.labelError.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(504, 45);
            this.labelError.TabIndex = 24;
            this.labelError.Text = "Select a license to use.";
            this.labelError.Visible = false;
            // 
            // checkBoxStandAlone
            // 
            this.checkBoxStandAlone.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.checkBoxStandAlone.AutoSize = true;
            this.checkBoxStandAlone.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.checkBoxStandAlone.Location = new System.Drawing.Point(21, 228);
            this.checkBoxStandAlone.Name = "checkBoxStandAlone";
            this.checkBoxStandAlone.Size = new System.Drawing.Size(224, 19);
            this.checkBoxStandAlone.TabIndex = 25;
            this.checkBoxStandAlone.Text = "Activate a stand-alone license instead";
            this.checkBoxStandAlone.UseVisualStyleBackColor = true;
            this.checkBoxStandAlone.CheckedChanged += new System.EventHandler(this.CheckBoxStandAlone_CheckedChanged);
            // 
            // buttonChangeServer
            // 
            this.buttonChangeServer.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonChangeServer.Location = new System.Drawing.Point(201, 29);
            this.buttonChangeServer.Name = "buttonChangeServer";
            this.buttonChangeServer.Size = new System.Drawing.Size(100, 23);
            this.buttonChangeServer.TabIndex = 33;
            this.buttonChangeServer.Text = "Change server";
            this.buttonChangeServer.UseVisualStyleBackColor = true;
            this.buttonChangeServer.Click += new System.EventHandler(this.ButtonChangeServer_Click);
            // 
            // textBoxServerName
            // 
            this.textBoxServerName.Location = new System.Drawing.Point(20, 29);
            this.textBoxServerName.Name = "textBoxServerName";
            this.textBoxServerName.Size = new System.Drawing.Size(175, 20);
            this.textBoxServerName.TabIndex = 34;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonBrowse.Location = new System.Drawing.Point(307, 29);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(100, 23);
            this.buttonBrowse.TabIndex = 35;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.ButtonBrowse_Click);
            // 
            // LicensePickerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxServerName);
            this.Controls.Add(this.buttonChangeServer);
            this.Controls.Add(this.checkBoxStandAlone);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.checkBoxAlwaysAsk);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listBoxLicenses);
            this.Controls.Add(this.labelLicenseCount);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "LicensePickerView";
            this.Size = new System.Drawing.Size(538, 306);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Label labelLicenseCount;
        private System.Windows.Forms.ListBox listBoxLicenses;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxAlwaysAsk;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.CheckBox checkBoxStandAlone;
        private System.Windows.Forms.Button buttonChangeServer;
        private System.Windows.Forms.TextBox textBoxServerName;
        private System.Windows.Forms.Button buttonBrowse;
    }
}
