/*
 * Lets the user pair a date column and the series of each line chart in an Excel template with
 * source columns through a three-column grid, and returns the result as DateMapping and
 * BaseChartMappings. The constructor reads the template twice, read-only. First, every
 * shared-string cell on the data sheet becomes a candidate target in allTargets. Then each chart
 * on the chart sheet keeps one slot per line series, pointing at the allTargets mapping whose name
 * matches, and pivot column names that match a target fill in sources. The grid holds a Date row
 * followed by one row per series slot, and every method that walks the grid row by row relies on
 * that order. On OK, all cells must be filled; the choices are written back into new ColumnMapping
 * objects and the dialog closes with OK.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Drawing.Charts;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using PrintReady.Util;

namespace PrintReady.Forms
{
    public class ChartMappingForm : Form
    {
        /// <summary>
        /// Positions of the three value lists in the grid's ValueLists. The constructor inserts
        /// each list at its position and ultraGrid_InitializeLayout fetches them back by the same
        /// numbers, so the three must stay distinct and in step.
        /// </summary>
        private const int AllTargetsListIndex = 0;
        private const int PivotSourcesListIndex = 1;
        private const int DateSourcesListIndex = 2;
        /// <summary>
        /// Candidate targets from the data sheet, in row order and then cell order. A wrapper's
        /// Index equals its position here; target cells in the grid hold that Index, and
        /// buttonOK_Click parses it back to index into this list, so entries must not be reordered
        /// or removed once the grid is bound.
        /// </summary>
        private List<MappingWrapper> allTargets;

        /// <summary>
        /// Provides context to interpret the Index for MappingWrappers in allTargets
        /// </summary>
        private class MappingWrapper
        {
            public string Name { get; set; }
            public int Index { get; set; }

            public ColumnMapping Mapping { get; set; }

            public MappingWrapper(ColumnMapping mapping, int index)
            {
                Name = mapping.TargetName;
                Mapping = mapping;
                Index = index;
            }

            /// <summary>
            /// Two wrappers are equal when they agree on index and name and on the original column
            /// number, new column number and source name of their mappings. An object that is not a
            /// MappingWrapper fails the cast and compares unequal.
            /// </summary>
            public override bool Equals(object obj)
            {
                MappingWrapper mw;
                try
                {
                    mw = (MappingWrapper) obj;
                } catch (System.Exception)
                {
                    return false;
                }
                return (  Index == mw.Index
                       && Name  == mw.Name
                       && Mapping.OriginalColumnNumber == mw.Mapping.OriginalColumnNumber
                       && Mapping.NewColumnNumber      == mw.Mapping.NewColumnNumber
                       && Mapping.SourceName           == mw.Mapping.SourceName
                       );
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        private ChartMapping[] m_baseChartMappings;
        /// <summary>
        /// Filled by SetChartMappingsTargetInfo with one entry per kept chart. After a successful
        /// OK, each series slot holds a fresh ColumnMapping carrying the user's target and source.
        /// </summary>
        public ChartMapping[] BaseChartMappings
        {
            get { return m_baseChartMappings; }
        }

        private ColumnMapping m_dateMapping;

        /// <summary>
        /// Null until OK succeeds; then it is the allTargets mapping chosen in the Date row, with
        /// its SourceName set to the chosen date column.
        /// </summary>
        public ColumnMapping DateMapping
        {
            get { return m_dateMapping; }
        }

        private string mappingTypeColumn = Properties.Resources.MappingType, targetColumn = Properties.Resources.Target, sourceColumn = Properties.Resources.Source;

        private Panel panelButtons;
        private Button buttonOK;
        private Button buttonCancel;
        private Panel panelMapping;
        private UltraGrid ultraGrid;
        private System.ComponentModel.IContainer components = null;

        public ChartMappingForm(List<string> pivotColumnNames, List<string> dateColumnNames, string excelTemplatePath, string templateDataSheetName, string templateChartSheetName)
        {
            InitializeComponent();

            // The order of these three calls matters: targets must exist before chart series can
            // be matched to them, and series slots must exist before sources are filled into them.
            GetAllTargetInfo(excelTemplatePath, templateDataSheetName);
            SetChartMappingsTargetInfo(excelTemplatePath, templateChartSheetName);
            SetChartMappingsSourceInfo(pivotColumnNames);

            // Create comboboxes
            BindableValueList allTargetsValueList = new BindableValueList(allTargets, string.Empty, "Name", "Index", ultraGrid);
            ValueList pivotSourcesList = new ValueList();
            ValueList dateSourcesList = new ValueList();
            foreach (string columnName in pivotColumnNames)
            {
                pivotSourcesList.ValueListItems.Add(columnName);
            }
            foreach (string columnName in dateColumnNames)
            {
                dateSourcesList.ValueListItems.Add(columnName);
            }

            // The lists go in before the table is bound, because the grid's InitializeLayout
            // handler looks them up by these indices and applies them to the columns and to the
            // Date row.
            ultraGrid.DisplayLayout.ValueLists.Insert(AllTargetsListIndex, allTargetsValueList);
            ultraGrid.DisplayLayout.ValueLists.Insert(PivotSourcesListIndex, pivotSourcesList);
            ultraGrid.DisplayLayout.ValueLists.Insert(DateSourcesListIndex, dateSourcesList);

            System.Data.DataTable mappingTable = GenerateMappingTable();
            ultraGrid.DataSource = mappingTable;

            // Sizes the form so every row shows without scrolling: the form's non-grid height is
            // kept, and the grid's share becomes the row count times the first row's height, plus
            // the header. A 300-high form with a 200-high grid has an excess of 100; six rows of
            // 20 and a 22 header give 100 + 120 + 22 = 242. Rows[0] always exists because of the
            // Date row.
            int verticalExcess = this.Size.Height - ultraGrid.Size.Height;
            int supposedHeight = ultraGrid.Rows[0].Height * ultraGrid.Rows.Count + ultraGrid.DisplayLayout.Bands[0].Columns[0].Header.Height + verticalExcess;

            // Outside the minimum and maximum heights the designer size is kept as it is rather
            // than clamped.
            if (supposedHeight <= this.MaximumSize.Height && supposedHeight >= this.MinimumSize.Height)
            {
                this.Size = new System.Drawing.Size(this.Size.Width, supposedHeight);
            }
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // buttonOK carries no DialogResult, since a form closes as soon as its button's result
            // is set; None keeps the form open until every row is mapped.
            this.DialogResult = System.Windows.Forms.DialogResult.None;
            if (!CheckAllMappingsCompleted()) { /* Leave this Form open */
            }
            else
            {
                int row = 0;
                // Row 0 is the Date row. Its target cell holds the allTargets Index, so parsing it
                // gives the list position. This mapping object is the one shared with allTargets,
                // and its SourceName is changed in place.
                m_dateMapping = allTargets[int.Parse(ultraGrid.Rows[row].Cells[targetColumn].Value.ToString())].Mapping;
                m_dateMapping.SourceName = ultraGrid.Rows[row].Cells[sourceColumn].Value.ToString();
                row++;
                // Walks charts and then their series in the order GenerateMappingTable created the
                // rows, so row always points at the grid row for slot [i][j].
                for (int i = 0; i < m_baseChartMappings.Length; ++i)
                {
                    for (int j = 0; j < m_baseChartMappings[i].ColumnMappings.Length; ++j)
                    {
                        // Each row gets its own copy, so two rows with the same target keep their own sources.
                        ColumnMapping target = allTargets[int.Parse(ultraGrid.Rows[row].Cells[targetColumn].Value.ToString())].Mapping;
                        // Only TargetName and OriginalColumnNumber are carried into the copy;
                        // NewColumnNumber is not set here.
                        m_baseChartMappings[i].ColumnMappings[j] = new ColumnMapping() { TargetName = target.TargetName, OriginalColumnNumber = target.OriginalColumnNumber };
                        m_baseChartMappings[i].ColumnMappings[j].SourceName = ultraGrid.Rows[row].Cells[sourceColumn].Value.ToString();
                        row++;
                    }
                }
                // Setting OK now closes the modal form, since every mapping has been written.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private void ultraGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Return either commits an open dropdown choice or, with no dropdown open, acts as
            // pressing OK. Marking the key handled keeps the grid from also acting on it.
            if (e.KeyCode == Keys.Return)
            {
                UltraGrid grid = (UltraGrid)sender;
                e.Handled = true;
                if (grid.ActiveCell.DroppedDown)
                {
                    grid.ActiveCell.DroppedDown = false;
                    // UpdateData writes the picked value through to the bound DataTable row.
                    grid.UpdateData();
                }
                else
                {
                    buttonOK_Click(buttonOK, new System.EventArgs());
                }
            }
        }

        private void ultraGrid_Enter(object sender, System.EventArgs e)
        {
            UltraGrid grid = (UltraGrid)sender;
            // On first focus no cell is active, so editing starts at the Date row's target cell;
            // later entries keep the user's position.
            if (grid.ActiveCell == null)
            {
                grid.Rows[0].Cells[targetColumn].Activate();
                grid.PerformAction(UltraGridAction.EnterEditMode);
            }
        }

        private void ultraGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            int idx;
            int row = 0;
            ValueList allTargetsList = ultraGrid.DisplayLayout.ValueLists[AllTargetsListIndex];
            ValueList pivotSourcesList = ultraGrid.DisplayLayout.ValueLists[PivotSourcesListIndex];
            ValueList dateSourcesList = ultraGrid.DisplayLayout.ValueLists[DateSourcesListIndex];

            // The label column is skipped by Tab and is read-only, so Tab moves only between
            // target and source cells.
            ultraGrid.DisplayLayout.Bands[0].Columns[mappingTypeColumn].TabStop = false;
            ultraGrid.DisplayLayout.Bands[0].Columns[mappingTypeColumn].CellActivation = Activation.NoEdit;

            ultraGrid.DisplayLayout.Bands[0].Columns[targetColumn].TabStop = true;
            // DropDownList limits cells to list entries. Target cells display a wrapper's Name but
            // store its Index.
            ultraGrid.DisplayLayout.Bands[0].Columns[targetColumn].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            ultraGrid.DisplayLayout.Bands[0].Columns[targetColumn].ValueList = allTargetsList;

            ultraGrid.DisplayLayout.Bands[0].Columns[sourceColumn].TabStop = true;
            ultraGrid.DisplayLayout.Bands[0].Columns[sourceColumn].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            ultraGrid.DisplayLayout.Bands[0].Columns[sourceColumn].ValueList = pivotSourcesList;

            // The Date row overrides the column-wide pivot list with the date columns. When there
            // is exactly one date column, it is chosen for the user.
            ultraGrid.Rows[row].Cells[sourceColumn].ValueList = dateSourcesList;
            if (dateSourcesList.ValueListItems.Count == 1)
            {
                ultraGrid.Rows[row].Cells[sourceColumn].Value = dateSourcesList.ValueListItems[0].DataValue;
            }

            row++;
            for (int i = 0; i < m_baseChartMappings.Length; ++i)
            {
                for (int j = 0; j < m_baseChartMappings[i].ColumnMappings.Length; ++j)
                {
                    // Prefills only where a name matches an entry in the list; otherwise the cell
                    // stays empty for the user to choose.
                    // A series whose name matched no target has a null slot and stays empty.
                    idx = GetValueListIndex(allTargetsList, m_baseChartMappings[i].ColumnMappings[j]?.TargetName);
                    if (idx >= 0)
                    {
                        // The stored value is the list item's DataValue, which is the allTargets
                        // Index, not the name. With duplicate names, the first list entry wins.
                        ultraGrid.Rows[row].Cells[targetColumn].Value = allTargetsList.ValueListItems[idx].DataValue;
                    }
                    idx = GetValueListIndex(pivotSourcesList, m_baseChartMappings[i].ColumnMappings[j]?.SourceName);
                    if (idx >= 0)
                    {
                        ultraGrid.Rows[row].Cells[sourceColumn].Value = pivotSourcesList.ValueListItems[idx].DataValue;
                    }
                    row++;
                }
            }
        }

        /// <summary>
        /// Checks rows in table order and stops at the first empty target or source. CellMapped has
        /// already activated that cell and opened its dropdown, so the user lands on the missing
        /// choice; within a row, the target is checked before the source.
        /// </summary>
        private bool CheckAllMappingsCompleted()
        {
            int row = 0;
            if (!CellMapped(ultraGrid.Rows[row].Cells[targetColumn]) || !CellMapped(ultraGrid.Rows[row].Cells[sourceColumn]))
            {
                return false;
            }
            row++;
            for (int i = 0; i < m_baseChartMappings.Length; ++i)
            {
                for (int j = 0; j < m_baseChartMappings[i].ColumnMappings.Length; ++j)
                {
                    if (!CellMapped(ultraGrid.Rows[row].Cells[targetColumn]) || !CellMapped(ultraGrid.Rows[row].Cells[sourceColumn]))
                    {
                        return false;
                    }
                    row++;
                }
            }
            return true;
        }

        private bool CellMapped(UltraGridCell cell)
        {
            // Text, the displayed value, is tested. An empty cell is activated and its dropdown
            // opened as a side effect before false is returned.
            if (string.IsNullOrEmpty(cell.Text))
            {
                cell.Activate();
                cell.DroppedDown = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the position of the first item whose display text equals name, ignoring case
        /// under the current culture, or -1 for a null or empty name or for no match. For example,
        /// "sales" finds an item shown as "Sales".
        /// </summary>
        private int GetValueListIndex(ValueList valueList, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return -1;
            }
            for (int i = 0; i < valueList.ValueListItems.Count; ++i)
            {
                if (name.Equals(valueList.ValueListItems[i].DisplayText, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Every shared-string cell on the data sheet, in any row, becomes a candidate target.
        /// Index is its position in allTargets.
        /// </summary>
        private void GetAllTargetInfo(string excelTemplatePath, string dataSheetName)
        {
            // Open excel template
            using (SpreadsheetDocument xlTemplate = SpreadsheetDocument.Open(excelTemplatePath, false))
            {
                // Retrieve shared strings of ExcelFile WorkbookPart
                SharedStringItem[] sharedStrings = xlTemplate.WorkbookPart.SharedStringTablePart.SharedStringTable.Descendants<SharedStringItem>().ToArray();
                
                // Retrieve dataSheet in ExcelFile matching dataSheetName
                string relationshipId = xlTemplate.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name.Value.Equals(dataSheetName)).First().Id;
                // The sheet was found by exact, case-sensitive name, and First throws when no
                // sheet matches. Its Id is a relationship id, which resolves here to the worksheet
                // part.
                WorksheetPart dataWorksheetPart = (WorksheetPart)xlTemplate.WorkbookPart.GetPartById(relationshipId);
                
                // Retrieve all Rows (with cells) in dataSheet
                IEnumerable<Row> rows = dataWorksheetPart.Worksheet.Descendants<Row>();
                
                List<Cell> cells;
                ColumnMapping cm;
                allTargets = new List<MappingWrapper>();
                foreach (Row row in rows)
                {
                    cells = new List<Cell>(row.Descendants<Cell>());
                    // Look for cells where the value is inside the Shared String Table
                    for (int column = 0; column < cells.Count; column++)
                    {
                        // Only cells typed as shared strings that have a value count; numbers and
                        // inline strings are skipped. The cell value is then an index into the
                        // shared string table, so a value of "3" reads sharedStrings[3].
                        if (cells[column].CellValue != null && cells[column].DataType != null && cells[column].DataType.HasValue && cells[column].DataType.Value == CellValues.SharedString)
                        {
                            cm = new ColumnMapping();
                            cm.TargetName = sharedStrings[int.Parse(cells[column].CellValue.Text)].InnerText;
                            cm.OriginalColumnNumber = ExcelUtil.GetColumnNumber(cells[column].CellReference);
                            // Index is the count before the add, so it equals the new entry's
                            // position.
                            allTargets.Add(new MappingWrapper(cm, allTargets.Count));
                        }
                    }
                }
            }
        }

        private void SetChartMappingsTargetInfo(string excelTemplatePath, string chartSheetName)
        {
            // Open excel template
            using (SpreadsheetDocument xlTemplate = SpreadsheetDocument.Open(excelTemplatePath, false))
            {    
                // Retrieve chartSheet in ExcelFile matching chartSheetName
                string relationshipId = xlTemplate.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name.Value.Equals(chartSheetName)).First().Id;
                WorksheetPart worksheetPart = (WorksheetPart)xlTemplate.WorkbookPart.GetPartById(relationshipId);
                // Without a drawings part or chart parts, the array is empty and the grid has only
                // the Date row.
                if (worksheetPart.DrawingsPart == null || worksheetPart.DrawingsPart.ChartParts.Count() <= 0)
                {
                    /* No charts, return */
                    m_baseChartMappings = new ChartMapping[0];
                    return;
                }

                // Retrieve chart for each ChartPart in dataSheetPart.DrawingsPart.ChartParts, then retrieve each serieses and insert new ChartMapping
                m_baseChartMappings = new ChartMapping[worksheetPart.DrawingsPart.ChartParts.Count()];
                int index = 0;
                foreach (ChartPart chartPart in worksheetPart.DrawingsPart.ChartParts)
                {
                    Chart chart = chartPart.ChartSpace.Descendants<Chart>().FirstOrDefault();

                    if (chart == null)
                    {
                        continue;
                    }
                    ChartMapping currentChartMapping = new ChartMapping();
                    // Only line-chart series get slots; other series types in the chart are
                    // ignored. Slots start out null.
                    currentChartMapping.ColumnMappings = new ColumnMapping[chart.Descendants<LineChartSeries>().Count()];

                    // Retrieve name of each series and map it to a corresponding row in allTargets
                    bool performRemove = true;
                    int i = 0;
                    foreach (LineChartSeries serie in chart.Descendants<LineChartSeries>())
                    {
                        // The series name comes from the first cached point of its string
                        // reference, and the first allTargets entry with that name, ignoring case,
                        // wins. The slot holds that same Mapping object, not a copy, so later
                        // SourceName changes also show in allTargets.
                        string target = serie.SeriesText.StringReference.StringCache.Descendants<StringPoint>().First().NumericValue.Text;
                        foreach (MappingWrapper mw in allTargets)
                        {
                            if (mw.Mapping.TargetName.Equals(target, System.StringComparison.CurrentCultureIgnoreCase))
                            {
                                currentChartMapping.ColumnMappings[i] = mw.Mapping;
                                performRemove = false;
                                break;
                            }
                        }
                        i++;
                    }

                    // A chart with no series that matched a target is dropped: the array shrinks
                    // by one, keeping the entries before index, and index steps back so the next
                    // chart reuses the slot. With three charts where the second matches nothing,
                    // the array becomes length 2 and the third chart lands at position 1.
                    if (performRemove)
                    {
                        // Remove this chart mapping
                        ChartMapping[] tempChartMappingArray = new ChartMapping[m_baseChartMappings.Length - 1];
                        for (int j = 0; j < index; j++)
                        {
                            tempChartMappingArray[j] = m_baseChartMappings[j];
                        }
                        m_baseChartMappings = tempChartMappingArray;
                        index--;
                    }
                    else
                    {
                        m_baseChartMappings[index] = currentChartMapping;
                    }
                    index++;
                }
            }
        }

        private void SetChartMappingsSourceInfo(List<string> sourceColumnNames)
        {
            foreach (ChartMapping cm in m_baseChartMappings)
            {
                foreach (ColumnMapping columnMapping in cm.ColumnMappings)
                {
                    if (columnMapping == null)
                    {
                        continue;
                    }
                    else
                        foreach (string sourceColumnName in sourceColumnNames)
                        {
                            // Each matched series gets the pivot column of the same name, ignoring
                            // case; null slots are skipped. No break follows a match, so when two
                            // names differ only in case, the last one wins. Because slots share
                            // objects with allTargets, this also sets SourceName there.
                            if (sourceColumnName.Equals(columnMapping.TargetName, System.StringComparison.CurrentCultureIgnoreCase))
                            {
                                columnMapping.SourceName = sourceColumnName;
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Column keys are the resource strings in mappingTypeColumn, targetColumn and
        /// sourceColumn, and the grid code looks them up by the same keys. One row is added per
        /// series slot, including null ones, so the row count matches the loops that read the grid.
        /// </summary>
        private System.Data.DataTable GenerateMappingTable()
        {
            System.Data.DataTable mappingTable = new System.Data.DataTable();
            mappingTable.Columns.Add(mappingTypeColumn, typeof(string));
            mappingTable.Columns.Add(targetColumn, typeof(string));
            mappingTable.Columns.Add(sourceColumn, typeof(string));

            // Add row for Date first
            System.Data.DataRow row = mappingTable.NewRow();
            row[mappingTypeColumn] = "Date";
            mappingTable.Rows.Add(row);

            // Add rows for each chart
            for (int i = 0; i < m_baseChartMappings.Length; ++i)
            {
                for (int j = 0; j < m_baseChartMappings[i].ColumnMappings.Length; ++j)
                {
                    row = mappingTable.NewRow();
                    // Labels are 1-based: two charts with 2 and 3 series give rows Date, Chart 1,
                    // Chart 1, Chart 2, Chart 2, Chart 2. Target and source cells start empty and
                    // are prefilled by ultraGrid_InitializeLayout.
                    row[mappingTypeColumn] = "Chart " + (i + 1);
                    mappingTable.Rows.Add(row);
                }
            }
            return mappingTable;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not on the finalizer
            // path where disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartMappingForm));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelMapping = new System.Windows.Forms.Panel();
            this.ultraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.panelButtons.SuspendLayout();
            this.panelMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonCancel);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // panelMapping
            // 
            this.panelMapping.Controls.Add(this.ultraGrid);
            resources.ApplyResources(this.panelMapping, "panelMapping");
            this.panelMapping.Name = "panelMapping";
            // 
            // ultraGrid
            // 
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance5.FontData, "appearance5.FontData");
            resources.ApplyResources(appearance5, "appearance5");
            appearance5.ForceApplyResources = "FontData|";
            this.ultraGrid.DisplayLayout.Appearance = appearance5;
            this.ultraGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ultraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance6.BorderColor = System.Drawing.Color.Silver;
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            resources.ApplyResources(appearance6.FontData, "appearance6.FontData");
            resources.ApplyResources(appearance6, "appearance6");
            appearance6.ForceApplyResources = "FontData|";
            this.ultraGrid.DisplayLayout.Override.CellAppearance = appearance6;
            this.ultraGrid.DisplayLayout.Override.CellPadding = 0;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            resources.ApplyResources(appearance7, "appearance7");
            resources.ApplyResources(appearance7.FontData, "appearance7.FontData");
            appearance7.ForceApplyResources = "FontData|";
            this.ultraGrid.DisplayLayout.Override.HeaderAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            resources.ApplyResources(appearance8.FontData, "appearance8.FontData");
            resources.ApplyResources(appearance8, "appearance8");
            appearance8.ForceApplyResources = "FontData|";
            this.ultraGrid.DisplayLayout.Override.RowAppearance = appearance8;
            this.ultraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid.DisplayLayout.Override.SelectTypeGroupByRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid.DisplayLayout.RowSelectorImages.ActiveAndDataChangedImage = ((System.Drawing.Image)(resources.GetObject("ultraGrid.DisplayLayout.RowSelectorImages.ActiveAndDataChangedImage")));
            this.ultraGrid.DisplayLayout.RowSelectorImages.DataChangedImage = ((System.Drawing.Image)(resources.GetObject("ultraGrid.DisplayLayout.RowSelectorImages.DataChangedImage")));
            this.ultraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControlOnLastCell;
            resources.ApplyResources(this.ultraGrid, "ultraGrid");
            this.ultraGrid.Name = "ultraGrid";
            this.ultraGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid_InitializeLayout);
            this.ultraGrid.Enter += new System.EventHandler(this.ultraGrid_Enter);
            this.ultraGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraGrid_KeyDown);
            // 
            // ChartMappingForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelMapping);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.Name = "ChartMappingForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.panelButtons.ResumeLayout(false);
            this.panelMapping.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
