using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrintReady.Forms;

namespace ALTALIX.PrintReadyWrapper.AquaChem
{
    /// <summary>
    /// Prepares the project's samples for printing: the user chooses the stations and parameters,
    /// and ChemicalTemplateMappingForm makes the chemistry workbook from the chosen measurements.
    /// The project file is a DataSet XML file with its schema (as DataSet.WriteXml with
    /// XmlWriteMode.WriteSchema writes it), one row per measurement with the columns Station,
    /// Sample Date, Parameter, Value and Non-detect.
    /// </summary>
    public partial class PrepareDataForm : Form
    {
        private readonly DataTable m_queryTable = new DataTable("Query");

        /// <summary>
        /// The chemistry template ships in the Templates folder beside this assembly.
        /// </summary>
        private static string TemplateFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(PrepareDataForm).Assembly.Location), "Templates"); }
        }

        public PrepareDataForm(string projectPath)
        {
            InitializeComponent();

            DataSet project = new DataSet();
            project.ReadXml(projectPath);

            // the columns ChemicalTemplateMappingForm expects
            m_queryTable.Columns.Add("Station", typeof(string));
            m_queryTable.Columns.Add("Parameter", typeof(string));
            m_queryTable.Columns.Add("Sample Date", typeof(DateTime));
            m_queryTable.Columns.Add("Value", typeof(double));
            m_queryTable.Columns.Add("Non-detect", typeof(bool));
            foreach (DataRow sample in project.Tables[0].Rows)
                m_queryTable.Rows.Add(sample["Station"], sample["Parameter"], sample["Sample Date"], sample["Value"], sample["Non-detect"]);

            foreach (string station in m_queryTable.AsEnumerable().Select(row => row.Field<string>("Station")).Distinct().OrderBy(name => name))
                checkedListBoxStations.Items.Add(station, true);
            foreach (string parameter in m_queryTable.AsEnumerable().Select(row => row.Field<string>("Parameter")).Distinct().OrderBy(name => name))
                checkedListBoxParameters.Items.Add(parameter, true);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable queryTable = m_queryTable.Clone();
                foreach (DataRow row in m_queryTable.Rows)
                    if (checkedListBoxStations.CheckedItems.Contains(row["Station"]) && checkedListBoxParameters.CheckedItems.Contains(row["Parameter"]))
                        queryTable.ImportRow(row);

                using (ChemicalTemplateMappingForm form = new ChemicalTemplateMappingForm(queryTable, TemplateFolder, hasNondetectColumn: true))
                {
                    // Cancelled: the user is back at the choice of stations and parameters.
                    if (form.ShowDialog(this) != DialogResult.OK)
                        return;
                    MessageBox.Show(this, "The workbook was created:" + Environment.NewLine + form.CreatedTempExcelFile, Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ExceptionMessageBox.Show(ex);
            }
        }
    }
}
