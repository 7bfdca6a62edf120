using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using PrintReady.Forms;
using System.IO;
using System.ComponentModel;

namespace PrintReady.Util
{
    /// <summary>
    /// The SheetUtil provides utility functions to append and customize data and chart sheets
    /// </summary>
    public static class SheetUtil
    {
        #region Public Methods

        /// <summary>
        /// Takes in a query/source data table and use that to create individual sheets for chart/data
        /// </summary>
        public static PrintReadySheet[] MakeSheets(string tempFile, string dataSheetName, string chartSheetName, DataTable queryTable, string keyColumn, string pivotNameColumn, string pivotValueColumn, string groupByColumn, bool useMultipleDataSheets, Placeholder[] chartPlaceholders = null, BackgroundWorker bgWorker = null)
        {
            //get pre-set chart settings
            ColumnMapping dateMapping;
            // Shows the column mapping dialog; a null result means the user cancelled it, and the
            // whole build stops with a null return before the workbook is touched.
            ChartMapping[] baseChartMappings = GetBaseChartMappings(tempFile, queryTable, pivotNameColumn, dataSheetName, chartSheetName, out dateMapping);

            if (baseChartMappings == null) return null;

            //create pivotted data table with correct column names
            var exportTable = DataUtil.GetPivot(queryTable, keyColumn, pivotNameColumn, pivotValueColumn, groupByColumn);

            // This must run before ReplacePivotTableColumnNames, because it looks up columns by
            // SourceName. After renaming, First() would find no match and throw.
            UpdateNewColumnIndices(baseChartMappings, exportTable);

            //set new date column number (used for excel formulas)
            dateMapping.NewColumnNumber = exportTable.Columns.Cast<DataColumn>().Where(dataCol => dataCol.ColumnName.Equals(dateMapping.SourceName)).Select(dataCol => exportTable.Columns.IndexOf(dataCol)).First() + 1;

            //Update column names to match what we now have in the pivoted table
            ReplacePivotTableColumnNames(exportTable, baseChartMappings, dateMapping);

            PrintReadySheet[] sheets;

            //if no grouping needed, then just create 1 dataSheet and 1 chartSheet
            if (String.IsNullOrEmpty(groupByColumn))
            {
                sheets = new PrintReadySheet[2];

                //set up data sheet
                DataSheet dataSheet = new DataSheet();
                dataSheet.SheetName = dataSheetName;
                dataSheet.BeginningRowPlaceholder = null;
                dataSheet.Placeholders = null;
                dataSheet.DataTable = exportTable;
                sheets[0] = dataSheet;

                // set up chart sheet
                ChartSheet chartSheet = new ChartSheet();
                chartSheet.SheetName = chartSheetName;
                chartSheet.DataSheetName = dataSheet.SheetName;
                chartSheet.ChartMappings = baseChartMappings;
                chartSheet.DateMapping = dateMapping;
                chartSheet.DataRangeStart = 2;
                // The last data row is row count + 1, since row 1 holds the headers. This throws
                // on an empty table because Last() has no element.
                chartSheet.DataRangeEnd = exportTable.Rows.IndexOf(exportTable.AsEnumerable().Last()) + 2;
                sheets[1] = chartSheet;
            }
            else
            {
                //if grouping needed, then create separate chart and data sheets for each group

                //get seprate group names and report back to progress bar
                var distinctTable = exportTable.DefaultView.ToTable(true, groupByColumn);
                var groupings = distinctTable.AsEnumerable();
                // Group values are read as strings, so the group-by column must be of type string
                // or the Field call throws. Each distinct value becomes part of a sheet name.
                List<string> groupingNames = groupings.Select(dataRow => dataRow.Field<string>(0)).ToList();

                if (bgWorker != null)
                    bgWorker.ReportProgress(0, String.Format("Copying sheets: 0/{0}", groupingNames.Count));

                if ((bgWorker != null) && bgWorker.CancellationPending) return null;
               
                //Create a data sheet for each separate group
                //each group has a data and a chart sheet so there are 2x group number total sheets
                if (useMultipleDataSheets)
                {
                    // Slot 2i holds group i's data sheet and 2i + 1 its chart sheet. For example,
                    // 3 wells give 6 entries.
                    sheets = new PrintReadySheet[groupingNames.Count * 2];
                }
                else
                {
                    // One extra slot holds the shared data sheet at index 0, and the chart sheet
                    // for group i goes at i + 1. For example, 3 wells give 4 entries.
                    sheets = new PrintReadySheet[groupingNames.Count+1];

                    //set up the single data sheet shared by all groups
                    DataSheet dataSheet = new DataSheet();
                    dataSheet.SheetName = dataSheetName;
                    dataSheet.BeginningRowPlaceholder = null;
                    dataSheet.Placeholders = null;
                    dataSheet.DataTable = exportTable;

                    sheets[0] = dataSheet;
                }

                //create chart and data sheets for each grouping and save sheet ids for later
                using (SpreadsheetDocument spreadsheet = SpreadsheetDocument.Open(tempFile, true))
                {
                    WorkbookPart workbookPart = spreadsheet.WorkbookPart;
                    WorksheetPart chartWorksheetPart = ExcelUtil.GetWorksheetPart(spreadsheet, chartSheetName);
                    WorksheetPart dataWorksheetPart = ExcelUtil.GetWorksheetPart(spreadsheet, dataSheetName);

                    Sheet[] newSheets = new Sheet[groupingNames.Count];
                    if (useMultipleDataSheets)
                        newSheets = new Sheet[groupingNames.Count*2];
                    // New sheet ids continue after the sheets already in the workbook. For
                    // example, with 2 existing sheets, the first copy gets id 3. Ids only need to
                    // be unique, which is why the template sheets can be deleted afterwards
                    // without renumbering.
                    uint sheetId = (uint)workbookPart.Workbook.Sheets.ChildElements.Count + 1;

                    for(int i = 0; i < groupingNames.Count; i++)
                    {
                        if (!useMultipleDataSheets)
                            newSheets[i] = CopyWorksheet(spreadsheet, chartWorksheetPart, groupingNames[i] + " " + chartSheetName, sheetId + (uint)i);
                        else
                        {
                            // With one data sheet per group, the copies alternate: data at the
                            // even slot and chart at the odd slot. This matches the sheets[]
                            // layout that AddToSheets fills, so group i's sheets appear next to
                            // each other in the tab order.
                            newSheets[2 * i] = CopyWorksheet(spreadsheet, dataWorksheetPart, groupingNames[i] + " " + dataSheetName, sheetId + (uint)(2 * i));
                            newSheets[2 * i + 1] = CopyWorksheet(spreadsheet, chartWorksheetPart, groupingNames[i] + " " + chartSheetName, sheetId + (uint)(2 * i + 1));
                        }
                        
                        //add sheets to sheets[]
                        AddToSheets(sheets, exportTable, baseChartMappings, dateMapping, i, groupingNames, tempFile, dataSheetName, chartSheetName, groupByColumn, useMultipleDataSheets, chartPlaceholders);

                        //Report back to progress bar

                        if (bgWorker != null)
                            bgWorker.ReportProgress(1000 * (i + 1) / groupingNames.Count, String.Format("Copying sheets: {0}/{1}", i + 1, groupingNames.Count));

                        if ((bgWorker != null) && bgWorker.CancellationPending) return null;
                    }

                    //add the new sheets to the workbook
                    workbookPart.Workbook.Sheets.Append(newSheets);

                    if ((bgWorker != null) && bgWorker.CancellationPending) return null;

                    //save workbook
                    workbookPart.Workbook.Save();
                }

                // The template sheets are deleted only after the copies are saved, because each
                // copy is cloned from the template parts.
                if ((bgWorker != null) && bgWorker.CancellationPending) return null;

                //delete the original data/chart sheets
                if (useMultipleDataSheets)
                    DeleteWorksheet(tempFile, dataSheetName);
                
                // The chart template is always removed when grouping is used. The data template is
                // kept when all groups share it, because the shared DataSheet writes into it under
                // its original name.
                DeleteWorksheet(tempFile, chartSheetName);

            }

            return sheets;
        }

        /// <summary>
        /// Update existing Excel file with an array of PrintReadySheets
        /// </summary>
        public static bool AddSheets(string tempFilePath, PrintReadySheet[] sheets, BackgroundWorker bgWorker = null)
        {
            if (tempFilePath == null || !File.Exists(tempFilePath))
                throw new ArgumentNullException("The Excel file path for exporting the data is not valid");

            if (sheets == null) return false;

            // Every entry that is not a DataSheet counts as a chart sheet. The counts are only for
            // progress text.
            int chartSheetCount = 0, dataSheetCount = 0;
            for (int i = 0; i < sheets.Length; i++)
            {
                // An exact type check, so subclasses of DataSheet are not filled here.
                if (sheets[i].GetType() == typeof(DataSheet))
                    dataSheetCount++;
                else
                    chartSheetCount++;
            }


            int dataSheetCounter = 0;

            //add data from data sheets
            for (int i = 0; i < sheets.Length; i++)
            {
                if (sheets[i].GetType() == typeof(DataSheet))
                {
                    dataSheetCounter++;

                    if (bgWorker != null)
                        bgWorker.ReportProgress(0, String.Format("Filling data sheets: {0}/{1}", dataSheetCounter, dataSheetCount));

                    if ((bgWorker != null) && bgWorker.CancellationPending) return false;
                    // All data sheets are filled before any chart sheet, so charts are exported
                    // after their source rows exist.
                    ExcelUtil.ExportTableData(tempFilePath, (DataSheet)sheets[i], bgWorker);
                }
            }
            if (bgWorker != null)
                bgWorker.ReportProgress(1000, String.Format("Filling data sheets: {0}/{1}", dataSheetCount, dataSheetCount));

            //add data for chart sheets
            dataSheetCounter = 0;
            for (int i = 0; i < sheets.Length; i++)
            {
                if (sheets[i].GetType() == typeof(ChartSheet))
                {
                    dataSheetCounter++;

                    if (bgWorker != null)
                        bgWorker.ReportProgress(0, String.Format("Filling chart sheets: {0}/{1}", dataSheetCounter, chartSheetCount));

                    if ((bgWorker != null) && bgWorker.CancellationPending) return false;
                    ChartUtil.ExportChartData(tempFilePath, (ChartSheet)sheets[i], bgWorker);
                }
            }
            if (bgWorker != null && chartSheetCount > 0)
                bgWorker.ReportProgress(1000, String.Format("Filling chart sheets: {0}/{1}", chartSheetCount, chartSheetCount));

            return true;
        }
        #endregion

        #region Private Methods

        private static void AddToSheets(PrintReadySheet[] sheets, DataTable exportTable, ChartMapping[] chartMappings, ColumnMapping dateMapping, int groupIndex, List<string> groupingNames, string exportFilePath, 
            string dataSheetName, string chartSheetName, string groupByColumn, bool useMultipleDataSheets, Placeholder[] chartPlaceholders) 
        
        {
            //create new chart sheet
            ChartSheet chartSheet = new ChartSheet();

            //create new data sheet with only the rows that belong to the grouping
            var dataRows = exportTable.AsEnumerable().
                            Where(dataRow => groupingNames[groupIndex].Equals(dataRow.Field<string>(exportTable.Columns[groupByColumn])));

            if (useMultipleDataSheets)
            {
                DataSheet dataSheet = new DataSheet();
                dataSheet.SheetName = groupingNames[groupIndex] + " " + dataSheetName;
                dataSheet.BeginningRowPlaceholder = null;
                dataSheet.Placeholders = null;
                // CopyToDataTable throws when the group has no rows. Groups come from the same
                // table's distinct values, so each group has at least one row.
                dataSheet.DataTable = dataRows.CopyToDataTable();

                chartSheet.DataSheetName = dataSheet.SheetName;
                sheets[2 * groupIndex] = dataSheet;
            }
            else
                chartSheet.DataSheetName = dataSheetName;

            // set up chart sheet
            chartSheet.SheetName = groupingNames[groupIndex] + " " + chartSheetName;
            
            // With no caller placeholders, the #WELLNAME# placeholder is filled with the group
            // name. Otherwise the same array is shared by every group's chart.
            if (chartPlaceholders == null)
                chartSheet.Placeholders = new Placeholder[] { new Placeholder() { Name = "#WELLNAME#", Value = groupingNames[groupIndex] } };
            else
                chartSheet.Placeholders = chartPlaceholders;

            chartSheet.ChartMappings = chartMappings;
            chartSheet.DateMapping = dateMapping;
            // Worksheet rows start at 1 and row 1 holds the headers, so a DataTable index of 0
            // maps to sheet row 2. For example, a group whose rows sit at indices 4 to 9 in the
            // shared table charts sheet rows 6 to 11. Because this uses row positions in the full
            // exportTable, it relies on each group's rows being contiguous there. A group's own
            // data sheet holds only its rows, from row 2 on.
            chartSheet.DataRangeStart = useMultipleDataSheets ? 2 : exportTable.Rows.IndexOf(dataRows.First()) + 2;
            chartSheet.DataRangeEnd = useMultipleDataSheets ? dataRows.Count() + 1 : exportTable.Rows.IndexOf(dataRows.Last())+2;
            if (useMultipleDataSheets)
                sheets[2*groupIndex + 1] = chartSheet;
            else
                sheets[groupIndex + 1] = chartSheet;

        }

        private static ChartMapping[] GetBaseChartMappings(string templateFilePath, DataTable queryTable, string pivotNameColumn, string dataSheetName, string chartSheetName, out ColumnMapping dateMapping)
        {
            //want to display a map between the source column and the desired chart column heading

            //colHeadings is a list of column headings that include the units
            List<string> colHeadings = queryTable.DefaultView.ToTable(true, pivotNameColumn).AsEnumerable().
                Select(dataRow => dataRow.Field<String>(pivotNameColumn)).ToList();
            List<string> yearNames = queryTable.Columns.Cast<DataColumn>().Where(dataCol => dataCol.DataType == typeof(DateTime)).
                Select(dataCol => dataCol.ColumnName).ToList();

            //show column headings for the head of a pivot table, ie a table where the column names will be dynamic
            ChartMappingForm chartMappingForm = new ChartMappingForm(colHeadings, yearNames, templateFilePath, dataSheetName, chartSheetName);
            DialogResult result = chartMappingForm.ShowDialog();
            chartMappingForm.Dispose();

            if (result == DialogResult.OK)
            {
                dateMapping = chartMappingForm.DateMapping;
                return chartMappingForm.BaseChartMappings;
            }
            
            dateMapping = null;
            return null;
        }

        private static void ReplacePivotTableColumnNames(DataTable pivottedTable, ChartMapping[] baseChartMappings, ColumnMapping dateMapping)
        {
            //basically we just scan through the names we need to change

            var dataCols = pivottedTable.Columns.Cast<DataColumn>().ToList();

            foreach (DataColumn dataCol in pivottedTable.Columns)
            {
                // The date column is renamed only from the date mapping, never from chart
                // mappings.
                if (dataCol.ColumnName.Equals(dateMapping.SourceName))
                {
                    dataCol.ColumnName = dateMapping.TargetName;
                }
                else
                {

                    foreach (ChartMapping chartMap in baseChartMappings)
                    {
                        foreach (ColumnMapping colMap in chartMap.ColumnMappings)
                        {
                            //if the column name (ie from a pivot table) matches the source name
                            if (dataCol.ColumnName.Equals(colMap.SourceName))
                            {
                                //and the TargetName doesn't already exist, then we create a new column name 
                                if (!pivottedTable.Columns.Contains(colMap.TargetName))
                                {
                                    dataCol.ColumnName = colMap.TargetName;
                                }
                                //if the targetName already exists, then just continue. This is totally fine, we'll just end up with some extra columns returned to us unfortunately
                            }
                        }
                    }
                }
            }
        }

      

        /// <summary>
        /// For each column mapping we want to determine the new column index due to potential reordering.
        /// </summary>
        private static void UpdateNewColumnIndices(ChartMapping[] baseChartMappings, DataTable pivottedTable)
        {
            //for excel, column numbering starts at 1, which means we need to add 1 to the index found
            foreach (ChartMapping chartMap in baseChartMappings)
            {
                foreach (ColumnMapping colMap in chartMap.ColumnMappings)
                {
                    // Excel columns are 1-based, so the DataTable index gets 1 added. First()
                    // throws if a mapped source column is not in the pivot.
                    colMap.NewColumnNumber = pivottedTable.Columns.Cast<DataColumn>().Where(dataCol => dataCol.ColumnName.Equals(colMap.SourceName)).
                                             Select(dataCol => pivottedTable.Columns.IndexOf(dataCol)).First() + 1;
                }
            }
        }

        /// <summary>
        /// Creates a new worksheet and adds it to an existing open document. Only requirements are sheet ids need to be unique
        /// </summary>
        private static Sheet CopyWorksheet(SpreadsheetDocument spreadsheet, WorksheetPart sourceSheetPart, string clonedSheetName, uint sheetID)
        {

            //Code below courtesy of this article //http://msdn.microsoft.com/en-us/library/office/hh180823.aspx

            WorkbookPart workbookPart = spreadsheet.WorkbookPart;
            // The source part is first added to a scratch in-memory package, then added back to
            // this workbook. Adding a part that already belongs to the same package would only add
            // a reference to that one part, so going through the scratch package produces a
            // separate copy.
            SpreadsheetDocument scratch = SpreadsheetDocument.Create(new MemoryStream(), spreadsheet.DocumentType);
            WorkbookPart scratchWorkbookPart = scratch.AddWorkbookPart();

            WorksheetPart scratchWorksheetPart = scratchWorkbookPart.AddPart(sourceSheetPart);

            WorksheetPart newWorksheetPart = workbookPart.AddPart(scratchWorksheetPart);
            scratch.Dispose();

            //fix up table parts so no duplicates
            int numTableDefParts = sourceSheetPart.GetPartsCountOfType<TableDefinitionPart>();
            // Copied table definitions would keep the template's ids and names, and duplicate
            // table names make the workbook invalid.
            if (numTableDefParts > 0)
                FixupTableParts(newWorksheetPart, workbookPart.WorksheetParts.Sum(part => part.GetPartsCountOfType<TableDefinitionPart>()));

            // The sheet view is dropped so the copies do not keep the template's tab-selected
            // state, which could leave several sheets selected at once.
            CleanView(newWorksheetPart);
            return new Sheet() { Name = clonedSheetName, Id = workbookPart.GetIdOfPart(newWorksheetPart), SheetId = sheetID };
        }

        private static void DeleteWorksheet(string fileName, string sheetToDelete)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(fileName, true))
            {
                var workBookPart = document.WorkbookPart;

                //Delete PivotTableCacheDefinition             
                var pivotTableCacheDefinitionparts = workBookPart.PivotTableCacheDefinitionParts;
                Dictionary<PivotTableCacheDefinitionPart, string> pivotCachePartRelIdMap = new Dictionary<PivotTableCacheDefinitionPart, string>();

                // Pivot caches whose source is the deleted sheet are removed first, because they
                // would point at a sheet that no longer exists.
                foreach (PivotTableCacheDefinitionPart item in pivotTableCacheDefinitionparts)
                {
                    PivotCacheDefinition pvtCacheDef = item.PivotCacheDefinition;
                    // A cache without a WorksheetSource throws here.
                    var pvtSourcesOnSheet = pvtCacheDef.Descendants<CacheSource>().Where(s => s.WorksheetSource.Sheet == sheetToDelete).ToList();

                    if (pvtSourcesOnSheet.Count() > 0)
                        pivotCachePartRelIdMap.Add(item, item.ToString());

                }

                foreach (var item in pivotCachePartRelIdMap)
                {
                    workBookPart.DeletePart(item.Key);
                }

                var id = ""; //Id of the sheet that is being removed and whose references are to removed post that.
                //Get the SheetToBeDeleted from workbookPart.
                Sheet theSheet = document.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == sheetToDelete).FirstOrDefault();

                // A missing sheet ends the method silently, and any pivot cache deletions already
                // made are not saved.
                if (theSheet == null)
                {
                    return;
                }

                // The SheetId of the sheet to be removed.
                id = theSheet.SheetId;
                // Retrieve a reference to the worksheet part.
                WorksheetPart wsPart = (WorksheetPart)(document.WorkbookPart.GetPartById(theSheet.Id));

                // Remove the sheet reference from the workbook.
                theSheet.Remove();

                // Delete the worksheet part.
                workBookPart.DeletePart(wsPart);

                // Remove all references on the defined name collection.    

                var definedNames = workBookPart.Workbook.Descendants<DefinedNames>().FirstOrDefault();

                if (definedNames != null)
                {
                    foreach (DefinedName child in definedNames.Cast<DefinedName>().ToList())
                    {
                        // A defined name is removed by a plain text match on "sheet!". A sheet
                        // name that needs quotes, or a name that is the ending of a longer sheet
                        // name, may match differently.
                        if (child.Text.Contains(sheetToDelete + "!"))
                            child.Remove();
                    }
                }

                //Also, removes the CalCulation cell references in WorkbookCalculationSettingsPart - calculationChainPart 
                if (workBookPart.CalculationChainPart != null)
                {
                    CalculationChainPart calChainPart = workBookPart.CalculationChainPart;

                    if (calChainPart != null)
                    {
                        // Calculation chain entries are matched by the deleted sheet's SheetId. An
                        // empty chain part is deleted, since an empty chain is not valid.
                        var calChainEntries = calChainPart.CalculationChain.Descendants<CalculationCell>().Where(c => (string)c.SheetId == id).ToList();

                        foreach (var calChainEntry in calChainEntries)
                        {
                            calChainEntry.Remove();
                        }

                        if (calChainPart.CalculationChain.Count() == 0)
                            workBookPart.DeletePart(calChainPart);
                    }
                }
                workBookPart.Workbook.Save();
            }
        }

        private static void CleanView(WorksheetPart worksheetPart)
        {
            SheetViews view = worksheetPart.Worksheet.GetFirstChild<SheetViews>();

            if (view != null)
            {
                view.Remove();
                worksheetPart.Worksheet.Save();
            }

        }

        private static void FixupTableParts(WorksheetPart worksheetPart, int numTableDefParts)
        {
            // Ids start after the count of the workbook's tables, this copy's included, so with a
            // template of 2 tables the first copy gets ids 5 and 6 and the next copy 7 and 8.
            int tableId = numTableDefParts; // Start at one more than the number of table def parts
            foreach (TableDefinitionPart tableDef in worksheetPart.TableDefinitionParts)
            {
                tableId++;
                tableDef.Table.Id = (uint)tableId;
                tableDef.Table.DisplayName = "CopiedTable" + tableId;
                tableDef.Table.Name = "CopiedTable" + tableId;
                tableDef.Table.Save();
            }
        }

        #endregion

    }
}
