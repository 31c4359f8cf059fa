// Stand-in for the Telerik WinForms controls: RadGridView, a user control hosting a WinForms DataGridView that
// shows the visible rows of a self-referencing hierarchy (children under collapsed parents are hidden), with
// indentation and a +/- expander in the first column, and maps edits back to the row and cell objects.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>A grid of rows that may form a tree through a self reference.</summary>
    public class RadGridView : UserControl, ISupportInitialize
    {
        /// <summary>Indentation of each tree level and width of the expander, in pixels.</summary>
        private const int Indent = 16;

        private readonly GridHost view = new GridHost();
        private readonly List<GridViewRowInfo> visibleRows = new List<GridViewRowInfo>();
        private readonly Dictionary<long, GridDataCellElement> paintedCells = new Dictionary<long, GridDataCellElement>();
        private int deferCount;
        private bool refreshPending;
        private bool filling;
        private bool editOnClick;
        private bool mouseDown;
        private bool beginningEdit;

        public RadGridView()
        {
            view.Dock = DockStyle.Fill;
            view.BorderStyle = BorderStyle.None;
            view.BackgroundColor = SystemColors.Window;
            view.AllowUserToAddRows = false;
            view.AllowUserToDeleteRows = false;
            view.AllowUserToResizeRows = false;
            view.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            view.MultiSelect = false;
            view.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            Controls.Add(view);

            MasterTemplate = new GridViewTemplate(view);
            MasterTemplate.Columns.Changed = RebuildColumns;
            Rows = new GridViewRowCollection(this);
            Relations = new GridViewRelationCollection();
            Relations.Changed = RefreshView;
            TableElement = new GridTableElement(view);

            view.CellFormatting += View_CellFormatting;
            view.ColumnWidthChanged += (s, e) => UpdateRowHeights();
            view.CellPainting += View_CellPainting;
            view.CellMouseDown += View_CellMouseDown;
            view.CellClick += View_CellClick;
            view.CellBeginEdit += View_CellBeginEdit;
            view.EditingControlShowing += View_EditingControlShowing;
            view.CellEndEdit += View_CellEndEdit;
            view.CellValueChanged += View_CellValueChanged;
            view.CurrentCellChanged += View_CurrentCellChanged;
            view.DataError += (s, e) => e.ThrowException = false;
            view.MouseDown += View_MouseDown;
            view.MouseUp += (s, e) =>
            {
                mouseDown = false;
                OnMouseUp(e);
            };
            view.DoubleClick += (s, e) => OnDoubleClick(e);
            view.KeyDown += (s, e) => OnKeyDown(e);
        }

        public event RowFormattingEventHandler ViewRowFormatting;
        public event CellFormattingEventHandler CellFormatting;
        public event CellFormattingEventHandler ViewCellFormatting;
        public event GridViewCellCancelEventHandler CellBeginEdit;
        public event GridViewCellEventHandler CellEditorInitialized;
        public event GridViewCellEventHandler CellEndEdit;
        public event CurrentCellChangedEventHandler CurrentCellChanged;
        public event GridViewCellEventHandler CellClick;
        public event GridViewCellEventHandler CellValueChanged;

        public GridViewTemplate MasterTemplate { get; }

        public GridViewColumnCollection Columns
        {
            get { return MasterTemplate.Columns; }
        }

        public GridViewRowCollection Rows { get; }

        public GridViewRelationCollection Relations { get; }

        public GridTableElement TableElement { get; }

        // Hierarchy rows are always made from the self reference; grouping is not offered by the stand-in.
        public bool AutoGenerateHierarchy { get; set; }
        public bool EnableCustomGrouping { get; set; }
        public bool ShowGroupPanel { get; set; }

        /// <summary>Whether rows grow to fit wrapped text.</summary>
        public bool AutoSizeRows { get; set; }

        public int RowCount
        {
            get { return Rows.Count; }
        }

        public bool IsInEditMode
        {
            get { return view.IsCurrentCellInEditMode; }
        }

        /// <summary>The editor of the cell being edited: a RadTextBoxEditor for text cells.</summary>
        public object ActiveEditor { get; private set; }

        /// <summary>The selected row (single, full-row selection).</summary>
        public ReadOnlyCollection<GridViewRowInfo> SelectedRows
        {
            get
            {
                List<GridViewRowInfo> rows = new List<GridViewRowInfo>();
                foreach (DataGridViewRow row in view.SelectedRows)
                {
                    if (row.Index < visibleRows.Count)
                    {
                        rows.Add(visibleRows[row.Index]);
                    }
                }
                return rows.AsReadOnly();
            }
        }

        /// <summary>The current cell when its row is selected.</summary>
        public ReadOnlyCollection<GridViewCellInfo> SelectedCells
        {
            get
            {
                List<GridViewCellInfo> cells = new List<GridViewCellInfo>();
                DataGridViewCell cell = view.CurrentCell;
                if (cell != null && cell.RowIndex < visibleRows.Count && view.Rows[cell.RowIndex].Selected)
                {
                    cells.Add(visibleRows[cell.RowIndex].Cells[cell.ColumnIndex]);
                }
                return cells.AsReadOnly();
            }
        }

        /// <summary>Commits the edit in progress.</summary>
        public bool EndEdit()
        {
            return view.EndEdit();
        }

        /// <summary>Stops refreshing the view until the returned object is disposed.</summary>
        public IDisposable DeferRefresh()
        {
            deferCount++;
            return new RefreshDeferral(this);
        }

        /// <summary>Rebuilds the shown rows from Rows: the hierarchy, the visible order and the row heights.</summary>
        internal void RefreshView()
        {
            if (deferCount > 0 || filling)
            {
                refreshPending = true;
                return;
            }
            refreshPending = false;
            BuildHierarchy();
            GridViewRowInfo current = view.CurrentCell != null && view.CurrentCell.RowIndex < visibleRows.Count ? visibleRows[view.CurrentCell.RowIndex] : null;
            int currentColumn = view.CurrentCell != null ? view.CurrentCell.ColumnIndex : -1;
            int firstShown = view.FirstDisplayedScrollingRowIndex;

            visibleRows.Clear();
            foreach (GridViewRowInfo row in Rows)
            {
                if (row.ParentRow == null)
                {
                    AddVisible(row);
                }
            }

            filling = true;
            view.Rows.Clear();
            paintedCells.Clear();
            if (visibleRows.Count > 0 && view.Columns.Count > 0)
            {
                view.Rows.Add(visibleRows.Count);
                for (int i = 0; i < visibleRows.Count; i++)
                {
                    GridViewRowInfo row = visibleRows[i];
                    DataGridViewRow viewRow = view.Rows[i];
                    for (int c = 0; c < view.Columns.Count && c < row.Values.Length; c++)
                    {
                        viewRow.Cells[c].Value = row.Values[c];
                    }
                    GridRowElement element = new GridRowElement(row, view.Font);
                    // Each rebuild raises ViewRowFormatting once per visible row, with a new
                    // element that is then dropped. So in this stub only changes made through
                    // e.RowElement.RowInfo, such as MinHeight, take effect. Telerik raises it
                    // whenever a row element is formatted and applies the element's styling.
                    ViewRowFormatting?.Invoke(this, new RowFormattingEventArgs(element));
                    viewRow.MinimumHeight = Math.Max(2, row.MinHeight);
                }
                int index = current == null ? -1 : visibleRows.IndexOf(current);
                if (index >= 0 && currentColumn >= 0 && view.Columns[currentColumn].Visible)
                {
                    view.CurrentCell = view[currentColumn, index];
                }
                if (firstShown >= 0)
                {
                    view.FirstDisplayedScrollingRowIndex = Math.Min(firstShown, visibleRows.Count - 1);
                }
            }
            filling = false;
            UpdateRowHeights();
        }

        /// <summary>Links each row to its parent row through the self-reference columns.</summary>
        private void BuildHierarchy()
        {
            GridViewDataColumn key = Relations.KeyColumn == null ? null : Columns[Relations.KeyColumn];
            GridViewDataColumn parent = Relations.ParentColumn == null ? null : Columns[Relations.ParentColumn];
            Dictionary<string, GridViewRowInfo> byKey = new Dictionary<string, GridViewRowInfo>();
            foreach (GridViewRowInfo row in Rows)
            {
                row.ParentRow = null;
                row.ChildRows.Clear();
                string id = key == null ? null : Convert.ToString(row.Values[key.Index]);
                if (!string.IsNullOrEmpty(id) && !byKey.ContainsKey(id))
                {
                    byKey[id] = row;
                }
            }
            if (key == null || parent == null)
            {
                return;
            }
            foreach (GridViewRowInfo row in Rows)
            {
                string parentId = Convert.ToString(row.Values[parent.Index]);
                if (!string.IsNullOrEmpty(parentId) && byKey.TryGetValue(parentId, out GridViewRowInfo parentRow) && !IsAncestorOrSelf(row, parentRow))
                {
                    row.ParentRow = parentRow;
                    parentRow.ChildRows.Add(row);
                }
            }
        }

        private static bool IsAncestorOrSelf(GridViewRowInfo row, GridViewRowInfo candidate)
        {
            for (GridViewRowInfo r = candidate; r != null; r = r.ParentRow)
            {
                if (r == row)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Adds the row, and its children when it is expanded, depth first.</summary>
        private void AddVisible(GridViewRowInfo row)
        {
            row.Level = row.ParentRow == null ? 0 : row.ParentRow.Level + 1;
            visibleRows.Add(row);
            foreach (GridViewRowInfo child in row.ChildRows)
            {
                child.Level = row.Level + 1;
                if (row.IsExpanded)
                {
                    AddVisible(child);
                }
            }
        }

        /// <summary>Puts new columns into the view.</summary>
        private void RebuildColumns()
        {
            view.Columns.Clear();
            foreach (GridViewDataColumn column in Columns)
            {
                column.ViewColumn.SortMode = MasterTemplate.EnableSorting && column is GridViewTextBoxColumn ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
                view.Columns.Add(column.ViewColumn);
            }
            RefreshView();
        }

        /// <summary>Shows a value set by code and raises CellValueChanged.</summary>
        internal void OnCellValueSet(GridViewRowInfo row, int columnIndex)
        {
            int index = visibleRows.IndexOf(row);
            if (index >= 0 && index < view.Rows.Count && columnIndex < view.Columns.Count)
            {
                bool wasFilling = filling;
                filling = true;
                view.Rows[index].Cells[columnIndex].Value = row.Values[columnIndex];
                filling = wasFilling;
                UpdateRowHeights();
            }
            GridViewDataColumn column = Columns[columnIndex];
            CellValueChanged?.Invoke(this, new GridViewCellEventArgs(row, column));
            if (column.Name == Relations.KeyColumn || column.Name == Relations.ParentColumn)
            {
                RefreshLater();
            }
        }

        internal void InvalidateRowInfo(GridViewRowInfo row)
        {
            int index = visibleRows.IndexOf(row);
            if (index >= 0 && index < view.Rows.Count)
            {
                view.InvalidateRow(index);
            }
        }

        /// <summary>Refreshes after the view's current event has finished, when the view may not be changed.</summary>
        private void RefreshLater()
        {
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(RefreshView));
            }
            else
            {
                RefreshView();
            }
        }

        private GridViewCellEventArgs CellArgs(int rowIndex, int columnIndex)
        {
            return new GridViewCellEventArgs(visibleRows[rowIndex], Columns[columnIndex]);
        }

        private bool IsDataCell(int rowIndex, int columnIndex)
        {
            return !filling && rowIndex >= 0 && rowIndex < visibleRows.Count && columnIndex >= 0 && columnIndex < Columns.Count;
        }

        private int FirstVisibleColumn()
        {
            foreach (DataGridViewColumn column in view.Columns)
            {
                if (column.Visible)
                {
                    return column.Index;
                }
            }
            return -1;
        }

        /// <summary>Makes the cell's element and lets the formatting events style it.</summary>
        private GridDataCellElement FormatCell(int rowIndex, int columnIndex, Color backColor)
        {
            GridViewRowInfo row = visibleRows[rowIndex];
            bool expanderColumn = columnIndex == FirstVisibleColumn();
            GridDataCellElement element = new GridDataCellElement(columnIndex, expanderColumn && row.ChildRows.Count > 0);
            element.DefaultFont = view.Font;
            element.BackColor = backColor;
            CellFormattingEventArgs args = new CellFormattingEventArgs(element, row);
            // Both events get the same args and run only for data cells, and here they also run
            // while row heights are measured. In Telerik, ViewCellFormatting also runs for header
            // and other non-data cells.
            CellFormatting?.Invoke(this, args);
            ViewCellFormatting?.Invoke(this, args);
            return element;
        }

        /// <summary>The room around the cell text: the element's padding plus, in the first column, the tree indent.</summary>
        private Padding TextPadding(GridDataCellElement element, int rowIndex)
        {
            Padding padding = element.Padding;
            if (element.ColumnIndex == FirstVisibleColumn())
            {
                padding.Left += visibleRows[rowIndex].Level * Indent + (element.ExpanderItem != null ? Indent : 0);
            }
            padding.Left += 2;
            padding.Right += 2;
            padding.Top += 2;
            padding.Bottom += 2;
            return padding;
        }

        private bool Wraps(int columnIndex)
        {
            return Columns[columnIndex] is GridViewTextBoxColumn column && column.WrapText;
        }

        /// <summary>Sets each row's height to fit its wrapped text, at least the row's MinHeight.</summary>
        private void UpdateRowHeights()
        {
            if (!AutoSizeRows || filling)
            {
                return;
            }
            filling = true;
            for (int i = 0; i < visibleRows.Count && i < view.Rows.Count; i++)
            {
                int height = Math.Max(visibleRows[i].MinHeight, view.Font.Height + 8);
                foreach (DataGridViewColumn column in view.Columns)
                {
                    if (!column.Visible)
                    {
                        continue;
                    }
                    GridDataCellElement element = FormatCell(i, column.Index, view.DefaultCellStyle.BackColor);
                    Padding padding = TextPadding(element, i);
                    string text = Convert.ToString(visibleRows[i].Values[column.Index]);
                    int textHeight = element.Font.Height;
                    if (Wraps(column.Index) && text.Length > 0)
                    {
                        Size room = new Size(Math.Max(1, column.Width - padding.Horizontal), int.MaxValue);
                        textHeight = TextRenderer.MeasureText(text, element.Font, room, TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl).Height;
                    }
                    height = Math.Max(height, textHeight + padding.Vertical);
                }
                view.Rows[i].Height = height;
            }
            filling = false;
        }

        private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (!IsDataCell(e.RowIndex, e.ColumnIndex))
            {
                return;
            }
            GridDataCellElement element = FormatCell(e.RowIndex, e.ColumnIndex, e.CellStyle.BackColor);
            e.CellStyle.Font = element.Font;
            e.CellStyle.Padding = TextPadding(element, e.RowIndex);
            paintedCells[CellKey(e.RowIndex, e.ColumnIndex)] = element;
        }

        private static long CellKey(int rowIndex, int columnIndex)
        {
            return ((long)rowIndex << 16) | (uint)columnIndex;
        }

        /// <summary>Paints the cell without its border when DrawBorder is off, and draws the expander sign.</summary>
        private void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (!IsDataCell(e.RowIndex, e.ColumnIndex) || !paintedCells.TryGetValue(CellKey(e.RowIndex, e.ColumnIndex), out GridDataCellElement element))
            {
                return;
            }
            DataGridViewPaintParts parts = e.PaintParts & ~DataGridViewPaintParts.ContentForeground;
            if (!element.DrawBorder)
            {
                parts &= ~DataGridViewPaintParts.Border;
            }
            e.Paint(e.ClipBounds, parts);
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            Color color = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
            Padding padding = TextPadding(element, e.RowIndex);
            Rectangle textBounds = new Rectangle(e.CellBounds.X + padding.Left, e.CellBounds.Y + padding.Top,
                e.CellBounds.Width - padding.Horizontal, e.CellBounds.Height - padding.Vertical);
            TextFormatFlags flags = Wraps(e.ColumnIndex) ? TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), element.Font, textBounds, color, flags);
            ExpanderItem sign = element.ExpanderItem;
            if (sign != null)
            {
                GridViewRowInfo row = visibleRows[e.RowIndex];
                Size size = sign.SignSize;
                Rectangle box = new Rectangle(e.CellBounds.X + row.Level * Indent + (Indent - size.Width) / 2,
                    e.CellBounds.Y + (Math.Min(e.CellBounds.Height, view.Font.Height + 8) - size.Height) / 2, size.Width, size.Height);
                if (sign.DrawSignFill)
                {
                    using (Brush brush = new SolidBrush(sign.BackColor))
                    {
                        e.Graphics.FillRectangle(brush, box);
                    }
                }
                using (Pen pen = new Pen(color, sign.SignWidth))
                {
                    if (sign.DrawSignBorder)
                    {
                        e.Graphics.DrawRectangle(pen, box);
                    }
                    int midY = box.Y + box.Height / 2;
                    int midX = box.X + box.Width / 2;
                    e.Graphics.DrawLine(pen, box.Left + 1, midY, box.Right - 1, midY);
                    if (!row.IsExpanded)
                    {
                        e.Graphics.DrawLine(pen, midX, box.Top + 1, midX, box.Bottom - 1);
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>A click on the expander toggles the row; a click on the current cell begins editing it.</summary>
        private void View_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            editOnClick = false;
            if (!IsDataCell(e.RowIndex, e.ColumnIndex) || e.Button != MouseButtons.Left)
            {
                return;
            }
            GridViewRowInfo row = visibleRows[e.RowIndex];
            int expanderLeft = row.Level * Indent;
            if (e.ColumnIndex == FirstVisibleColumn() && row.ChildRows.Count > 0 && e.X >= expanderLeft && e.X < expanderLeft + Indent)
            {
                row.IsExpanded = !row.IsExpanded;
                return;
            }
            DataGridViewCell cell = view.CurrentCell;
            editOnClick = cell != null && cell.RowIndex == e.RowIndex && cell.ColumnIndex == e.ColumnIndex && e.Clicks == 1;
        }

        private void View_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!IsDataCell(e.RowIndex, e.ColumnIndex))
            {
                return;
            }
            CellClick?.Invoke(this, CellArgs(e.RowIndex, e.ColumnIndex));
            if (editOnClick && !view.IsCurrentCellInEditMode)
            {
                editOnClick = false;
                beginningEdit = true;
                view.BeginEdit(true);
                beginningEdit = false;
            }
        }

        /// <summary>
        /// Edits start from a click on the current cell (after CellClick), typing or F2; an edit that the view
        /// itself would start while a mouse button is down is refused.
        /// </summary>
        private void View_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!IsDataCell(e.RowIndex, e.ColumnIndex) || (mouseDown && !beginningEdit))
            {
                e.Cancel = true;
                return;
            }
            // These args name no row or column, so a handler here can only cancel. Telerik's args
            // carry the cell about to be edited.
            GridViewCellCancelEventArgs args = new GridViewCellCancelEventArgs();
            CellBeginEdit?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        private void View_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridViewCell cell = view.CurrentCell;
            if (e.Control is TextBox textBox)
            {
                GridViewTextBoxColumn column = Columns[cell.ColumnIndex] as GridViewTextBoxColumn;
                textBox.AcceptsReturn = column != null && column.Multiline;
                ActiveEditor = new RadTextBoxEditor(textBox);
            }
            else
            {
                // When a cell's editor is not a text box, ActiveEditor in this stub is the bare
                // WinForms editing control. Telerik gives one of its own editor types instead.
                ActiveEditor = e.Control;
            }
            if (IsDataCell(cell.RowIndex, cell.ColumnIndex))
            {
                CellEditorInitialized?.Invoke(this, CellArgs(cell.RowIndex, cell.ColumnIndex));
            }
        }

        private void View_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            ActiveEditor = null;
            if (IsDataCell(e.RowIndex, e.ColumnIndex))
            {
                CellEndEdit?.Invoke(this, CellArgs(e.RowIndex, e.ColumnIndex));
            }
        }

        /// <summary>Writes a user edit back to the row's cell, which raises CellValueChanged.</summary>
        private void View_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (IsDataCell(e.RowIndex, e.ColumnIndex))
            {
                object value = view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                if (!Equals(Convert.ToString(value), Convert.ToString(visibleRows[e.RowIndex].Values[e.ColumnIndex])))
                {
                    visibleRows[e.RowIndex].Cells[e.ColumnIndex].Value = value;
                }
            }
        }

        private void View_CurrentCellChanged(object sender, EventArgs e)
        {
            if (!filling)
            {
                // The args are empty here, whereas Telerik's carry the current cell. The event is
                // also skipped while the view is being refilled.
                CurrentCellChanged?.Invoke(this, new CurrentCellChangedEventArgs());
            }
        }

        /// <summary>A right click makes the row under the mouse current before MouseDown is raised.</summary>
        private void View_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDown = true;
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hit = view.HitTest(e.X, e.Y);
                if (IsDataCell(hit.RowIndex, hit.ColumnIndex) && view.Columns[hit.ColumnIndex].Visible)
                {
                    view.CurrentCell = view[hit.ColumnIndex, hit.RowIndex];
                }
            }
            OnMouseDown(e);
        }

        void ISupportInitialize.BeginInit()
        {
            deferCount++;
        }

        void ISupportInitialize.EndInit()
        {
            EndDeferral();
        }

        private void EndDeferral()
        {
            if (--deferCount == 0 && refreshPending)
            {
                RefreshView();
            }
        }

        /// <summary>Ends a DeferRefresh when disposed.</summary>
        private sealed class RefreshDeferral : IDisposable
        {
            private RadGridView grid;

            public RefreshDeferral(RadGridView grid)
            {
                this.grid = grid;
            }

            public void Dispose()
            {
                grid?.EndDeferral();
                grid = null;
            }
        }

        /// <summary>The DataGridView inside the grid, double buffered.</summary>
        private sealed class GridHost : DataGridView
        {
            public GridHost()
            {
                DoubleBuffered = true;
            }
        }
    }
}
