/*
 * Adds an externally refreshed pivot table to an existing workbook on disk. The one static method
 * opens the file for editing and builds a pivot cache definition holding a one-field, one-record
 * placeholder. It attaches a pivot table to the named sheet that reads from that cache, adds a
 * database connection whose command runs a stored query looked up by name, and registers the cache
 * in the workbook. Disposing the document at the end of the using block writes the parts to the
 * file.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using SpreadsheetML = DocumentFormat.OpenXml.Spreadsheet;

namespace PrintReady.Util {
   public class PivotUtil {

      

      /// <summary>
      /// tempFilePath must be an existing spreadsheet that can be opened read-write, and
      /// pivotSheet.SheetName names the sheet that receives the pivot table.
      /// </summary>
      public static void ExportPivotData(string tempFilePath, DataSheet pivotSheet, string connectionString, string command) {
         using (SpreadsheetDocument document = SpreadsheetDocument.Open(tempFilePath, true)) {

            PivotTableCacheDefinitionPart cacheDefinitionPart = document.WorkbookPart.AddNewPart<PivotTableCacheDefinitionPart>();
            var cacheRecordsPart = cacheDefinitionPart.AddNewPart<PivotTableCacheRecordsPart>();

            // The External source with ConnectionId 1 ties this cache to the connection with Id 1
            // added below, and RefreshOnLoad asks the reader to repopulate it when the file opens.
            // The placeholder field and its single record, value 1 within MinValue and MaxValue 1,
            // keep the cache consistent until then.
            cacheDefinitionPart.PivotCacheDefinition = new PivotCacheDefinition()
            {
               Id = cacheDefinitionPart.GetIdOfPart(cacheRecordsPart),
               EnableRefresh = true,
               RefreshOnLoad = true,
               RefreshedBy = "Author",
               CreatedVersion = 4,
               RefreshedVersion = 4,
               CacheSource = new CacheSource() { Type = SpreadsheetML.SourceValues.External, ConnectionId = 1 },
               CacheFields = new CacheFields(new CacheField(new SharedItems() {
                  ContainsNumber = true,
                  ContainsInteger = true,
                  MinValue = 1,
                  MaxValue = 1}) 
               { Name = "Placeholder for until content is enabled", NumberFormatId = 0 }
               ) { Count = 1 }
            };

            cacheRecordsPart.PivotCacheRecords =
              new PivotCacheRecords(new PivotCacheRecord(new NumberItem { Val = 1 }
                )) { Count = 1 };

            var worksheetPart = ExcelUtil.GetWorksheetPart(document, pivotSheet.SheetName);

            PivotTablePart pivotTablePart = worksheetPart.AddNewPart<PivotTablePart>();

            // CacheId 7 must equal the CacheId in the workbook's PivotCaches entry set at the end.
            pivotTablePart.PivotTableDefinition = new PivotTableDefinition()
            {
               Name = "test",
               DataCaption = "values",
               CacheId = 7,
               UpdatedVersion = 4,
               CreatedVersion = 4,
               RowGrandTotals = false,
               ColumnGrandTotals = false,
               Location = new Location()
               {
                  Reference = "A1:B2",
                  FirstHeaderRow = 1,
                  FirstDataRow = 1,
                  FirstDataColumn = 0
               },
               PivotFields = new PivotFields(new PivotField() { ShowAll = false }) { Count = 1 },
               PivotTableStyle = new PivotTableStyle() { Name = "PivotStyleMedium9" }
            };

            // Relates the table to the same cache part under the id the workbook holds for it, so
            // both relationships point at one cache definition.
            pivotTablePart.AddPart(cacheDefinitionPart, document.WorkbookPart.GetIdOfPart(cacheDefinitionPart));

            worksheetPart.Worksheet.Save();
           
            // Add connection info
            var connectionsPart = document.WorkbookPart.AddNewPart<ConnectionsPart>();
            connectionsPart.Connections = new Connections();
            // Type 5 is an OLE DB connection. In the command, single quotes are doubled, so a name
            // like O'Neil becomes O''Neil inside the SQL literal, and a null name becomes an empty
            // string.
            var connection = new Connection() {
               Id = 1,
               KeepAlive = true,
               Name = "Connection",
               Type = 5,
               RefreshedVersion = 4,
               DatabaseProperties = new DatabaseProperties()
               {
                  Connection = string.Format("Provider=SQLOLEDB.1;Persist Security Info=True;{0};Extended Properties=\"Database=ALTALIX\";Use Procedure for Prepare=1;Auto Translate=True;Packet Size=4096;Workstation ID=WORKSTATION-01;Use Encryption for Data=False;Tag with column collation when possible=False", connectionString),
                  Command = string.Format("DECLARE @qsource nvarchar(max) SELECT @qsource = Source FROM tquery WHERE Name = '{0}' EXEC sp_executesql @qsource", (command ?? string.Empty).Replace("'", "''"))
               }
            };

            connectionsPart.Connections.Append(connection);

            // Replaces any existing PivotCaches list with this single entry, pairing cache id 7
            // with the workbook's relationship id for the cache definition.
            document.WorkbookPart.Workbook.PivotCaches = 
               new PivotCaches(new PivotCache(){ CacheId = 7, Id = document.WorkbookPart.GetIdOfPart(cacheDefinitionPart) });
         }
      }
      
   }
}
