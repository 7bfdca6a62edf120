/*
 * Opens the workbook at the temp path for editing and, for each chart sheet, walks every
 * line-chart series in its charts. A series' values formula gives a data-sheet column, which is
 * matched by NewColumnNumber to a ColumnMapping whose SourceName names the query column. Each row
 * of the chart's data range is keyed by group, date and that name, and the key is looked up in a
 * set built once from the flagged query rows. Each match gets a DataPoint with a smaller marker,
 * and each chart part is saved before the document closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing.Charts;
using DocumentFormat.OpenXml.Packaging;
using DataTable = System.Data.DataTable;

namespace PrintReady.Util
{
    /// <summary>
    /// Marks the chemistry non-detects in the charts of a workbook made by SheetUtil
    /// </summary>
    public class AquaChemUtil
    {
        /// <summary>
        /// The marker size of a point whose measurement is a non-detect
        /// </summary>
        public const byte NondetectMarkerSize = 3;

        private string m_tempFilePath;
        private PrintReadySheet[] m_sheets;
        /// <summary>
        /// Column names in the query table. The grouping column may be null or empty, in which case
        /// every key carries null for the group.
        /// </summary>
        private string m_chartGroupingColumn;
        private string m_xAxisColumn;
        /// <summary>
        /// A flagged row is keyed by this column's value as text, so that value must equal a
        /// mapping's SourceName for any point to match.
        /// </summary>
        private string m_seriesGroupingColumn;
        /// <summary>
        /// Only cells holding a boolean true count; DBNull and values of other types are skipped.
        /// </summary>
        private string m_nondetectColumn;

        public AquaChemUtil(string tempFilePath, PrintReadySheet[] sheets, string chartGroupingColumn, string xAxisColumn, string seriesGroupingColumn, string nondetectColumn)
        {
            m_tempFilePath = tempFilePath;
            m_sheets = sheets;
            m_chartGroupingColumn = chartGroupingColumn;
            m_xAxisColumn = xAxisColumn;
            m_seriesGroupingColumn = seriesGroupingColumn;
            m_nondetectColumn = nondetectColumn;
        }

        /// <summary>
        /// Gives every chart point whose query row has the non-detect flag set the non-detect marker
        /// size. Returns false when the worker is cancelled, true when done.
        /// </summary>
        public bool ResizeAllNondetectPoints(DataTable queryTable, BackgroundWorker bgWorker)
        {
            // group, date and series name of every flagged measurement
            HashSet<Tuple<object, object, string>> nondetects = new HashSet<Tuple<object, object, string>>(
                queryTable.AsEnumerable().Where(dataRow => dataRow[m_nondetectColumn] is bool && (bool)dataRow[m_nondetectColumn])
                .Select(dataRow => NondetectKey(dataRow, m_chartGroupingColumn, m_xAxisColumn, dataRow[m_seriesGroupingColumn].ToString())));

            ChartSheet[] chartSheets = m_sheets.OfType<ChartSheet>().ToArray();
            using (SpreadsheetDocument spreadsheet = SpreadsheetDocument.Open(m_tempFilePath, true))
            {
                for (int i = 0; i < chartSheets.Length; i++)
                {
                    if (bgWorker != null)
                    {
                        // Progress uses a 0–1000 scale. With 4 chart sheets, sheet i = 2 reports
                        // 1000 * 2 / 4 = 500 before it is processed, and 1000 is reported after
                        // the loop.
                        bgWorker.ReportProgress(1000 * i / chartSheets.Length, String.Format("Marking non-detects: {0}/{1}", i, chartSheets.Length));
                        // Cancellation is checked before each sheet, so the method returns false
                        // without visiting the remaining sheets.
                        if (bgWorker.CancellationPending) return false;
                    }

                    ChartSheet chartSheet = chartSheets[i];
                    // First throws when no DataSheet carries the chart's DataSheetName. This table
                    // supplies the rows that the chart's sheet rows stand for.
                    DataTable dataTable = m_sheets.OfType<DataSheet>().First(sheet => sheet.SheetName == chartSheet.DataSheetName).DataTable;
                    WorksheetPart worksheetPart = ExcelUtil.GetWorksheetPart(spreadsheet, chartSheet.SheetName);
                    // A sheet without a drawings part has no charts and is skipped.
                    if (worksheetPart.DrawingsPart == null) continue;

                    foreach (ChartPart chartPart in worksheetPart.DrawingsPart.ChartParts)
                    {
                        foreach (LineChartSeries series in chartPart.ChartSpace.Descendants<LineChartSeries>())
                            ResizeNondetectPoints(series, chartSheet, dataTable, nondetects);
                        // Save writes the changed chart XML back into its part; without it, the
                        // inserted points would not reach the file.
                        chartPart.ChartSpace.Save();
                    }
                }
            }

            if (bgWorker != null)
                bgWorker.ReportProgress(1000, String.Format("Marking non-detects: {0}/{0}", chartSheets.Length));
            return true;
        }

        private void ResizeNondetectPoints(LineChartSeries series, ChartSheet chartSheet, DataTable dataTable, HashSet<Tuple<object, object, string>> nondetects)
        {
            Values values = series.GetFirstChild<Values>();
            // A series whose values are not a cell formula has no column to map and is left alone.
            if (values == null || values.NumberReference == null || values.NumberReference.Formula == null) return;

            // 'Data'!$C$2:$C$10 is column 3 of the data sheet
            string formula = values.NumberReference.Formula.Text;
            int columnNumber = ExcelUtil.GetColumnNumber(formula.Substring(formula.LastIndexOf('!') + 1).Replace("$", ""));
            // The first mapping, across all of the sheet's charts, whose exported column equals
            // the series column is used. Null entries are skipped.
            ColumnMapping mapping = chartSheet.ChartMappings.SelectMany(chartMapping => chartMapping.ColumnMappings)
                .FirstOrDefault(columnMapping => columnMapping != null && columnMapping.NewColumnNumber == columnNumber);
            if (mapping == null) return;

            // The inserted marker keeps the series' own symbol, or Circle when the series sets
            // none, so only the size changes.
            MarkerStyleValues symbol = series.Marker != null && series.Marker.Symbol != null ? series.Marker.Symbol.Val.Value : MarkerStyleValues.Circle;
            for (int row = chartSheet.DataRangeStart; row <= chartSheet.DataRangeEnd; row++)
            {
                // sheet row 2 holds the first row of the data table
                DataRow dataRow = dataTable.Rows[row - 2];
                // DateMapping.NewColumnNumber is 1-based, so column 4 is read from data-table
                // column index 3. The group column is read by the same name it has in the query
                // table.
                if (!nondetects.Contains(NondetectKey(dataRow, m_chartGroupingColumn, dataTable.Columns[chartSheet.DateMapping.NewColumnNumber - 1].ColumnName, mapping.SourceName)))
                    continue;

                // The point index counts from DataRangeStart: for rows 5 to 9, sheet row 7 becomes
                // index 2.
                DataPoint dataPoint = new DataPoint(new Index() { Val = (uint)(row - chartSheet.DataRangeStart) },
                    new Marker(new Symbol() { Val = symbol }, new Size() { Val = NondetectMarkerSize }));
                // data points follow the series marker and come before labels, category and values
                OpenXmlElement next = series.ChildElements.FirstOrDefault(element => element is DataLabels || element is Trendline || element is ErrorBars || element is CategoryAxisData || element is Values);
                // The next element is looked up again on every insert, so points stay in ascending
                // index order. A null next appends the point at the end.
                series.InsertBefore(dataPoint, next);
            }
        }

        private static Tuple<object, object, string> NondetectKey(DataRow dataRow, string groupColumn, string dateColumn, string seriesName)
        {
            // An empty group name gives null as the first item on both sides of the lookup, so
            // ungrouped points match on date and series alone.
            return Tuple.Create(String.IsNullOrEmpty(groupColumn) ? null : dataRow[groupColumn], dataRow[dateColumn], seriesName);
        }
    }
}
