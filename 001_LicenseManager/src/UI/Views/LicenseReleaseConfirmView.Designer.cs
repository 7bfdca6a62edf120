namespace LicenseManager.UI.Views
{
    partial class LicenseReleaseConfirmView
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
            this.components = new System.ComponentModel.Container();
            this.labelLicenseReleaseMsg = new System.Windows.Forms.Label();
            this.labelRemainingRehosts = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.labelWarningSign = new System.Windows.Forms.Label();
            this.labelLicenseReleaseMsgTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelLicenseReleaseMsg
            // 
            this.labelLicenseReleaseMsg.AutoSize = true;
            this.labelLicenseReleaseMsg.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelLicenseReleaseMsg.Location = new System.Drawing.Point(77, 90);
            this.labelLicenseReleaseMsg.MaximumSize = new System.Drawing.Size(576, 0);
            this.labelLicenseReleaseMsg.Name = "labelLicenseReleaseMsg";
            this.labelLicenseReleaseMsg.Size = new System.Drawing.Size(428, 25);
            this.labelLicenseReleaseMsg.TabIndex = 23;
            this.labelLicenseReleaseMsg.Text = "The application will close once the license is released.";
            // 
            // labelRemainingRehosts
            // 
            this.labelRemainingRehosts.AutoSize = true;
            this.labelRemainingRehosts.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelRemainingRehosts.Location = new System.Drawing.Point(77, 126);
            this.labelRemainingRehosts.MaximumSize = new System.Drawing.Size(576, 0);
            this.labelRemainingRehosts.Name = "labelRemainingRehosts";
            this.labelRemainingRehosts.Size = new System.Drawing.Size(243, 25);
            this.labelRemainingRehosts.TabIndex = 24;
            this.labelRemainingRehosts.Text = "You can rehost X more times.";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // labelWarningSign
            // 
            this.labelWarningSign.Image = LicenseManager.Properties.Resources.sign_warning_32;
            this.labelWarningSign.Location = new System.Drawing.Point(25, 42);
            this.labelWarningSign.Name = "labelWarningSign";
            this.labelWarningSign.Size = new System.Drawing.Size(48, 47);
            this.labelWarningSign.TabIndex = 25;
            // 
            // labelLicenseReleaseMsgTitle
            // 
            this.labelLicenseReleaseMsgTitle.AutoSize = true;
            this.labelLicenseReleaseMsgTitle.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLicenseReleaseMsgTitle.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelLicenseReleaseMsgTitle.Location = new System.Drawing.Point(76, 50);
            this.labelLicenseReleaseMsgTitle.MaximumSize = new System.Drawing.Size(576, 0);
            this.labelLicenseReleaseMsgTitle.Name = "labelLicenseReleaseMsgTitle";
            this.labelLicenseReleaseMsgTitle.Size = new System.Drawing.Size(557, 30);
            this.labelLicenseReleaseMsgTitle.TabIndex = 26;
            this.labelLicenseReleaseMsgTitle.Text = "Save your data before continuing to release your license";
            // 
            // LicenseReleaseConfirmView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelLicenseReleaseMsgTitle);
            this.Controls.Add(this.labelWarningSign);
            this.Controls.Add(this.labelRemainingRehosts);
            this.Controls.Add(this.labelLicenseReleaseMsg);
            this.Name = "LicenseReleaseConfirmView";
            this.Size = new System.Drawing.Size(807, 360);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelLicenseReleaseMsg;
        private System.Windows.Forms.Label labelRemainingRehosts;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label labelWarningSign;
        private System.Windows.Forms.Label labelLicenseReleaseMsgTitle;
    }
}
