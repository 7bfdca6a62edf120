namespace PrintReady
{
  /// <summary>
  /// A sheet of the created workbook, found by its name, with the placeholders to fill in it.
  /// </summary>
  public class PrintReadySheet
  {
    public string SheetName { get; set; }

    public Placeholder[] Placeholders { get; set; }
  }

  /// <summary>
  /// A sheet that receives a table of data; the header row goes to the row of
  /// BeginningRowPlaceholder, or to row 1 when it is null.
  /// </summary>
  public class DataSheet : PrintReadySheet
  {
    public System.Data.DataTable DataTable { get; set; }

    public string BeginningRowPlaceholder { get; set; }
  }

  /// <summary>
  /// A sheet whose charts are pointed at rows DataRangeStart to DataRangeEnd of DataSheetName.
  /// </summary>
  public class ChartSheet : PrintReadySheet
  {
    public string DataSheetName { get; set; }

    public ChartMapping[] ChartMappings { get; set; }

    public ColumnMapping DateMapping { get; set; }

    public int DataRangeStart { get; set; }

    public int DataRangeEnd { get; set; }
  }

  /// <summary>
  /// The column mappings of the series of one chart.
  /// </summary>
  public class ChartMapping
  {
    public ColumnMapping[] ColumnMappings { get; set; }
  }

  /// <summary>
  /// Maps a query column (SourceName) to a template column (TargetName). The numbers are 1-based
  /// sheet columns: in the template, and in the exported table.
  /// </summary>
  public class ColumnMapping
  {
    public string SourceName { get; set; }

    public string TargetName { get; set; }

    public int OriginalColumnNumber { get; set; }

    public int NewColumnNumber { get; set; }
  }

  /// <summary>
  /// One slide to make from the template slide: its picture, legend entries and placeholders.
  /// </summary>
  public class Slide
  {
    public Image Image { get; set; }

    public Image[] Legends { get; set; }

    public Placeholder[] Placeholders { get; set; }
  }

  /// <summary>
  /// An image file and the text that describes it.
  /// </summary>
  public class Image
  {
    public string ImagePath { get; set; }

    public string ImageDesc { get; set; }
  }
}
