/*
 * Presents a message and four radio-button choices for a missing license, and reports the choice
 * through UserOption once the form is closed. The OK handler maps the checked radio button to a
 * Result, Cancel records Result.Cancel, and both close the form.
 */
namespace Velroren.Welnenex.LicenseServiceManager
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    internal class FormNoLicenseFound : System.Windows.Forms.Form
    {
        /// <summary>
        /// CheckAgain is 0. It is also the starting value of m_result and the radio button the
        /// designer checks, so the dialog reports CheckAgain unless the user picks something else.
        /// </summary>
        public enum Result
        {
            CheckAgain = 0,
            RequestLicense,
            InstallLicense,
            Demo,
            Cancel
        }
    
        /// <summary>
        /// The message goes into textBoxMessage, which the designer draws with no border on the
        /// control background so it reads as static text; the parameterless constructor keeps the
        /// text from resources.
        /// </summary>
        public FormNoLicenseFound(string message)
        {
            InitializeComponent();
            textBoxMessage.Text = message;
        }

        public FormNoLicenseFound()
        {
            InitializeComponent();
        }

        public Result UserOption
        {
            get { return m_result; }
        }        

        /// <summary>
        /// All four radio buttons sit in groupBox1, so at most one is checked and at most one of
        /// these tests assigns m_result.
        /// </summary>
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            if ( radioButtonCheckAgain.Checked )
                m_result = Result.CheckAgain;
            if ( radioButtonRequestLicense.Checked )
                m_result = Result.RequestLicense;
            if ( radioButtonInstallLicense.Checked )
                m_result = Result.InstallLicense;

            if ( radioButtonDemo.Checked )
            {
                m_result = Result.Demo;
            }
            Close();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            m_result = Result.Cancel;
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNoLicenseFound));
            this.radioButtonInstallLicense = new System.Windows.Forms.RadioButton();
            this.radioButtonRequestLicense = new System.Windows.Forms.RadioButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonDemo = new System.Windows.Forms.RadioButton();
            this.radioButtonCheckAgain = new System.Windows.Forms.RadioButton();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonInstallLicense
            // 
            resources.ApplyResources(this.radioButtonInstallLicense, "radioButtonInstallLicense");
            this.radioButtonInstallLicense.Name = "radioButtonInstallLicense";
            this.radioButtonInstallLicense.UseVisualStyleBackColor = true;
            // 
            // radioButtonRequestLicense
            // 
            resources.ApplyResources(this.radioButtonRequestLicense, "radioButtonRequestLicense");
            this.radioButtonRequestLicense.Name = "radioButtonRequestLicense";
            this.radioButtonRequestLicense.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonDemo);
            this.groupBox1.Controls.Add(this.radioButtonRequestLicense);
            this.groupBox1.Controls.Add(this.radioButtonInstallLicense);
            this.groupBox1.Controls.Add(this.radioButtonCheckAgain);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // radioButtonDemo
            // 
            resources.ApplyResources(this.radioButtonDemo, "radioButtonDemo");
            this.radioButtonDemo.Name = "radioButtonDemo";
            this.radioButtonDemo.TabStop = true;
            this.radioButtonDemo.UseVisualStyleBackColor = true;
            // 
            // radioButtonCheckAgain
            // 
            resources.ApplyResources(this.radioButtonCheckAgain, "radioButtonCheckAgain");
            this.radioButtonCheckAgain.Checked = true;
            this.radioButtonCheckAgain.Name = "radioButtonCheckAgain";
            this.radioButtonCheckAgain.TabStop = true;
            this.radioButtonCheckAgain.UseVisualStyleBackColor = true;
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxMessage, "textBoxMessage");
            this.textBoxMessage.Name = "textBoxMessage";
            // 
            // FormNoLicenseFound
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.textBoxMessage);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNoLicenseFound";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.RadioButton radioButtonInstallLicense;
        private System.Windows.Forms.RadioButton radioButtonRequestLicense;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonCheckAgain;
        private System.Windows.Forms.TextBox textBoxMessage;
        private System.Windows.Forms.RadioButton radioButtonDemo;
#endregion

        /// <summary>
        /// Closing the form by any route other than the two buttons leaves this CheckAgain.
        /// </summary>
        private Result m_result    = Result.CheckAgain;
 
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
