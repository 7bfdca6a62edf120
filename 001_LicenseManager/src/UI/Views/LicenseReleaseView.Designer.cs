namespace LicenseManager.UI.Views
{
    partial class LicenseReleaseView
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
            this.buttonTryAgain = new System.Windows.Forms.Button();
            this.buttonCreateLicenseFile = new System.Windows.Forms.Button();
            this.labelSendRequestOffline = new System.Windows.Forms.Label();
            this.labelLicenseReleaseMsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonTryAgain
            // 
            this.buttonTryAgain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonTryAgain.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonTryAgain.Location = new System.Drawing.Point(394, 37);
            this.buttonTryAgain.Name = "buttonTryAgain";
            this.buttonTryAgain.Size = new System.Drawing.Size(114, 29);
            this.buttonTryAgain.TabIndex = 25;
            this.buttonTryAgain.Text = "&Try Again";
            this.buttonTryAgain.UseVisualStyleBackColor = true;
            this.buttonTryAgain.Click += new System.EventHandler(this.ButtonTryAgain_Click);
            // 
            // buttonCreateLicenseFile
            // 
            this.buttonCreateLicenseFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCreateLicenseFile.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonCreateLicenseFile.Location = new System.Drawing.Point(394, 130);
            this.buttonCreateLicenseFile.Name = "buttonCreateLicenseFile";
            this.buttonCreateLicenseFile.Size = new System.Drawing.Size(114, 29);
            this.buttonCreateLicenseFile.TabIndex = 24;
            this.buttonCreateLicenseFile.Text = "&Contact Support...";
            this.buttonCreateLicenseFile.UseVisualStyleBackColor = true;
            this.buttonCreateLicenseFile.Click += new System.EventHandler(this.ButtonEmailLicenseReleaseFile_Click);
            // 
            // labelSendRequestOffline
            // 
            this.labelSendRequestOffline.AutoSize = true;
            this.labelSendRequestOffline.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.labelSendRequestOffline.Location = new System.Drawing.Point(20, 130);
            this.labelSendRequestOffline.Name = "labelSendRequestOffline";
            this.labelSendRequestOffline.Size = new System.Drawing.Size(352, 19);
            this.labelSendRequestOffline.TabIndex = 23;
            this.labelSendRequestOffline.Text = "Still having problems?  Please contact us so we can help.";
            // 
            // labelLicenseReleaseMsg
            // 
            this.labelLicenseReleaseMsg.AutoEllipsis = true;
            this.labelLicenseReleaseMsg.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.labelLicenseReleaseMsg.Location = new System.Drawing.Point(20, 37);
            this.labelLicenseReleaseMsg.MaximumSize = new System.Drawing.Size(512, 0);
            this.labelLicenseReleaseMsg.Name = "labelLicenseReleaseMsg";
            this.labelLicenseReleaseMsg.Size = new System.Drawing.Size(361, 82);
            this.labelLicenseReleaseMsg.TabIndex = 22;
            this.labelLicenseReleaseMsg.Text = "An internet connection is required to release this license.  \r\nPlease check your internet connection and try again.";
            // 
            // LicenseReleaseView
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.buttonTryAgain);
            this.Controls.Add(this.buttonCreateLicenseFile);
            this.Controls.Add(this.labelSendRequestOffline);
            this.Controls.Add(this.labelLicenseReleaseMsg);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "LicenseReleaseView";
            this.Size = new System.Drawing.Size(538, 234);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonTryAgain;
        private System.Windows.Forms.Button buttonCreateLicenseFile;
        private System.Windows.Forms.Label labelSendRequestOffline;
        private System.Windows.Forms.Label labelLicenseReleaseMsg;
    }
}
