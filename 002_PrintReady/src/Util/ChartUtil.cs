/*
 * Rewrites the line-chart series in one worksheet of an existing workbook so they point at a data
 * sheet, guided by the ChartSheet's column mappings. ExportChartData opens the file for editing
 * and finds the sheet's chart parts. A lone chart with no series gets new series from AddChartData
 * and the method returns. Otherwise every chart goes through UpdateChartData, which redirects each
 * series whose column appears in the chosen mapping, and then the placeholders in the workbook are
 * replaced. Both paths pick a mapping with GetChartMapping and build the new XML with the Create
 * helpers, which share the same sheet name and row range.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Drawing.Charts;
using DocumentFormat.OpenXml.Drawing;
using System.ComponentModel;
using Chart = DocumentFormat.OpenXml.Drawing.Charts.Chart;

namespace PrintReady.Util
{
   public static class ChartUtil
   {
       /// <summary>
       /// bgWorker is optional; when given, progress is reported per chart on a 0 to 1000 scale and
       /// cancellation is checked after each chart.
       /// </summary>
       public static void ExportChartData(string exportFilePath, ChartSheet chartSheet, BackgroundWorker bgWorker=null)
       {
           using (SpreadsheetDocument spreadSheet = SpreadsheetDocument.Open(exportFilePath, true))
            {
                WorksheetPart wsPart = ExcelUtil.GetWorksheetPart(spreadSheet, chartSheet.SheetName);
                // A sheet without a drawing or without charts is left untouched, and no
                // placeholders are replaced.
                if (wsPart.DrawingsPart == null || wsPart.DrawingsPart.ChartParts.Count() <= 0) return;
                
                ChartPart chartPart;
                Chart chart;
                // Only a workbook with exactly one chart can take the add path; with two or more
                // charts every chart goes through the update loop, even one that has no series.
                if (wsPart.DrawingsPart.ChartParts.Count() == 1)
                {
                    chartPart = wsPart.DrawingsPart.ChartParts.First();
                    chart = chartPart.ChartSpace.Descendants<Chart>().FirstOrDefault();
                    if (chart == null) return;
                    // A single chart that already has series falls through to the update loop
                    // below.
                    if (chart.Descendants<LineChartSeries>().Count() == 0)
                    {
                        if (AddChartData(chart, chartSheet))
                            chartPart.ChartSpace.Save();
                        
                        // This path returns before ReplaceAllPlaceholders, so placeholders are
                        // left as they are after series are added.
                        return;
                    }
                }

                int chartNum = 0;
                int totalCharts = wsPart.DrawingsPart.ChartParts.Count();
                foreach (ChartPart chPart in wsPart.DrawingsPart.ChartParts)
                {
                    chartPart = chPart;
                    chartNum++;
                    chart = chartPart.ChartSpace.Descendants<Chart>().FirstOrDefault();
                    // A chart part without a Chart element ends the loop, but placeholders are
                    // still replaced afterwards.
                    if (chart == null)
                        break;
                    if (UpdateChartData(chart, chartSheet))
                        chartPart.ChartSpace.Save();

                    if (bgWorker != null)
                        bgWorker.ReportProgress(chartNum * 1000 / totalCharts);
                    if ((bgWorker != null && bgWorker.CancellationPending))
                        return;

                }

                ExcelUtil.ReplaceAllPlaceholders(spreadSheet, chartSheet);
            }
       }

       /// <summary>
       /// Returns true only when series were built without an exception; the caller saves the chart
       /// part only on true.
       /// </summary>
       private static bool AddChartData(Chart chart, ChartSheet sheet)
       {
           LineChart lineChart = chart.PlotArea.Descendants<LineChart>().FirstOrDefault();
           if (lineChart == null) return false;

           if (lineChart.GetFirstChild<LineChartSeries>() != null)
               lineChart.GetFirstChild<LineChartSeries>().Remove();

           try
           {
               // With no series in the chart, GetChartMapping yields the first mapping in the
               // array.
               ChartMapping origMapping = GetChartMapping(lineChart, sheet.ChartMappings);

               NumberingCache dateFormatCache = new NumberingCache();
               dateFormatCache.Append(new FormatCode { Text = "Long Date" });
               Formula dateFormula = CreateFormula(sheet.DataSheetName, sheet.DataRangeStart, sheet.DataRangeEnd, sheet.DateMapping.NewColumnNumber);
               uint seriesIndex = 0;
               // The schema puts the series right after grouping and varyColors, before the
               // marker and axis ids.
               OpenXmlElement previous = (OpenXmlElement)lineChart.GetFirstChild<VaryColors>() ?? lineChart.GetFirstChild<Grouping>();

               foreach (ColumnMapping columnMapping in origMapping.ColumnMappings)
               {
                   // Each new series goes in after the one before it, so the series keep the
                   // mapping order, with index and order both counting 0, 1, 2 and so on.
                   previous = lineChart.InsertAfter(CreateLineSeries(sheet.DataSheetName, sheet.DataRangeStart, sheet.DataRangeEnd, sheet.DateMapping.NewColumnNumber, columnMapping, seriesIndex), previous);
                   seriesIndex++;
               }
           }
           catch (Exception) { return false; }

           return true;
       }

       /// <summary>
       /// Redirects the existing series instead of creating new ones; returns false when there is
       /// no line chart, no matching mapping or an exception.
       /// </summary>
       private static bool UpdateChartData(Chart chart, ChartSheet sheet)
       {
           LineChart lineChart = chart.PlotArea.Descendants<LineChart>().FirstOrDefault();
           if (lineChart == null) return false;

           try
           {
               ChartMapping chartMapping = GetChartMapping(lineChart, sheet.ChartMappings);
               if (chartMapping == null) return false;

               NumberingCache dateFormatCache = new NumberingCache();
               dateFormatCache.Append(new FormatCode { Text = "Long Date" });


               foreach (LineChartSeries lineSeries in lineChart.Descendants<LineChartSeries>())
               {
                   if (lineSeries == null)
                       continue;

                   // The column is taken from the series-name formula, between the first and
                   // second dollar signs: for a formula of the form 'Sheet'!$C$1 the letters C are
                   // turned into a column number.
                   string cachedColRef = lineSeries.SeriesText.StringReference.Formula.Text;
                   int columnStart = cachedColRef.IndexOf("$") + 1;
                   int seriesColumnNumber = ExcelUtil.GetColumnNumberFromLetter(cachedColRef.Substring(columnStart, cachedColRef.IndexOf('$', columnStart) - columnStart));

                   // Every series gets a new date category range, whether or not a column mapping
                   // matches it.
                   CategoryAxisData dateAxisData = CreateSeriesCategoryAxisData(sheet.DataSheetName, sheet.DataRangeStart, sheet.DataRangeEnd, sheet.DateMapping.NewColumnNumber);
                   if (lineSeries.GetFirstChild<CategoryAxisData>() == null)
                       lineSeries.InsertBefore(dateAxisData, lineSeries.GetFirstChild<Values>());
                   else
                       lineSeries.ReplaceChild(dateAxisData, lineSeries.GetFirstChild<CategoryAxisData>());

                   foreach (ColumnMapping columnMapping in chartMapping.ColumnMappings)
                   {
                       // Only the first mapping whose original column equals the series column is
                       // applied; a series with no match keeps its old name and values.
                       if (columnMapping.OriginalColumnNumber == seriesColumnNumber)
                       {
                           SeriesText seriesText = CreateSeriesText(sheet.DataSheetName, columnMapping.NewColumnNumber);
                           lineSeries.ReplaceChild(seriesText, lineSeries.GetFirstChild<SeriesText>());
                           Values seriesValues = CreateSeriesValues(sheet.DataSheetName, sheet.DataRangeStart, sheet.DataRangeEnd, columnMapping.NewColumnNumber);
                           lineSeries.ReplaceChild(seriesValues, lineSeries.GetFirstChild<Values>());
                           break;
                       }
                   }
               }
           }
           catch (Exception) { return false; }

           return true;
       }

       /// <summary>
       /// Returns the first mapping whose TargetNames cover the cached name of every series in the
       /// chart, compared case-insensitively under the current culture. A chart with no series at
       /// all takes the first mapping. Returns null when no mapping qualifies.
       /// </summary>
       private static ChartMapping GetChartMapping(LineChart lineChart, ChartMapping[] chartMappings)
       {
           bool mappingMatch;
           foreach (ChartMapping chartMapping in chartMappings)
           {
               mappingMatch = true;
               foreach (var lineSeries in lineChart.Descendants<DocumentFormat.OpenXml.Drawing.Charts.LineChartSeries>())
               {
                   // The name is the cached text of the first string point; a series whose cache
                   // has no points throws here, and the callers' catch turns that into a false
                   // result.
                   string serSeriesName = lineSeries.SeriesText.StringReference.StringCache.Descendants<StringPoint>().First().NumericValue.Text;

                   mappingMatch = false;
                   foreach (ColumnMapping columnMapping in chartMapping.ColumnMappings)
                   {
                       if (serSeriesName.Equals(columnMapping.TargetName, StringComparison.CurrentCultureIgnoreCase))
                           mappingMatch = true;
                   }

                   if (!mappingMatch) break;
               }

               if (mappingMatch) return chartMapping;
           }

           return null;
       }

       /// <summary>
       /// Builds an absolute range reference, for example sheet Data, rows 2 to 10, column 3 gives
       /// 'Data'!$C$2:$C$10 when 3 maps to C; a colEnd of zero or less keeps the range in one
       /// column.
       /// </summary>
       private static Formula CreateFormula(string sheetName, int rowStart, int rowEnd, int colStart, int colEnd = 0)
       {
           string colStartLetter = ExcelUtil.GetColumnLetterFromNumber(colStart);
           string colEndLetter = colStartLetter;
           if (colEnd > 0)
               colEndLetter = ExcelUtil.GetColumnLetterFromNumber(colEnd);

           // The sheet name is wrapped in single quotes so that a name with spaces still forms a
           // valid reference.
           return new Formula { Text = "'" + sheetName + "'!$" + colStartLetter + "$" + rowStart + ":$" + colEndLetter + "$" + rowEnd };
       }

       private static SeriesText CreateSeriesText(string dataSheetName, int columnNumber)
       {
           SeriesText seriesText = new SeriesText();
           StringReference stringReference = new StringReference();
           StringCache textCache = new StringCache();

           // The cache holds only a point count of 1 and no string point.
           textCache.Append(new PointCount() { Val = 1U });
           // The series name points at row 1 of the column, the header cell above the data range.
           stringReference.Append(new Formula() { Text = "'" + dataSheetName + "'!$" + ExcelUtil.GetColumnLetterFromNumber(columnNumber) + "$1" });
           stringReference.Append(textCache);
           seriesText.Append(stringReference);

           return seriesText;
       }

       private static Values CreateSeriesValues(string dataSheetName, int dataRangeStart, int dataRangeEnd, int columnNumber)
       {
           Values values = new Values();
           NumberReference numberReference = new NumberReference();
           NumberingCache formatCodeCache = new NumberingCache();

           // Values are cached with the General number format, while the category data uses Long
           // Date.
           formatCodeCache.Append(new FormatCode { Text = "General" });
           numberReference.Append(CreateFormula(dataSheetName, dataRangeStart, dataRangeEnd, columnNumber));
           numberReference.Append(formatCodeCache);
           values.Append(numberReference);

           return values;
       }

       private static CategoryAxisData CreateSeriesCategoryAxisData(string dataSheetName,  int dataRangeStart, int dataRangeEnd, int dateColumnNumber)
       {
           CategoryAxisData categoryAxisData = new CategoryAxisData();
           NumberReference numberReference = new NumberReference();
           NumberingCache dateCache = new NumberingCache();

           dateCache.Append(new FormatCode { Text = "Long Date" });
           numberReference.Append(CreateFormula(dataSheetName, dataRangeStart, dataRangeEnd, dateColumnNumber));
           numberReference.Append(dateCache);
           categoryAxisData.Append(numberReference);

           return categoryAxisData;
       }

       /// <summary>
       /// Builds a chart title in the order the schema expects: body properties, list style and one
       /// paragraph inside the rich text, then layout and overlay set to true.
       /// </summary>
       private static Title CreateChartTitle(string titleText)
       {
           Title title = new Title();
           ChartText chartText = new ChartText();
           RichText richText = new RichText();
           Paragraph paragraph = new Paragraph();
           Run run = new Run();

           ParagraphProperties paragraphProperties = new ParagraphProperties();
           paragraphProperties.Append(new DefaultRunProperties());

           run.Append(new RunProperties() { Language = "en-US" });
           run.Append(new DocumentFormat.OpenXml.Drawing.Text(titleText));

           paragraph.Append(paragraphProperties);
           paragraph.Append(run);

           richText.Append(new BodyProperties());
           richText.Append(new ListStyle());
           richText.Append(paragraph);

           chartText.Append(richText);

           title.Append(chartText);
           title.Append(new Layout());
           title.Append(new Overlay() { Val = true });

           return title;
       }

       /// <summary>
       /// Builds one complete series; the marker, category data, name and values are made first and
       /// then appended in the schema order idx, order, tx, marker, cat, val.
       /// </summary>
       private static LineChartSeries CreateLineSeries(string dataSheetName, int dataRangeStart, int dataRangeEnd, int dateColumnNumber, ColumnMapping colMap, uint index)
       {
           Marker marker = new Marker();
           marker.Append(new Symbol() { Val = MarkerStyleValues.Circle });
           CategoryAxisData categoryAxisData = CreateSeriesCategoryAxisData(dataSheetName, dataRangeStart, dataRangeEnd, dateColumnNumber);
           SeriesText seriesText = CreateSeriesText(dataSheetName, colMap.NewColumnNumber);
           Values seriesValues = CreateSeriesValues(dataSheetName, dataRangeStart, dataRangeEnd, colMap.NewColumnNumber);

           LineChartSeries series = new LineChartSeries();
           // Index and order take the same value, so series appear in the order they were created.
           series.Append(new Index() { Val = new UInt32Value(index) });
           series.Append(new Order() { Val = new UInt32Value(index) });
           series.Append(seriesText);
           series.Append(marker);
           series.Append(categoryAxisData);
           series.Append(seriesValues);
           // The schema puts smooth after the values.
           series.Append(new Smooth() { Val = false });

           return series;
       }
   }
}
