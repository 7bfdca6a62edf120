using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALTALIX.PrintReadyWrapper.AquaChem;
using DocumentFormat.OpenXml.Drawing.Charts;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Infragistics.Win.UltraWinGrid;
using PrintReady.Forms;
using PrintReady.Util;
using Tests.PrintReady;
using Xunit;
using DataTable = System.Data.DataTable;

namespace Tests.AquaChem
{
    public class AquaChemTests
    {
        /// <summary>
        /// Runs ShowForm as the host does and answers each dialog once as a user would: on
        /// PrepareDataForm MW-2 is unchecked; the chemistry template is chosen with Non-detect
        /// ticked; the date is mapped and the chart mapping accepted (on the worker thread that
        /// shows it); message boxes are closed and their captions kept.
        /// Returns the mapping dialog, null when it was never shown.
        /// </summary>
        private static ChemicalTemplateMappingForm ShowForm(string projectPath, List<string> messageBoxes)
        {
            HashSet<Form> answered = new HashSet<Form>();
            ChemicalTemplateMappingForm mapping = null;
            TestFiles.AnswerDialogs<Form, bool>(dialog =>
            {
                // after a message box the user is done: a PrepareDataForm still open is closed
                if (dialog is PrepareDataForm && messageBoxes.Count > 0) dialog.Close();
                if (!answered.Add(dialog)) return;
                if (dialog is PrepareDataForm)
                {
                    TestFiles.Find<CheckedListBox>(dialog).SetItemChecked(1, false);
                    // posted, so the timer is free while OK's own dialogs are open
                    dialog.BeginInvoke(new Action(((Button)dialog.AcceptButton).PerformClick));
                }
                else if (dialog is ChemicalTemplateMappingForm)
                {
                    mapping = (ChemicalTemplateMappingForm)dialog;
                    ((ComboBox)typeof(ChemicalTemplateMappingForm).GetField("comboBoxTemplates", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).SelectedIndex = 0;
                    TestFiles.Find<CheckBox>(dialog).Checked = true;
                    ((Button)dialog.AcceptButton).PerformClick();
                }
                else if (dialog is ChartMappingForm)
                    dialog.BeginInvoke(new Action(() =>
                    {
                        // the template's date column is the one row the user maps
                        ((DataGridView)TestFiles.Find<UltraGrid>(dialog)).Rows[0].Cells["Template column"].Value = "Sample Date";
                        ((Button)dialog.AcceptButton).PerformClick();
                    }));
                else
                {
                    messageBoxes.Add(dialog.Text);
                    dialog.Close();
                }
            }, () => { new AquaChemPrintReadyWrapper().ShowForm(projectPath); return true; });
            return mapping;
        }

        [Fact]
        public void ShowFormMakesTheChemistryWorkbookOfTheChosenStationsWithNondetectMarkers()
        {
            // the template's three series: Calcium, Chloride and Sodium
            DataTable samples = PrintReadyJobTests.Query();
            foreach (DataRow row in samples.Select("Parameter = 'Chloride'"))
                samples.Rows.Add(row["Station"], "Sodium", row["Sample Date"], 5.0, false);
            DataSet project = new DataSet("Project");
            project.Tables.Add(samples);
            string projectPath = Path.Combine(TestFiles.NewFolder(), "project.xml");
            project.WriteXml(projectPath, XmlWriteMode.WriteSchema);
            List<string> messageBoxes = new List<string>();

            ChemicalTemplateMappingForm mapping = ShowForm(projectPath, messageBoxes);

            Assert.Equal(new[] { "Print Ready: Prepare Data" }, messageBoxes);
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(mapping.CreatedTempExcelFile, false))
            {
                Assert.Equal(new[] { "Data", "MW-1 Chart" }, document.WorkbookPart.Workbook.Descendants<Sheet>().Select(s => s.Name.Value));
                LineChartSeries[] series = ExcelUtil.GetWorksheetPart(document, "MW-1 Chart").DrawingsPart.ChartParts.Single().ChartSpace.Descendants<LineChartSeries>().ToArray();
                Assert.Equal(AquaChemUtil.NondetectMarkerSize, series[0].Elements<DataPoint>().Single().Marker.Size.Val.Value);
            }
        }

        [Fact]
        public void AMissingProjectShowsTheErrorBoxAndWritesNothing()
        {
            int workbooks = Directory.GetFiles(Path.GetTempPath(), "Chemistry*.xlsx").Length;
            List<string> messageBoxes = new List<string>();

            Assert.Null(ShowForm(Path.Combine(TestFiles.NewFolder(), "missing.xml"), messageBoxes));

            Assert.Equal(new[] { "Error" }, messageBoxes);
            Assert.Equal(workbooks, Directory.GetFiles(Path.GetTempPath(), "Chemistry*.xlsx").Length);
        }
    }
}
