using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ALTALIX.PrintReadyWrapper.AquaChem;

namespace AquaChemHost
{
    /// <summary>
    /// Stands in for the chemistry application that loads the plug-in: hands ShowForm a project file.
    /// Argument: a project file (a DataSet XML file with schema); without one, a small project of
    /// three stations is written to the temp folder.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string projectPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "AquaChemProject.xml");
            if (args.Length == 0)
            {
                DataTable samples = new DataTable("Samples");
                samples.Columns.Add("Station", typeof(string));
                samples.Columns.Add("Sample Date", typeof(DateTime));
                samples.Columns.Add("Parameter", typeof(string));
                samples.Columns.Add("Value", typeof(double));
                samples.Columns.Add("Non-detect", typeof(bool));
                string[] stations = { "MW-1", "MW-2", "MW-3" };
                for (int s = 0; s < stations.Length; s++)
                    for (int month = 1; month <= 4; month++)
                    {
                        DateTime date = new DateTime(2024, month, 1);
                        samples.Rows.Add(stations[s], date, "Calcium", 40.0 + 5 * s + month, false);
                        samples.Rows.Add(stations[s], date, "Chloride", month == 2 ? 0.5 : 20.0 - month + s, month == 2);
                        samples.Rows.Add(stations[s], date, "Sodium", month == 3 && s == 0 ? 1.0 : 30.0 + 2 * month, month == 3 && s == 0);
                    }
                DataSet project = new DataSet("Project");
                project.Tables.Add(samples);
                project.WriteXml(projectPath, XmlWriteMode.WriteSchema);
            }

            Application.EnableVisualStyles();
            new AquaChemPrintReadyWrapper().ShowForm(projectPath);
        }
    }
}
