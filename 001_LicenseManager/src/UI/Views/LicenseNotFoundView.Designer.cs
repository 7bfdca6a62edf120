namespace LicenseManager.UI.Views
{
	partial class LicenseNotFoundView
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
			linkLabelWeb = new System.Windows.Forms.LinkLabel();
			linkLabelEmail = new System.Windows.Forms.LinkLabel();
			linkLabelDistributor = new System.Windows.Forms.LinkLabel();
			label9 = new System.Windows.Forms.Label();
			label10 = new System.Windows.Forms.Label();
			label11 = new System.Windows.Forms.Label();
			labelPhone = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			labelWelcome = new System.Windows.Forms.Label();
			linkLabelBuyNow = new System.Windows.Forms.LinkLabel();
			labelLicenseAlreadyInUse = new System.Windows.Forms.Label();
			buttonAlternate = new System.Windows.Forms.Button();
			panelNoSeats = new System.Windows.Forms.Panel();
			panel1 = new System.Windows.Forms.Panel();
			panelNoSeats.SuspendLayout();
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// linkLabelWeb
			// 
			linkLabelWeb.AutoSize = true;
			linkLabelWeb.Font = new System.Drawing.Font("Segoe UI", 9F);
			linkLabelWeb.Location = new System.Drawing.Point(149, 133);
			linkLabelWeb.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			linkLabelWeb.Name = "linkLabelWeb";
			linkLabelWeb.Size = new System.Drawing.Size(187, 15);
			linkLabelWeb.TabIndex = 29;
			linkLabelWeb.TabStop = true;
			linkLabelWeb.Text = "www.vendor.example";
			linkLabelWeb.LinkClicked += LinkLabelWeb_LinkClicked;
			// 
			// linkLabelEmail
			// 
			linkLabelEmail.AutoSize = true;
			linkLabelEmail.Font = new System.Drawing.Font("Segoe UI", 9F);
			linkLabelEmail.Location = new System.Drawing.Point(149, 116);
			linkLabelEmail.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			linkLabelEmail.Name = "linkLabelEmail";
			linkLabelEmail.Size = new System.Drawing.Size(193, 15);
			linkLabelEmail.TabIndex = 28;
			linkLabelEmail.TabStop = true;
			linkLabelEmail.Text = "sales@vendor.example";
			linkLabelEmail.LinkClicked += LinkLabelEmail_LinkClicked;
			// 
			// linkLabelDistributor
			// 
			linkLabelDistributor.AutoSize = true;
			linkLabelDistributor.Font = new System.Drawing.Font("Segoe UI", 9F);
			linkLabelDistributor.Location = new System.Drawing.Point(211, 150);
			linkLabelDistributor.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			linkLabelDistributor.Name = "linkLabelDistributor";
			linkLabelDistributor.Size = new System.Drawing.Size(62, 15);
			linkLabelDistributor.TabIndex = 27;
			linkLabelDistributor.TabStop = true;
			linkLabelDistributor.Text = "distributor";
			linkLabelDistributor.LinkClicked += linkLabelDistributor_LinkClicked;
			// 
			// label9
			// 
			label9.AutoSize = true;
			label9.Font = new System.Drawing.Font("Segoe UI", 9F);
			label9.Location = new System.Drawing.Point(110, 150);
			label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(104, 15);
			label9.TabIndex = 26;
			label9.Text = "Contact your local";
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Font = new System.Drawing.Font("Segoe UI", 9F);
			label10.Location = new System.Drawing.Point(110, 133);
			label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(34, 15);
			label10.TabIndex = 25;
			label10.Text = "Web:";
			// 
			// label11
			// 
			label11.AutoSize = true;
			label11.Font = new System.Drawing.Font("Segoe UI", 9F);
			label11.Location = new System.Drawing.Point(110, 116);
			label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(39, 15);
			label11.TabIndex = 24;
			label11.Text = "Email:";
			// 
			// labelPhone
			// 
			labelPhone.AutoSize = true;
			labelPhone.Font = new System.Drawing.Font("Segoe UI", 9F);
			labelPhone.Location = new System.Drawing.Point(110, 100);
			labelPhone.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			labelPhone.Name = "labelPhone";
			labelPhone.Size = new System.Drawing.Size(140, 15);
			labelPhone.TabIndex = 5;
			labelPhone.Text = "Phone: +1 (555) 010-0100";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Font = new System.Drawing.Font("Segoe UI", 9F);
			label5.Location = new System.Drawing.Point(14, 79);
			label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(290, 15);
			label5.TabIndex = 4;
			label5.Text = "If you wish to purchase a license, please contact us at:";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Font = new System.Drawing.Font("Segoe UI", 9F);
			label4.Location = new System.Drawing.Point(13, 54);
			label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(325, 15);
			label4.TabIndex = 3;
			label4.Text = "Press the 'Next' button to activate the product or start a trial.";
			// 
			// labelWelcome
			// 
			labelWelcome.AutoSize = true;
			labelWelcome.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Bold);
			labelWelcome.Location = new System.Drawing.Point(13, 10);
			labelWelcome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			labelWelcome.Name = "labelWelcome";
			labelWelcome.Size = new System.Drawing.Size(94, 19);
			labelWelcome.TabIndex = 0;
			labelWelcome.Text = "Welcome to ";
			// 
			// linkLabelBuyNow
			// 
			linkLabelBuyNow.AutoSize = true;
			linkLabelBuyNow.Font = new System.Drawing.Font("Segoe UI", 9F);
			linkLabelBuyNow.Location = new System.Drawing.Point(211, 170);
			linkLabelBuyNow.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			linkLabelBuyNow.Name = "linkLabelBuyNow";
			linkLabelBuyNow.Size = new System.Drawing.Size(55, 15);
			linkLabelBuyNow.TabIndex = 30;
			linkLabelBuyNow.TabStop = true;
			linkLabelBuyNow.Text = "Buy Now";
			linkLabelBuyNow.LinkClicked += linkLabelBuyNow_LinkClicked;
			// 
			// labelLicenseAlreadyInUse
			// 
			labelLicenseAlreadyInUse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
						| System.Windows.Forms.AnchorStyles.Left
						| System.Windows.Forms.AnchorStyles.Right;
			labelLicenseAlreadyInUse.AutoEllipsis = true;
			labelLicenseAlreadyInUse.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			labelLicenseAlreadyInUse.ForeColor = System.Drawing.Color.Red;
			labelLicenseAlreadyInUse.Location = new System.Drawing.Point(41, 9);
			labelLicenseAlreadyInUse.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			labelLicenseAlreadyInUse.Name = "labelLicenseAlreadyInUse";
			labelLicenseAlreadyInUse.Size = new System.Drawing.Size(385, 40);
			labelLicenseAlreadyInUse.TabIndex = 31;
			labelLicenseAlreadyInUse.Text = "All available seats for your team license are currently in use.";
			// 
			// buttonAlternate
			// 
			buttonAlternate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			buttonAlternate.Font = new System.Drawing.Font("Segoe UI", 9F);
			buttonAlternate.Location = new System.Drawing.Point(431, 9);
			buttonAlternate.Name = "buttonAlternate";
			buttonAlternate.Size = new System.Drawing.Size(96, 25);
			buttonAlternate.TabIndex = 32;
			buttonAlternate.Text = "View licenses...";
			buttonAlternate.UseVisualStyleBackColor = true;
			buttonAlternate.Click += ButtonAlternate_Click;
			// 
			// panelNoSeats
			// 
			panelNoSeats.Controls.Add(labelLicenseAlreadyInUse);
			panelNoSeats.Controls.Add(buttonAlternate);
			panelNoSeats.Dock = System.Windows.Forms.DockStyle.Fill;
			panelNoSeats.Location = new System.Drawing.Point(0, 201);
			panelNoSeats.Name = "panelNoSeats";
			panelNoSeats.Size = new System.Drawing.Size(538, 59);
			panelNoSeats.TabIndex = 34;
			// 
			// panel1
			// 
			panel1.Controls.Add(labelWelcome);
			panel1.Controls.Add(label4);
			panel1.Controls.Add(linkLabelBuyNow);
			panel1.Controls.Add(label5);
			panel1.Controls.Add(linkLabelWeb);
			panel1.Controls.Add(labelPhone);
			panel1.Controls.Add(linkLabelEmail);
			panel1.Controls.Add(label11);
			panel1.Controls.Add(linkLabelDistributor);
			panel1.Controls.Add(label10);
			panel1.Controls.Add(label9);
			panel1.Dock = System.Windows.Forms.DockStyle.Top;
			panel1.Location = new System.Drawing.Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(538, 201);
			panel1.TabIndex = 35;
			// 
			// LicenseNotFoundView
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			Controls.Add(panelNoSeats);
			Controls.Add(panel1);
			Margin = new System.Windows.Forms.Padding(2);
			Name = "LicenseNotFoundView";
			Size = new System.Drawing.Size(538, 260);
			panelNoSeats.ResumeLayout(false);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label labelWelcome;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label labelPhone;
		private System.Windows.Forms.LinkLabel linkLabelWeb;
		private System.Windows.Forms.LinkLabel linkLabelEmail;
		private System.Windows.Forms.LinkLabel linkLabelDistributor;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.LinkLabel linkLabelBuyNow;
		private System.Windows.Forms.Label labelLicenseAlreadyInUse;
		private System.Windows.Forms.Button buttonAlternate;
		private System.Windows.Forms.Panel panelNoSeats;
		private System.Windows.Forms.Panel panel1;
	}
}
