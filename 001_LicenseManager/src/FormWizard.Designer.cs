using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
namespace LicenseManager
{
    partial class FormWizard
    {

        private IContainer components;
        private SplitContainer splitContainerMain;
        private SplitContainer splitContainerRight;
        private Button buttondefault;
        private Button button2ndOption;
        private UserControlRemind userControlRemind1;
        private UserControlTroubleShooting userControlTroubleShooting1;
        private UserControlActivation userControlActivation1;
        private PictureBox pictureBox1;
        private UserControlOnlineRegistration userControlOnlineRegistration1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWizard));
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.splitContainerRight = new System.Windows.Forms.SplitContainer();
            this.userControlOnlineRegistration1 = new LicenseManager.UserControlOnlineRegistration();
            this.userControlTroubleShooting1 = new LicenseManager.UserControlTroubleShooting();
            this.userControlActivation1 = new LicenseManager.UserControlActivation();
            this.userControlRemind1 = new LicenseManager.UserControlRemind();
            this.buttondefault = new System.Windows.Forms.Button();
            this.button2ndOption = new System.Windows.Forms.Button();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.splitContainerRight.Panel1.SuspendLayout();
            this.splitContainerRight.Panel2.SuspendLayout();
            this.splitContainerRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainerMain, "splitContainerMain");
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.pictureBox1);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerRight);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            //
            // splitContainerRight
            // 
            this.splitContainerRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainerRight, "splitContainerRight");
            this.splitContainerRight.Name = "splitContainerRight";
            // 
            // splitContainerRight.Panel1
            // 
            this.splitContainerRight.Panel1.Controls.Add(this.userControlOnlineRegistration1);
            this.splitContainerRight.Panel1.Controls.Add(this.userControlTroubleShooting1);
            this.splitContainerRight.Panel1.Controls.Add(this.userControlActivation1);
            this.splitContainerRight.Panel1.Controls.Add(this.userControlRemind1);
            // 
            // splitContainerRight.Panel2
            // 
            this.splitContainerRight.Panel2.Controls.Add(this.buttondefault);
            this.splitContainerRight.Panel2.Controls.Add(this.button2ndOption);
            // 
            // userControlOnlineRegistration1
            // 
            resources.ApplyResources(this.userControlOnlineRegistration1, "userControlOnlineRegistration1");
            this.userControlOnlineRegistration1.Name = "userControlOnlineRegistration1";
            // 
            // userControlTroubleShooting1
            // 
            resources.ApplyResources(this.userControlTroubleShooting1, "userControlTroubleShooting1");
            this.userControlTroubleShooting1.Name = "userControlTroubleShooting1";
            // 
            // userControlActivation1
            // 
            resources.ApplyResources(this.userControlActivation1, "userControlActivation1");
            this.userControlActivation1.Name = "userControlActivation1";
            // 
            // userControlRemind1
            // 
            resources.ApplyResources(this.userControlRemind1, "userControlRemind1");
            this.userControlRemind1.Name = "userControlRemind1";
            // 
            // buttondefault
            // 
            resources.ApplyResources(this.buttondefault, "buttondefault");
            this.buttondefault.Name = "buttondefault";
            this.buttondefault.UseVisualStyleBackColor = true;
            this.buttondefault.Click += new System.EventHandler(this.buttondefault_Click);
            // 
            // button2ndOption
            // 
            resources.ApplyResources(this.button2ndOption, "button2ndOption");
            this.button2ndOption.Name = "button2ndOption";
            this.button2ndOption.UseVisualStyleBackColor = true;
            this.button2ndOption.Click += new System.EventHandler(this.button2ndOption_Click);
            // 
            // FormWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWizard";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FormWizard_Load);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.splitContainerRight.Panel1.ResumeLayout(false);
            this.splitContainerRight.Panel2.ResumeLayout(false);
            this.splitContainerRight.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
