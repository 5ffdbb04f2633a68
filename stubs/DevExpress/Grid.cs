// Stand-in for the DevExpress grid (GridControl, GridView, GridColumn) on a DataGridView: the
// bound rows in the visible columns, in VisibleIndex order, sorted by SortInfo and grouped by its
// first GroupCount columns. A data row's handle is its place in the sorted view; group header
// rows have negative handles, as in the original.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridNavigator
    {
        public GridNavigator() { Appearance = new AppearanceObject(); }
        public AppearanceObject Appearance { get; private set; }
        public string Name { get; set; }
    }

    public class GridControl : UserControl, ISupportInitialize
    {
        private BaseView _MainView;
        private object _DataSource;
        internal readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false
        };

        public GridControl()
        {
            EmbeddedNavigator = new GridNavigator();
            LookAndFeel = new UserLookAndFeel();
            ViewCollection = new List<BaseView>();
            Controls.Add(Grid);
            // A group row's text runs across the whole row.
            Grid.RowPostPaint += delegate (object sender, DataGridViewRowPostPaintEventArgs e)
            {
                DataGridViewRow row = Grid.Rows[e.RowIndex];
                if (row.Tag is int && (int)row.Tag < 0)
                {
                    e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Control, e.RowBounds);
                    TextRenderer.DrawText(e.Graphics, (string)row.Cells[0].Value, Grid.Font, e.RowBounds, System.Drawing.SystemColors.ControlText,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                }
            };
        }

        public GridNavigator EmbeddedNavigator { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public List<BaseView> ViewCollection { get; private set; }

        public BaseView MainView
        {
            get { return _MainView; }
            set { _MainView = value; _MainView.GridControl = this; }
        }

        public object DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; RefreshDataSource(); }
        }

        public void RefreshDataSource()
        {
            if (_MainView != null) _MainView.Populate();
        }

        /// <summary>The menu of the grid is the menu of its rows.</summary>
        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            Grid.ContextMenuStrip = ContextMenuStrip;
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, unlike DevExpress, where they bracket the
        /// control's initialization.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int focusedRowHandle)
        {
            FocusedRowHandle = focusedRowHandle;
        }
        public int FocusedRowHandle { get; private set; }
    }

    public abstract class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public string PaintStyleName { get; set; }
        internal abstract void Populate();
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// These flags are only stored here. Group rows cannot collapse, so every group stays expanded
    /// whatever AutoExpandAllGroups says. AutoPopulateColumns never creates columns, whereas
    /// DevExpress builds them from the data source when set.
    /// </summary>
    public class GridOptionsBehavior { public bool AutoExpandAllGroups { get; set; } public bool AutoPopulateColumns { get; set; } }
    public enum GridMultiSelectMode { RowSelect }
    public class GridOptionsSelection { public bool MultiSelect { get; set; } public GridMultiSelectMode MultiSelectMode { get; set; } }
    /// <summary>
    /// None of these settings change what the stub shows. DevExpress draws a footer, group panel or
    /// auto filter row when the matching flag is on.
    /// </summary>
    public class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool RowAutoHeight { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowAutoFilterRow { get; set; }
    }

    public class GridViewAppearances
    {
        public GridViewAppearances()
        {
            foreach (System.Reflection.PropertyInfo p in GetType().GetProperties())
                p.SetValue(this, new AppearanceObject());
        }
        public AppearanceObject ColumnFilterButton { get; set; }
        public AppearanceObject ColumnFilterButtonActive { get; set; }
        public AppearanceObject Empty { get; set; }
        public AppearanceObject EvenRow { get; set; }
        public AppearanceObject FilterCloseButton { get; set; }
        public AppearanceObject FilterPanel { get; set; }
        public AppearanceObject FixedLine { get; set; }
        public AppearanceObject FocusedCell { get; set; }
        public AppearanceObject FocusedRow { get; set; }
        public AppearanceObject FooterPanel { get; set; }
        public AppearanceObject GroupButton { get; set; }
        public AppearanceObject GroupFooter { get; set; }
        public AppearanceObject GroupPanel { get; set; }
        public AppearanceObject GroupRow { get; set; }
        public AppearanceObject HeaderPanel { get; set; }
        public AppearanceObject HideSelectionRow { get; set; }
        public AppearanceObject HorzLine { get; set; }
        public AppearanceObject OddRow { get; set; }
        public AppearanceObject Preview { get; set; }
        public AppearanceObject Row { get; set; }
        public AppearanceObject RowSeparator { get; set; }
        public AppearanceObject SelectedRow { get; set; }
        public AppearanceObject TopNewRow { get; set; }
        public AppearanceObject VertLine { get; set; }
    }

    public class GridView : BaseView
    {
        private readonly List<DataRow> _Rows = new List<DataRow>();
        private readonly Dictionary<DataRow, DataGridViewRow> _GridRows = new Dictionary<DataRow, DataGridViewRow>();
        private DataTable _Table;
        private int _FocusedRowHandle = int.MinValue;
        private bool _Populating;

        /// <summary>Raised when another row gets the focus, and for the first row after a load.</summary>
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        /// <summary>
        /// Raised only for a double-click on a row cell, while DevExpress raises it for a
        /// double-click anywhere in the view, headers included.
        /// </summary>
        public event EventHandler DoubleClick;

        /// <summary>The focused row's handle; negative when no data row has the focus.</summary>
        public int FocusedRowHandle { get { return _FocusedRowHandle; } }

        public GridView()
        {
            Columns = new GridColumnCollection();
            SortInfo = new GridColumnSortInfoCollection();
            OptionsBehavior = new GridOptionsBehavior();
            OptionsSelection = new GridOptionsSelection();
            OptionsView = new GridOptionsView();
            Appearance = new GridViewAppearances();
        }

        public GridColumnCollection Columns { get; private set; }
        public GridColumnSortInfoCollection SortInfo { get; private set; }
        public int GroupCount { get; set; }
        public string GroupPanelText { get; set; }
        public GridOptionsBehavior OptionsBehavior { get; private set; }
        public GridOptionsSelection OptionsSelection { get; private set; }
        public GridOptionsView OptionsView { get; private set; }
        public GridViewAppearances Appearance { get; private set; }

        /// <summary>Handles of the selected rows, in view order; group rows are negative.</summary>
        public int[] GetSelectedRows()
        {
            return GridControl.Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => (int)r.Tag).OrderBy(h => h).ToArray();
        }

        public DataRow GetDataRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < _Rows.Count ? _Rows[rowHandle] : null;
        }

        internal override void Populate()
        {
            DataGridView grid = GridControl.Grid;
            DataTable table = GridControl.DataSource as DataTable ?? (GridControl.DataSource is DataView ? ((DataView)GridControl.DataSource).Table : null);
            _Populating = true;
            grid.CurrentCellChanged -= CurrentCellChanged;
            grid.CurrentCellChanged += CurrentCellChanged;
            grid.CellDoubleClick -= CellDoubleClick;
            grid.CellDoubleClick += CellDoubleClick;
            if (_Table != null) { _Table.ColumnChanged -= ColumnChanged; _Table.RowDeleted -= RowDeleted; }
            _Table = table;
            _GridRows.Clear();
            List<GridColumn> visible = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            grid.CellValueChanged -= CellValueChanged;
            grid.Rows.Clear();
            grid.Columns.Clear();
            grid.MultiSelect = OptionsSelection.MultiSelect;
            foreach (GridColumn col in visible)
            {
                int i = grid.Columns.Add(col.FieldName, col.Caption);
                grid.Columns[i].Width = col.Width;
                grid.Columns[i].ReadOnly = !col.OptionsColumn.AllowEdit;
            }
            _Rows.Clear();
            if (table == null) { _Populating = false; return; }
            table.ColumnChanged += ColumnChanged;
            table.RowDeleted += RowDeleted;
            DataView source = GridControl.DataSource as DataView;
            DataView view = new DataView(table) { RowFilter = source == null ? string.Empty : source.RowFilter };
            // SortOrder is ignored here, and every SortInfo column sorts ascending.
            view.Sort = string.Join(",", SortInfo.Select(s => s.Column.FieldName));
            _Rows.AddRange(view.Cast<DataRowView>().Select(r => r.Row));
            List<GridColumn> groups = SortInfo.Take(GroupCount).Select(s => s.Column).ToList();
            object[] current = new object[groups.Count];
            int groupHandle = -1;
            for (int handle = 0; handle < _Rows.Count; handle++)
            {
                DataRow row = _Rows[handle];
                int changed = 0;
                while (handle > 0 && changed < groups.Count && Equals(current[changed], row[groups[changed].FieldName])) changed++;
                for (int level = changed; level < groups.Count; level++)
                {
                    current[level] = row[groups[level].FieldName];
                    // Group rows here show each column's Count SummaryItem filled with the group's
                    // row count. In DevExpress a column's SummaryItem is the footer total, and
                    // group rows take their text from the view's GroupSummary collection.
                    int count = _Rows.Count(r => groups.Take(level + 1).All(g => Equals(r[g.FieldName], row[g.FieldName])));
                    string text = new string(' ', level * 4) + groups[level].Caption + ": " + current[level] + "  " +
                        string.Join("  ", Columns.Where(c => c.SummaryItem.SummaryType == SummaryItemType.Count).Select(c => string.Format(c.SummaryItem.DisplayFormat, count)));
                    int groupRow = grid.Rows.Add();
                    grid.Rows[groupRow].Cells[0].Value = text;
                    grid.Rows[groupRow].Tag = groupHandle--;
                    grid.Rows[groupRow].ReadOnly = true;
                }
                int i = grid.Rows.Add(visible.Select(c => row[c.FieldName]).ToArray());
                grid.Rows[i].Tag = handle;
                _GridRows[row] = grid.Rows[i];
            }
            grid.ClearSelection();
            _Populating = false;
            grid.CellValueChanged += CellValueChanged;
            _FocusedRowHandle = int.MinValue;
            Focus(_Rows.Count > 0 ? 0 : int.MinValue);
        }

        private void Focus(int handle)
        {
            int prev = _FocusedRowHandle;
            _FocusedRowHandle = handle;
            if (prev != handle && FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(handle));
        }

        private void CurrentCellChanged(object sender, EventArgs e)
        {
            DataGridViewRow row = GridControl.Grid.CurrentRow;
            if (!_Populating && row != null && row.Tag is int) Focus((int)row.Tag);
        }

        private void CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (DoubleClick != null && e.RowIndex >= 0) DoubleClick(this, EventArgs.Empty);
        }

        /// <summary>A row the code removes from the bound table leaves the view.</summary>
        private void RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            Populate();
        }

        /// <summary>A value the code writes into a bound row shows at once.</summary>
        private void ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            DataGridViewRow gridRow;
            if (_GridRows.TryGetValue(e.Row, out gridRow) && GridControl.Grid.Columns.Contains(e.Column.ColumnName))
                gridRow.Cells[e.Column.ColumnName].Value = e.ProposedValue;
        }

        private void CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid = GridControl.Grid;
            DataRow row = GetDataRow((int)grid.Rows[e.RowIndex].Tag);
            if (row != null) row[grid.Columns[e.ColumnIndex].Name] = grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value ?? DBNull.Value;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn { public OptionsColumn() { AllowEdit = AllowFocus = true; } public bool AllowEdit { get; set; } public bool AllowFocus { get; set; } }
    public class GridSummaryItem
    {
        public GridSummaryItem() { DisplayFormat = "{0}"; SummaryType = SummaryItemType.None; }
        public string DisplayFormat { get; set; }
        public string FieldName { get; set; }
        public SummaryItemType SummaryType { get; set; }
    }

    public class GridColumn
    {
        public GridColumn() { OptionsColumn = new OptionsColumn(); SummaryItem = new GridSummaryItem(); Width = 75; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
        public OptionsColumn OptionsColumn { get; private set; }
        public GridSummaryItem SummaryItem { get; private set; }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; private set; }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        /// <summary>A new hidden column for the field, added to the view.</summary>
        public GridColumn AddField(string fieldName)
        {
            // Visible and VisibleIndex are independent in this stub, so the column stays hidden
            // though VisibleIndex holds its position. In DevExpress a hidden column has
            // VisibleIndex -1, and setting either property changes the other.
            GridColumn column = new GridColumn { FieldName = fieldName, Name = "col" + fieldName, VisibleIndex = Count };
            Add(column);
            return column;
        }
    }
    public class GridColumnSortInfoCollection : List<GridColumnSortInfo> { }
}
