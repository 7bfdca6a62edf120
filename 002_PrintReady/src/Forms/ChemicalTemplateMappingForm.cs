/*
 * A dialog that lets the user pick an .xlsx template, choose a data sheet and a chart sheet inside
 * it, and fill a temporary copy of that template from a query table. The template list starts with
 * the .xlsx files at the top level of a given folder and can grow through a browse dialog;
 * templateFiles maps each listed name to its full path. Choosing a template reads its sheet names
 * with the Open XML SDK into the two sheet combo boxes, and OK is enabled only once all three
 * boxes have a selection. OK copies the template under a random name, then a BackgroundWorker runs
 * SheetUtil.MakeSheets, SheetUtil.AddSheets and, if requested, AquaChemUtil, reporting progress to
 * the status strip. On success the dialog closes with OK and CreatedTempExcelFile gives the copy's
 * path; otherwise the controls are re-enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using PrintReady.Util;


namespace PrintReady.Forms
{
    public class ChemicalTemplateMappingForm : Form
    {
        /// <summary>
        /// Created anew on every OK click; DoWork also reads this field directly, and the Cancel
        /// button checks IsBusy on it.
        /// </summary>
        private BackgroundWorker bgWorker;

        /// <summary>
        /// Keys are exactly the texts shown in comboBoxTemplates, because every lookup goes through
        /// SelectedItem.ToString().
        /// </summary>
        private Dictionary<string, string> templateFiles = new Dictionary<string, string>();

        // Member variables from old user control
        private string xAxisColumn = null;
        /// <summary>
        /// These mapping values are set in buttonOK_Click before RunWorkerAsync and only read
        /// afterwards on the worker thread.
        /// </summary>
        private string yAxisColumn = null;
        private string seriesGroupingColumn = null;
        private string chartGroupingColumn = null;
        private bool useMultipleDataSheets = false;
        private string dataSheetName = null;
        private string chartSheetName = null;
        /// <summary>
        /// Null means the nondetect resizing step in DoWork is skipped.
        /// </summary>
        private string nondetectColumn = null;

        // Members to maintain values from constructor
        private DataTable m_queryTable = null;
        private DataTable m_parametersTable = null;
        /// <summary>
        /// If empty, the first OK click replaces it with the system temp folder.
        /// </summary>
        private string m_tempFolderPath = null;
        /// <summary>
        /// Passed unchanged to SheetUtil.MakeSheets.
        /// </summary>
        private Placeholder[] m_chartPlaceholders = null;
        /// <summary>
        /// Reassigned on each OK click, so after a failed run and a retry it names the newest copy.
        /// </summary>
        private string m_tempFilePath = null;
        public string CreatedTempExcelFile
        {
            get { return m_tempFilePath; }
        }

        /// <summary>
        /// Files in the template folder have unique names, so adding them to templateFiles keyed by
        /// file name cannot collide.
        /// </summary>
        public ChemicalTemplateMappingForm(DataTable queryTable, string templateFolderPath = "", string tempFolderPath = "", Placeholder[] chartPlaceholders = null, bool hasNondetectColumn = false)
        {
            InitializeComponent();
            m_queryTable = queryTable;
            m_tempFolderPath = tempFolderPath;
            m_chartPlaceholders = chartPlaceholders;

            //parse excel files from folder path
            if (!String.IsNullOrEmpty(templateFolderPath) && Directory.Exists(templateFolderPath))
            {
                string[] excelTemplateFiles = Directory.GetFiles(templateFolderPath, "*.xlsx");
                foreach (string excelTemplateFile in excelTemplateFiles)
                {
                    templateFiles.Add(Path.GetFileName(excelTemplateFile), excelTemplateFile);
                    this.comboBoxTemplates.Items.Add(Path.GetFileName(excelTemplateFile));
                }
            }
        }

        #region Event Handlers

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // After an error, which is shown, the form stays open and editable as after a cancel.
            if (e.Error != null)
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (e.Cancelled || e.Error != null)
                ToggleControls(true);
            else
                this.DialogResult = DialogResult.OK;
        }

        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null) toolStripStatusLabel.Text = e.UserState as string;
            // Values above Maximum (1000 in InitializeComponent) are clamped. For example, 1200
            // sets the bar to 1000, then 999, then 1000.
            if (e.ProgressPercentage > toolStripProgressBar.Maximum)
            {
                toolStripProgressBar.Value = toolStripProgressBar.Maximum;
                toolStripProgressBar.Value -= 1;
                toolStripProgressBar.Value += 1;
            }
            else
            {
                // Stepping Value down and back up makes the bar draw the new position at once
                // instead of easing toward it.
                toolStripProgressBar.Value = e.ProgressPercentage;
                // At zero there is nothing to step down to, since Value below Minimum would throw,
                // so the bar is left at zero.
                if (e.ProgressPercentage > 0)
                {
                    toolStripProgressBar.Value -= 1;
                    toolStripProgressBar.Value += 1;
                }
            }
        }

        /// <summary>
        /// The run succeeds only by returning without e.Cancel. A null from MakeSheets, a false
        /// from AddSheets, or a false from ResizeAllNondetectPoints all end as cancelled.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            PrintReadySheet[] sheetsToAdd = SheetUtil.MakeSheets(m_tempFilePath, this.dataSheetName, this.chartSheetName, this.m_queryTable, this.xAxisColumn, this.seriesGroupingColumn, this.yAxisColumn, this.chartGroupingColumn, this.useMultipleDataSheets, this.m_chartPlaceholders, sender as BackgroundWorker);
            if (sheetsToAdd == null)
            {
                e.Cancel = true;
                return;
            }

            // see if we need to do any custom stuff
            if (SheetUtil.AddSheets(m_tempFilePath, sheetsToAdd, sender as BackgroundWorker))
            {
                if (!String.IsNullOrEmpty(nondetectColumn))
                {
                    AquaChemUtil util = new AquaChemUtil(m_tempFilePath, sheetsToAdd, chartGroupingColumn, xAxisColumn, seriesGroupingColumn, nondetectColumn);
                    // A true result is success. A false result falls through to the cancel path
                    // below.
                    if (util.ResizeAllNondetectPoints(m_queryTable, bgWorker)) return;
                }
                else return;
            }

            // calling add sheets with no sheets will exit all edit sessions and close the file
            e.Cancel = true;
            // hack to make sure file is closed by the point we can continue
            bgWorker.ReportProgress(0, " ");
        }

        /// <summary>
        /// With no templates found in the folder, the browse dialog opens straight away.
        /// ToggleControls(true) then sets the enabled states and hides the progress bar and status
        /// label.
        /// </summary>
        private void ChemicalTemplateMappingForm_Shown(object sender, EventArgs e)
        {
            if (comboBoxTemplates.Items.Count <= 0)
                buttonBrowse_Click(buttonBrowse, new EventArgs());
            ToggleControls(true);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The OK button carries no DialogResult, so the dialog does not close before the
            // background work starts. The result is set to OK only in RunWorkerCompleted.
            DialogResult = DialogResult.None;
            // OK is enabled only when a template is selected, so SelectedItem is set here.
            string selectedTemplate = templateFiles[comboBoxTemplates.SelectedItem.ToString()];

            // Column names are fixed rather than chosen by the user, so the query table has to
            // carry these names.
            xAxisColumn = "Sample Date";
            yAxisColumn = "Value";
            seriesGroupingColumn = "Parameter";
            useMultipleDataSheets = false;
            dataSheetName = comboBoxDataSheet.Text;
            chartSheetName = comboBoxChartSheet.Text;
            chartGroupingColumn = "Station";
            if (checkBoxNonDetect.Checked)
                nondetectColumn = "Non-detect";
            else
                nondetectColumn = null;

            // Create temp version of template
            if (String.IsNullOrEmpty(m_tempFolderPath))
                m_tempFolderPath = Path.GetTempPath();

            // For example, "Report.xlsx" becomes "Report" plus a random name such as
            // "k2x8abcd.q1z", plus ".xlsx", in the temp folder.
            m_tempFilePath = Path.Combine(m_tempFolderPath, Path.GetFileNameWithoutExtension(selectedTemplate) + Path.GetRandomFileName() + Path.GetExtension(selectedTemplate));

            // IsFileInUse has already shown the warning. The dialog stays open, and nothing has
            // been copied or started.
            if (IsFileInUse(selectedTemplate))
                return;

            // Overwrite is allowed, though the random name makes a clash unlikely.
            File.Copy(selectedTemplate, m_tempFilePath, true);

            // Create final excel file
            ToggleControls(false);
            bgWorker = new BackgroundWorker();
            bgWorker.WorkerReportsProgress = true;
            bgWorker.WorkerSupportsCancellation = true;
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            bgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// buttonCancel carries DialogResult.Cancel. While work runs, setting None keeps the form
        /// open until RunWorkerCompleted re-enables it; when idle, the click closes the dialog.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (bgWorker != null && bgWorker.IsBusy)
            {
                // Cancellation is cooperative. SheetUtil receives the worker, and DoWork reports
                // the outcome through e.Cancel.
                bgWorker.CancelAsync();
                DialogResult = System.Windows.Forms.DialogResult.None;
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Select an Excel File to use as a Template";
            ofd.Multiselect = false;
            ofd.DefaultExt = "xlsx";
            ofd.Filter = "Excel files (*.xlsx)|*.xlsx";
            ofd.FileOk += new CancelEventHandler(browse_FileOk);
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A path that is already listed just reselects its existing entry, so no duplicate
                // value is added.
                if (templateFiles.ContainsValue(ofd.FileName))
                    comboBoxTemplates.SelectedIndex = comboBoxTemplates.Items.IndexOf(templateFiles.First(t => t.Value == ofd.FileName).Key);
                else
                {
                    // Entries are keyed by file name, or by the full path when a file with the
                    // same name from another folder is already listed.
                    string key = templateFiles.ContainsKey(Path.GetFileName(ofd.FileName)) ? ofd.FileName : Path.GetFileName(ofd.FileName);
                    templateFiles.Add(key, ofd.FileName);
                    comboBoxTemplates.Items.Add(key);
                    // Selecting the new entry raises comboBoxTemplates_SelectedIndexChanged, which
                    // loads its sheet names.
                    comboBoxTemplates.SelectedIndex = comboBoxTemplates.Items.Count - 1;
                }
            }
            ofd.Dispose();
        }

        /// <summary>
        /// A name that does not exist is passed through here. A file held open elsewhere cancels
        /// the FileOk event, so the dialog stays up for another choice.
        /// </summary>
        private static void browse_FileOk(object sender, CancelEventArgs e)
        {
            OpenFileDialog ofd = (OpenFileDialog)sender;
            if (!File.Exists(ofd.FileName))
                return;

            if (IsFileInUse(ofd.FileName)) e.Cancel = true;
        }

        /// <summary>
        /// Opening with FileShare.None fails with an IOException while any other handle holds the
        /// file. A missing file also raises an IOException subtype, so it returns true with the
        /// same warning. Callers only need to return, because the message box is shown here.
        /// </summary>
        private static bool IsFileInUse(string filePath)
        {
            try
            {
                // check to see if file is currently open
                FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None);
                stream.Close();
                // file was not open
                return false;
            }
            catch (IOException)
            {
                MessageBox.Show("The file selected is currently in use. Close the file and try again or choose a different file.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // file is opened, need to abort
            return true;
        }

        // Used for comboboxes that are required (are deactivated when not selected)
        private void requiredComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetOKButtonEnabledStatus();
        }

        /// <summary>
        /// Both sheet lists are emptied first. If the template is in use, they stay empty and OK
        /// stays disabled.
        /// </summary>
        private void comboBoxTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetOKButtonEnabledStatus();
            comboBoxChartSheet.Enabled = true;
            comboBoxChartSheet.Items.Clear();
            comboBoxDataSheet.Enabled = true;
            comboBoxDataSheet.Items.Clear();
            
            if (IsFileInUse(templateFiles[comboBoxTemplates.SelectedItem.ToString()])) return;
            
            // The template is opened read-only, only to list its sheet names.
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(templateFiles[comboBoxTemplates.SelectedItem.ToString()], false))
            {
                // First access the main Workbook part, which contains all references.
                DocumentFormat.OpenXml.Spreadsheet.Sheets sheets = document.WorkbookPart.Workbook.Sheets;
                // Get the sheets and their respective IDs.
                foreach (DocumentFormat.OpenXml.Spreadsheet.Sheet sheet in sheets)
                {
                    // If several names match, the last one wins. For sheets "Data1" and "Data2",
                    // the box ends on "Data2". Each selection raises
                    // requiredComboBox_SelectedIndexChanged, which updates OK.
                    comboBoxDataSheet.Items.Add(sheet.Name.Value);
                    if (sheet.Name.Value.Contains("Data"))
                        comboBoxDataSheet.SelectedIndex = comboBoxDataSheet.Items.IndexOf(sheet.Name.Value);
                    comboBoxChartSheet.Items.Add(sheet.Name.Value);
                    // A sheet named, for example, "Chart Data" is preselected in both boxes.
                    if (sheet.Name.Value.Contains("Time") || sheet.Name.Value.Contains("Chart"))
                        comboBoxChartSheet.SelectedIndex = comboBoxChartSheet.Items.IndexOf(sheet.Name.Value);
                }
            }
        }

        #endregion

        #region Utility Functions

        private void SetOKButtonEnabledStatus()
        {
            buttonOK.Enabled = comboBoxTemplates.SelectedIndex >= 0 && comboBoxDataSheet.SelectedIndex >= 0 &&
                               comboBoxChartSheet.SelectedIndex >= 0;
        }

        /// <summary>
        /// The sheet boxes are enabled only when a template is selected, because their lists come
        /// from that template. The progress bar and status label show only while the controls are
        /// disabled for a run.
        /// </summary>
        private void ToggleControls(bool enabledValue)
        {
            comboBoxTemplates.Enabled = enabledValue;
            if (comboBoxTemplates.SelectedIndex >= 0)
            {
                comboBoxChartSheet.Enabled = enabledValue;
                comboBoxDataSheet.Enabled = enabledValue;
            }
            else
            {
                comboBoxChartSheet.Enabled = false;
                comboBoxDataSheet.Enabled = false;
            }
            buttonBrowse.Enabled = enabledValue;
            if (enabledValue)
                SetOKButtonEnabledStatus();
            else
                buttonOK.Enabled = false;
            toolStripProgressBar.Visible = !enabledValue;
            toolStripStatusLabel.Visible = !enabledValue;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components includes ultraDataSource1, which InitializeComponent creates with this
            // container, so it is disposed here.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChemicalTemplateMappingForm));
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Id");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Parameter");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Unit");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Multiplier");
            this.groupBoxTemplateSelection = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.comboBoxDataSheet = new System.Windows.Forms.ComboBox();
            this.labelData = new System.Windows.Forms.Label();
            this.comboBoxTemplates = new System.Windows.Forms.ComboBox();
            this.labelChart = new System.Windows.Forms.Label();
            this.comboBoxChartSheet = new System.Windows.Forms.ComboBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.tableLayoutPanelMappings = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxOptional = new System.Windows.Forms.GroupBox();
            this.checkBoxNonDetect = new System.Windows.Forms.CheckBox();
            this.ultraDataSource1 = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.groupBoxTemplateSelection.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.tableLayoutPanelMappings.SuspendLayout();
            this.groupBoxOptional.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxTemplateSelection
            // 
            this.groupBoxTemplateSelection.Controls.Add(this.tableLayoutPanel);
            resources.ApplyResources(this.groupBoxTemplateSelection, "groupBoxTemplateSelection");
            this.groupBoxTemplateSelection.Name = "groupBoxTemplateSelection";
            this.groupBoxTemplateSelection.TabStop = false;
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.comboBoxDataSheet, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.labelData, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.comboBoxTemplates, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.labelChart, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.comboBoxChartSheet, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonBrowse, 3, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // comboBoxDataSheet
            // 
            this.tableLayoutPanel.SetColumnSpan(this.comboBoxDataSheet, 2);
            resources.ApplyResources(this.comboBoxDataSheet, "comboBoxDataSheet");
            this.comboBoxDataSheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataSheet.FormattingEnabled = true;
            this.comboBoxDataSheet.Name = "comboBoxDataSheet";
            this.comboBoxDataSheet.SelectedIndexChanged += new System.EventHandler(this.requiredComboBox_SelectedIndexChanged);
            // 
            // labelData
            // 
            resources.ApplyResources(this.labelData, "labelData");
            this.tableLayoutPanel.SetColumnSpan(this.labelData, 2);
            this.labelData.Name = "labelData";
            // 
            // comboBoxTemplates
            // 
            this.tableLayoutPanel.SetColumnSpan(this.comboBoxTemplates, 3);
            resources.ApplyResources(this.comboBoxTemplates, "comboBoxTemplates");
            this.comboBoxTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplates.FormattingEnabled = true;
            this.comboBoxTemplates.Name = "comboBoxTemplates";
            this.comboBoxTemplates.SelectedIndexChanged += new System.EventHandler(this.comboBoxTemplates_SelectedIndexChanged);
            // 
            // labelChart
            // 
            resources.ApplyResources(this.labelChart, "labelChart");
            this.tableLayoutPanel.SetColumnSpan(this.labelChart, 2);
            this.labelChart.Name = "labelChart";
            // 
            // comboBoxChartSheet
            // 
            this.tableLayoutPanel.SetColumnSpan(this.comboBoxChartSheet, 2);
            resources.ApplyResources(this.comboBoxChartSheet, "comboBoxChartSheet");
            this.comboBoxChartSheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChartSheet.FormattingEnabled = true;
            this.comboBoxChartSheet.Name = "comboBoxChartSheet";
            this.comboBoxChartSheet.SelectedIndexChanged += new System.EventHandler(this.requiredComboBox_SelectedIndexChanged);
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
            this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.SizingGrip = false;
            this.statusStrip.Stretch = false;
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            this.toolStripStatusLabel.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripProgressBar.Maximum = 1000;
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            // 
            // tableLayoutPanelMappings
            // 
            resources.ApplyResources(this.tableLayoutPanelMappings, "tableLayoutPanelMappings");
            this.tableLayoutPanelMappings.Controls.Add(this.groupBoxOptional, 0, 0);
            this.tableLayoutPanelMappings.Name = "tableLayoutPanelMappings";
            // 
            // groupBoxOptional
            // 
            this.groupBoxOptional.Controls.Add(this.checkBoxNonDetect);
            resources.ApplyResources(this.groupBoxOptional, "groupBoxOptional");
            this.groupBoxOptional.Name = "groupBoxOptional";
            this.groupBoxOptional.TabStop = false;
            // 
            // checkBoxNonDetect
            // 
            resources.ApplyResources(this.checkBoxNonDetect, "checkBoxNonDetect");
            this.checkBoxNonDetect.Name = "checkBoxNonDetect";
            this.checkBoxNonDetect.UseVisualStyleBackColor = true;
            // 
            // ultraDataSource1
            // 
            ultraDataColumn1.DataType = typeof(int);
            ultraDataColumn4.DataType = typeof(double);
            this.ultraDataSource1.Band.Columns.AddRange(new object[] {
            ultraDataColumn1,
            ultraDataColumn2,
            ultraDataColumn3,
            ultraDataColumn4});
            // 
            // ChemicalTemplateMappingForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.tableLayoutPanelMappings);
            this.Controls.Add(this.groupBoxTemplateSelection);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.Name = "ChemicalTemplateMappingForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Shown += new System.EventHandler(this.ChemicalTemplateMappingForm_Shown);
            this.groupBoxTemplateSelection.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.tableLayoutPanelMappings.ResumeLayout(false);
            this.groupBoxOptional.ResumeLayout(false);
            this.groupBoxOptional.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.GroupBox groupBoxTemplateSelection;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMappings;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label labelData;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.ComboBox comboBoxDataSheet;
        private System.Windows.Forms.ComboBox comboBoxChartSheet;
        private System.Windows.Forms.Label labelChart;
        private System.Windows.Forms.ComboBox comboBoxTemplates;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        /// <summary>
        /// Its Maximum is 1000, so progress values reported by the worker are on a 0–1000 scale.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.GroupBox groupBoxOptional;
        private System.Windows.Forms.CheckBox checkBoxNonDetect;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource1;

        #endregion
    }
}
