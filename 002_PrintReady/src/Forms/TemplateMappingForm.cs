using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Packaging;
using PrintReady.Util;

namespace PrintReady.Forms
{
    public partial class TemplateMappingForm : Form
    {
        /// <summary>
        /// Maps a template's file name, as shown in comboBoxTemplates, to its full path. Lookups
        /// use the selected item's text as the key.
        /// </summary>
        private Dictionary<string, string> templateFiles = new Dictionary<string, string>();

        /// <summary>
        /// Stays null until OK is pressed. After that it holds the filled copy, not the template.
        /// </summary>
        public string CreatedTempExcelFile
        {
            get
            {
                return m_tempFilePath;
            }
        }

        private string xAxisColumn = null;
        private string yAxisColumn = null;
        private string seriesGroupingColumn = null;
        private string chartGroupingColumn = null;
        private bool useMultipleDataSheets = false;
        private string dataSheetName = null;
        private string chartSheetName = null;
        private string nondetectColumn = null;

        private DataTable queryTable = null;
        private string tempFolderPath = null;
        private Placeholder[] chartPlaceholders = null;
        private string m_tempFilePath = null;

        private BackgroundWorker bgWorker;

        public TemplateMappingForm(DataTable queryTable, string templateFolderPath = "", string tempFolderPath = "", Placeholder[] chartPlaceholders = null, bool hasNondetectColumn = false)
        {
            InitializeComponent();

            this.queryTable = queryTable;
            this.tempFolderPath = tempFolderPath;
            this.chartPlaceholders = chartPlaceholders;
            // The query's non-detect flags are marked in the charts when the caller says it has them.
            if (hasNondetectColumn)
                nondetectColumn = "Non-detect";
            
            //build template lists
            if (!string.IsNullOrEmpty(templateFolderPath) && Directory.Exists(templateFolderPath))
            {
                string[] templates = Directory.GetFiles(templateFolderPath, "*.xlsx");
                foreach (string templateFile in templates)
                {
                    templateFiles.Add(Path.GetFileName(templateFile), templateFile);
                    comboBoxTemplates.Items.Add(Path.GetFileName(templateFile));
                }
            }
        }

        private void bgWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Cancelled is true when DoWork set e.Cancel. The form then stays open and editable,
            // and OK is re-evaluated by ToggleControls. So it does after an error, which is shown.
            if (e.Error != null)
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (e.Cancelled || e.Error != null)
                this.ToggleControls(true);
            else
                DialogResult = DialogResult.OK;
        }

        private void bgWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                toolStripStatusLabel.Text = e.UserState as string;
            }
            //fills up the progressbar quickly
            if (e.ProgressPercentage > toolStripProgressBar.Maximum)
            {
                // Values above Maximum (1000 in the designer) are clamped, so 1500 shows as 1000.
                // Stepping down one and back up makes the bar draw the full value at once instead
                // of easing toward it.
                toolStripProgressBar.Value = toolStripProgressBar.Maximum;
                toolStripProgressBar.Value -= 1;
                toolStripProgressBar.Value += 1;
            }
            else
            {
                // With 400, the bar goes to 399 and back to 400 so it draws the value at once. At
                // 0 both steps are skipped, because Value cannot go below Minimum and setting it
                // lower throws.
                toolStripProgressBar.Value = e.ProgressPercentage;
                if (e.ProgressPercentage > 0)
                {
                    toolStripProgressBar.Value -= 1;
                    toolStripProgressBar.Value += 1;
                }
            }
        }

        private void bgWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            PrintReadySheet[] sheets = Util.SheetUtil.MakeSheets(
                m_tempFilePath, dataSheetName, chartSheetName, queryTable, xAxisColumn, seriesGroupingColumn, yAxisColumn, chartGroupingColumn, useMultipleDataSheets, chartPlaceholders, sender as BackgroundWorker);

            // A null result is treated the same as a cancel, so the dialog stays open.
            if (sheets == null)
            {
                e.Cancel = true;
                return;
            }

            if (Util.SheetUtil.AddSheets(m_tempFilePath, sheets, sender as BackgroundWorker))
            {
                if (!string.IsNullOrEmpty(nondetectColumn))
                {
                    //Add nondetect points
                    AquaChemUtil aquaChem = new AquaChemUtil(m_tempFilePath, sheets, chartGroupingColumn, xAxisColumn, seriesGroupingColumn, nondetectColumn);
                    if (aquaChem.ResizeAllNondetectPoints(queryTable, bgWorker))
                        return;//good
                }
                else
                    return; //good
            }
            // Reached when AddSheets or the nondetect resize returns false. Setting Cancel makes
            // the completed handler re-enable the inputs instead of closing with OK. The report
            // resets the bar to 0 and blanks the label.
            e.Cancel = true;
            bgWorker.ReportProgress(0, " ");
        }

        private void TemplateMappingForm_Shown(object sender, EventArgs e)
        {
            // When no template was found in the folder, the browse dialog opens at once.
            if (comboBoxTemplates.Items.Count <= 0)
                buttonBrowse_Click(buttonBrowse, new EventArgs());

            //add columns to comboboxes from query table
            foreach (DataColumn column in queryTable.Columns)
            {
                // Only string columns can group charts or series.
                if (column.DataType == typeof(string))
                {
                    comboBoxChartGrouping.Items.Add(column.ColumnName);

                    comboBoxSeriesGrouping.Items.Add(column.ColumnName);
                }

                if (column.DataType == typeof(DateTime))
                    comboBoxXAxisData.Items.Add(column.ColumnName);

                // Any type other than DateTime, string or bool counts as a value column, for
                // example int, double or decimal.
                if (column.DataType != typeof(DateTime) && column.DataType != typeof(string) && column.DataType != typeof(bool?)
                    && column.DataType != typeof(bool))
                    comboBoxYAxisData.Items.Add(column.ColumnName);
            }

            //pre-select the only combobox item or -1 if more than one
            if (comboBoxSeriesGrouping.Items.Count == 1)
                comboBoxSeriesGrouping.SelectedIndex = 0;
            if (comboBoxXAxisData.Items.Count == 1)
                comboBoxXAxisData.SelectedIndex = 0;
            if (comboBoxYAxisData.Items.Count == 1)
                comboBoxYAxisData.SelectedIndex = 0;

            //hide chart grouping if we don't use it
            if (comboBoxChartGrouping.Items.Count > 0)
                comboBoxChartGrouping.SelectedIndex = 0;
            else
            {
                // With no string columns there is nothing to group charts by, so the option is
                // hidden.
                comboBoxChartGrouping.Visible = false;
                checkBoxGrouping.Visible = false;
            }

            ToggleControls(true);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // buttonOK carries no DialogResult, which would close the form right after this click;
            // None keeps the form open until the worker completes.
            DialogResult = DialogResult.None;

            //Set chart mappings and settings
            string templateFile = templateFiles[comboBoxTemplates.SelectedItem.ToString()];
            // The boxes use DropDownList, so Text equals the selected item.
            // SetOKButtonEnabledStatus keeps OK disabled until these are chosen.
            xAxisColumn = comboBoxXAxisData.Text;
            yAxisColumn = comboBoxYAxisData.Text;
            seriesGroupingColumn = comboBoxSeriesGrouping.Text;
            // A null chart grouping means one chart set, not split by group.
            if (checkBoxGrouping.Checked)
                chartGroupingColumn = comboBoxChartGrouping.Text;
            else
                chartGroupingColumn = null;

            useMultipleDataSheets = checkBoxMultipleDataSheets.Checked;
            dataSheetName = comboBoxDataSheet.Text;
            chartSheetName = comboBoxChartSheet.Text;

            // With no folder given, the user's temp folder is used.
            if (string.IsNullOrEmpty(this.tempFolderPath))
                this.tempFolderPath = Path.GetTempPath();

            // The name is the template name, then a random segment, then the template's extension,
            // so repeated runs in the same folder get different files.
            m_tempFilePath = Path.Combine(this.tempFolderPath, Path.GetFileNameWithoutExtension(templateFile) + Path.GetRandomFileName()
                    + Path.GetExtension(templateFile));

            // Checked before copying. IsFileInUse has already shown the warning, so returning
            // leaves the form open with the controls still enabled.
            if (IsFileInUse(templateFile))
                return;

            // Overwrite is allowed, in case a file with the generated name already exists.
            File.Copy(templateFile, m_tempFilePath, true);

            //config background worker
            ToggleControls(false);
            // A new worker is created for each OK click, so handlers are attached only once per
            // worker.
            bgWorker = new BackgroundWorker();
            bgWorker.WorkerReportsProgress = true;
            bgWorker.WorkerSupportsCancellation = true;
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);

            //do work
            bgWorker.RunWorkerAsync();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (bgWorker != null && bgWorker.IsBusy)
            {
                bgWorker.CancelAsync();
                // buttonCancel's designer DialogResult is Cancel, which would close the form while
                // the worker still runs. Resetting it keeps the form open until the completed
                // handler runs. When no work is running, the button closes the dialog as usual.
                // CancelAsync only sets CancellationPending, so the work stops only where the
                // worker code checks it.
                DialogResult = DialogResult.None; //don't return DialogResult.OK
            }
        }

        //event handler for button to browse for excel template files
        private void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Title = "Select an Excel File to use as a Template";
            fileDialog.Multiselect = false;
            fileDialog.DefaultExt = "xlsx";
            fileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
            fileDialog.FileOk += new System.ComponentModel.CancelEventHandler(browse_FileOk);

            //make interactions with template list
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                //already exists in form
                if (templateFiles.ContainsValue(fileDialog.FileName))
                    comboBoxTemplates.SelectedIndex = comboBoxTemplates.Items.IndexOf(templateFiles.First(t => t.Value == fileDialog.FileName).Key);
                else//new to list
                {
                    // The key is the bare file name, or the full path when a template of the same
                    // name from another folder is already listed.
                    string key = templateFiles.ContainsKey(Path.GetFileName(fileDialog.FileName)) ? fileDialog.FileName : Path.GetFileName(fileDialog.FileName);
                    templateFiles.Add(key, fileDialog.FileName);
                    comboBoxTemplates.Items.Add(key);
                    comboBoxTemplates.SelectedIndex = comboBoxTemplates.Items.Count - 1;
                }
            }
            fileDialog.Dispose();
        }

        //check if file is in use
        private static void browse_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling FileOk keeps the open dialog up so another file can be chosen.
            OpenFileDialog filesOpen = (OpenFileDialog)sender;
            if (File.Exists(filesOpen.FileName))
            {
                if (IsFileInUse(filesOpen.FileName))
                    e.Cancel = true;
            }
        }

        private static bool IsFileInUse(string filePath)
        {
            //check if file is opened by another process
            try
            {
                // FileShare.None fails while any other process holds the file open, which shows up
                // as an IOException. Other exceptions, such as access denied, are not caught here.
                FileStream stream = System.IO.File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None);
                stream.Close();
            }
            catch (IOException)
            {
                MessageBox.Show("The file selected is currently in use. Close the file and try again or choose a different file.",
                    "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }
            return false;
        }

        //event to enable/disable OK button when one of required combo box's changes
        private void requiredComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetOKButtonEnabledStatus();
        }

        //event to read sheets from template and get their names, then enable/disable OK button
        private void comboBoxTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetOKButtonEnabledStatus();

            //refresh sheet combo boxes
            comboBoxChartSheet.Enabled = true;
            // Clearing resets the selection to -1, which raises SelectedIndexChanged and disables
            // OK until sheets are picked again.
            comboBoxChartSheet.Items.Clear();
            comboBoxDataSheet.Enabled = true;
            comboBoxDataSheet.Items.Clear();

            // When the file is locked, the sheet lists stay empty, so OK stays disabled.
            if (IsFileInUse(this.templateFiles[comboBoxTemplates.SelectedItem.ToString()]))
                return;

            // Opened read-only, so the template itself is never modified.
            using (SpreadsheetDocument doc = SpreadsheetDocument.Open(templateFiles[comboBoxTemplates.SelectedItem.ToString()], false))
            {
                DocumentFormat.OpenXml.Spreadsheet.Sheets sheets = doc.WorkbookPart.Workbook.Sheets;
                foreach (var sheet in sheets)
                {
                    DocumentFormat.OpenXml.Spreadsheet.Sheet dataSheet = (DocumentFormat.OpenXml.Spreadsheet.Sheet)sheet;
                    comboBoxDataSheet.Items.Add(dataSheet.Name.Value);
                    // The match is case-sensitive, and the last sheet whose name contains "Data"
                    // wins.
                    if (dataSheet.Name.Value.Contains("Data"))
                        comboBoxDataSheet.SelectedIndex = comboBoxDataSheet.Items.IndexOf(dataSheet.Name.Value);

                    comboBoxChartSheet.Items.Add(dataSheet.Name.Value);
                    // Likewise, the last sheet whose name contains "Time" or "Chart" becomes the
                    // chart sheet.
                    if (dataSheet.Name.Value.Contains("Time") || dataSheet.Name.Value.Contains("Chart"))
                        comboBoxChartSheet.SelectedIndex = comboBoxChartSheet.Items.IndexOf(dataSheet.Name.Value);
                }
            }
        }

        //event to enable/disable chart grouping combo box when checkbox is checked
        private void checkBoxGrouping_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxChartGrouping.Enabled = checkBoxGrouping.Checked;
        }

        //only let the user finish the form when we have all the data we need
        private void SetOKButtonEnabledStatus()
        {
            //nothing is selected
            if (comboBoxTemplates.SelectedIndex < 0 || comboBoxSeriesGrouping.SelectedIndex < 0 ||
                comboBoxXAxisData.SelectedIndex < 0 || comboBoxYAxisData.SelectedIndex < 0 ||
                comboBoxDataSheet.SelectedIndex < 0 || comboBoxChartSheet.SelectedIndex < 0)
                this.buttonOK.Enabled = false;
            else //enable for save
                this.buttonOK.Enabled = true;
        }

        //enables/disables controls between wizard states
        private void ToggleControls(bool enabledValue)
        {
            comboBoxTemplates.Enabled = enabledValue;
            // The sheet lists stay off until a template is chosen, since they are filled from it.
            if (comboBoxTemplates.SelectedIndex < 0)
            {
                comboBoxChartSheet.Enabled = false;
                comboBoxDataSheet.Enabled = false;
            }
            else
            {
                comboBoxChartSheet.Enabled = enabledValue;
                comboBoxDataSheet.Enabled = enabledValue;
            }
            comboBoxSeriesGrouping.Enabled = enabledValue;
            comboBoxXAxisData.Enabled = enabledValue;
            comboBoxYAxisData.Enabled = enabledValue;
            checkBoxMultipleDataSheets.Enabled = enabledValue;
            buttonBrowse.Enabled = enabledValue;

            //make sure this doesn't come on (allow the user to hit cancel) until necessary components are populated
            if (enabledValue)
                this.SetOKButtonEnabledStatus();
            else
                buttonOK.Enabled = false;

            //grouping combobox and checkbox
            if (comboBoxChartGrouping.Items.Count > 0)
            {
                checkBoxGrouping.Enabled = enabledValue;
                // The grouping box follows the checkbox, so it stays off when the checkbox is
                // unchecked.
                comboBoxChartGrouping.Enabled = enabledValue && checkBoxGrouping.Checked;
            }
            else
            {
                comboBoxChartGrouping.Enabled = false;
                checkBoxGrouping.Enabled = false;
            }

            // Progress and status are shown only while the controls are locked during a run.
            toolStripProgressBar.Visible = !enabledValue;
            toolStripStatusLabel.Visible = !enabledValue;
        }
    }
}
