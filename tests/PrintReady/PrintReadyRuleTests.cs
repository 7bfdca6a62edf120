/*
 * Checks the PrintReady helpers against sample data and copies of the TimeSeries.xlsx template.
 * The checks cover pivoting a query table, converting column letters, mapping template columns to
 * chart series, writing cells and chart series, and replacing placeholders. Each test that writes
 * gets its own template copy from TestFiles.CopyTemplate, so no test changes what another reads.
 * PrintReadyJobTests supplies the sample query and the dialog step shared with the job tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml.Drawing.Charts;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Validation;
using PrintReady;
using PrintReady.Forms;
using PrintReady.Util;
using Xunit;
using DataTable = System.Data.DataTable;
using Values = DocumentFormat.OpenXml.Drawing.Charts.Values;

namespace Tests.PrintReady
{
    public class PrintReadyRuleTests
    {
        [Fact]
        public void GetPivotMakesOneContiguousRowPerGroupAndKeyWithAColumnPerPivotName()
        {
            // The last argument names the grouping column, and it comes first in the result. Each
            // distinct value of the pivot-name column becomes its own column.
            DataTable pivot = DataUtil.GetPivot(PrintReadyJobTests.Query(), "Sample Date", "Parameter", "Value", "Station");

            Assert.Equal(new[] { "Station", "Sample Date", "Calcium", "Chloride" }, pivot.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The pivoted values keep the numeric type of the source value column rather than
            // becoming text.
            Assert.Equal(typeof(double), pivot.Columns["Calcium"].DataType);
            // The rows of each station stay together, and within a station the dates run in
            // ascending order.
            Assert.Equal(new[] { "MW-1", "MW-1", "MW-1", "MW-2", "MW-2", "MW-2" }, pivot.AsEnumerable().Select(r => r.Field<string>("Station")));
            Assert.Equal(new[] { 1, 2, 3, 1, 2, 3 }, pivot.AsEnumerable().Select(r => r.Field<DateTime>("Sample Date").Month));
            Assert.Equal(20.0, pivot.Rows[1]["Calcium"]);
            Assert.Equal(103.0, pivot.Rows[5]["Chloride"]);
        }

        [Fact]
        public void GetPivotWithoutGroupingJoinsEqualKeysAndLeavesMissingValuesEmpty()
        {
            DataTable query = PrintReadyJobTests.Query();
            // The added row has a new date and a new parameter, so it forms a fourth key row. Only
            // the Sodium column of that row gets a value.
            query.Rows.Add("MW-3", "Sodium", new DateTime(2024, 4, 1), 5.0, false);

            // Passing null for the grouping column leaves the result keyed by date alone.
            DataTable pivot = DataUtil.GetPivot(query, "Sample Date", "Parameter", "Value", null);

            Assert.Equal(new[] { "Sample Date", "Calcium", "Chloride", "Sodium" }, pivot.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(4, pivot.Rows.Count);
            // A parameter with no reading for a key is left as DBNull rather than zero.
            Assert.Equal(DBNull.Value, pivot.Rows[3]["Calcium"]);
            Assert.Equal(5.0, pivot.Rows[3]["Sodium"]);
        }

        [Fact]
        public void ColumnLettersAndNumbersConvertBothWays()
        {
            // Letters count in base 26 without a zero digit. For example, 27 is 26 + 1, giving
            // "AA", and 703 is 26·26 + 26 + 1, giving "AAA".
            int[] numbers = { 1, 26, 27, 30, 52, 703 };
            string[] letters = { "A", "Z", "AA", "AD", "AZ", "AAA" };

            Assert.Equal(letters, numbers.Select(ExcelUtil.GetColumnLetterFromNumber));
            Assert.Equal(numbers, letters.Select(ExcelUtil.GetColumnNumberFromLetter));
            // Both helpers split a cell reference, so "AD12" yields column 30 from "AD" and row 12
            // from the digits.
            Assert.Equal(30, ExcelUtil.GetColumnNumber("AD12"));
            Assert.Equal(12U, ExcelUtil.GetRowNumber("AD12"));
        }

        [Fact]
        public void ChartMappingTakesTheChosenTemplateColumnsWhenATitleRowStandsAboveTheHeaders()
        {
            string template = TestFiles.CopyTemplate("TimeSeries.xlsx");
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(template, true))
            {
                document.WorkbookPart.SharedStringTablePart.SharedStringTable.AppendChild(new SharedStringItem(new Text("Groundwater data")));
                SheetData data = ExcelUtil.GetWorksheetPart(document, "Data").Worksheet.GetFirstChild<SheetData>();
                Row headers = data.GetFirstChild<Row>();
                // Moving the header row down to row 2 leaves room for a title row above it. The
                // mapping form must then look past row 1 to find the headers.
                headers.RowIndex = 2;
                foreach (Cell cell in headers.Elements<Cell>())
                    cell.CellReference = cell.CellReference.Value.Replace("1", "2");
                // The title cell is a shared-string cell in A1, and its row is placed first so the
                // rows in SheetData stay in ascending order.
                data.PrependChild(new Row(new Cell() { CellReference = "A1", DataType = CellValues.SharedString, CellValue = new CellValue("4") }) { RowIndex = 1 });
            }

            // The form receives the value column names, the date column names, the template path,
            // and the data and chart sheet names.
            using (ChartMappingForm form = new ChartMappingForm(new List<string> { "Calcium", "Chloride" }, new List<string> { "Sample Date" }, template, "Data", "Chart"))
            {
                form.Show();
                PrintReadyJobTests.MapDateAndAccept(form);
                Assert.Equal("Sample Date", form.DateMapping.TargetName);
                // The mapped targets must be the header names found in row 2, not the title text.
                Assert.Equal(new[] { "Calcium", "Chloride" }, form.BaseChartMappings[0].ColumnMappings.Select(m => m.TargetName));
            }
        }

        [Fact]
        public void NumbersAreWrittenWithADecimalPointAndCellsOfASparseSheetKeepTheRowOrder()
        {
            string workbook = TestFiles.CopyTemplate("TimeSeries.xlsx");
            DataTable table = new DataTable("Query");
            table.Columns.Add("Value", typeof(double));
            table.Rows.Add(1.5);
            table.Rows.Add(DBNull.Value);
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German formatting uses a comma as the decimal separator. Running the export under it
            // shows whether numbers are written culture-independently.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                ExcelUtil.ExportTableData(workbook, new DataSheet() { SheetName = "Data", DataTable = table });
            }
            finally
            {
                // The original culture is restored in finally, so a failing export cannot leak
                // de-DE into later tests.
                CultureInfo.CurrentCulture = culture;
            }

            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, true))
            {
                Cell[] cells = ExcelUtil.GetWorksheetPart(document, "Data").Worksheet.Descendants<Cell>().ToArray();
                Assert.Equal("1.5", cells.Single(c => c.CellReference == "A2").CellValue.Text);
                // A DBNull value still produces the cell, but without a CellValue.
                Assert.Null(cells.Single(c => c.CellReference == "A3").CellValue);

                // the chart sheet stores row 1 only; rows 5 and 3 are added and row 5 is found again
                ExcelUtil.UpdateCellValue(document, "Chart", "B5", "x");
                ExcelUtil.UpdateCellValue(document, "Chart", "A3", "y");
                ExcelUtil.UpdateCellValue(document, "Chart", "C5", "z");
                Row[] rows = ExcelUtil.GetWorksheetPart(document, "Chart").Worksheet.Descendants<Row>().ToArray();
                // Rows come out sorted by index even though row 5 was created before row 3.
                Assert.Equal(new uint[] { 1, 3, 5 }, rows.Select(r => r.RowIndex.Value));
                // The second write to row 5 reuses the existing row and lands after B5 instead of
                // creating a duplicate row.
                Assert.Equal(new[] { "B5", "C5" }, rows[2].Elements<Cell>().Select(c => c.CellReference.Value));
            }
        }

        [Fact]
        public void AChartWithoutSeriesGetsTheMappedSeriesInSchemaOrder()
        {
            string workbook = TestFiles.CopyTemplate("TimeSeries.xlsx");
            // Every line series is removed, so the export has to build a series from scratch
            // rather than update one. ToList is needed because the loop removes elements from the
            // tree it enumerates.
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, true))
                foreach (LineChartSeries series in ExcelUtil.GetWorksheetPart(document, "Chart").DrawingsPart.ChartParts.Single().ChartSpace.Descendants<LineChartSeries>().ToList())
                    series.Remove();

            ChartUtil.ExportChartData(workbook, new ChartSheet()
            {
                SheetName = "Chart", DataSheetName = "Data", DataRangeStart = 2, DataRangeEnd = 4,
                DateMapping = new ColumnMapping() { NewColumnNumber = 1 },
                ChartMappings = new[] { new ChartMapping() { ColumnMappings = new[] { new ColumnMapping() { TargetName = "Calcium", NewColumnNumber = 2 } } } }
            });

            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, false))
            {
                ChartPart chart = ExcelUtil.GetWorksheetPart(document, "Chart").DrawingsPart.ChartParts.Single();
                // Column number 2 becomes letter B, and DataRangeStart and DataRangeEnd give rows
                // 2 to 4, with both parts of the reference made absolute.
                Assert.Equal("'Data'!$B$2:$B$4", chart.ChartSpace.Descendants<LineChartSeries>().Single().GetFirstChild<Values>().NumberReference.Formula.Text);
                // The validator rejects child elements placed out of schema order, so this checks
                // where the new series elements were inserted.
                Assert.Empty(new OpenXmlValidator().Validate(chart).Select(error => error.Description));
            }
        }

        [Fact]
        public void CellPlaceholderIsReplacedWhereItStandsAndAMissingOneIsReported()
        {
            string workbook = TestFiles.CopyTemplate("TimeSeries.xlsx");
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, true))
            {
                // The call returns the reference of the cell it replaced.
                Assert.Equal("A1", ExcelUtil.ReplaceCellPlaceholder(document, "Chart", "#WELLNAME#", "MW-7"));
                // The first replacement removed the placeholder text, so a second search finds
                // nothing and returns null.
                Assert.Null(ExcelUtil.ReplaceCellPlaceholder(document, "Chart", "#WELLNAME#", "MW-8"));
                Assert.Null(ExcelUtil.ReplaceCellPlaceholder(document, "Chart", "#NOTHERE#", "x"));
                Assert.Throws<ArgumentException>(() => ExcelUtil.GetWorksheetPart(document, "Missing"));
            }
        }
    }
}
