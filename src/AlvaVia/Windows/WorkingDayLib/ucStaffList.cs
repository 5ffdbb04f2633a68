/*
 * Shows staff as a tree of root, initial-letter groups and people, built by InitUserTree from the
 * staff data set, and keeps the chosen people in _SelectedUser. In single-select mode, selecting a
 * person node replaces that list. With _MultiSelect set, tree checkboxes fill it instead through
 * AfterCheck, and checking a group cascades to its people. _MultiSelect and _ST_ids must be set
 * before InitUserTree, because that call turns checkboxes on and pre-checks the listed IDs.
 * Subscribers are told about selection, about a double-click on a person and about the finished
 * tree.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;

namespace AlvaVia.Windows.WorkingDayLib
{
    public partial class ucStaffList : UserControl
    {
        public ucStaffList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Decides which rows InitUserTree keeps by nFlag: NoDeleted drops rows whose nFlag is 1,
        /// Deleted keeps only those, and any other value keeps both.
        /// </summary>
        private StaffType _StaffType = StaffType.NoDeleted;
        public StaffType StaffType
        {
            get { return _StaffType;}
            set { _StaffType = value;}
        }

        /// <summary>
        /// Read by InitUserTree to show checkboxes and by both tree handlers to choose whether
        /// selecting or checking fills _SelectedUser; changing it after the tree is built does not
        /// toggle the checkboxes.
        /// </summary>
        public bool _MultiSelect = false;

        #region OnTreeNodeAfterSelect事件：当鼠标点击人员节点时，弹出该人员的相关信息

        public delegate void TreeNodeAfterSelect(TreeNode objTreeNode);
        private TreeNodeAfterSelect OnTreeNodeAfterSelectEvent;
        public event TreeNodeAfterSelect OnTreeNodeAfterSelect
        {
            add { this.OnTreeNodeAfterSelectEvent += value; }
            remove { this.OnTreeNodeAfterSelectEvent -= value; }
        }

        #endregion OnTreeNodeAfterSelect事件

        public List<UserInfo> _SelectedUser = new List<UserInfo>();
        /// <summary>
        /// In single-select mode only person nodes replace the list, so selecting a group keeps the
        /// previous person. The event still fires for group nodes and skips only the root, which it
        /// recognises by its display text.
        /// </summary>
        private void tvUserList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!_MultiSelect)
            {
                UserInfo objUserInfo = e.Node.Tag as UserInfo;
                if (objUserInfo != null)
                {
                    _SelectedUser.Clear();
                    _SelectedUser.Add(objUserInfo);
                }
            }

            if (e.Node.Text != "人员信息" && OnTreeNodeAfterSelectEvent != null)
            {
                OnTreeNodeAfterSelectEvent(e.Node);
            }
        }

        /// <summary>
        /// In multi-select mode a person node adds or removes its UserInfo, and the Contains check
        /// keeps an entry from appearing twice. A group or root node copies its state to its
        /// children; each assignment raises AfterCheck again, so checking the root reaches every
        /// person through the groups.
        /// </summary>
        private void tvUserList_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_MultiSelect)
            {
                UserInfo objUserInfo = e.Node.Tag as UserInfo;
                if (objUserInfo != null)
                {
                    if (e.Node.Checked)
                    {
                        if(!_SelectedUser.Contains(objUserInfo))
                            _SelectedUser.Add(objUserInfo);
                    }
                    else if(_SelectedUser.Contains(objUserInfo))
                    {
                        _SelectedUser.Remove(objUserInfo);
                    }
                }
                else
                {
                    foreach (TreeNode objTreeNode in e.Node.Nodes)
                    {
                        objTreeNode.Checked = e.Node.Checked;
                    }
                }
            }
        }
        #region AfterInitUserTreeHander事件：当初始化人员树后激发

        public delegate void AfterInitUserTreeHander(TreeView objTreeView);
        private AfterInitUserTreeHander OnAfterInitUserTreeHanderEvent;
        public event AfterInitUserTreeHander OnAfterInitUserTreeHander
        {
            add { this.OnAfterInitUserTreeHanderEvent += value; }
            remove { this.OnAfterInitUserTreeHanderEvent -= value; }
        }
        #endregion AfterInitUserTreeHander事件

        /// <summary>
        /// 初始化人员树
        /// </summary>
        public void InitUserTree()
        {
            tvUserList.CheckBoxes = _MultiSelect;

            TreeNode objTreeNode = null;
            List<string> objPinyinHeader = new List<string>();
            DataSet objUserData = AlvaVia.Framework.ModelBuilder.GetStaffsData();
            System.Data.DataView objDataView = objUserData.Tables[0].DefaultView;
            // Groups are added in row order and each initial only once, so this sort puts the
            // group nodes in ST_Initial order.
            objDataView.Sort = "ST_Initial ASC";
            objDataView.RowFilter = " IsEcaUser = 0 ";
            // ToTable copies the filtered rows; objDataView stays bound to the original table and
            // is filtered again below.
            DataTable objDataTable = objDataView.ToTable();
            string ST_Initial = string.Empty;
            foreach (DataRow objDataRow in objDataTable.Rows)
            {
                ST_Initial = Convert.ToString(objDataRow["ST_Initial"]);
                if (!objPinyinHeader.Contains(ST_Initial))
                {
                    objTreeNode = new TreeNode();
                    objTreeNode.Text = ST_Initial;
                    objTreeNode.ImageKey = "PinYin";
                    objTreeNode.SelectedImageKey = "PinYin";
                    tvUserList.Nodes["Root"].Nodes.Add(objTreeNode);
                    objPinyinHeader.Add(ST_Initial);
                }
            }
            objDataTable.Dispose();

            UserInfo objUserInfo = null;
            List<TreeNode> objRemoveNodes = new List<TreeNode>();

            // This sort holds for every filter set in the loop, so the people inside each group
            // are listed by name.
            objDataView.Sort = "ST_NAME ASC";
            bool isDeleted = false;
            foreach (TreeNode _modeTreeNode in tvUserList.Nodes["Root"].Nodes)
            {
                // Doubling single quotes keeps an initial that contains an apostrophe valid inside
                // the quoted filter literal.
                objDataView.RowFilter = string.Format(" IsEcaUser = 0 and ST_Initial='{0}'", _modeTreeNode.Text.Replace("'", "''"));
                foreach (DataRowView _modeDataRow in objDataView)
                {
                    // A null nFlag counts as not deleted; only the value 1 marks a row as deleted.
                    isDeleted = Convert.ToBoolean(_modeDataRow["nFlag"] != DBNull.Value && Convert.ToInt32(_modeDataRow["nFlag"]) == 1);
                    if (_StaffType == StaffType.NoDeleted && isDeleted)
                        continue;
                    if (_StaffType == StaffType.Deleted && !isDeleted)
                        continue;
                    objUserInfo = new UserInfo();
                    objUserInfo.ST_ID = Convert.ToString(_modeDataRow["ST_ID"]);
                    objUserInfo.ST_Name = Convert.ToString(_modeDataRow["ST_Name"]);
                    objTreeNode = new TreeNode();
                    objTreeNode.Text = objUserInfo.ST_Name;
                    objTreeNode.ImageKey = "User";
                    objTreeNode.SelectedImageKey = "User";
                    objTreeNode.Tag = objUserInfo;
                    // Checked once in the tree, so that AfterCheck adds the preset users.
                    _modeTreeNode.Nodes.Add(objTreeNode);
                    if (_MultiSelect)
                        objTreeNode.Checked = CheckIsExist(objUserInfo.ST_ID);
                }
            }

            // A group is empty when StaffType filtered out all its people. Such groups are
            // collected first and removed afterwards, because removing from Nodes while
            // enumerating it would break the loop.
            foreach (TreeNode objNode in tvUserList.Nodes["Root"].Nodes)
            {
                if (objNode.Nodes.Count == 0)
                {
                    objRemoveNodes.Add(objNode);
                }
            }

            foreach (TreeNode objNode in objRemoveNodes)
            {
                objNode.Remove();
            }
            tvUserList.Nodes["Root"].Expand();

            objUserData.Dispose();

            if (OnAfterInitUserTreeHanderEvent != null)
            {
                OnAfterInitUserTreeHanderEvent(tvUserList);
            }
        }

        public string _ST_ids = string.Empty;
        /// <summary>
        /// Exact, case-sensitive match against the comma-separated _ST_ids with no trimming: with
        /// "3,17" the ID "17" matches, but with "3, 17" it does not, because that entry is " 17".
        /// </summary>
        private bool CheckIsExist(string ST_ID)
        {
            string[] temp = _ST_ids.Split(',');
            foreach (string item in temp)
            {
                if (item == ST_ID)
                    return true;
            }
            return false;
        }

        #region UserListDoubleClickHander：当双击人员列表中的人员后激发

        public delegate void UserListDoubleClickHander(UserInfo objUserInfo);
        private UserListDoubleClickHander OnUserListDoubleClickHanderEvent;
        public event UserListDoubleClickHander OnUserListDoubleClickHander
        {
            add { this.OnUserListDoubleClickHanderEvent += value; }
            remove { this.OnUserListDoubleClickHanderEvent -= value; }
        }

        #endregion UserListDoubleClickHander

        private void tvUserList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only person nodes reach subscribers; double-clicking a group or the root does
            // nothing here.
            if (OnUserListDoubleClickHanderEvent != null && e.Node.Tag is UserInfo)
            {
                UserInfo objUserInfo = e.Node.Tag as UserInfo;
                OnUserListDoubleClickHanderEvent(objUserInfo);
            }
        }
    }
}
