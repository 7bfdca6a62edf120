/*
 * Tests that build print-ready Excel workbooks, PowerPoint slides and pivot data from a small
 * query table. Each test copies a template to a fresh file, makes sheets through
 * SheetUtil.MakeSheets, and adds them with SheetUtil.AddSheets. MakeSheets shows a chart-mapping
 * dialog that the helpers answer. The file is then reopened through the Open XML SDK, and the
 * tests read sheet names, cell text and chart series formulas. Other helpers drive the template
 * mapping forms, keeping the caption of any message box they show, and check the non-detect marker
 * sizing, slide making and pivot export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Drawing.Charts;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Infragistics.Win.UltraWinGrid;
using PrintReady;
using PrintReady.Forms;
using PrintReady.Util;
using Xunit;
using DataTable = System.Data.DataTable;
using Values = DocumentFormat.OpenXml.Drawing.Charts.Values;

namespace Tests.PrintReady
{
    public class PrintReadyJobTests
    {
        /// <summary>Two stations, two parameters, three dates; MW-1's Calcium of February is a non-detect.</summary>
        internal static DataTable Query()
        {
            // The table has 12 rows: MW-2 first, then MW-1, each with Calcium at 10, 20 and 30 and
            // Chloride at 101, 102 and 103 for January to March.
            DataTable query = new DataTable("Query");
            query.Columns.Add("Station", typeof(string));
            query.Columns.Add("Parameter", typeof(string));
            query.Columns.Add("Sample Date", typeof(DateTime));
            query.Columns.Add("Value", typeof(double));
            query.Columns.Add("Non-detect", typeof(bool));
            foreach (string station in new[] { "MW-2", "MW-1" })
                for (int month = 1; month <= 3; month++)
                {
                    // Only MW-1's February Calcium, the row with month 2, is flagged as a
                    // non-detect.
                    query.Rows.Add(station, "Calcium", new DateTime(2024, month, 1), 10.0 * month, station == "MW-1" && month == 2);
                    query.Rows.Add(station, "Chloride", new DateTime(2024, month, 1), 100.0 + month, false);
                }
            return query;
        }

        /// <summary>Maps the date row's template column, which the dialog leaves to the user, and presses OK.</summary>
        internal static void MapDateAndAccept(ChartMappingForm dialog)
        {
            UltraGrid grid = TestFiles.Find<UltraGrid>(dialog);
            // The date row is row 0; its cell takes the DataValue of the value-list item shown as
            // "Sample Date", not that text.
            grid.Rows[0].Cells["Template column"].Value = grid.DisplayLayout.ValueLists[0].ValueListItems.First(item => item.DisplayText == "Sample Date").DataValue;
            ((Button)dialog.AcceptButton).PerformClick();
        }

        /// <summary>
        /// Passing null for groupBy makes an ungrouped chart on the template's own chart sheet.
        /// </summary>
        internal static PrintReadySheet[] MakeSheets(string workbook, DataTable query, bool multipleDataSheets, string groupBy = "Station")
        {
            return TestFiles.AnswerDialogs<ChartMappingForm, PrintReadySheet[]>(MapDateAndAccept,
                () => SheetUtil.MakeSheets(workbook, "Data", "Chart", query, "Sample Date", "Parameter", "Value", groupBy, multipleDataSheets));
        }

        /// <summary>
        /// Shows a template mapping dialog; once shown, choose(dialog) picks as a user would and OK is
        /// pressed; the chart mapping is accepted with the date mapped; a message box is closed, its
        /// caption kept, and the dialog then cancelled. Returns the dialog's result.
        /// </summary>
        internal static DialogResult RunMappingForm(Form form, Action<Form> choose, List<string> messageBoxes)
        {
            // AnswerDialogs can offer the same form more than once, so the set lets each dialog be
            // answered only once.
            HashSet<Form> answered = new HashSet<Form>();
            return TestFiles.AnswerDialogs<Form, DialogResult>(dialog =>
            {
                // Once a message box has appeared, the next time the form is offered its
                // DialogResult is set to Cancel, and that closes the modal form.
                if (dialog == form && messageBoxes.Count > 0) dialog.DialogResult = DialogResult.Cancel;
                if (!answered.Add(dialog)) return;
                // The picks and the OK click are queued with BeginInvoke, so they run from the
                // form's own message loop after this callback returns, and the chart mapping
                // dialog that OK may open can still be answered.
                if (dialog == form)
                    dialog.BeginInvoke(new Action(() =>
                    {
                        choose(dialog);
                        ((Button)dialog.AcceptButton).PerformClick();
                    }));
                else if (dialog is ChartMappingForm)
                    dialog.BeginInvoke(new Action(() => MapDateAndAccept((ChartMappingForm)dialog)));
                else
                {
                    // Any other form is taken for a message box; its caption is kept and it is
                    // closed.
                    messageBoxes.Add(dialog.Text);
                    dialog.Close();
                }
            }, form.ShowDialog);
        }

        private static T Named<T>(Form form, string name) where T : System.Windows.Forms.Control
        {
            // Find searches every nested control, and Single fails unless exactly one control has
            // the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static string CellText(SpreadsheetDocument document, string sheetName, string address)
        {
            // First throws when the sheet has no cell at the address.
            Cell cell = ExcelUtil.GetWorksheetPart(document, sheetName).Worksheet.Descendants<Cell>().First(c => c.CellReference == address);
            // A shared-string cell holds an index into the workbook's shared string table, and the
            // text is looked up there.
            if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString)
                return document.WorkbookPart.SharedStringTablePart.SharedStringTable.Elements<SharedStringItem>().ElementAt(int.Parse(cell.CellValue.Text)).InnerText;
            // Numbers and dates come back as stored text, with a date as its OLE Automation
            // serial.
            return cell.CellValue.Text;
        }

        private static LineChartSeries[] Series(SpreadsheetDocument document, string sheetName)
        {
            // The sheet's drawing must hold exactly one chart.
            return ExcelUtil.GetWorksheetPart(document, sheetName).DrawingsPart.ChartParts.Single().ChartSpace.Descendants<LineChartSeries>().ToArray();
        }

        [Fact]
        public void GroupedWorkbookHasDataRowsAndOneChartSheetPerStationPointingAtItsRows()
        {
            string workbook = TestFiles.CopyTemplate("TimeSeries.xlsx");
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, true))
            {
                // a table on the chart sheet, which every station's copy takes over
                WorksheetPart chart = ExcelUtil.GetWorksheetPart(document, "Chart");
                // A table on the template chart sheet is copied with each station's chart, so the
                // copies must end with distinct ids and names.
                TableDefinitionPart table = chart.AddNewPart<TableDefinitionPart>();
                table.Table = new Table(new TableColumns(new TableColumn() { Id = 1, Name = "Well" }) { Count = 1 }) { Id = 1, Name = "Wells", DisplayName = "Wells", Reference = "A1:A2" };
                chart.Worksheet.Append(new TableParts(new TablePart() { Id = chart.GetIdOfPart(table) }) { Count = 1 });
            }
            // Grouped by Station, with one data sheet shared by all charts.
            PrintReadySheet[] sheets = MakeSheets(workbook, Query(), false);

            Assert.True(SheetUtil.AddSheets(workbook, sheets));
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, false))
            {
                // The chart sheets come in station order, MW-1 before MW-2, even though the query
                // lists MW-2 first, and the template's Chart sheet is gone.
                Assert.Equal(new[] { "Data", "MW-1 Chart", "MW-2 Chart" }, document.WorkbookPart.Workbook.Descendants<Sheet>().Select(s => s.Name.Value));
                Table[] tables = document.WorkbookPart.WorksheetParts.SelectMany(part => part.TableDefinitionParts).Select(part => part.Table).ToArray();
                Assert.Equal(2, tables.Select(t => t.Id.Value).Distinct().Count());
                Assert.Equal(2, tables.Select(t => t.Name.Value).Distinct().Count());
                // The data sheet is wide: station, date, then one column for each parameter.
                Assert.Equal(new[] { "Station", "Sample Date", "Calcium", "Chloride" }, new[] { "A1", "B1", "C1", "D1" }.Select(a => CellText(document, "Data", a)));
                // MW-1 fills rows 2 to 4 and MW-2 fills rows 5 to 7, so row 7 is MW-2 in March,
                // with Calcium at 10 × 3 = 30.
                Assert.Equal("MW-2", CellText(document, "Data", "A7"));
                Assert.Equal("30", CellText(document, "Data", "C7"));
                Assert.Equal(new DateTime(2024, 3, 1).ToOADate().ToString(), CellText(document, "Data", "B7"));
                // Each chart sheet's A1 names its station.
                Assert.Equal("MW-2", CellText(document, "MW-2 Chart", "A1"));

                LineChartSeries calcium = Series(document, "MW-2 Chart")[0];
                // MW-2's Calcium series takes its name from header C1, its values from C5:C7 and
                // its dates from B5:B7, which are MW-2's rows; MW-1's second series, Chloride,
                // reads D2:D4.
                Assert.Equal("'Data'!$C$1", calcium.SeriesText.StringReference.Formula.Text);
                Assert.Equal("'Data'!$C$5:$C$7", calcium.GetFirstChild<Values>().NumberReference.Formula.Text);
                Assert.Equal("'Data'!$B$5:$B$7", calcium.GetFirstChild<CategoryAxisData>().NumberReference.Formula.Text);
                Assert.Equal("'Data'!$D$2:$D$4", Series(document, "MW-1 Chart")[1].GetFirstChild<Values>().NumberReference.Formula.Text);
            }
        }

        [Fact]
        public void MultipleDataSheetsGiveEachStationItsOwnDataSheetAndRange()
        {
            string workbook = TestFiles.CopyTemplate("TimeSeries.xlsx");
            PrintReadySheet[] sheets = MakeSheets(workbook, Query(), true);

            Assert.True(SheetUtil.AddSheets(workbook, sheets));
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, false))
            {
                // Each station gets a data sheet followed by its chart sheet, in station order.
                Assert.Equal(new[] { "MW-1 Data", "MW-1 Chart", "MW-2 Data", "MW-2 Chart" }, document.WorkbookPart.Workbook.Descendants<Sheet>().Select(s => s.Name.Value));
                // On its own sheet, MW-2's three rows start at row 2, so March Calcium is in C4.
                Assert.Equal("30", CellText(document, "MW-2 Data", "C4"));
                Assert.Equal("'MW-2 Data'!$C$2:$C$4", Series(document, "MW-2 Chart")[0].GetFirstChild<Values>().NumberReference.Formula.Text);
            }
        }

        [Fact]
        public void UngroupedChartReadsEveryDataRowAndCancellingLeavesNoSheets()
        {
            string workbook = TestFiles.CopyTemplate("TimeSeries.xlsx");
            // Ungrouped, the first series of the template's Chart sheet reads column B, rows 2 to
            // 4, of the Data sheet.
            Assert.True(SheetUtil.AddSheets(workbook, MakeSheets(workbook, Query(), false, null)));
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, false))
                Assert.Equal("'Data'!$B$2:$B$4", Series(document, "Chart")[0].GetFirstChild<Values>().NumberReference.Formula.Text);

            workbook = TestFiles.CopyTemplate("TimeSeries.xlsx");
            // Cancelling the chart mapping makes MakeSheets return null, and AddSheets then
            // returns false.
            PrintReadySheet[] sheets = TestFiles.AnswerDialogs<ChartMappingForm, PrintReadySheet[]>(dialog => ((Button)dialog.CancelButton).PerformClick(),
                () => SheetUtil.MakeSheets(workbook, "Data", "Chart", Query(), "Sample Date", "Parameter", "Value", null, false));

            Assert.Null(sheets);
            Assert.False(SheetUtil.AddSheets(workbook, sheets));
        }

        [Fact]
        public void TemplateMappingFormMarksTheQuerysNondetectsAndShowsAFailureWithoutClosing()
        {
            List<string> messageBoxes = new List<string>();
            // Picks the template, groups the series by Parameter and ticks grouping, as a user
            // would.
            Action<Form> choose = dialog =>
            {
                Named<ComboBox>(dialog, "comboBoxTemplates").SelectedItem = "TimeSeries.xlsx";
                Named<ComboBox>(dialog, "comboBoxSeriesGrouping").SelectedItem = "Parameter";
                Named<CheckBox>(dialog, "checkBoxGrouping").Checked = true;
            };
            using (TemplateMappingForm form = new TemplateMappingForm(Query(), TestFiles.Templates, TestFiles.NewFolder(), hasNondetectColumn: true))
            {
                // The first run must raise no message box, because the shared list is expected to
                // end with a single "Error".
                Assert.Equal(DialogResult.OK, RunMappingForm(form, choose, messageBoxes));
                // The only resized point in MW-1's first series is the February non-detect.
                using (SpreadsheetDocument document = SpreadsheetDocument.Open(form.CreatedTempExcelFile, false))
                    Assert.Equal(AquaChemUtil.NondetectMarkerSize, Series(document, "MW-1 Chart")[0].Elements<DataPoint>().Single().Marker.Size.Val.Value);
            }

            // the caller says the query has non-detect flags, but it has none
            DataTable query = Query();
            // Without the column, the second run shows an error box, and RunMappingForm then
            // cancels the form.
            query.Columns.Remove("Non-detect");
            using (TemplateMappingForm form = new TemplateMappingForm(query, TestFiles.Templates, TestFiles.NewFolder(), hasNondetectColumn: true))
                Assert.Equal(DialogResult.Cancel, RunMappingForm(form, choose, messageBoxes));
            Assert.Equal(new[] { "Error" }, messageBoxes);
        }

        [Fact]
        public void ChartMappingFormPrefillsMatchesAndStaysOpenWhileARowIsUnmapped()
        {
            using (ChartMappingForm form = new ChartMappingForm(new List<string> { "Calcium", "Chloride" }, new List<string> { "Sample Date" },
                TestFiles.CopyTemplate("TimeSeries.xlsx"), "Data", "Chart"))
            {
                form.Show();
                UltraGrid grid = TestFiles.Find<UltraGrid>(form);
                // Three rows: the date row and one for each chart series.
                Assert.Equal(3, grid.Rows.Count);
                // The date row's template column stays empty for the user, while its query column
                // is prefilled.
                Assert.Equal("", grid.Rows[0].Cells["Template column"].Text);
                Assert.Equal("Sample Date", grid.Rows[0].Cells["Query column"].Text);
                // A series whose name matches a query column is prefilled on both sides.
                Assert.Equal("Chloride", grid.Rows[2].Cells["Template column"].Text);
                Assert.Equal("Chloride", grid.Rows[2].Cells["Query column"].Text);

                ((Button)form.AcceptButton).PerformClick();
                // OK with the date row unmapped leaves the form open and sets no DateMapping.
                Assert.True(form.Visible);
                Assert.Null(form.DateMapping);

                // Both series rows are mapped to Calcium, so both column mappings have Calcium as
                // their source, kept at template columns 2 and 3.
                grid.Rows[2].Cells["Query column"].Value = "Calcium";
                MapDateAndAccept(form);
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("Sample Date", form.DateMapping.SourceName);
                Assert.Equal(new[] { "Calcium", "Calcium" }, form.BaseChartMappings[0].ColumnMappings.Select(m => m.SourceName));
                Assert.Equal(new[] { 2, 3 }, form.BaseChartMappings[0].ColumnMappings.Select(m => m.OriginalColumnNumber));
            }

            // a series named after no column of the data sheet leaves its row for the user
            string template = TestFiles.CopyTemplate("TimeSeries.xlsx");
            // Renames the last cached series name in the chart, so that series matches no column
            // of the data sheet.
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(template, true))
                ExcelUtil.GetWorksheetPart(document, "Chart").DrawingsPart.ChartParts.Single().ChartSpace.Descendants<StringPoint>().Last().NumericValue.Text = "Sodium";
            using (ChartMappingForm form = new ChartMappingForm(new List<string> { "Calcium", "Chloride" }, new List<string> { "Sample Date" }, template, "Data", "Chart"))
            {
                form.Show();
                // The Calcium row is still prefilled, but the renamed series' row is left empty.
                Assert.Equal("Calcium", TestFiles.Find<UltraGrid>(form).Rows[1].Cells["Template column"].Text);
                Assert.Equal("", TestFiles.Find<UltraGrid>(form).Rows[2].Cells["Template column"].Text);
            }
        }

        [Fact]
        public void NondetectPointsGetTheirOwnMarkerSizeAndCancellationStops()
        {
            string workbook = TestFiles.CopyTemplate("Chemistry.xlsx");
            DataTable query = Query();
            // Adds a Sodium row with value 7 for each Calcium row, keeping its station and date,
            // so each chart has three series.
            foreach (DataRow calcium in query.Select("Parameter = 'Calcium'"))
                query.Rows.Add(calcium["Station"], "Sodium", calcium["Sample Date"], 7.0, false);
            PrintReadySheet[] sheets = MakeSheets(workbook, query, false);
            Assert.True(SheetUtil.AddSheets(workbook, sheets));

            // CancelAsync throws unless WorkerSupportsCancellation is set; calling it before any
            // run leaves CancellationPending true, so the resize stops at once and returns false.
            BackgroundWorker cancelled = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            cancelled.CancelAsync();
            Assert.False(new AquaChemUtil(workbook, sheets, "Station", "Sample Date", "Parameter", "Non-detect").ResizeAllNondetectPoints(query, cancelled));

            // A null worker means no cancellation check, and the run completes.
            Assert.True(new AquaChemUtil(workbook, sheets, "Station", "Sample Date", "Parameter", "Non-detect").ResizeAllNondetectPoints(query, null));
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, false))
            {
                DataPoint point = Series(document, "MW-1 Chart")[0].Elements<DataPoint>().Single();
                // Index 1 is the second point in zero-based order, February, the only flagged row.
                Assert.Equal(1U, point.Index.Val.Value);
                Assert.Equal(AquaChemUtil.NondetectMarkerSize, point.Marker.Size.Val.Value);
                // MW-1's second series and all of MW-2's series have no flagged rows, so they get
                // no data points.
                Assert.Empty(Series(document, "MW-1 Chart")[1].Elements<DataPoint>());
                Assert.Empty(Series(document, "MW-2 Chart").SelectMany(s => s.Elements<DataPoint>()));
            }

            // the user ticks Non-detect for a query without non-detect flags
            query.Columns.Remove("Non-detect");
            List<string> messageBoxes = new List<string>();
            // The chemistry form takes no non-detect flag from its caller; ticking its Non-detect
            // box without the column raises the error.
            using (ChemicalTemplateMappingForm form = new ChemicalTemplateMappingForm(query, TestFiles.Templates, TestFiles.NewFolder()))
                Assert.Equal(DialogResult.Cancel, RunMappingForm(form, dialog =>
                {
                    Named<ComboBox>(dialog, "comboBoxTemplates").SelectedItem = "Chemistry.xlsx";
                    Named<CheckBox>(dialog, "checkBoxNonDetect").Checked = true;
                }, messageBoxes));
            Assert.Equal(new[] { "Error" }, messageBoxes);
        }

        [Fact]
        public void SlidesAreMadeFromTheTemplateSlideWithImageLegendsAndPlaceholders()
        {
            string presentation = TestFiles.CopyTemplate("Slides.pptx");
            string imagePath = Path.Combine(Path.GetDirectoryName(presentation), "chart.png");
            // At 96 dpi a 96-pixel-wide image is one inch, 914400 EMUs, which is the width
            // expected for the picture.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(96, 48))
            {
                bitmap.SetResolution(96, 96);
                bitmap.Save(imagePath, ImageFormat.Png);
            }
            using (PresentationDocument document = PresentationDocument.Open(presentation, true))
            {
                // a template whose slide has another relationship id than the shipped one
                document.PresentationPart.ChangeIdOfPart(document.PresentationPart.SlideParts.Single(), "rId9");
                document.PresentationPart.Presentation.SlideIdList.GetFirstChild<DocumentFormat.OpenXml.Presentation.SlideId>().RelationshipId = "rId9";
            }
            PowerPointPrintReady powerPoint = new PowerPointPrintReady();

            // The tag text and the query name are written to the file, and a fresh instance reads
            // the name back.
            powerPoint.AddTags(presentation, new List<string> { "Station MW-1" }, "Wells");
            Assert.Equal("Wells", new PowerPointPrintReady().GetQueryname(presentation));

            Slide slide = new Slide()
            {
                Image = new global::PrintReady.Image() { ImagePath = imagePath },
                Legends = new[] { new global::PrintReady.Image() { ImagePath = imagePath, ImageDesc = "Calcium" } },
                Placeholders = new[] { new Placeholder() { Name = "#Title#", Value = "MW-1" } }
            };
            // The same Slide is passed twice, so two copies of the template slide are expected.
            powerPoint.AddSlides(presentation, new[] { slide, slide }, false);

            using (PresentationDocument document = PresentationDocument.Open(presentation, false))
            {
                // Slides are read in slide-list order through their relationship ids.
                SlidePart[] slides = document.PresentationPart.Presentation.SlideIdList.Elements<DocumentFormat.OpenXml.Presentation.SlideId>()
                    .Select(id => (SlidePart)document.PresentationPart.GetPartById(id.RelationshipId)).ToArray();
                Assert.Equal(2, slides.Length);
                string[] texts = slides[0].Slide.Descendants<DocumentFormat.OpenXml.Drawing.Text>().Select(t => t.Text).ToArray();
                Assert.Contains("MW-1", texts);
                Assert.Contains("Calcium", texts);
                // The first slide carries the placeholder value, the legend description and the
                // tag text.
                Assert.Contains("Station MW-1", texts);
                DocumentFormat.OpenXml.Presentation.Picture picture = slides[1].Slide.Descendants<DocumentFormat.OpenXml.Presentation.Picture>().Single();
                Assert.Equal(914400L, picture.ShapeProperties.Transform2D.Extents.Cx.Value);
                // The picture's Embed id must resolve to an image part on its own slide.
                Assert.IsAssignableFrom<ImagePart>(slides[1].GetPartById(picture.BlipFill.Blip.Embed));
            }
        }

        [Fact]
        public void PivotDataGetsARefreshingCacheAndTheQuotedQueryCommand()
        {
            string workbook = TestFiles.CopyTemplate("TimeSeries.xlsx");

            // The query name contains single quotes, and the command is expected to double them
            // inside the quoted literal.
            PivotUtil.ExportPivotData(workbook, new DataSheet() { SheetName = "Data" }, "Data Source=localhost", "Wells 'A'");

            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, false))
            {
                PivotCacheDefinition cache = document.WorkbookPart.PivotTableCacheDefinitionParts.Single().PivotCacheDefinition;
                Assert.True(cache.RefreshOnLoad.Value);
                Assert.Equal(7U, document.WorkbookPart.Workbook.PivotCaches.GetFirstChild<PivotCache>().CacheId.Value);
                // The pivot table on Data must point to the same cache definition that the
                // workbook lists.
                Assert.Same(cache.Parent, ExcelUtil.GetWorksheetPart(document, "Data").PivotTableParts.Single().PivotTableCacheDefinitionPart.PivotCacheDefinition.Parent);
                DatabaseProperties database = document.WorkbookPart.ConnectionsPart.Connections.GetFirstChild<Connection>().DatabaseProperties;
                Assert.Contains("Name = 'Wells ''A'''", database.Command.Value);
                Assert.Contains("Data Source=localhost", database.Connection.Value);
            }
        }
    }
}
