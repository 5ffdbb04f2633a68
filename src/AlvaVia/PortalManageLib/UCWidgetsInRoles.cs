/*
 * Shows portal roles as a tree on the left and all portal widgets as a list on the right, and lets
 * the user grant widgets to roles by dragging, remove grants, and manage each role's templates.
 * ReflashData runs on Load outside design mode and rebuilds everything from the server in a fixed
 * order. The role tree comes first and stores each role's TreeNode in a RoleNode column of the
 * roles DataSet, which the widget and template loaders use to find parent nodes by RoleID. Every
 * handler tells a node's kind by its ImageKey. Under a role the order is templates, then widgets,
 * then child roles.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using AlvaVia.Framework;
using AlvaVia.Types;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.PortalManageLib
{
    public partial class UCWidgetsInRoles : UserControl
    {
        /// <summary>
        /// These keys are both image names and node-kind markers. The Designer gives them to
        /// imageList1 entries 0 to 2, and every handler compares a node's ImageKey with them to
        /// decide whether it is a role, widget or template.
        /// </summary>
        internal const string c_RoleIconName = "Root";
        internal const string c_WidgetIconName = "Item";
        internal const string c_TemplateIcoName = "Template";

        public UCWidgetsInRoles()
        {
            InitializeComponent();
            // A right-click selects the node under the mouse, so the context menu acts on it.
            tvWidgetsInRenteviaRoles.NodeMouseClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { if (e.Button == MouseButtons.Right) tvWidgetsInRenteviaRoles.SelectedNode = e.Node; };
        }

        /// <summary>
        /// The role tree must be built first because the widget and template steps find their
        /// parent nodes through the RoleNode column it fills. If the roles fail to load, the other
        /// two steps are skipped and the tree stays as CreateRenteviaRolesTree left it.
        /// </summary>
        internal void ReflashData()
        {
            CreateRenteviaRolesTree();
            if (_RenteviaRolesDataSet == null)
            {
                return;
            }
            CreateWidgetsInRenteviaRolesTree();
            CreateRoleTemplateTree();
        }

        /// <summary>
        /// Role rows kept for the life of the control. After a rebuild each row also holds its
        /// TreeNode in the added RoleNode column, which GetRenteviaRoleTreeNode reads.
        /// </summary>
        private DataSet _RenteviaRolesDataSet;
        /// <summary>
        /// Disposes the previous DataSet, fetches a new one, then makes top-level nodes and
        /// recurses through the overload for their descendants. Each node's Tag holds RoleID as
        /// text, while the parent/child links use relationid and pRelationid, not RoleID.
        /// </summary>
        private void CreateRenteviaRolesTree()
        {
            string errMsg = null;
            if (_RenteviaRolesDataSet != null)
            {
                _RenteviaRolesDataSet.Dispose();
                _RenteviaRolesDataSet = null;
            }
            _RenteviaRolesDataSet = RenteviaPortal.GetRenteviaRoles(ref errMsg);
            if (_RenteviaRolesDataSet == null)
            {
                SystemInfo.ShowMessageInfo("加角色信息失败！" + errMsg);
                return;
            }
            // Each fetch returns a new DataSet, so the column holding each row's TreeNode is added
            // again on every rebuild.
            _RenteviaRolesDataSet.Tables[0].Columns.Add("RoleNode", typeof(TreeNode));
            tvWidgetsInRenteviaRoles.Nodes.Clear();

            // A row with pRelationid DBNull or 0 becomes a top-level node. A row with pRelationid
            // 5 is attached later by the recursion under the row whose relationid is 5.
            DataRow[] dr = _RenteviaRolesDataSet.Tables[0].Select("pRelationid is null or pRelationid<1");
            TreeNode node;
            foreach (DataRow row in dr)
            {
                node = new TreeNode(row["Role_Name"].ToString());
                node.SelectedImageKey = node.ImageKey = c_RoleIconName;
                node.Tag = row["RoleID"].ToString();
                row["RoleNode"] = node;
                tvWidgetsInRenteviaRoles.Nodes.Add(node);

                CreateRenteviaRolesTree(node, _RenteviaRolesDataSet, row["relationid"].ToString());
                node.Expand();
            }
        }

        /// <summary>
        /// Selects rows whose pRelationid equals the parent's relationid, adds them under pNode,
        /// then recurses with each child's relationid. The value goes into the filter expression
        /// unquoted, so it is used as a number.
        /// </summary>
        private void CreateRenteviaRolesTree(TreeNode pNode, DataSet dsRenteviaRoles, string relationid)
        {
            DataRow[] dr = dsRenteviaRoles.Tables[0].Select(string.Format("pRelationid={0}", relationid));
            TreeNode node;
            foreach (DataRow row in dr)
            {
                node = new TreeNode(row["Role_Name"].ToString());
                node.SelectedImageKey = node.ImageKey = c_RoleIconName;
                node.Tag = row["RoleID"].ToString();
                row["RoleNode"] = node;

                pNode.Nodes.Add(node);

                CreateRenteviaRolesTree(node, dsRenteviaRoles, row["relationid"].ToString());
                node.Expand();
            }
        }

        /// <summary>
        /// Fills the list with every widget of the current data source, then adds one widget node
        /// under the matching role for each permission row. Permission rows whose widget ID has no
        /// name in the widget table are skipped. If either fetch fails, a message is shown before
        /// the list is cleared, so nothing on screen changes.
        /// </summary>
        private void CreateWidgetsInRenteviaRolesTree()
        {
            string errMsg = null;
            DataSet dsPermission = RenteviaPortal.GetRenteviaPortalWidgetsPermission(ref errMsg);
            if (dsPermission == null)
            {
                SystemInfo.ShowMessageInfo("加载栏目权限信息！" + errMsg);
                return;
            }
            DataSet dsWidgetName = RenteviaPortal.GetRenteviaPortalWidgetNames(MainForm.RenteviaPortalDataSourceGuid, ref errMsg);
            if (dsWidgetName == null)
            {
                SystemInfo.ShowMessageInfo("加载栏目信息！" + errMsg);
                return;
            }
            DataTable dtWidgetsInRoles = dsPermission.Tables[0];
            DataTable dtWidgets = dsWidgetName.Tables[0];
            lvWidgets.Items.Clear();

            ListViewItem item;
            foreach (DataRow row in dtWidgets.Rows)
            {
                item = new ListViewItem(row["Name"].ToString());
                item.ImageKey = c_WidgetIconName;
                // The widget ID is kept as text; drag-and-drop and deletion later convert it with
                // Convert.ToInt32.
                item.Tag = row["ID"].ToString();
                lvWidgets.Items.Add(item);
            }

            string roleID, widgetID, widgetName;
            TreeNode roleNode, widgetNode;
            int index = 0;
            foreach (DataRow row in dtWidgetsInRoles.Rows)
            {
                roleID = row["RoleID"].ToString();
                widgetID = row["WidgetID"].ToString();
                widgetName = GetWidgetName(dtWidgets, widgetID);
                if (string.IsNullOrEmpty(widgetName))
                {
                    continue;
                }
                roleNode = GetRenteviaRoleTreeNode(roleID);
                widgetNode = new TreeNode(widgetName);
                widgetNode.SelectedImageKey = widgetNode.ImageKey = c_WidgetIconName;
                widgetNode.Tag = widgetID;
                // Places the widget after earlier widgets but before the first child role node.
                index = GetWidgetNodeNewIndex(roleNode);
                roleNode.Nodes.Insert(index, widgetNode);
            }
            dsPermission.Dispose();
            dsPermission = null;
            dsWidgetName.Dispose();
            dsWidgetName = null;
        }

        /// <summary>
        /// Returns the position just after the last child that comes before the first role child.
        /// Example: children [widgetA, widgetB, roleX] give 2, so a new widget lands between
        /// widgetB and roleX. A node with no children gives 0, and children after the first role
        /// are not looked at.
        /// </summary>
        private int GetWidgetNodeNewIndex(TreeNode node)
        {
            int newIndex = 0;
            foreach (TreeNode child in node.Nodes)
            {
                if (child.ImageKey == c_RoleIconName)
                {
                    break;
                }
                else
                {
                    newIndex = child.Index + 1;
                }
            }
            return newIndex;
        }

        /// <summary>
        /// Returns the widget's name from the loaded table, or null when the ID is absent. The
        /// caller uses null to skip the row. wID is placed in the filter unquoted.
        /// </summary>
        private string GetWidgetName(DataTable dtWidget, string wID)
        {
            DataRow[] dr = dtWidget.Select(string.Format("ID={0}", wID));
            if (dr.Length > 0)
            {
                return dr[0]["Name"].ToString();
            }
            return null;
        }

        /// <summary>
        /// Reads the TreeNode stored for this role in the RoleNode column, so it depends on
        /// CreateRenteviaRolesTree having run for the current DataSet.
        /// </summary>
        private TreeNode GetRenteviaRoleTreeNode(string roleID)
        {
            DataRow[] dr = _RenteviaRolesDataSet.Tables[0].Select(string.Format("RoleID={0}", roleID));
            return dr[0]["RoleNode"] as TreeNode;
        }

        /// <summary>
        /// Adds one node per template row under its role. Inserting at index 0 puts templates ahead
        /// of the widget nodes added earlier. The Tag holds the template name, which
        /// itemEditTemplate_Click passes on, and the label shows the name and priority.
        /// </summary>
        private void CreateRoleTemplateTree()
        {
            string errMsg = null;
            using (DataSet ds = RenteviaPortal.GetWidgetRoleTemplate(ref errMsg))
            {
                if (ds == null)
                {
                    SystemInfo.ShowMessageInfo("加载模板信息失败！" + errMsg);
                    return;
                }
                TreeNode roleNode, templateNode;
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    roleNode = GetRenteviaRoleTreeNode(row["RoleID"].ToString());
                    templateNode = new TreeNode(string.Format("模板<{0}>,级别{1}", row["TemplateName"], row["Priority"]));
                    templateNode.Tag = row["TemplateName"].ToString();
                    templateNode.ImageKey = templateNode.SelectedImageKey = c_TemplateIcoName;
                    roleNode.Nodes.Insert(0, templateNode);
                    roleNode.Expand();
                }
            }
        }

        /// <summary>
        /// Last selected node, kept so its blue highlight can be reset to the tree's normal color
        /// when another node is selected.
        /// </summary>
        private TreeNode _WidgetsInRenteviaRoleTreeNode;
        private void tvWidgetsInRenteviaRoles_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (_WidgetsInRenteviaRoleTreeNode != null)
            {
                _WidgetsInRenteviaRoleTreeNode.ForeColor = tvWidgetsInRenteviaRoles.ForeColor;
            }
            _WidgetsInRenteviaRoleTreeNode = e.Node;
            _WidgetsInRenteviaRoleTreeNode.ForeColor = Color.Blue;

            // Menu items follow the node kind. Delete shows for widgets and templates, Template
            // shows for roles and templates, and Configure shows only for templates.
            itemDelete.Visible = (tvWidgetsInRenteviaRoles.SelectedNode.ImageKey != c_RoleIconName);
            itemSetWidgetRoleTemplate.Visible = !(tvWidgetsInRenteviaRoles.SelectedNode.ImageKey == c_WidgetIconName);
            itemEditTemplate.Visible = (tvWidgetsInRenteviaRoles.SelectedNode.ImageKey == c_TemplateIcoName);
        }

        /// <summary>
        /// Cancels the menu when nothing is selected, because every menu handler reads
        /// SelectedNode.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (tvWidgetsInRenteviaRoles.SelectedNode == null)
            {
                e.Cancel = true;
            }
        }

        private void tvWidgetsInRenteviaRoles_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && tvWidgetsInRenteviaRoles.SelectedNode != null)
            {
                // Delete key reuses the menu handler, which acts on the selected node.
                itemDelete_Click(null, null);
            }
        }

        /// <summary>
        /// Acts on the selected node's kind and ignores role nodes. A widget node removes the grant
        /// for that widget ID and its parent role, with no confirmation. A template node asks
        /// first, then deletes the template by the parent role's ID alone. The tree node is removed
        /// only after the server call succeeds.
        /// </summary>
        private void itemDelete_Click(object sender, EventArgs e)
        {
            if (tvWidgetsInRenteviaRoles.SelectedNode.ImageKey == c_RoleIconName)
            {
                return;
            }
            string errMsg = null;
            if (tvWidgetsInRenteviaRoles.SelectedNode.ImageKey == c_WidgetIconName)
            {
                int wID = Convert.ToInt32(tvWidgetsInRenteviaRoles.SelectedNode.Tag);
                int roleID = Convert.ToInt32(tvWidgetsInRenteviaRoles.SelectedNode.Parent.Tag);
                if (!RenteviaPortal.DeleteRenteviaPortalWidgetsPermission(wID, roleID, ref errMsg))
                {
                    SystemInfo.ShowMessageInfo("删除失败！" + errMsg);
                    return;
                }
                tvWidgetsInRenteviaRoles.SelectedNode.Parent.Nodes.Remove(tvWidgetsInRenteviaRoles.SelectedNode);
            }
            else if (tvWidgetsInRenteviaRoles.SelectedNode.ImageKey == c_TemplateIcoName)
            {
                if (SystemInfo.ShowQuestionBox("确定要删除吗？", false) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
                int roleID = Convert.ToInt32(tvWidgetsInRenteviaRoles.SelectedNode.Parent.Tag);
                if (!RenteviaPortal.DeleteWidgetRoleTemplate(roleID, ref errMsg))
                {
                    SystemInfo.ShowMessageInfo("删除失败！" + errMsg);
                    return;
                }
                tvWidgetsInRenteviaRoles.SelectedNode.Parent.Nodes.Remove(tvWidgetsInRenteviaRoles.SelectedNode);
            }
        }

        /// <summary>
        /// Opens the template dialog for a role: the selected node itself if it is a role, or its
        /// parent if it is a template. Widget nodes are ignored. Double-clicking a template also
        /// comes here.
        /// </summary>
        private void itemSetWidgetRoleTemplate_Click(object sender, EventArgs e)
        {
            if (tvWidgetsInRenteviaRoles.SelectedNode.ImageKey == c_WidgetIconName)
            {
                return;
            }
            TreeNode roleNode = null;
            if (tvWidgetsInRenteviaRoles.SelectedNode.ImageKey == c_RoleIconName)
            {
                roleNode = tvWidgetsInRenteviaRoles.SelectedNode;
            }
            else if (tvWidgetsInRenteviaRoles.SelectedNode.ImageKey == c_TemplateIcoName)
            {
                roleNode = tvWidgetsInRenteviaRoles.SelectedNode.Parent;
            }
            using (FrmWidgetRoleTemplate frm = new FrmWidgetRoleTemplate())
            {
                frm.RoleNode = roleNode;
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Reads the portal home URL from client settings, using the LAN key in Lan mode and the
        /// other key in any other connection mode.
        /// </summary>
        string GetRenteviaPortalUrl()
        {
            string url = null;
            if (AlvaViaConfiguration.ConnectionMode == ConnectionMode.Lan)
            {
                url = RenteviaConfig.GetClientValue("LanWebHomeUrl");
            }
            else
            {
                url = RenteviaConfig.GetClientValue("NetWebHomeUrl");
            }
            return url;
        }

        /// <summary>
        /// Opens the portal in the default browser so the selected template can be set up. A flag
        /// is built from the current user, the parent role's ID and the template name, then
        /// appended to the configured URL as the Flg query parameter.
        /// </summary>
        private void itemEditTemplate_Click(object sender, EventArgs e)
        {
            if (tvWidgetsInRenteviaRoles.SelectedNode.ImageKey != c_TemplateIcoName)
            {
                return;
            }

            int roleID = Convert.ToInt32(tvWidgetsInRenteviaRoles.SelectedNode.Parent.Tag);
            string templateName = tvWidgetsInRenteviaRoles.SelectedNode.Tag.ToString();
            string flg = RenteviaPortal.CreateRenteviaPortalRequestFlg(CurrentUserInfo.UserID,CurrentUserInfo.UserName,CurrentUserInfo.LoginName
                ,roleID, templateName);
            
            String url = GetRenteviaPortalUrl();
            url += "?Flg=" + flg;
            System.Diagnostics.Process.Start(url);
        }

        /// <summary>
        /// The drag carries the ListView's SelectedItems collection; the tree's drop handler
        /// accepts only data of this type.
        /// </summary>
        private void lvWidgets_ItemDrag(object sender, ItemDragEventArgs e)
        {
            lvWidgets.DoDragDrop(lvWidgets.SelectedItems, DragDropEffects.Move);
        }

        /// <summary>
        /// A move is accepted for any drag over the list.
        /// </summary>
        private void lvWidgets_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// A move is accepted here for any drag; tvWidgetsInRenteviaRoles_DragDrop then filters by
        /// data type and target node.
        /// </summary>
        private void tvWidgetsInRenteviaRoles_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Grants the dragged widgets to the role node under the cursor; drops anywhere else are
        /// ignored. Widgets the role already has are skipped. The others get nodes at the widget
        /// position, and their IDs are saved in one call.
        /// </summary>
        private void tvWidgetsInRenteviaRoles_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
            {
                string errMsg = null;
                // Drag coordinates are in screen space, so they are changed to tree client
                // coordinates before hit-testing.
                Point cp = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode DestinationNode = ((TreeView)sender).GetNodeAt(cp);
                if (DestinationNode == null || DestinationNode.ImageKey != c_RoleIconName)
                {
                    return;
                }

                int wID = -1;
                string roleID = DestinationNode.Tag.ToString();
                List<int> selWidgets = new List<int>();
                List<TreeNode> newNodes = new List<TreeNode>();
                int index = 0;
                TreeNode widgetNode;
                foreach (ListViewItem litem in lvWidgets.SelectedItems)
                {
                    wID = Convert.ToInt32(litem.Tag);
                    if (!ExistWidget(DestinationNode, wID))
                    {
                        selWidgets.Add(wID);
                        widgetNode = new TreeNode(litem.Text);
                        widgetNode.SelectedImageKey = widgetNode.ImageKey = litem.ImageKey;
                        widgetNode.Tag = litem.Tag;
                        index = GetWidgetNodeNewIndex(DestinationNode);
                        DestinationNode.Nodes.Insert(index, widgetNode);
                        newNodes.Add(widgetNode);
                    }
                }
                // Nodes are added before saving; on failure they are taken out again.
                DestinationNode.Expand();

                if (!RenteviaPortal.SaveRenteviaPortalWidgetsPermission(selWidgets, Convert.ToInt32(DestinationNode.Tag), ref errMsg))
                {
                    newNodes.ForEach(n => n.Remove());
                    SystemInfo.ShowMessageInfo("保存失败！" + errMsg);
                }
            }
        }

        /// <summary>
        /// True when the node already has a direct widget child with this ID. Template and role
        /// children are skipped, and grandchildren are not searched.
        /// </summary>
        private bool ExistWidget(TreeNode DestinationNode, int wID)
        {
            foreach (TreeNode node in DestinationNode.Nodes)
            {
                if (node.ImageKey != c_WidgetIconName)
                {
                    continue;
                }
                if (Convert.ToInt32(node.Tag) == wID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loading only at run time stops the designer from calling the server.
        /// </summary>
        private void UCWidgetsInRoles_Load(object sender, EventArgs e)
        {
            if (!SkinsCore.IsDesignMode)
            {
                ReflashData();
            }
        }

        /// <summary>
        /// On a template node, opens the template dialog for its role. On a widget node, it loads
        /// that widget's record by its ID, opens the edit dialog on the first row, and after the
        /// dialog closes copies the row's Name into the node text.
        /// </summary>
        private void tvWidgetsInRenteviaRoles_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.ImageKey == c_TemplateIcoName)
            {
                itemSetWidgetRoleTemplate_Click(null, null);
                return;
            }
            if (e.Node.ImageKey == c_WidgetIconName)
            {
                string errMsg = null;
                int wID = Convert.ToInt32(tvWidgetsInRenteviaRoles.SelectedNode.Tag);
                using (DataSet ds = RenteviaPortal.GetRenteviaPortalWidget(MainForm.RenteviaPortalDataSourceGuid, wID, ref errMsg))
                {
                    if (ds == null || ds.Tables[0].Rows.Count == 0)
                    {
                        SystemInfo.ShowMessageInfo("加载栏目信息失败！" + errMsg);
                        return;
                    }
                    using (FrmWidgetEdit frm = new FrmWidgetEdit())
                    {
                        frm.IsAdd = false;
                        frm.EditDataRow = ds.Tables[0].Rows[0];
                        frm.ShowDialog();
                        tvWidgetsInRenteviaRoles.SelectedNode.Text = ds.Tables[0].Rows[0]["Name"].ToString();
                    }
                }
            }
        }
    }
}
