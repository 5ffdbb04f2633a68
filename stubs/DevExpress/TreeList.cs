// Stand-in for the DevExpress tree list on a TreeView: the rows of the bound table as nodes under
// their parent (ParentFieldName matching another row's KeyFieldName), shown by the first column.
// A node's Id is its row's index in the table; rows added to or removed from the table show at once.
// Bound data focuses its first node; a refresh keeps the focused row.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
        public TreeListColumn this[string fieldName] { get { return Find(c => c.FieldName == fieldName); } }

        public TreeListColumn AddField(string fieldName)
        {
            TreeListColumn column = new TreeListColumn { FieldName = fieldName, Visible = true, VisibleIndex = Count };
            Add(column);
            return column;
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        internal readonly TreeNode TreeNode = new TreeNode();
        internal TreeListNode(DataRow row) { Row = row; TreeNode.Tag = this; }
        internal DataRow Row { get; private set; }

        public int Id { get { return Row.Table.Rows.IndexOf(Row); } }
        public TreeListNode ParentNode { get { return TreeNode.Parent == null ? null : (TreeListNode)TreeNode.Parent.Tag; } }
        /// <summary>
        /// This is a fresh list on each call, so adding to it or removing from it leaves the tree
        /// as it is, unlike DevExpress, whose Nodes is the node's own child collection.
        /// </summary>
        public List<TreeListNode> Nodes { get { return TreeNode.Nodes.Cast<TreeNode>().Select(n => (TreeListNode)n.Tag).ToList(); } }
        public bool HasChildren { get { return TreeNode.Nodes.Count > 0; } }
        public int Level { get { return TreeNode.Level; } }
        /// <summary>
        /// Read-only in this stub, whereas in DevExpress setting Expanded opens or closes the node.
        /// </summary>
        public bool Expanded { get { return TreeNode.IsExpanded; } }
        public object this[object field] { get { return Row[Convert.ToString(field)]; } }
        public object GetValue(object column) { return Row[column is TreeListColumn ? ((TreeListColumn)column).FieldName : Convert.ToString(column)]; }

        public string GetDisplayText(TreeListColumn column)
        {
            return string.IsNullOrEmpty(column.FieldName) ? string.Empty : Convert.ToString(Row[column.FieldName]);
        }
    }
}

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// These option flags are only stored and nothing here reads them, whereas DevExpress applies
    /// them to the control's look and behavior.
    /// </summary>
    public class TreeListOptionsView { public bool AutoWidth { get; set; } public bool ShowIndicator { get; set; } }
    public class TreeListOptionsBehavior { public bool Editable { get; set; } }
    public class TreeListOptionsSelection { public bool InvertSelection { get; set; } public bool MultiSelect { get; set; } }

    /// <summary>
    /// EvenRow and FocusedRow are never applied to the drawn tree in this stub, unlike DevExpress
    /// appearances.
    /// </summary>
    public class TreeListAppearances
    {
        public TreeListAppearances() { EvenRow = new DevExpress.Utils.AppearanceObject(); FocusedRow = new DevExpress.Utils.AppearanceObject(); }
        public DevExpress.Utils.AppearanceObject EvenRow { get; private set; }
        public DevExpress.Utils.AppearanceObject FocusedRow { get; private set; }
    }

    /// <summary>
    /// Only the node is reported here; the DevExpress hit info also tells the column and the kind
    /// of element under the point.
    /// </summary>
    public class TreeListHitInfo { public TreeListNode Node { get; internal set; } }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class GetSelectImageEventArgs : EventArgs
    {
        public GetSelectImageEventArgs(TreeListNode node) { Node = node; NodeImageIndex = -1; }
        public TreeListNode Node { get; private set; }
        public int NodeImageIndex { get; set; }
    }

    public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);

    public class TreeList : UserControl, System.ComponentModel.ISupportInitialize
    {
        private readonly TreeView _Tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly Dictionary<DataRow, TreeListNode> _Nodes = new Dictionary<DataRow, TreeListNode>();
        private DataTable _Table;

        public TreeList()
        {
            Columns = new TreeListColumnCollection();
            OptionsView = new TreeListOptionsView();
            Appearance = new TreeListAppearances();
            OptionsBehavior = new TreeListOptionsBehavior();
            OptionsSelection = new TreeListOptionsSelection();
            Controls.Add(_Tree);
            _Tree.AfterSelect += delegate (object sender, TreeViewEventArgs e)
            {
                // The arguments carry only the new node, whereas DevExpress also passes the
                // previously focused node as OldNode.
                if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs((TreeListNode)e.Node.Tag));
            };
            _Tree.MouseDown += delegate (object sender, MouseEventArgs e) { OnMouseDown(e); };
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event GetSelectImageEventHandler GetSelectImage;

        public TreeListAppearances Appearance { get; private set; }
        public TreeListOptionsBehavior OptionsBehavior { get; private set; }
        public TreeListOptionsSelection OptionsSelection { get; private set; }
        /// <summary>The parent value of the top rows (besides null).</summary>
        public object RootValue { get; set; }

        /// <summary>The node icons: each node takes the image its GetSelectImage handler picks.</summary>
        public ImageList SelectImageList
        {
            get { return _Tree.ImageList; }
            set { _Tree.ImageList = value; }
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Shows the bound table's rows again.</summary>
        public void RefreshDataSource()
        {
            Bind(FocusedNode == null ? null : FocusedNode.Row);
        }

        public TreeListColumnCollection Columns { get; private set; }
        public TreeListOptionsView OptionsView { get; private set; }
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }

        public new ContextMenuStrip ContextMenuStrip
        {
            get { return _Tree.ContextMenuStrip; }
            set { _Tree.ContextMenuStrip = value; }
        }

        public object DataSource
        {
            get { return _Table; }
            set
            {
                if (_Table != null) { _Table.RowChanged -= RowChanged; _Table.RowDeleted -= RowDeleted; }
                _Table = value as DataTable;
                if (_Table != null) { _Table.RowChanged += RowChanged; _Table.RowDeleted += RowDeleted; }
                Bind(null);
            }
        }

        /// <summary>Shows the table's rows and focuses the node of the given row, or else the first node.</summary>
        private void Bind(DataRow focus)
        {
            _Tree.Nodes.Clear();
            _Nodes.Clear();
            if (_Table == null) return;
            foreach (DataRow row in _Table.Rows) Add(row);
            TreeListNode node;
            if (focus != null && _Nodes.TryGetValue(focus, out node)) SetFocusedNode(node);
            else if (_Tree.Nodes.Count > 0) _Tree.SelectedNode = _Tree.Nodes[0];
        }

        public TreeListNode FocusedNode { get { return _Tree.SelectedNode == null ? null : (TreeListNode)_Tree.SelectedNode.Tag; } }

        /// <summary>The selected nodes: the focused one, if any.</summary>
        public List<TreeListNode> Selection
        {
            // Holds at most the focused node because MultiSelect is ignored, whereas DevExpress
            // can hold several selected nodes.
            get { return FocusedNode == null ? new List<TreeListNode>() : new List<TreeListNode> { FocusedNode }; }
        }

        public int AllNodesCount { get { return _Nodes.Count; } }

        public TreeListNode FindNodeByID(int id)
        {
            return id >= 0 && id < _Table.Rows.Count && _Nodes.ContainsKey(_Table.Rows[id]) ? _Nodes[_Table.Rows[id]] : null;
        }

        public TreeListNode FindNodeByKeyID(object key)
        {
            return _Nodes.Values.FirstOrDefault(n => Convert.ToString(n.Row[KeyFieldName]) == Convert.ToString(key));
        }

        public object GetDataRecordByNode(TreeListNode node)
        {
            return _Table.DefaultView.Cast<DataRowView>().FirstOrDefault(v => v.Row == node.Row);
        }

        public void SetFocusedNode(TreeListNode node)
        {
            _Tree.SelectedNode = node.TreeNode;
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            TreeNode node = _Tree.GetNodeAt(point);
            return new TreeListHitInfo { Node = node == null ? null : (TreeListNode)node.Tag };
        }

        private void Add(DataRow row)
        {
            if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached || _Nodes.ContainsKey(row)) return;
            TreeListNode node = new TreeListNode(row);
            _Nodes[row] = node;
            TreeListNode parent = Equals(Convert.ToString(row[ParentFieldName]), Convert.ToString(RootValue)) ? null : FindNodeByKeyID(row[ParentFieldName]);
            (parent == null ? _Tree.Nodes : parent.TreeNode.Nodes).Add(node.TreeNode);
            Show(node);
            foreach (TreeListNode orphan in _Nodes.Values.Where(n => n.TreeNode.Parent == null && n != node && Convert.ToString(n.Row[ParentFieldName]) == Convert.ToString(row[KeyFieldName])).ToList())
            {
                orphan.TreeNode.Remove();
                node.TreeNode.Nodes.Add(orphan.TreeNode);
            }
        }

        private void Show(TreeListNode node)
        {
            TreeListColumn first = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).FirstOrDefault();
            // Only the first visible column shows, as the node's text, whereas DevExpress draws a
            // cell for each visible column.
            node.TreeNode.Text = first == null ? string.Empty : node.GetDisplayText(first);
            if (GetSelectImage != null)
            {
                GetSelectImageEventArgs e = new GetSelectImageEventArgs(node);
                GetSelectImage(this, e);
                node.TreeNode.ImageIndex = node.TreeNode.SelectedImageIndex = e.NodeImageIndex;
            }
        }

        private void RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action == DataRowAction.Add) Add(e.Row);
            else if (e.Action == DataRowAction.Change && _Nodes.ContainsKey(e.Row)) Show(_Nodes[e.Row]);
        }

        private void RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            TreeListNode node;
            if (!_Nodes.TryGetValue(e.Row, out node)) return;
            _Nodes.Remove(e.Row);
            node.TreeNode.Remove();
        }
    }
}
