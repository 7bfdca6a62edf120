using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using PrintReady.Forms;
using PrintReady.Util;
using Xunit;

namespace Tests.PrintReady
{
    public class PrintReadyRuleTests
    {
        [Fact]
        public void GetPivotMakesOneContiguousRowPerGroupAndKeyWithAColumnPerPivotName()
        {
            DataTable pivot = DataUtil.GetPivot(PrintReadyJobTests.Query(), "Sample Date", "Parameter", "Value", "Station");

            Assert.Equal(new[] { "Station", "Sample Date", "Calcium", "Chloride" }, pivot.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(double), pivot.Columns["Calcium"].DataType);
            Assert.Equal(new[] { "MW-1", "MW-1", "MW-1", "MW-2", "MW-2", "MW-2" }, pivot.AsEnumerable().Select(r => r.Field<string>("Station")));
            Assert.Equal(new[] { 1, 2, 3, 1, 2, 3 }, pivot.AsEnumerable().Select(r => r.Field<DateTime>("Sample Date").Month));
            Assert.Equal(20.0, pivot.Rows[1]["Calcium"]);
            Assert.Equal(103.0, pivot.Rows[5]["Chloride"]);
        }

        [Fact]
        public void GetPivotWithoutGroupingJoinsEqualKeysAndLeavesMissingValuesEmpty()
        {
            DataTable query = PrintReadyJobTests.Query();
            query.Rows.Add("MW-3", "Sodium", new DateTime(2024, 4, 1), 5.0, false);

            DataTable pivot = DataUtil.GetPivot(query, "Sample Date", "Parameter", "Value", null);

            Assert.Equal(new[] { "Sample Date", "Calcium", "Chloride", "Sodium" }, pivot.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(4, pivot.Rows.Count);
            Assert.Equal(DBNull.Value, pivot.Rows[3]["Calcium"]);
            Assert.Equal(5.0, pivot.Rows[3]["Sodium"]);
        }

        [Fact]
        public void ColumnLettersAndNumbersConvertBothWays()
        {
            int[] numbers = { 1, 26, 27, 30, 52, 703 };
            string[] letters = { "A", "Z", "AA", "AD", "AZ", "AAA" };

            Assert.Equal(letters, numbers.Select(ExcelUtil.GetColumnLetterFromNumber));
            Assert.Equal(numbers, letters.Select(ExcelUtil.GetColumnNumberFromLetter));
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
                headers.RowIndex = 2;
                foreach (Cell cell in headers.Elements<Cell>())
                    cell.CellReference = cell.CellReference.Value.Replace("1", "2");
                data.PrependChild(new Row(new Cell() { CellReference = "A1", DataType = CellValues.SharedString, CellValue = new CellValue("4") }) { RowIndex = 1 });
            }

            using (ChartMappingForm form = new ChartMappingForm(new List<string> { "Calcium", "Chloride" }, new List<string> { "Sample Date" }, template, "Data", "Chart"))
            {
                form.Show();
                PrintReadyJobTests.MapDateAndAccept(form);
                Assert.Equal("Sample Date", form.DateMapping.TargetName);
                Assert.Equal(new[] { "Calcium", "Chloride" }, form.BaseChartMappings[0].ColumnMappings.Select(m => m.TargetName));
            }
        }

        [Fact]
        public void CellPlaceholderIsReplacedWhereItStandsAndAMissingOneIsReported()
        {
            string workbook = TestFiles.CopyTemplate("TimeSeries.xlsx");
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, true))
            {
                Assert.Equal("A1", ExcelUtil.ReplaceCellPlaceholder(document, "Chart", "#WELLNAME#", "MW-7"));
                Assert.Null(ExcelUtil.ReplaceCellPlaceholder(document, "Chart", "#WELLNAME#", "MW-8"));
                Assert.Null(ExcelUtil.ReplaceCellPlaceholder(document, "Chart", "#NOTHERE#", "x"));
                Assert.Throws<ArgumentException>(() => ExcelUtil.GetWorksheetPart(document, "Missing"));
            }
        }
    }
}
