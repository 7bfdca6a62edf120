namespace ALTALIX.PrintReadyWrapper.AquaChem
{
    partial class PrepareDataForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBoxStations = new System.Windows.Forms.GroupBox();
            this.checkedListBoxStations = new System.Windows.Forms.CheckedListBox();
            this.groupBoxParameters = new System.Windows.Forms.GroupBox();
            this.checkedListBoxParameters = new System.Windows.Forms.CheckedListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxStations.SuspendLayout();
            this.groupBoxParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxStations
            // 
            this.groupBoxStations.Controls.Add(this.checkedListBoxStations);
            this.groupBoxStations.Location = new System.Drawing.Point(12, 12);
            this.groupBoxStations.Name = "groupBoxStations";
            this.groupBoxStations.Size = new System.Drawing.Size(192, 240);
            this.groupBoxStations.Text = "Stations";
            // 
            // checkedListBoxStations
            // 
            this.checkedListBoxStations.CheckOnClick = true;
            this.checkedListBoxStations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBoxStations.Name = "checkedListBoxStations";
            // 
            // groupBoxParameters
            // 
            this.groupBoxParameters.Controls.Add(this.checkedListBoxParameters);
            this.groupBoxParameters.Location = new System.Drawing.Point(216, 12);
            this.groupBoxParameters.Name = "groupBoxParameters";
            this.groupBoxParameters.Size = new System.Drawing.Size(192, 240);
            this.groupBoxParameters.Text = "Parameters";
            // 
            // checkedListBoxParameters
            // 
            this.checkedListBoxParameters.CheckOnClick = true;
            this.checkedListBoxParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBoxParameters.Name = "checkedListBoxParameters";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(252, 264);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(333, 264);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // PrepareDataForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(420, 299);
            this.Controls.Add(this.groupBoxStations);
            this.Controls.Add(this.groupBoxParameters);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrepareDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Print Ready: Prepare Data";
            this.groupBoxStations.ResumeLayout(false);
            this.groupBoxParameters.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxStations;
        private System.Windows.Forms.CheckedListBox checkedListBoxStations;
        private System.Windows.Forms.GroupBox groupBoxParameters;
        private System.Windows.Forms.CheckedListBox checkedListBoxParameters;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
