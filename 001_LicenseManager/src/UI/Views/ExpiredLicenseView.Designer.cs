namespace LicenseManager.UI.Views
{
    partial class ExpiredLicenseView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			labelTrialLicense = new System.Windows.Forms.Label();
			linkLabelWeb = new System.Windows.Forms.LinkLabel();
			linkLabelEmail = new System.Windows.Forms.LinkLabel();
			labelMessage = new System.Windows.Forms.Label();
			linkLabelDistributor = new System.Windows.Forms.LinkLabel();
			label8 = new System.Windows.Forms.Label();
			label7 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			labelPhone = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			labelActivate = new System.Windows.Forms.Label();
			linkLabelBuyNow = new System.Windows.Forms.LinkLabel();
			SuspendLayout();
			// 
			// labelTrialLicense
			// 
			labelTrialLicense.AutoSize = true;
			labelTrialLicense.Font = new System.Drawing.Font("Segoe UI", 10.1F, System.Drawing.FontStyle.Bold);
			labelTrialLicense.Location = new System.Drawing.Point(38, 32);
			labelTrialLicense.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			labelTrialLicense.Name = "labelTrialLicense";
			labelTrialLicense.Size = new System.Drawing.Size(119, 19);
			labelTrialLicense.TabIndex = 25;
			labelTrialLicense.Text = "labelTrialLicense";
			// 
			// linkLabelWeb
			// 
			linkLabelWeb.AutoSize = true;
			linkLabelWeb.Font = new System.Drawing.Font("Segoe UI", 9F);
			linkLabelWeb.Location = new System.Drawing.Point(173, 157);
			linkLabelWeb.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			linkLabelWeb.Name = "linkLabelWeb";
			linkLabelWeb.Size = new System.Drawing.Size(187, 15);
			linkLabelWeb.TabIndex = 23;
			linkLabelWeb.TabStop = true;
			linkLabelWeb.Text = "www.vendor.example";
			linkLabelWeb.LinkClicked += linkLabelWeb_LinkClicked;
			// 
			// linkLabelEmail
			// 
			linkLabelEmail.AutoSize = true;
			linkLabelEmail.Font = new System.Drawing.Font("Segoe UI", 9F);
			linkLabelEmail.Location = new System.Drawing.Point(173, 140);
			linkLabelEmail.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			linkLabelEmail.Name = "linkLabelEmail";
			linkLabelEmail.Size = new System.Drawing.Size(193, 15);
			linkLabelEmail.TabIndex = 22;
			linkLabelEmail.TabStop = true;
			linkLabelEmail.Text = "sales@vendor.example";
			linkLabelEmail.LinkClicked += linkLabelEmail_LinkClicked;
			// 
			// labelMessage
			// 
			labelMessage.AutoSize = true;
			labelMessage.Font = new System.Drawing.Font("Segoe UI", 9F);
			labelMessage.Location = new System.Drawing.Point(38, 60);
			labelMessage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			labelMessage.Name = "labelMessage";
			labelMessage.Size = new System.Drawing.Size(245, 15);
			labelMessage.TabIndex = 21;
			labelMessage.Text = "Select the 'Start Trial' button to continue Trial.";
			// 
			// linkLabelDistributor
			// 
			linkLabelDistributor.AutoSize = true;
			linkLabelDistributor.Font = new System.Drawing.Font("Segoe UI", 9F);
			linkLabelDistributor.Location = new System.Drawing.Point(234, 174);
			linkLabelDistributor.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			linkLabelDistributor.Name = "linkLabelDistributor";
			linkLabelDistributor.Size = new System.Drawing.Size(62, 15);
			linkLabelDistributor.TabIndex = 18;
			linkLabelDistributor.TabStop = true;
			linkLabelDistributor.Text = "distributor";
			linkLabelDistributor.LinkClicked += linkLabelDistributor_LinkClicked;
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Font = new System.Drawing.Font("Segoe UI", 9F);
			label8.Location = new System.Drawing.Point(134, 174);
			label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(104, 15);
			label8.TabIndex = 17;
			label8.Text = "Contact your local";
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Font = new System.Drawing.Font("Segoe UI", 9F);
			label7.Location = new System.Drawing.Point(134, 157);
			label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(34, 15);
			label7.TabIndex = 16;
			label7.Text = "Web:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Font = new System.Drawing.Font("Segoe UI", 9F);
			label2.Location = new System.Drawing.Point(134, 140);
			label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(39, 15);
			label2.TabIndex = 15;
			label2.Text = "Email:";
			// 
			// labelPhone
			// 
			labelPhone.AutoSize = true;
			labelPhone.Font = new System.Drawing.Font("Segoe UI", 9F);
			labelPhone.Location = new System.Drawing.Point(134, 124);
			labelPhone.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			labelPhone.Name = "labelPhone";
			labelPhone.Size = new System.Drawing.Size(140, 15);
			labelPhone.TabIndex = 14;
			labelPhone.Text = "Phone: +1 (555) 010-0100";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Font = new System.Drawing.Font("Segoe UI", 9F);
			label5.Location = new System.Drawing.Point(38, 103);
			label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(290, 15);
			label5.TabIndex = 13;
			label5.Text = "If you wish to purchase a license, please contact us at:";
			// 
			// labelActivate
			// 
			labelActivate.AutoSize = true;
			labelActivate.Font = new System.Drawing.Font("Segoe UI", 9F);
			labelActivate.Location = new System.Drawing.Point(38, 76);
			labelActivate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			labelActivate.Name = "labelActivate";
			labelActivate.Size = new System.Drawing.Size(319, 15);
			labelActivate.TabIndex = 27;
			labelActivate.Text = "Select the 'Activate' button if you have purchased a license.";
			// 
			// linkLabelBuyNow
			// 
			linkLabelBuyNow.AutoSize = true;
			linkLabelBuyNow.Font = new System.Drawing.Font("Segoe UI", 9F);
			linkLabelBuyNow.Location = new System.Drawing.Point(180, 191);
			linkLabelBuyNow.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			linkLabelBuyNow.Name = "linkLabelBuyNow";
			linkLabelBuyNow.Size = new System.Drawing.Size(55, 15);
			linkLabelBuyNow.TabIndex = 28;
			linkLabelBuyNow.TabStop = true;
			linkLabelBuyNow.Text = "Buy Now";
			linkLabelBuyNow.LinkClicked += linkLabelBuyNow_LinkClicked;
			// 
			// ExpiredLicenseView
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			Controls.Add(linkLabelBuyNow);
			Controls.Add(labelActivate);
			Controls.Add(labelTrialLicense);
			Controls.Add(linkLabelWeb);
			Controls.Add(linkLabelEmail);
			Controls.Add(labelMessage);
			Controls.Add(linkLabelDistributor);
			Controls.Add(label8);
			Controls.Add(label7);
			Controls.Add(label2);
			Controls.Add(labelPhone);
			Controls.Add(label5);
			Margin = new System.Windows.Forms.Padding(2);
			Name = "ExpiredLicenseView";
			Size = new System.Drawing.Size(538, 234);
			ResumeLayout(false);
			PerformLayout();
		}

        #endregion

        private System.Windows.Forms.LinkLabel linkLabelDistributor;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelPhone;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.LinkLabel linkLabelEmail;
        private System.Windows.Forms.LinkLabel linkLabelWeb;
        private System.Windows.Forms.Label labelTrialLicense;
        private System.Windows.Forms.Label labelActivate;
        private System.Windows.Forms.LinkLabel linkLabelBuyNow;
    }
}
