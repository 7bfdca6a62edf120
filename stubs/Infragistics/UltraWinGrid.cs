// Stand-in for Infragistics' UltraGrid, which no package registry serves: a DataGridView that binds a
// DataTable and shows drop-down cells from value lists, with only the members PrintReady calls.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public enum AutoFitStyle { None, ResizeAllColumns }

    public enum SelectType { Default, None, Single, Extended }

    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }

    public enum ScrollStyle { Deferred, Immediate }

    public enum TabNavigation { NextCell, NextControl, NextControlOnLastCell }

    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }

    public enum ColumnStyle { Default, Edit, DropDownList }

    public enum UltraGridAction { EnterEditMode, ExitEditMode }

    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout)
        {
            Layout = layout;
        }

        public UltraGridLayout Layout { get; }
    }

    /// <summary>A grid bound to a DataTable; columns and cells with a value list drop down.</summary>
    public class UltraGrid : DataGridView
    {
        public UltraGrid()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            EditMode = DataGridViewEditMode.EditOnEnter;
            // a value that no drop-down item holds shows as empty instead of raising an error box
            DataError += (sender, e) => e.ThrowException = false;
            // a choice made in a drop-down is the cell's value at once
            CurrentCellDirtyStateChanged += (sender, e) =>
            {
                if (IsCurrentCellDirty && CurrentCell is DataGridViewComboBoxCell)
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            // so is a clicked choice that the drop-down showed as chosen already, which makes no dirty cell
            EditingControlShowing += (sender, e) =>
            {
                ComboBox comboBox = e.Control as ComboBox;
                if (comboBox != null)
                {
                    comboBox.SelectionChangeCommitted -= CommitChoice;
                    comboBox.SelectionChangeCommitted += CommitChoice;
                }
            };
            DisplayLayout = new UltraGridLayout(this);
            Rows = new RowsCollection(this);
        }

        public event InitializeLayoutEventHandler InitializeLayout;

        private void CommitChoice(object sender, EventArgs e)
        {
            CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        public UltraGridLayout DisplayLayout { get; }

        public new RowsCollection Rows { get; }

        /// <summary>Binds the table, one text column per table column, then raises InitializeLayout.</summary>
        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                Columns.Clear();
                CellValueLists.Clear();
                DisplayLayout.Bands[0].Columns.Clear();
                // This stub binds only a DataTable: any other source fails on this cast, and null
                // throws too, while UltraGrid binds other list sources and accepts null to unbind.
                foreach (DataColumn dataColumn in ((DataTable)value).Columns)
                    Columns.Add(new DataGridViewTextBoxColumn() { Name = dataColumn.ColumnName, HeaderText = dataColumn.ColumnName, DataPropertyName = dataColumn.ColumnName });
                base.DataSource = value;
                InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(DisplayLayout));
            }
        }

        /// <summary>Value lists of single cells; they are given again whenever the grid rebuilds its rows.</summary>
        internal Dictionary<Tuple<int, string>, ValueList> CellValueLists { get; } = new Dictionary<Tuple<int, string>, ValueList>();

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            foreach (KeyValuePair<Tuple<int, string>, ValueList> cellValueList in CellValueLists.ToList())
                if (cellValueList.Key.Item1 < base.Rows.Count && !(base.Rows[cellValueList.Key.Item1].Cells[cellValueList.Key.Item2].Tag is ValueList))
                    new UltraGridCell(this, cellValueList.Key.Item1, cellValueList.Key.Item2).ValueList = cellValueList.Value;
        }

        public UltraGridCell ActiveCell
        {
            get { return CurrentCell == null ? null : new UltraGridCell(this, CurrentCell.RowIndex, Columns[CurrentCell.ColumnIndex].Name); }
        }

        /// <summary>Commits the edited cell to the bound table.</summary>
        public void UpdateData()
        {
            EndEdit();
            if (BindingContext != null && base.DataSource != null)
                BindingContext[base.DataSource].EndCurrentEdit();
        }

        public void PerformAction(UltraGridAction action)
        {
            if (action == UltraGridAction.EnterEditMode)
                BeginEdit(true);
            else
                EndEdit();
        }

        /// <summary>The texts a drop-down shows; the grid's cells hold the chosen text.</summary>
        internal static List<string> Choices(ValueList valueList)
        {
            return valueList.ValueListItems.Select(item => item.DisplayText).ToList();
        }

        /// <summary>The value list of a cell: its own, else its column's; null for a text cell.</summary>
        internal ValueList ValueListOf(int rowIndex, string key)
        {
            ValueList valueList;
            return CellValueLists.TryGetValue(Tuple.Create(rowIndex, key), out valueList) ? valueList : DisplayLayout.Bands[0].Columns[key].ValueListOrNull;
        }
    }

    public class RowsCollection
    {
        private readonly UltraGrid grid;

        internal RowsCollection(UltraGrid grid)
        {
            this.grid = grid;
        }

        public int Count => ((DataGridView)grid).Rows.Count;

        /// <summary>
        /// Each read builds a new wrapper that holds only the grid and the index, so two reads of
        /// one row give different objects, unlike UltraGrid's lasting row objects.
        /// </summary>
        public UltraGridRow this[int index] => new UltraGridRow(grid, index);
    }

    public class UltraGridRow
    {
        private readonly UltraGrid grid;
        private readonly int index;

        internal UltraGridRow(UltraGrid grid, int index)
        {
            this.grid = grid;
            this.index = index;
        }

        public int Height => ((DataGridView)grid).Rows[index].Height;

        public CellsCollection Cells => new CellsCollection(grid, index);
    }

    public class CellsCollection
    {
        private readonly UltraGrid grid;
        private readonly int rowIndex;

        internal CellsCollection(UltraGrid grid, int rowIndex)
        {
            this.grid = grid;
            this.rowIndex = rowIndex;
        }

        public UltraGridCell this[string key] => new UltraGridCell(grid, rowIndex, key);
    }

    public class UltraGridCell
    {
        private readonly UltraGrid grid;
        private readonly int rowIndex;
        private readonly string key;

        internal UltraGridCell(UltraGrid grid, int rowIndex, string key)
        {
            this.grid = grid;
            this.rowIndex = rowIndex;
            this.key = key;
        }

        private DataGridViewCell Cell => ((DataGridView)grid).Rows[rowIndex].Cells[key];

        /// <summary>The value: a drop-down cell gives the data value of the item whose text it shows.</summary>
        public object Value
        {
            get
            {
                ValueList valueList = grid.ValueListOf(rowIndex, key);
                ValueListItem item = valueList == null ? null : valueList.ValueListItems.FirstOrDefault(listItem => listItem.DisplayText == Text);
                return item != null ? item.DataValue : Cell.Value;
            }
            set
            {
                ValueList valueList = grid.ValueListOf(rowIndex, key);
                ValueListItem item = valueList == null ? null : valueList.ValueListItems.FirstOrDefault(listItem => Convert.ToString(listItem.DataValue) == Convert.ToString(value));
                // UltraGrid keeps the item's DataValue in the bound row, but this stub stores the
                // item's DisplayText, so the table holds text and the getter maps it back; with an
                // item of data value 5 and text "Five", setting 5 stores "Five" and reading gives
                // 5, and a value that matches no item is stored as its string.
                Cell.Value = item != null ? item.DisplayText : valueList != null ? Convert.ToString(value) : value;
            }
        }

        /// <summary>The text shown.</summary>
        public string Text
        {
            get { return Convert.ToString(Cell.Value); }
        }

        /// <summary>Gives this one cell its own drop-down choices.</summary>
        public ValueList ValueList
        {
            set
            {
                object cellValue = Cell.Value;
                grid.CellValueLists[Tuple.Create(rowIndex, key)] = value;
                ((DataGridView)grid).Rows[rowIndex].Cells[key] = new DataGridViewComboBoxCell() { DataSource = UltraGrid.Choices(value) };
                Cell.Tag = value;
                Cell.Value = cellValue;
            }
        }

        public void Activate()
        {
            grid.CurrentCell = Cell;
        }

        public bool DroppedDown
        {
            get
            {
                ComboBox comboBox = grid.EditingControl as ComboBox;
                return grid.CurrentCell == Cell && comboBox != null && comboBox.DroppedDown;
            }
            set
            {
                if (value)
                {
                    Activate();
                    grid.BeginEdit(true);
                }
                ComboBox comboBox = grid.EditingControl as ComboBox;
                if (comboBox != null)
                    comboBox.DroppedDown = value;
            }
        }
    }

    public class UltraGridLayout
    {
        private readonly UltraGrid grid;
        private Appearance appearance;
        private AutoFitStyle autoFitStyle;
        private UIElementBorderStyle borderStyle;

        internal UltraGridLayout(UltraGrid grid)
        {
            this.grid = grid;
            Override = new UltraGridOverride(grid);
            Bands = new List<UltraGridBand>() { new UltraGridBand(grid) };
        }

        public Appearance Appearance
        {
            get { return appearance; }
            set
            {
                appearance = value;
                grid.BackgroundColor = value.BackColor;
            }
        }

        public AutoFitStyle AutoFitStyle
        {
            get { return autoFitStyle; }
            set
            {
                autoFitStyle = value;
                grid.AutoSizeColumnsMode = value == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            }
        }

        public UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                grid.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public UltraGridOverride Override { get; }

        public RowSelectorImages RowSelectorImages { get; } = new RowSelectorImages();

        /// <summary>
        /// ScrollBounds, ScrollStyle and TabNavigation are only kept in this stub, while UltraGrid
        /// acts on them.
        /// </summary>
        public ScrollBounds ScrollBounds { get; set; }

        public ScrollStyle ScrollStyle { get; set; }

        public TabNavigation TabNavigation { get; set; }

        public List<ValueList> ValueLists { get; } = new List<ValueList>();

        public List<UltraGridBand> Bands { get; }
    }

    public class RowSelectorImages
    {
        public Image ActiveAndDataChangedImage { get; set; }

        public Image DataChangedImage { get; set; }
    }

    public class UltraGridOverride
    {
        private readonly UltraGrid grid;
        private Appearance cellAppearance;
        private DefaultableBoolean rowSelectors;

        internal UltraGridOverride(UltraGrid grid)
        {
            this.grid = grid;
        }

        public Appearance CellAppearance
        {
            get { return cellAppearance; }
            set
            {
                cellAppearance = value;
                grid.GridColor = value.BorderColor;
            }
        }

        /// <summary>
        /// CellPadding, the header and row appearances and the four SelectType settings are only
        /// kept in this stub and change nothing on screen, whereas UltraGrid applies them.
        /// </summary>
        public int CellPadding { get; set; }

        public Appearance HeaderAppearance { get; set; }

        public Appearance RowAppearance { get; set; }

        public DefaultableBoolean RowSelectors
        {
            get { return rowSelectors; }
            set
            {
                rowSelectors = value;
                grid.RowHeadersVisible = value != DefaultableBoolean.False;
            }
        }

        public SelectType SelectTypeCell { get; set; }

        public SelectType SelectTypeCol { get; set; }

        public SelectType SelectTypeGroupByRow { get; set; }

        public SelectType SelectTypeRow { get; set; }
    }

    public class UltraGridBand
    {
        internal UltraGridBand(UltraGrid grid)
        {
            Columns = new ColumnsCollection(grid);
        }

        public ColumnsCollection Columns { get; }
    }

    public class ColumnsCollection
    {
        private readonly UltraGrid grid;
        private readonly Dictionary<string, UltraGridColumn> columns = new Dictionary<string, UltraGridColumn>();

        internal ColumnsCollection(UltraGrid grid)
        {
            this.grid = grid;
        }

        public UltraGridColumn this[string key]
        {
            get
            {
                UltraGridColumn column;
                if (!columns.TryGetValue(key, out column))
                    columns[key] = column = new UltraGridColumn(grid, key);
                return column;
            }
        }

        public UltraGridColumn this[int index] => this[grid.Columns[index].Name];

        internal void Clear()
        {
            columns.Clear();
        }
    }

    public class UltraGridColumn
    {
        private readonly UltraGrid grid;
        private readonly string key;
        private Activation cellActivation;

        internal UltraGridColumn(UltraGrid grid, string key)
        {
            this.grid = grid;
            this.key = key;
            Header = new ColumnHeader(grid);
        }

        internal DataGridViewColumn GridColumn => grid.Columns[key];

        public ColumnHeader Header { get; }

        /// <summary>
        /// TabStop and Style are only kept in this stub, while UltraGrid uses them for tabbing and
        /// for the cell editor.
        /// </summary>
        public bool TabStop { get; set; }

        public ColumnStyle Style { get; set; }

        public Activation CellActivation
        {
            get { return cellActivation; }
            set
            {
                cellActivation = value;
                // Only NoEdit and Disabled make the column read-only here, so an ActivateOnly
                // column stays editable, while UltraGrid lets such cells be activated but not
                // edited.
                GridColumn.ReadOnly = value == Activation.NoEdit || value == Activation.Disabled;
            }
        }

        internal ValueList ValueListOrNull { get; private set; }

        /// <summary>Makes every cell of the column a drop-down of the list's items.</summary>
        public ValueList ValueList
        {
            set
            {
                // In this stub the property has no getter, and setting null throws when the
                // choices are built, while UltraGrid can read the list back and takes null to
                // remove it.
                ValueListOrNull = value;
                DataGridViewColumn textColumn = GridColumn;
                DataGridViewComboBoxColumn comboBoxColumn = new DataGridViewComboBoxColumn()
                {
                    Name = textColumn.Name,
                    HeaderText = textColumn.HeaderText,
                    DataPropertyName = textColumn.DataPropertyName,
                    ReadOnly = textColumn.ReadOnly,
                    DataSource = UltraGrid.Choices(value)
                };
                int index = textColumn.Index;
                grid.Columns.RemoveAt(index);
                grid.Columns.Insert(index, comboBoxColumn);
            }
        }
    }

    public class ColumnHeader
    {
        private readonly UltraGrid grid;

        internal ColumnHeader(UltraGrid grid)
        {
            this.grid = grid;
        }

        public int Height => grid.ColumnHeadersHeight;
    }
}
