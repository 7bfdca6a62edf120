using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Data;
using DocumentFormat.OpenXml;
using System.Globalization;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Drawing.Spreadsheet;
using System.ComponentModel;

namespace PrintReady.Util
{
    public static class ExcelUtil
    {
        public static void ExportTableData(string tempFilePath, DataSheet dataSheet, BackgroundWorker bgWorker = null)
        {
            using (SpreadsheetDocument spreadsheet =
                SpreadsheetDocument.Open(tempFilePath, true))
            {
                if (dataSheet.DataTable != null)
                {
                    //Current row number
                    string modTableBeginRow = ReplaceCellPlaceholder(spreadsheet, dataSheet.SheetName, dataSheet.BeginningRowPlaceholder, "");
                    // With no beginning-row placeholder on the sheet, the header goes to row 1 and
                    // the data starts on row 2.
                    uint currRowNumber = 1;
                    if (modTableBeginRow != null)
                    {
                        currRowNumber = GetRowNumber(modTableBeginRow);
                    }

                    //Find the data type of each column (by index) in arrays for performace improvement during the loops. 
                    bool[] isColNumeric = new bool[dataSheet.DataTable.Columns.Count];
                    bool[] isColDate = new bool[dataSheet.DataTable.Columns.Count];
                    foreach (DataColumn col in dataSheet.DataTable.Columns)
                    {
                        isColNumeric[dataSheet.DataTable.Columns.IndexOf(col)] = IsNumeric(col.DataType);
                        isColDate[dataSheet.DataTable.Columns.IndexOf(col)] = (col.DataType == typeof(DateTime));
                    }

                    //Add column names as first row.
                    foreach (DataColumn col in dataSheet.DataTable.Columns)
                    {
                        string cellAddress = GetColumnLetterFromNumber(dataSheet.DataTable.Columns.IndexOf(col) + 1) + currRowNumber;
                        UpdateCellValue(spreadsheet, dataSheet.SheetName, cellAddress, col.ColumnName);
                    }
                                        
                    //Get the style for Date Type used in this document (used later if value in a Data row is a Date type
                    UInt32Value formatValueDate = GetDateStyleIndex(spreadsheet);

                    currRowNumber++;
                    //Enumerate each data row that will update a row in the excel file
                    for (int currDataRow = 0; currDataRow < dataSheet.DataTable.Rows.Count; currDataRow++)
                    {
                        var dataRow = dataSheet.DataTable.Rows[currDataRow];
                        for (int currDataColumn = 0; currDataColumn < dataRow.Table.Columns.Count; currDataColumn++)
                        {
                            // Rows are offset from the header row: with the header on row 5,
                            // currRowNumber is 6 here, so data row 0 goes to row 6 and data row 3
                            // to row 9.
                            uint rowNumberForUpdate = (uint)(currDataRow + currRowNumber);

                            string cellAddress = GetColumnLetterFromNumber(currDataColumn + 1) + rowNumberForUpdate;
                            //Check if the Cell is a Number to see if the Number Styles need to be applied (need to set a DataType of Number and not include Text styles)
                            //otherwise the Number Format will not show.
                            // Numbers are written with a '.' decimal point, whatever the culture.
                            UpdateCellValue(spreadsheet, dataSheet.SheetName, cellAddress, Convert.ToString(dataRow[currDataColumn], isColNumeric[currDataColumn] ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture), isColNumeric[currDataColumn], isColDate[currDataColumn], formatValueDate);
                            
                        }
                        if (bgWorker != null)
                        {
                            // Progress is reported on a 0 to 1000 scale, not 0 to 100; with 400
                            // rows, row 100 reports 250. The receiving form must use the same
                            // scale.
                            bgWorker.ReportProgress((currDataRow * 1000) / dataSheet.DataTable.Rows.Count);
                        }

                        if(bgWorker != null && bgWorker.CancellationPending)
                        {
                            // Returning here skips the worksheet save and the placeholder
                            // replacement; the using block still disposes the document.
                            return;
                        }
                    }

                    //Save the Worksheet.
                    WorksheetPart worksheetPart = GetWorksheetPart(spreadsheet, dataSheet.SheetName);
                    // Only the worksheet is saved explicitly here; the shared string table is
                    // saved each time a string is added in UpdateCellValue.
                    worksheetPart.Worksheet.Save();
                }

                //Replace all the placeholders in \TextBox\Chart \Title\Series and cells.   If not found then it ignores.
                ReplaceAllPlaceholders(spreadsheet, dataSheet);
            }
        }

        //Get WorkSheetPart from workbook.
        public static WorksheetPart GetWorksheetPart(
          SpreadsheetDocument spreadsheet, string sheetName)
        {
            try
            {
                Sheet sheet = spreadsheet.WorkbookPart.Workbook.Descendants<Sheet>()
                  .Where(s => sheetName.Equals(s.Name.Value)).First();
                // Descendants lookup and First throw InvalidOperationException when no sheet has
                // this name; that is turned into ArgumentException below.
                return (WorksheetPart)spreadsheet.WorkbookPart.GetPartById(sheet.Id);
            }
            catch (System.InvalidOperationException e)
            {
                throw new ArgumentException("The sheet \"" + sheetName + "\" does not exist in the workbook.", e);
            }
        }

        public static bool GetSharedStringItemIndex(SpreadsheetDocument spreadsheet,
          string stringVal, out int index)
        {

            // Get the SharedStringTablePart. If it does not exist, create a new one.
            SharedStringTablePart shareStringPart;
            // A workbook with no text cells may lack a shared string part, so one is created to
            // allow strings to be appended later.
            if (spreadsheet.WorkbookPart.GetPartsOfType<SharedStringTablePart>().Count() > 0)
            {
                shareStringPart = spreadsheet.WorkbookPart.GetPartsOfType<SharedStringTablePart>().First();
            }
            else
            {
                shareStringPart = spreadsheet.WorkbookPart.AddNewPart<SharedStringTablePart>();
            }

            // Insert the text into the SharedStringTablePart.
            if (shareStringPart.SharedStringTable == null)
            {
                shareStringPart.SharedStringTable = new SharedStringTable();
            }

            // index ends up as the position of the matching item, or as the item count when there
            // is no match, which is the index a newly appended item will get. UpdateCellValue
            // depends on this.
            index = 0;
            foreach (SharedStringItem item in shareStringPart.SharedStringTable.Elements<SharedStringItem>())
            {
                // InnerText joins all runs of a rich-text item, so a placeholder split across
                // formatting runs still matches as one string.
                if (item.InnerText.Equals(stringVal))
                {
                    return true;
                }
                index++;
            }
            return false;
        }

        /// <summary>
        /// Check if a sql table column type is a Numeric Value (Float or Int) 
        /// </summary>
        /// <param name="columnType"></param>
        /// <returns></returns>
        public static bool IsNumeric(Type columnType)
        {
            if (columnType == typeof(float) ||
                columnType == typeof(double) ||
                columnType == typeof(Decimal) ||
                columnType == typeof(byte) ||
                columnType == typeof(short) ||
                columnType == typeof(int) ||
                columnType == typeof(long))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replace textbox and other data
        /// </summary>
        /// <param name="spreadsheet"></param>
        /// <param name="sheet"></param>
        public static void ReplaceAllPlaceholders(SpreadsheetDocument spreadsheet, PrintReadySheet sheet)
        {
            if (sheet.Placeholders == null) return;
            foreach (Placeholder placeholder in sheet.Placeholders)
            {
                ReplaceCellPlaceholder(spreadsheet, sheet.SheetName, placeholder.Name, placeholder.Value);

                //Check for Any DrawingsPart (which include TextBoxes and Charts)
                WorksheetPart worksheetPart = ExcelUtil.GetWorksheetPart(spreadsheet, sheet.SheetName);
                if (worksheetPart.DrawingsPart != null && worksheetPart.DrawingsPart.WorksheetDrawing != null)
                {
                    WorksheetDrawing worksheetDrawing = worksheetPart.DrawingsPart.WorksheetDrawing;
                    foreach (DocumentFormat.OpenXml.Drawing.Paragraph paragraph in worksheetDrawing.Descendants<DocumentFormat.OpenXml.Drawing.Paragraph>())
                    {
                        foreach (DocumentFormat.OpenXml.Drawing.Run run in paragraph.Descendants<DocumentFormat.OpenXml.Drawing.Run>())
                        {
                            // Only text inside a single run is matched; a placeholder split across
                            // runs by formatting is not replaced.
                            if (run.Text.Text.Contains(placeholder.Name))
                            {
                                run.Text.Text = run.Text.Text.Replace(placeholder.Name, placeholder.Value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does a search and replace in a cell  (Typically used for the named value or <<Placeholders>>
        /// </summary>
        /// <param name="spreadsheet"></param>
        /// <param name="sheetName"></param>
        /// <param name="placeholder"></param>
        /// <param name="replaceString"></param>
        /// <returns></returns>
        public static string ReplaceCellPlaceholder(SpreadsheetDocument spreadsheet, string sheetName, string placeholder, string replaceString)
        {
            string cellLocation = null;

            int stringItemIndex;
            // Cells reference shared strings by index, so the placeholder's index is found first
            // and cells are matched on that index text.
            if (GetSharedStringItemIndex(spreadsheet, placeholder, out stringItemIndex))
            {
                //Find the Placeholder value and update it
                WorksheetPart worksheetPart = ExcelUtil.GetWorksheetPart(spreadsheet, sheetName);
                IEnumerable<Row> rows = worksheetPart.Worksheet.Descendants<Row>();

                foreach (Row r in rows)
                {
                    List<Cell> cells = new List<Cell>(r.Descendants<Cell>());

                    for (int i = 0; i < cells.Count; i++)
                    {
                        if (cells[i].CellValue != null && cells[i].DataType != null && cells[i].DataType.HasValue && cells[i].DataType.Value == CellValues.SharedString)
                        {
                            if (cells[i].CellValue.Text == stringItemIndex.ToString())
                            {
                                cellLocation = cells[i].CellReference;
                                ExcelUtil.UpdateCellValue(spreadsheet, sheetName, cellLocation, replaceString);
                                // The break ends only the search in this row, so the returned
                                // address is the last matching cell in sheet order.
                                break;
                            }
                        }
                    }
                }
            }
            return cellLocation;
        }

        public static uint GetRowNumber(string address)
        {
            uint addressRowNum = 0;

            //Check if Row Number was mentioned in the address and Get it from address
            string numberOnly = Regex.Replace(address, "[^\\d]", string.Empty);
            if (numberOnly != null)
            {
                addressRowNum = uint.Parse(numberOnly);
            }
            return addressRowNum;
        }

        /// <summary>
        /// Get the Column Number given the Adress (IE 1 given A4)
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static int GetColumnNumber(string address)
        {
            uint rowNum;
            int colNum = 0;
            for (int i = 0; i < address.Length; i++)
            {
                //Column is first part of Address (seperate by Count of Rows)
                if (uint.TryParse(address.Substring(i, 1), out rowNum))
                {
                    return ExcelUtil.GetColumnNumberFromLetter(address.Substring(0, i));
                }
            }
            return colNum;
        }

        /// <summary>
        /// Get the Column Number from the Letter (IE 5 given E)
        /// </summary>
        /// <param name="columnLetter"></param>
        /// <returns></returns>
        public static int GetColumnNumberFromLetter(string columnLetter)
        {
            int sum = 0, index = 0;
            // Going from the first letter of the Column Letter to the last (powers i counting down to 0), add the pow (26^i) times (ASCII value of letter - 64)
            // EX - Given Column Letter AD 
            // for i=1 and index=0 => sum= 26^ 1 *((65-65)+1)=> 26
            // for i=0 and index=1 => sum+= 26^ 0 *((68-65)+1)=> 4
            // So sum is total (30)
            for (int i = columnLetter.Length - 1; index < columnLetter.Length; index++, i--)
                sum += (int)Math.Pow(26, i) * (((int)columnLetter[index] - 65) + 1);

            return sum;
        }

        /// <summary>
        /// Given a column number, gets the Letter Component of the Cell Name 
        /// ie column 27 would be AA
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public static string GetColumnLetterFromNumber(int column)
        {
            string returnVal = "";
            //Keep dividing the number by 26 to determine the Letter part of the Cell Name.
            decimal dividend = column;
            while (dividend > 0)
            {
                //We need to Subtract one because unlike real alpha-numeric conversion where A would be the 0, A in excel columns is 1 not 0. 
                var modulo = (dividend - 1) % 26;
                //65 is the offset because the ascii code for A is 65, Add 65 to convert to ascii
                char mchar = (char)(modulo + 65);
                returnVal = mchar + returnVal;
                dividend = (dividend - (modulo + 1)) / 26;
            }

            return returnVal;
        }

        /// <summary>
        /// Write the data to a cell
        /// </summary>
        /// <param name="spreadsheet"></param>
        /// <param name="sheetName"></param>
        /// <param name="address"></param>
        /// <param name="newValue"></param>
        /// <param name="isNumeric"></param>
        public static void UpdateCellValue(
          SpreadsheetDocument spreadsheet, string sheetName,
          string address, string newValue,
          bool isNumeric = false, bool isDate = false, UInt32Value dateStyleIndex = null)
        {
            //Get the Worksheet
            WorksheetPart worksheetPart =
              ExcelUtil.GetWorksheetPart(spreadsheet, sheetName);

            //Get the Worksheet Cell
            Cell theCell = GetCell(worksheetPart, address);

            //Numbers are flagged differently then text and styled differently
            if (isNumeric)
            {
                // An empty value, such as a null in the query, leaves the cell without a value.
                theCell.CellValue = string.IsNullOrEmpty(newValue) ? null : new CellValue(newValue);
                // The value is written as is. The number must be text that Excel can read as a
                // number, or the cell will be flagged as invalid.
                theCell.DataType = new EnumValue<CellValues>(CellValues.Number);
            }
            else
            {
                
                if (isDate)
                {
                    // A date is stored as a plain number, an OLE Automation serial, so DataType is
                    // cleared and only the style makes it show as a date.
                    theCell.DataType = null;
                    // A style already set in the template is kept. The date style is applied only
                    // to unstyled cells.
                    if (theCell.StyleIndex == null || theCell.StyleIndex == 0)
                    {
                        theCell.StyleIndex = dateStyleIndex;
                    }
                    if (string.IsNullOrEmpty(newValue))
                    {
                        theCell.CellValue = null;
                    }
                    else
                    {
                        // Example: 2 January 1900 gives serial 2. InvariantCulture keeps the
                        // decimal point as '.' for any locale.
                        theCell.CellValue = new CellValue(DateTime.Parse(newValue).ToOADate().ToString(CultureInfo.InvariantCulture));
                    }
                }
                else
                {
                    int arrayIndex;
                    //If the Cell's string is not in our collection of strings, then we add it.  
                    if (!ExcelUtil.GetSharedStringItemIndex(spreadsheet, newValue, out arrayIndex))
                    {
                        // GetSharedStringItemIndex has already created the part if it was absent,
                        // so First() finds it.
                        SharedStringTablePart shareStringPart = spreadsheet.WorkbookPart.GetPartsOfType<SharedStringTablePart>().First();

                        shareStringPart.SharedStringTable.AppendChild(
                        new SharedStringItem(new DocumentFormat.OpenXml.Spreadsheet.Text(newValue)));
                        shareStringPart.SharedStringTable.Save();
                    }
                    //Now assing cell to be that string that we found or added.
                    theCell.CellValue = new CellValue(arrayIndex.ToString());
                    theCell.DataType = new EnumValue<CellValues>(CellValues.SharedString);                    
                }
            }
        }

        /// <summary>
        /// Get cells within a range ($[Tablename]$1:$1)
        /// </summary>
        /// <param name="wsPart"></param>
        /// <param name="columnRangeFormula"></param>
        /// <returns></returns>
        public static List<Cell> GetCells(WorksheetPart wsPart, string columnRangeFormula)
        {
            // Input like "$Sheet$3:$10" gives column "Sheet", rows 3 to 10. The text between the
            // first two '$' signs is used as the column letters.
            columnRangeFormula = columnRangeFormula.Substring(columnRangeFormula.IndexOf("$") + 1);
            //The Table Name
            string tableName = columnRangeFormula.Substring(0, columnRangeFormula.IndexOf("$"));

            //Beginning Row
            string beginningRow = columnRangeFormula.Remove(columnRangeFormula.IndexOf(":"));
            beginningRow = Regex.Replace(beginningRow, "[^\\d]", string.Empty);
            int nBeginningRow = int.Parse(beginningRow);
            //Remove the Beginning Row
            columnRangeFormula = columnRangeFormula.Remove(0, columnRangeFormula.IndexOf(":"));

            //Ending Row
            string endingRow = Regex.Replace(columnRangeFormula, "[^\\d]", string.Empty);
            int nEndingRow = int.Parse(endingRow);


            List<Cell> cells = new List<Cell>();
            //Now create the list
            for (int i = nBeginningRow; i <= nEndingRow; i++)
            {
                cells.Add(GetCell(wsPart, tableName + i));
            }

            return cells;
        }

        /// <summary>
        /// Look through a WorkSheetPart Document and Return the Cell
        /// </summary>
        /// <param name="wsPart"></param>
        /// <param name="cellAddress"></param>
        /// <returns></returns>
        public static Cell GetCell(WorksheetPart wsPart, string cellAddress)
        {

            // Remove the optional $ sign to locate the cell.
            if (!(cellAddress.IndexOf("$") < 0))
            {
                // "$B$4" becomes "B4": the leading '$' is cut off, then the next one is removed.
                cellAddress = cellAddress.Substring(cellAddress.IndexOf("$") + 1);
                cellAddress = cellAddress.Remove(cellAddress.IndexOf("$"), 1);
            }


            uint rowNumber = ExcelUtil.GetRowNumber(cellAddress);

            //  SheetData can have multiple rows 
            SheetData sheetData = wsPart.Worksheet.GetFirstChild<SheetData>();

            // Empty rows may be left out of the sheet data, so row n is not always at position
            // n-1: the row is found by its number.
            Row row = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex.Value == rowNumber);

            //If the row does not exist, create and insert it at the correct sequential order
            if (row == null)
            {
                row = CreateRow(sheetData, rowNumber);
            }

            //Always Add empty cells to the row if they are empty (making it a sparse array)
            Cell retCell = row.Elements<Cell>().Where(c => c.CellReference.Value.Equals(cellAddress)).FirstOrDefault();

            //Add New Cell
            if (retCell == null)
            {
                retCell = CreateCell(row, cellAddress);
            }

            return retCell;
        }

        /// <summary>
        /// Create a Row in the Worksheet Document
        /// </summary>
        /// <param name="sheetData"></param>
        /// <param name="rowNumber"></param>
        /// <returns></returns>
        private static Row CreateRow(SheetData sheetData, uint rowNumber)
        {
            Row newRow = new Row();
            newRow.RowIndex = rowNumber;
            if (rowNumber == 1)
            {
                sheetData.PrependChild(newRow);
            }
            else
            {
                //Insert after the last row above it so the rows stay in sequential order; with no
                //row above it, the new row goes first
                Row previousRow = sheetData.Elements<Row>().LastOrDefault(r => r.RowIndex.Value < rowNumber);
                if (previousRow != null)
                {
                    sheetData.InsertAfter(newRow, previousRow);
                }
                else
                {
                    sheetData.PrependChild(newRow);
                }
            }
            return newRow;
        }

        /// <summary>
        /// Create a cell on the WorkSheet
        /// </summary>
        /// <param name="row"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        private static Cell CreateCell(Row row, String address)
        {
            //Find the cell the new one must precede so the cells stay in column order
            Cell refCell = null;
            foreach (Cell cell in row.Elements<Cell>())
            {
                string cellReference = cell.CellReference.Value;
                // A longer reference means a later column in the same row, such as "AA5" after
                // "Z5". Same-length references compare case-insensitively.
                if (cellReference.Length > address.Length ||
                    (cellReference.Length == address.Length && string.Compare(cellReference, address, true) > 0))
                {
                    refCell = cell;
                    break;
                }
            }

            Cell newCell = new Cell();
            newCell.CellReference = address;
            // When refCell is null, no later cell exists and the new cell is added at the end of
            // the row.
            row.InsertBefore(newCell, refCell);
            return newCell;
        }

        /// <summary>
        /// Returns the Client Approved Excel Style for Dates 
        /// </summary>
        /// <param name="spreadsheet"></param>
        /// <returns></returns>
        private static UInt32Value GetDateStyleIndex(SpreadsheetDocument spreadsheet)
        {
            if (spreadsheet.WorkbookPart.WorkbookStylesPart.Stylesheet.NumberingFormats != null && spreadsheet.WorkbookPart.WorkbookStylesPart.Stylesheet.NumberingFormats.Count != 0)
            {
                //get the first custom format id
                uint maxFormatId = spreadsheet.WorkbookPart.WorkbookStylesPart.Stylesheet.NumberingFormats.GetFirstChild<NumberingFormat>().NumberFormatId.Value;
                uint pos = 0;

                foreach (CellFormat cellFormat in spreadsheet.WorkbookPart.WorkbookStylesPart.Stylesheet.CellFormats)
                {
                    if (cellFormat.NumberFormatId.Value == maxFormatId)
                    {
                        return pos;
                    }
                    pos++;
                }
            }

            // not found => search format index
            uint n = 0;
            foreach (CellFormat cellFormat in spreadsheet.WorkbookPart.WorkbookStylesPart.Stylesheet.CellFormats)
            {
                if (cellFormat.ApplyNumberFormat != null && cellFormat.ApplyNumberFormat)
                {
                    // Built-in number format ids 14 to 22 are the standard date and time formats.
                    if (cellFormat.NumberFormatId.Value >= 14 && cellFormat.NumberFormatId.Value <= 22)
                    {
                        return n;
                    }
                }
                n++;
            }

            //not found => create one
            spreadsheet.WorkbookPart.WorkbookStylesPart.Stylesheet.CellFormats.Append(
              new CellFormat
              {
                  NumberFormatId = 14,
                  FontId = 0,
                  FillId = 0,
                  BorderId = 0,
                  FormatId = 0,
                  ApplyNumberFormat = true,
              }
              );
            // n equals the CellFormats count before the append, so it is the index of the new
            // format. The Count attribute is not updated.
            return n;
        }
    }
}
