/*
 * Builds sample data in memory and hands it, with an absolute templates path, to a modal
 * TemplateMappingForm; the dialog result and CreatedTempExcelFile are read only after the dialog
 * closes, and this code writes no file itself.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using PrintReady.Forms;

namespace PrintReadyExample
{
    /// <summary>
    /// Builds a small query table and opens TemplateMappingForm on the shipped templates; after OK
    /// prints the path of the created workbook. Argument: the templates folder.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // The default path is relative, so it resolves against the current working directory
            // when GetFullPath runs below.
            string templateFolder = args.Length > 0 ? args[0] : Path.Combine("002_PrintReady", "Templates");

            DataTable queryTable = new DataTable("Query");
            queryTable.Columns.Add("Station", typeof(string));
            queryTable.Columns.Add("Parameter", typeof(string));
            queryTable.Columns.Add("Sample Date", typeof(DateTime));
            queryTable.Columns.Add("Value", typeof(double));
            // Two stations, three months and two parameters give 12 rows; for MW-2 in March,
            // Calcium is 40 + 3 + 10 = 53 and Chloride is 20 - 3 = 17.
            foreach (string station in new[] { "MW-1", "MW-2" })
                for (int month = 1; month <= 3; month++)
                {
                    queryTable.Rows.Add(station, "Calcium", new DateTime(2024, month, 1), 40.0 + month + (station == "MW-2" ? 10 : 0));
                    queryTable.Rows.Add(station, "Chloride", new DateTime(2024, month, 1), 20.0 - month);
                }

            Application.EnableVisualStyles();
            using (TemplateMappingForm form = new TemplateMappingForm(queryTable, Path.GetFullPath(templateFolder)))
            {
                if (form.ShowDialog() == DialogResult.OK)
                    Console.WriteLine(form.CreatedTempExcelFile);
                else
                    Console.WriteLine("Cancelled");
            }
        }
    }
}
