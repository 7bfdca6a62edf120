using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LicenseManager;


namespace LicenseManager
{
    partial class FormSetROAM
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelVariableName;
        private NumericTextBox numericTexBoxRoamValue;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelMaxValue;
        private System.Windows.Forms.Label labelReminding;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.NumericUpDown numericUpDownRoamingDays;
        private System.Windows.Forms.PictureBox pictureBox1;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetROAM));
            this.labelVariableName = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelMaxValue = new System.Windows.Forms.Label();
            this.labelReminding = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.numericUpDownRoamingDays = new System.Windows.Forms.NumericUpDown();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.numericTexBoxRoamValue = new LicenseManager.NumericTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRoamingDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelVariableName
            // 
            resources.ApplyResources(this.labelVariableName, "labelVariableName");
            this.labelVariableName.Name = "labelVariableName";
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
            // labelMaxValue
            // 
            resources.ApplyResources(this.labelMaxValue, "labelMaxValue");
            this.labelMaxValue.Name = "labelMaxValue";
            // 
            // labelReminding
            // 
            this.labelReminding.AutoEllipsis = true;
            resources.ApplyResources(this.labelReminding, "labelReminding");
            this.labelReminding.ForeColor = System.Drawing.Color.Navy;
            this.labelReminding.Name = "labelReminding";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // imageList1
            // 
            this.imageList1.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "Restart.png");
            this.imageList1.Images.SetKeyName(1, "warning.png");
            // 
            // numericUpDownRoamingDays
            // 
            resources.ApplyResources(this.numericUpDownRoamingDays, "numericUpDownRoamingDays");
            this.numericUpDownRoamingDays.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownRoamingDays.Name = "numericUpDownRoamingDays";
            this.numericUpDownRoamingDays.ValueChanged += new System.EventHandler(this.numericUpDownRoamingDays_ValueChanged);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // numericTexBoxRoamValue
            // 
            this.numericTexBoxRoamValue.AllowDecimal = true;
            this.numericTexBoxRoamValue.AllowNegative = false;
            this.numericTexBoxRoamValue.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            resources.ApplyResources(this.numericTexBoxRoamValue, "numericTexBoxRoamValue");
            this.numericTexBoxRoamValue.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericTexBoxRoamValue.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.numericTexBoxRoamValue.Name = "numericTexBoxRoamValue";
            this.numericTexBoxRoamValue.NumericPrecision = 8;
            this.numericTexBoxRoamValue.NumericScaleOnFocus = 2;
            this.numericTexBoxRoamValue.NumericScaleOnLostFocus = 2;
            this.numericTexBoxRoamValue.NumericValue = null;
            this.numericTexBoxRoamValue.NumericValueChanged += new System.EventHandler(this.numericTexBoxRoamValue_NumericValueChanged);
            // 
            // FormSetROAM
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.numericUpDownRoamingDays);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelReminding);
            this.Controls.Add(this.labelMaxValue);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.numericTexBoxRoamValue);
            this.Controls.Add(this.labelVariableName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetROAM";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FormSetROAM_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRoamingDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
