/*
 * Builds a staff tree under a fixed root node, either grouped by the ST_Initial column or nested
 * by department, as the check box chooses, and reports selection and double-clicks through events.
 * InitUserTree is the entry point: it saves the current choice as ids in _ST_ids, rebuilds the
 * root's children with one of the two builders and then raises OnAfterInitUserTreeHander. Without
 * _MultiSelect, AfterSelect keeps _SelectedUser at the last selected user; with it, tree check
 * boxes drive _SelectedUser through AfterCheck. _MultiSelect must be set before InitUserTree,
 * which reads it to turn check boxes on. Toggling the check box swaps text and image list and
 * rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AlvaVia.Framework;
using AlvaVia.Windows.CoreRuntime;

namespace AlvaVia.Windows.UserDeptManageLib
{
    public partial class ucStaffList : UserControl
    {
        public delegate void TreeNodeAfterSelect(TreeNode objTreeNode);
        public delegate void AfterInitUserTreeHander(TreeView objTreeView);
        /// <summary>
        /// The first double-click delegate receives one user; the second receives a list, so
        /// department and group nodes can report every user beneath them.
        /// </summary>
        public delegate void UserListDoubleClickHander(UserInfo objUserInfo);
        public delegate void UserListDoubleClickHander2(List<UserInfo> userList);

        /// <summary>
        /// c_Org is also how CreateUserNodeTreeNode tells department nodes apart when it chooses
        /// which children to descend into.
        /// </summary>
        const string c_Org = "Org";
        const string c_User = "User";

        /// <summary>
        /// Used only by the grouped-by-initial builder: NoDeleted skips rows whose nFlag is 1,
        /// Deleted keeps only those rows, and other values keep both.
        /// </summary>
        private StaffType _StaffType = StaffType.NoDeleted;

        /// <summary>
        /// 选项
        /// </summary>
        [System.ComponentModel.Description("选项")]
        [System.ComponentModel.DisplayName("选项")]
        [System.ComponentModel.Category("ECA2.0建模")]
        public StaffType StaffType
        {
            get { return _StaffType; }
            set { _StaffType = value; }
        }
        /// <summary>
        /// Decides whether AfterSelect or AfterCheck maintains _SelectedUser, and InitUserTree
        /// copies it to the tree's CheckBoxes.
        /// </summary>
        public bool _MultiSelect = false;
        /// <summary>
        /// Holds UserInfo objects taken from node tags, so Contains and Remove match by reference;
        /// InitUserTree carries the choice over to the new objects of a rebuilt tree.
        /// </summary>
        public List<UserInfo> _SelectedUser = new List<UserInfo>();

        /// <summary>
        /// 已选中用户的ID
        /// </summary>
        public string _ST_ids = string.Empty;
        public ucStaffList()
        {
            InitializeComponent();
        }

        #region [触发事件]
        public event TreeNodeAfterSelect OnTreeNodeAfterSelect;
        /// <summary>
        /// 结点被选中
        /// </summary>
        private void tvUserList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selecting a group or department node leaves the earlier user in place; only a node
            // tagged with UserInfo replaces the selection.
            if (!_MultiSelect)
            {
                UserInfo userinfo = e.Node.Tag as UserInfo;
                if (userinfo != null)
                {
                    _SelectedUser.Clear();
                    _SelectedUser.Add(userinfo);
                }
            }
            if (OnTreeNodeAfterSelect != null)
            {
                OnTreeNodeAfterSelect(e.Node);
            }
        }
        private void tvUserList_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_MultiSelect)
            {
                UserInfo userinfo = e.Node.Tag as UserInfo;
                if (userinfo != null)
                {
                    if (e.Node.Checked)
                    {
                        if (!_SelectedUser.Contains(userinfo))
                        {
                            _SelectedUser.Add(userinfo);
                        }
                    }
                    else
                    {
                        if (_SelectedUser.Contains(userinfo))
                        {
                            _SelectedUser.Remove(userinfo);
                        }
                    }
                }
                else
                {
                    // A non-user node passes its check state down; each child's own AfterCheck
                    // then adds or removes its user, which recurses through nested departments.
                    foreach (TreeNode node in e.Node.Nodes)
                    {
                        node.Checked = e.Node.Checked;
                    }
                }
            }
        }

        /// <summary>
        /// 初始化之后执行的事件
        /// </summary>
        public event AfterInitUserTreeHander OnAfterInitUserTreeHander;
        #endregion

        #region [初始化]
        private void InitUserTreeByInitial()
        {
            // Only the root's children are cleared; the root node from the designer stays and is
            // reused.
            tvUserList.Nodes[0].Nodes.Clear();
            string ST_Initial = string.Empty;
            TreeNode tnInitial = null;
            TreeNode tnUser = null;
            List<string> iniList = new List<string>();   //列出拼音信息

            // First pass: rows with IsEcaUser = 0, sorted by initial, give one group node per
            // distinct initial; iniList keeps duplicates out, so initials A, A, B give two groups.
            DataSet ds = ModelBuilder.GetStaffsData();
            System.Data.DataView dv = ds.Tables[0].DefaultView;
            dv.Sort = " ST_Initial ASC ";
            dv.RowFilter = " IsEcaUser = 0 ";
            DataTable dt = dv.ToTable();

            foreach (DataRow dr in dt.Rows)
            {
                ST_Initial = Convert.ToString(dr["ST_Initial"]);
                if (!iniList.Contains(ST_Initial))
                {
                    tnInitial = new TreeNode();
                    tnInitial.Text = ST_Initial;
                    tnInitial.ImageKey = "PinYin";
                    tnInitial.SelectedImageKey = "PinYin";
                    tvUserList.Nodes[0].Nodes.Add(tnInitial);
                    iniList.Add(ST_Initial);
                }
            }
            dt.Dispose();

            UserInfo userInfo = null;
            List<TreeNode> delNodes = new List<TreeNode>();
            // Second pass reuses the same view, refiltered per group and sorted by name, to add
            // the users under each group.
            dv.Sort = " ST_NAME ASC ";
            bool IsDeleted = false;
            foreach (TreeNode tn in tvUserList.Nodes[0].Nodes)
            {
                dv.RowFilter = string.Format(" IsEcaUser = 0 and ST_Initial='{0}'", tn.Text);
                foreach (DataRowView drv in dv)
                {
                    // A DBNull nFlag counts as not deleted; only the value 1 marks a deleted staff
                    // member.
                    IsDeleted = Convert.ToBoolean(drv["nFlag"] != DBNull.Value && Convert.ToInt32(drv["nFlag"]) == 1);

                    if (_StaffType == StaffType.NoDeleted && IsDeleted)
                        continue;

                    if (_StaffType == StaffType.Deleted && !IsDeleted)
                        continue;

                    userInfo = new UserInfo();
                    userInfo.ST_ID = Convert.ToString(drv["ST_ID"]);
                    userInfo.ST_Name = Convert.ToString(drv["ST_Name"]);


                    tnUser = new TreeNode();
                    tnUser.Text = userInfo.ST_Name;
                    tnUser.ImageKey = c_User;
                    tnUser.SelectedImageKey = c_User;
                    tnUser.Tag = userInfo;
                    tn.Nodes.Add(tnUser);
                    // Checking here raises AfterCheck, which fills _SelectedUser from the ids
                    // saved in _ST_ids.
                    if (_MultiSelect)
                    {
                        // Checked once in the tree, so AfterCheck fills _SelectedUser from _ST_ids.
                        tnUser.Checked = CheckIsExist(userInfo.ST_ID);
                    }
                }
            }
            // Groups whose users were all dropped by the StaffType filter are removed; they are
            // collected first because the Nodes collection can't change while being enumerated.
            foreach (TreeNode tn in tvUserList.Nodes[0].Nodes)
            {
                if (tn.Nodes.Count == 0)
                {
                    delNodes.Add(tn);
                }
            }
            foreach (TreeNode tn in delNodes)
            {
                tn.Remove();
            }
            tvUserList.Nodes[0].Expand();
            ds.Dispose();
        }

        /// <summary>
        /// Returns the ST_NAME of the first row with that ST_ID, or an empty string when none
        /// matches or that row is marked deleted.
        /// </summary>
        private string GetST_NAME(DataTable SYS_STAFFDEF, int ST_ID)
        {
            DataRow[] arr = SYS_STAFFDEF.Select(string.Format("ST_ID={0}", ST_ID));
            if (arr.Length > 0 && arr[0].RowState != DataRowState.Deleted && arr[0].RowState != DataRowState.Deleted)
            {
                return arr[0]["ST_NAME"].ToString();
            }
            else return string.Empty;
        }

        /// <summary>
        /// Returns the Dept_NAME of the first row with that DeptID, or an empty string when none
        /// matches.
        /// </summary>
        private string GetDept_NAME(DataTable SYS_DEPTDEF, int DeptID)
        {
            DataRow[] arr = SYS_DEPTDEF.Select(string.Format("DeptID={0}", DeptID));
            if (arr.Length > 0)
            {
                return arr[0]["Dept_NAME"].ToString();
            }
            else return string.Empty;
        }
        private void InitUserTreeByDeptModel()
        {
            string ds_Msg = null;
            using (DataSet dsUserDept = ModelBuilder.GetUserDeptData(ref ds_Msg))
            {
                // NodeText holds each row's display name, a staff name for isUser 1 and a
                // department name otherwise; CreateUserNodeTreeNode uses it for node text and for
                // sorting users.
                dsUserDept.Tables["SYS_UserDept"].Columns.Add("NodeText", typeof(string));
                foreach (DataRow dr in dsUserDept.Tables["SYS_UserDept"].Rows)
                {
                    if (Convert.ToInt32(dr["isUser"]) == 1)
                    {
                        dr["NodeText"] = GetST_NAME(dsUserDept.Tables["SYS_STAFFDEF"], Convert.ToInt32(dr["NodeId"]));
                    }
                    else
                    {
                        dr["NodeText"] = GetDept_NAME(dsUserDept.Tables["SYS_DEPTDEF"], Convert.ToInt32(dr["NodeId"]));
                    }
                }
                tvUserList.Nodes[0].Nodes.Clear();
                // -1 marks the top level, where CreateUserNodeTreeNode picks a different
                // department filter.
                CreateUserNodeTreeNode(dsUserDept, tvUserList.Nodes[0], -1);
            }
        }

        /// <summary>
        /// Adds users whose PNodeId equals PRelationId, sorted by name, then departments under that
        /// parent, sorted by SortNum and NodeID when SortNum exists, then recurses into each
        /// department with its RelationId as the next parent key.
        /// </summary>
        private void CreateUserNodeTreeNode(DataSet dsUserDept, TreeNode CurrNode, int PRelationId)
        {
            try
            {
                TreeNode tn;
                string strSort = "NodeText";

                DataRow[] arr = dsUserDept.Tables["SYS_UserDept"].Select(string.Format("isUser=1 And PNodeId={0}", PRelationId), strSort);
                UserInfo userInfo;
                foreach (DataRow dr in arr)
                {
                    userInfo = new UserInfo();
                    userInfo.ST_ID = dr["NodeID"].ToString();
                    userInfo.ST_Name = dr["NodeText"].ToString();
                    tn = new TreeNode();
                    tn.ImageKey = c_User;
                    tn.SelectedImageKey = c_User;
                    tn.Text = dr["NodeText"].ToString();
                    tn.Tag = userInfo;
                    CurrNode.Nodes.Add(tn);
                    if (_MultiSelect)
                    {
                        tn.Checked = CheckIsExist(userInfo.ST_ID);
                    }
                }
                DeptInfo deptinfo;
                strSort = dsUserDept.Tables["SYS_UserDept"].Columns.Contains("SortNum") ? "SortNum,NodeID" : "NodeID";
                // At the top level, departments with PNodeId null or 0 are roots, while users are
                // still matched on PNodeId = -1.
                string strFilter = PRelationId == -1 ? "isUser=0 And (PNodeId IS NULL OR PNodeId=0)" : string.Format("isUser=0 And PNodeId={0}", PRelationId);
                arr = dsUserDept.Tables["SYS_UserDept"].Select(strFilter, strSort);
                foreach (DataRow dr in arr)
                {
                    deptinfo = new DeptInfo();
                    deptinfo.DeptID = dr["NodeID"].ToString();
                    deptinfo.Dept_Name = dr["NodeText"].ToString();
                    deptinfo.RelationId = dr["RelationId"].ToString();
                    tn = new TreeNode();
                    tn.ImageKey = c_Org;
                    tn.SelectedImageKey = c_Org;
                    tn.Text = dr["NodeText"].ToString();
                    tn.Tag = deptinfo;
                    CurrNode.Nodes.Add(tn);
                }
                // Expands the root and the top-level departments only; deeper departments start
                // collapsed.
                if (CurrNode.Parent == null)
                {
                    CurrNode.Expand();
                }
                else if (CurrNode.Parent.Parent == null)
                {
                    CurrNode.Expand();
                }
                int tRelationId = -1;
                // Users added above share CurrNode.Nodes, so only nodes with the c_Org image key
                // are descended into.
                foreach (TreeNode node in CurrNode.Nodes)
                {
                    if (node.ImageKey == c_Org)
                    {
                        deptinfo = node.Tag as DeptInfo;
                        tRelationId = Convert.ToInt32(deptinfo.RelationId);
                        CreateUserNodeTreeNode(dsUserDept, node, tRelationId);
                    }
                }
            }
            catch (Exception Err)
            {
                // Each recursive call catches its own errors, so a failure, such as a RelationId
                // that isn't a number, shows the message and stops only that branch while the
                // parent carries on with its other children.
                SystemInfo.ShowMessageInfo(Err.Message);
            }
        }

        public void InitUserTree()
        {
            // With an earlier tree in place the chosen users are saved by id, e.g. users 3 and 8
            // give "3,8"; on the first build _ST_ids is left as the caller set it, which allows a
            // preselection.
            if (_MultiSelect && tvUserList.Nodes[0].Nodes.Count > 0)
            {
                // A rebuilt tree gives new UserInfo objects: the chosen users are carried over by
                // id and checked again.
                _ST_ids = string.Join(",", _SelectedUser.ConvertAll(u => u.ST_ID).ToArray());
                _SelectedUser.Clear();
            }
            // Set before building so the Checked assignments in the builders raise AfterCheck.
            tvUserList.CheckBoxes = _MultiSelect;
            if (cbUseDeptModel.Checked)
            {
                InitUserTreeByDeptModel();
            }
            else
            {
                InitUserTreeByInitial();
            }
            if (this.OnAfterInitUserTreeHander != null)
            {
                this.OnAfterInitUserTreeHander(tvUserList);
            }
        }
        /// <summary>
        /// 检查用户是否存在选中用户
        /// </summary>
        /// <param name="ST_ID"></param>
        private bool CheckIsExist(string ST_ID)
        {
            // Compares whole comma-separated ids exactly: "3,8" matches "8" but not "38", and
            // spaces are not trimmed.
            foreach (string userStr in this._ST_ids.Split(Convert.ToChar(",")))
            {
                if (userStr == ST_ID)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region [双击事件]
        public event UserListDoubleClickHander OnUserListDoubleClickHander;
        public event UserListDoubleClickHander2 OnUserListDoubleClickHander2;

        private void tvUserList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only a node tagged with UserInfo reaches the single-user handler; the list handler
            // fires for any node.
            if (OnUserListDoubleClickHander != null && e.Node.Tag is UserInfo)
            {
                UserInfo userinfo = e.Node.Tag as UserInfo;
                OnUserListDoubleClickHander(userinfo);
            }
            if (OnUserListDoubleClickHander2 != null)
            {
                List<UserInfo> userList = new List<UserInfo>();
                if (e.Node.Tag is UserInfo)
                {
                    UserInfo userinfo = e.Node.Tag as UserInfo;
                    userList.Add(userinfo);
                }
                else
                {
                    // A group or department node sends every user beneath it, which can be an
                    // empty list when it has none.
                    GetAllUserInfo(e.Node, ref userList);
                }
                OnUserListDoubleClickHander2(userList);
            }
        }

        /// <summary>
        /// Walks the subtree depth-first in tree order, adding user nodes and descending into every
        /// other node.
        /// </summary>
        private void GetAllUserInfo(TreeNode deptNode, ref List<UserInfo> userList)
        {
            UserInfo userInfo;
            foreach (System.Windows.Forms.TreeNode node in deptNode.Nodes)
            {
                if (node.Tag is UserInfo)
                {
                    userInfo = node.Tag as UserInfo;
                    userList.Add(userInfo);
                }
                else
                {
                    GetAllUserInfo(node, ref userList);
                }
            }
        }
        #endregion

        private void cbUseDeptModel_CheckedChanged(object sender, EventArgs e)
        {
            // imageList2 has the Org key the department builder uses, and imageList1 has the
            // PinYin key for the initial groups.
            cbUseDeptModel.Text = cbUseDeptModel.Checked ? "按部门结构显示" : "按拼音分组显示";
            tvUserList.ImageList = cbUseDeptModel.Checked ? imageList2 : imageList1;
            InitUserTree();
        }
    }
}
