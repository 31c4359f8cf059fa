// Stand-in for the Telerik WinForms controls: the grid's data model (template, columns, rows, cells), its cell
// and row elements and its event data. RadGridView (Grid.cs) shows it through a WinForms DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>How columns share the grid's width.</summary>
    public enum GridViewAutoSizeColumnsMode
    {
        None,
        Fill
    }

    /// <summary>An element that can draw a border.</summary>
    public class LightVisualElement : VisualElement
    {
        public static readonly RadProperty DrawBorderProperty = new RadProperty("DrawBorder");

        public bool DrawBorder { get; set; } = true;

        public override void ResetValue(RadProperty property, ValueResetFlags flags)
        {
            if (property == DrawBorderProperty)
            {
                DrawBorder = true;
            }
            base.ResetValue(property, flags);
        }
    }

    /// <summary>The +/- sign that expands and collapses a row.</summary>
    public class ExpanderItem : LightVisualElement
    {
        public enum SignStyles
        {
            PlusMinus,
            Triangle
        }

        public GradientStyles SignGradientStyle { get; set; }
        public bool DrawSignFill { get; set; } = true;
        public bool DrawSignBorder { get; set; } = true;
        public SignStyles SignStyle { get; set; }
        public float SignWidth { get; set; } = 1f;
        public Size SignSize { get; set; } = new Size(9, 9);
    }

    /// <summary>A grid cell as it is painted; made afresh for each paint.</summary>
    public class GridCellElement : LightVisualElement
    {
        internal GridCellElement(int columnIndex)
        {
            ColumnIndex = columnIndex;
        }

        public int ColumnIndex { get; }
    }

    /// <summary>A data cell; in the first column of a row with children it has the expander.</summary>
    public class GridDataCellElement : GridCellElement
    {
        internal GridDataCellElement(int columnIndex, bool hasExpander) : base(columnIndex)
        {
            ExpanderItem = hasExpander ? new ExpanderItem() : null;
        }

        public ExpanderItem ExpanderItem { get; }
    }

    /// <summary>The expander cell of a group row (there is no grouping here, so none is made).</summary>
    public class GridGroupExpanderCellElement : GridCellElement
    {
        internal GridGroupExpanderCellElement(int columnIndex) : base(columnIndex)
        {
        }

        public ExpanderItem Expander { get; } = new ExpanderItem();
    }

    /// <summary>A grid row as it is laid out.</summary>
    public class GridRowElement : VisualElement
    {
        internal GridRowElement(GridViewRowInfo rowInfo, Font font)
        {
            RowInfo = rowInfo;
            DefaultFont = font;
        }

        public GridViewRowInfo RowInfo { get; }
    }

    public class CellFormattingEventArgs : EventArgs
    {
        internal CellFormattingEventArgs(GridCellElement cellElement, GridViewRowInfo row)
        {
            CellElement = cellElement;
            Row = row;
        }

        public GridCellElement CellElement { get; }
        public GridViewRowInfo Row { get; }

        public int ColumnIndex
        {
            get { return CellElement.ColumnIndex; }
        }
    }

    public delegate void CellFormattingEventHandler(object sender, CellFormattingEventArgs e);

    public class RowFormattingEventArgs : EventArgs
    {
        internal RowFormattingEventArgs(GridRowElement rowElement)
        {
            RowElement = rowElement;
        }

        public GridRowElement RowElement { get; }
    }

    public delegate void RowFormattingEventHandler(object sender, RowFormattingEventArgs e);

    /// <summary>Data of a cell event; RowIndex is the row's index in Rows.</summary>
    public class GridViewCellEventArgs : EventArgs
    {
        internal GridViewCellEventArgs(GridViewRowInfo row, GridViewDataColumn column)
        {
            Row = row;
            Column = column;
        }

        public GridViewRowInfo Row { get; }
        public GridViewDataColumn Column { get; }

        public int RowIndex
        {
            get { return Row.Owner == null ? -1 : Row.Owner.Rows.IndexOf(Row); }
        }

        public int ColumnIndex
        {
            get { return Column.Index; }
        }
    }

    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);

    /// <summary>Data of a cell event that may be cancelled.</summary>
    public class GridViewCellCancelEventArgs : CancelEventArgs
    {
    }

    public delegate void GridViewCellCancelEventHandler(object sender, GridViewCellCancelEventArgs e);

    public class CurrentCellChangedEventArgs : EventArgs
    {
    }

    public delegate void CurrentCellChangedEventHandler(object sender, CurrentCellChangedEventArgs e);

    /// <summary>The text editor of a grid cell; Value is the text it shows.</summary>
    public class RadTextBoxEditor
    {
        private readonly TextBox textBox;

        internal RadTextBoxEditor(TextBox textBox)
        {
            this.textBox = textBox;
        }

        public object Value
        {
            get { return textBox.Text; }
            set { textBox.Text = value == null ? "" : value.ToString(); }
        }
    }

    /// <summary>A grid column.</summary>
    public class GridViewDataColumn
    {
        private string name = "";
        private int width = 100;
        internal GridViewColumnCollection Owner;
        internal readonly DataGridViewColumn ViewColumn;

        internal GridViewDataColumn(DataGridViewColumn viewColumn)
        {
            ViewColumn = viewColumn;
            ViewColumn.Width = width;
            ViewColumn.FillWeight = width;
        }

        public string Name
        {
            get { return name; }
            set { name = value; ViewColumn.Name = value; }
        }

        public string HeaderText
        {
            get { return ViewColumn.HeaderText; }
            set { ViewColumn.HeaderText = value; }
        }

        /// <summary>The width; in Fill mode it is the column's share of the grid's width.</summary>
        public int Width
        {
            get { return width; }
            set
            {
                width = value;
                ViewColumn.FillWeight = Math.Max(1, value);
                ViewColumn.Width = Math.Max(ViewColumn.MinimumWidth, value);
            }
        }

        public bool IsVisible
        {
            get { return ViewColumn.Visible; }
            set { ViewColumn.Visible = value; }
        }

        /// <summary>Widest the column may be; 0 means no limit.</summary>
        public int MaxWidth { get; set; }

        public int Index
        {
            get { return Owner == null ? -1 : Owner.IndexOf(this); }
        }
    }

    /// <summary>A column of text cells.</summary>
    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        private bool multiline;

        public GridViewTextBoxColumn() : base(new DataGridViewTextBoxColumn())
        {
        }

        public bool AutoEllipsis { get; set; } = true;

        public int MaxLength
        {
            get { return ((DataGridViewTextBoxColumn)ViewColumn).MaxInputLength; }
            set { ((DataGridViewTextBoxColumn)ViewColumn).MaxInputLength = value; }
        }

        /// <summary>Whether the editor takes several lines (Shift+Enter starts a new line).</summary>
        public bool Multiline
        {
            get { return multiline; }
            set { multiline = value; }
        }

        public bool WrapText
        {
            get { return ViewColumn.DefaultCellStyle.WrapMode == DataGridViewTriState.True; }
            set { ViewColumn.DefaultCellStyle.WrapMode = value ? DataGridViewTriState.True : DataGridViewTriState.NotSet; }
        }
    }

    /// <summary>A column whose cells are picked from a list (DataSource); the cell value is the picked entry.</summary>
    public class GridViewComboBoxColumn : GridViewDataColumn
    {
        private object dataSource;

        public GridViewComboBoxColumn() : base(new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing, FlatStyle = FlatStyle.Flat })
        {
        }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                DataGridViewComboBoxColumn column = (DataGridViewComboBoxColumn)ViewColumn;
                column.Items.Clear();
                if (value is IEnumerable entries)
                {
                    foreach (object entry in entries)
                    {
                        column.Items.Add(entry);
                    }
                }
            }
        }

        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
    }

    /// <summary>The columns of a grid, in display order; the grid rebuilds its view when they change.</summary>
    public class GridViewColumnCollection : Collection<GridViewDataColumn>
    {
        internal Action Changed;

        public GridViewDataColumn this[string name]
        {
            get
            {
                foreach (GridViewDataColumn column in this)
                {
                    if (column.Name == name)
                    {
                        return column;
                    }
                }
                return null;
            }
        }

        public void AddRange(params GridViewDataColumn[] columns)
        {
            foreach (GridViewDataColumn column in columns)
            {
                column.Owner = this;
                Items.Add(column);
            }
            Changed?.Invoke();
        }

        protected override void InsertItem(int index, GridViewDataColumn item)
        {
            item.Owner = this;
            base.InsertItem(index, item);
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            Changed?.Invoke();
        }
    }

    /// <summary>The settings and columns of the grid's rows.</summary>
    public class GridViewTemplate
    {
        private readonly DataGridView view;

        internal GridViewTemplate(DataGridView view)
        {
            this.view = view;
        }

        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

        // Grouping, filtering, column menus and the new-row line are not offered by the stand-in grid; these keep
        // the settings as given.
        public bool AllowAddNewRow { get; set; }
        public bool AllowCellContextMenu { get; set; }
        public bool AllowColumnChooser { get; set; }
        public bool AllowColumnHeaderContextMenu { get; set; }
        public bool AllowDeleteRow { get; set; }
        public bool AllowDragToGroup { get; set; }
        public bool AutoExpandGroups { get; set; }
        public bool EnableCustomGrouping { get; set; }
        public bool ShowFilteringRow { get; set; }

        public bool AllowColumnReorder
        {
            get { return view.AllowUserToOrderColumns; }
            set { view.AllowUserToOrderColumns = value; }
        }

        public bool ShowRowHeaderColumn
        {
            get { return view.RowHeadersVisible; }
            set { view.RowHeadersVisible = value; }
        }

        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get { return view.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill ? GridViewAutoSizeColumnsMode.Fill : GridViewAutoSizeColumnsMode.None; }
            set
            {
                view.AutoSizeColumnsMode = value == GridViewAutoSizeColumnsMode.Fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                view.ScrollBars = value == GridViewAutoSizeColumnsMode.Fill ? ScrollBars.Vertical : ScrollBars.Both;
            }
        }

        /// <summary>Whether a header click sorts; the outline keeps its own order, so it is applied per column.</summary>
        public bool EnableSorting { get; set; } = true;
    }

    /// <summary>The relations of a grid; a self reference makes rows the children of other rows.</summary>
    public class GridViewRelationCollection
    {
        internal string KeyColumn;
        internal string ParentColumn;
        internal Action Changed;

        /// <summary>A row whose parentColumn value equals another row's keyColumn value is that row's child.</summary>
        public void AddSelfReference(GridViewTemplate template, string keyColumn, string parentColumn)
        {
            KeyColumn = keyColumn;
            ParentColumn = parentColumn;
            Changed?.Invoke();
        }
    }

    /// <summary>A row of the grid.</summary>
    public class GridViewRowInfo
    {
        private bool isExpanded;
        internal RadGridView Owner;
        internal GridViewColumnCollection Columns;
        internal readonly object[] Values;
        internal GridViewRowInfo ParentRow;
        internal readonly List<GridViewRowInfo> ChildRows = new List<GridViewRowInfo>();
        internal int Level;

        internal GridViewRowInfo(object[] values)
        {
            Values = values;
            Cells = new GridViewCellInfoCollection(this);
        }

        public GridViewCellInfoCollection Cells { get; }

        public object Tag { get; set; }

        /// <summary>Least height of the row in pixels.</summary>
        public int MinHeight { get; set; }

        /// <summary>Whether the row's children are shown.</summary>
        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                if (isExpanded != value)
                {
                    isExpanded = value;
                    Owner?.RefreshView();
                }
            }
        }

        /// <summary>Repaints the row.</summary>
        public void InvalidateRow()
        {
            Owner?.InvalidateRowInfo(this);
        }
    }

    /// <summary>A data row of the grid.</summary>
    public class GridViewDataRowInfo : GridViewRowInfo
    {
        internal GridViewDataRowInfo(object[] values) : base(values)
        {
        }
    }

    /// <summary>The cells of a row, by column index or name.</summary>
    public class GridViewCellInfoCollection
    {
        private readonly GridViewRowInfo row;

        internal GridViewCellInfoCollection(GridViewRowInfo row)
        {
            this.row = row;
        }

        public GridViewCellInfo this[int index]
        {
            get { return new GridViewCellInfo(row, index); }
        }

        public GridViewCellInfo this[string name]
        {
            get
            {
                GridViewDataColumn column = row.Columns[name];
                if (column == null)
                {
                    throw new ArgumentException("No column named " + name);
                }
                return this[column.Index];
            }
        }
    }

    /// <summary>A cell of a row. Setting Value raises the grid's CellValueChanged.</summary>
    public class GridViewCellInfo
    {
        private readonly int index;

        internal GridViewCellInfo(GridViewRowInfo row, int index)
        {
            RowInfo = row;
            this.index = index;
        }

        public GridViewRowInfo RowInfo { get; }

        public GridViewDataColumn ColumnInfo
        {
            get { return RowInfo.Columns[index]; }
        }

        public object Value
        {
            get { return index < RowInfo.Values.Length ? RowInfo.Values[index] : null; }
            set
            {
                RowInfo.Values[index] = value;
                RowInfo.Owner?.OnCellValueSet(RowInfo, index);
            }
        }
    }

    /// <summary>Every row of the grid, flat, in the order added (children included).</summary>
    public class GridViewRowCollection : IEnumerable<GridViewRowInfo>
    {
        private readonly RadGridView owner;
        private readonly List<GridViewRowInfo> rows = new List<GridViewRowInfo>();

        internal GridViewRowCollection(RadGridView owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return rows.Count; }
        }

        public GridViewRowInfo this[int index]
        {
            get { return rows[index]; }
        }

        /// <summary>Adds a row with the values in column order and returns its index.</summary>
        public int Add(params object[] values)
        {
            object[] cells = new object[Math.Max(values.Length, owner.Columns.Count)];
            Array.Copy(values, cells, values.Length);
            GridViewDataRowInfo row = new GridViewDataRowInfo(cells);
            row.Owner = owner;
            row.Columns = owner.Columns;
            rows.Add(row);
            owner.RefreshView();
            return rows.Count - 1;
        }

        public void Clear()
        {
            foreach (GridViewRowInfo row in rows)
            {
                row.Owner = null;
            }
            rows.Clear();
            owner.RefreshView();
        }

        internal int IndexOf(GridViewRowInfo row)
        {
            return rows.IndexOf(row);
        }

        public IEnumerator<GridViewRowInfo> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The grid's vertical scroll bar; Value is the index of the first row shown.</summary>
    public class GridScrollBarElement : RadElement
    {
        private readonly DataGridView view;

        internal GridScrollBarElement(DataGridView view)
        {
            this.view = view;
        }

        public int Value
        {
            get { return Math.Max(0, view.FirstDisplayedScrollingRowIndex); }
            set
            {
                if (view.Rows.Count > 0)
                {
                    view.FirstDisplayedScrollingRowIndex = Math.Max(0, Math.Min(view.Rows.Count - 1, value));
                }
            }
        }
    }

    /// <summary>The element that shows the grid's rows.</summary>
    public class GridTableElement : RadElement
    {
        internal GridTableElement(DataGridView view)
        {
            VScrollBar = new GridScrollBarElement(view);
        }

        public GridScrollBarElement VScrollBar { get; }
    }
}
