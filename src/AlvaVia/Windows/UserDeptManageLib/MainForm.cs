/*
 * Keeps a tree of departments and staff in step with the server. The root node holds departments
 * (isUser 0) and staff links (isUser 1), and each node's Tag is its cached SYS_UserDept row. A
 * background load fills the cached DataSet and builds the tree. After that, every add, edit,
 * delete or drag builds a small DataSet with the rows marked Added, Modified or Deleted and passes
 * it to ModelBuilder.SaveUserDeptData. The cache and the tree change only after that call
 * succeeds, apart from a drag, which sets the new parent first and restores it on failure.
 * Whenever staff are placed under a department, AlvaViaService also records their home department.
 * Ordering uses a SortNum column that is saved only on demand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlvaVia.RENTEVIAService;
using AlvaVia.Framework;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.Windows.UserDeptManageLib
{
    public class MainForm : RenteviaForm
    {
        /// <summary>
        /// Image keys that also mark a node's kind: several methods test ImageKey against these
        /// instead of reading isUser, and the root node's "Root" key matches neither.
        /// </summary>
        private const string c_Org = "Org";
        private const string c_User = "User";

        /// <summary>
        /// Empty copy of the SYS_DEPTDEF schema, taken from each load; used to build change sets
        /// and handed to the department dialog.
        /// </summary>
        private DataTable _DeptDefStruct;
        /// <summary>
        /// Empty copy of the SYS_UserDept schema, taken from each load; every save set for tree
        /// rows is cloned from it.
        /// </summary>
        private DataTable _UserDeptStruct;
        /// <summary>
        /// Cache of everything loaded: SYS_UserDept, SYS_DEPTDEF and SYS_STAFFDEF. The tree node
        /// Tags point at rows of its SYS_UserDept table, so the tree and the cache must be changed
        /// together.
        /// </summary>
        private DataSet _UserDeptAllData;
        /// <summary>
        /// Placements made in this session only: one row per user per department node that user was
        /// put under (UserID, the department TreeNode, DeptID). SetUserDeptID reads it to offer a
        /// user's other departments.
        /// </summary>
        private DataTable _UserTreeNode;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Splitter splitter1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.TreeView tvUserNode;
        private System.Windows.Forms.ToolStripButton itemReflash;
        private System.Windows.Forms.ToolStripButton itemAddSameLevel;
        private System.Windows.Forms.ToolStripButton itemAddNextLevel;
        private System.Windows.Forms.ToolStripButton itemModifyNode;
        private System.Windows.Forms.ToolStripButton itemDeleteNode;
        private System.Windows.Forms.ToolStripButton itemClose;
        private System.Windows.Forms.ToolStripButton itemExpandAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton itemCloseNode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem itemCAddSameLevel;
        private System.Windows.Forms.ToolStripMenuItem itemCAddNextLevel;
        private System.Windows.Forms.ToolStripMenuItem itemCModifyNode;
        private System.Windows.Forms.ToolStripMenuItem itemCDeleteNode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem itemCReflash;
        private System.Windows.Forms.Label labLoadInfo;
        private ucStaffList ucStaffList1;
        private System.Windows.Forms.ToolStripButton itemSelectNode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripButton itemMovePrev;
        private System.Windows.Forms.ToolStripButton itemMoveNext;
        private System.Windows.Forms.ToolStripButton itemSaveSort;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;

        /// <summary>
        /// Set only from the background load; replaces the cache and retakes both schema clones, so
        /// the cache must hold SYS_DEPTDEF and SYS_UserDept or Clone is called on null and throws.
        /// </summary>
        private DataSet UserDeptAllData
        {
            set
            {
                _UserDeptAllData = value;
                _DeptDefStruct = _UserDeptAllData.Tables["SYS_DEPTDEF"].Clone();
                _UserDeptStruct = _UserDeptAllData.Tables["SYS_UserDept"].Clone();
            }
        }

        /// <summary>
        /// Switches the move-up, move-down and save-order buttons together.
        /// </summary>
        private bool EnableSort
        {
            set
            {
                itemMovePrev.Enabled = value;
                itemMoveNext.Enabled = value;
                itemSaveSort.Enabled = value;
            }
        }


        /// <summary>
        /// _UserTreeNode starts empty and is filled only by adds and drags, never by a load.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            _UserTreeNode = new DataTable();
            _UserTreeNode.Columns.Add("UserID", typeof (int));
            _UserTreeNode.Columns.Add("PreDeptNode", typeof (TreeNode));
            _UserTreeNode.Columns.Add("DeptID", typeof (int));
        }

        /// <summary>
        /// Puts each staff member chosen in the staff list under the selected node. Without a
        /// selection, or with the root selected, nothing is done. Each user is checked and saved on
        /// its own, so one rejected or failed user does not stop the others.
        /// </summary>
        private void ucStaffList1_OnUserListDoubleClickHander2(List<UserInfo> userList)
        {
            TreeNode selectedNode = tvUserNode.SelectedNode;
            if (selectedNode == null)
            {
                SystemInfo.ShowMessageInfo("请先选择要操作的节点！");
                return;
            }
            if (selectedNode.Parent == null)
            {
                SystemInfo.ShowMessageInfo("请先选择要操作的节点！");
                return;
            } 

            foreach (UserInfo userInfo in userList)
            {
                AppendUserNode(selectedNode, userInfo);
            }





        }

        /// <summary>
        /// Saves one staff link under a department node, then adds it to the cache and the tree.
        /// The parent must be a department, because a user's Tag row has isUser 1. A user already
        /// among the node's direct children is refused. On success the server returns the new
        /// RelationId in reValue; on failure reValue holds the message shown.
        /// </summary>
        private void AppendUserNode(TreeNode selectedNode, UserInfo objUserInfo)
        {
            DataSet obUserDeptAllData = new DataSet();
            DataRow ParentDataRow = selectedNode.Tag as DataRow ;
            if ( Convert.ToInt32(ParentDataRow["isUser"]) == 1 ) 
            {
                SystemInfo.ShowMessageInfo("请先选择部门节点！");
                return ;
            }
            if (CheckIsUserNodeExist(selectedNode,Convert.ToInt32(objUserInfo.ST_ID))) 
            {
                SystemInfo.ShowMessageInfo(string.Format("{0} 已经存在！",objUserInfo.ST_Name));
                return ;
            } 
            // The row starts from the cached schema; PNodeId links it to the parent department
            // through that department's RelationId, not its DeptID.
            DataTable objUserDeptData = _UserDeptStruct.Clone () ;
            objUserDeptData.TableName = "SYS_UserDept";
            DataRow row = objUserDeptData.NewRow ();
            row["NodeId"] = Convert.ToInt32(objUserInfo.ST_ID);
            row["isUser"] =  "1";
            row["ROW_GUID"] = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
            row["PNodeId"] = ParentDataRow[ "RelationId"] ;
            row["NodeText"] = objUserInfo.ST_Name;
            objUserDeptData.Rows.Add(row);
            // SetAdded only works on an Unchanged row, so AcceptChanges first and SetAdded after
            // leave the row Added, which the save treats as an insert.
            objUserDeptData.AcceptChanges();
            row.SetAdded() ;
            obUserDeptAllData.Tables.Add(objUserDeptData);

            string reValue = string.Empty;
            bool isOk = ModelBuilder.SaveUserDeptData(obUserDeptAllData, ref reValue);
            if (isOk)
            {
                // The home department is set and the pair recorded only once the insert is saved.
                SetUserDeptID(selectedNode,Convert.ToInt32(objUserInfo.ST_ID),objUserInfo.ST_Name,1,false);
                AddUserTreeNodeTable(Convert.ToInt32(objUserInfo.ST_ID),selectedNode);
                 
                // On success reValue must be an integer string such as "57", or Convert.ToInt32
                // throws after the link has already been saved.
                row["RelationId"] = Convert.ToInt32(reValue);
                row.AcceptChanges ();
                // ImportRow copies the row into the cache; the new node is tagged with that copy,
                // the table's last row, not with the local row.
                _UserDeptAllData.Tables["SYS_UserDept"].ImportRow(row); 

                TreeNode t = new TreeNode();
                t.Text   = objUserInfo.ST_Name  ;
                t.Tag = _UserDeptAllData.Tables["SYS_UserDept"].Rows[_UserDeptAllData.Tables["SYS_UserDept"].Rows.Count - 1];
                t.ImageKey = c_User;
                t.SelectedImageKey = c_User;
                selectedNode.Nodes.Add(t);
                selectedNode.Expand();
                return;
            }
            SystemInfo.ShowMessageInfo("添加失败！" + reValue); 

           
        }



        /// <summary>
        /// Clears everything under the root and reloads in the background; the tree is rebuilt in
        /// RunWorkerCompleted. If a load is already running no new one starts, and that running
        /// load rebuilds the cleared tree.
        /// </summary>
        private void itemReflash_Click(object sender, EventArgs e)
        {
            tvUserNode.Nodes[0].Nodes.Clear();
            labLoadInfo.BringToFront();
            labLoadInfo.Visible = true;
            if (!backgroundWorker1.IsBusy)
            {
                backgroundWorker1.RunWorkerAsync();
            }
        }


        private void itemAddSameLevel_Click(object sender, EventArgs e)
        {
            AddNode(true);



        }
        /// <summary>
        /// Adds a department through the department dialog. With Samed true it goes next to the
        /// selected node, under that node's parent; with Samed false it goes under the selected
        /// node. The root may get children but has no siblings, and user nodes are refused in both
        /// cases. The SYS_DEPTDEF row and the SYS_UserDept link are saved in one call.
        /// </summary>
        private void AddNode(bool Samed)
        {

            TreeNode selectedNode = tvUserNode.SelectedNode;
            if (selectedNode != null)
            {
                if (Samed)
                {
                    //增加同级
                    if (selectedNode.Parent == null)
                    {
                        SystemInfo.ShowMessageInfo("请先选择要操作的节点！");
                        return;
                    }
                }
                // The root has no DataRow Tag, so a null sourceRow means the root is selected and
                // the user check is skipped.
                DataRow sourceRow = selectedNode.Tag as DataRow;
                if (sourceRow != null)
                {
                    if (Convert.ToInt32(sourceRow["isUser"]) == 1)
                    {
                        SystemInfo.ShowMessageInfo("请先选择角色节点！");
                        return;
                    }
                }



                // The dialog fills _ReturnDataRow in a table built on the SYS_DEPTDEF schema; that
                // table goes into the save set as is.
                frmDeptDef frmDeptDef = new frmDeptDef();
                frmDeptDef._IsEdit = false;
                frmDeptDef._DeptDefTable = this._DeptDefStruct;
                if (frmDeptDef.ShowDialog() == DialogResult.OK)
                {
                    DataSet objDeptDefAllData = new DataSet();
                    DataTable objUserDeptData = _UserDeptStruct.Clone();
                    objUserDeptData.TableName = "SYS_UserDept";
                    DataRow row = objUserDeptData.NewRow();
                    // New departments must not reuse a code already in the cache; a blank code is
                    // never treated as taken.
                    if (CheckIsDeptCodeExist(true,-1, Convert.ToString(frmDeptDef._ReturnDataRow["Dept_Code"])))
                    {
                        SystemInfo.ShowMessageInfo ("部门编号已经存在！")  ;
                        return ;
                    }



                    row["isUser"] = "0";
                    row["ROW_GUID"] = "{" + Guid.NewGuid().ToString().ToUpper()  + "}";
                    if (Samed)
                    {
                        sourceRow = selectedNode.Parent.Tag as DataRow;
                    }
                    else
                    {
                        sourceRow = selectedNode.Tag as DataRow;
                    }

                    // A parent without a row is the root, so the new department is stored as top
                    // level with PNodeId 0. Example: adding a sibling to a top-level department
                    // takes this branch.
                    if (sourceRow == null)
                    {
                        row["PNodeId"] = 0;
                    }
                    else
                    {
                        row["PNodeId"] = sourceRow["RelationId"];
                    }
                    row["NodeText"] = frmDeptDef._ReturnDataRow["Dept_NAME"];
                    objUserDeptData.Rows.Add(row);
                    objUserDeptData.AcceptChanges();
                    row.SetAdded();
                    objDeptDefAllData.Tables.Add(frmDeptDef._ReturnDataRow.Table);
                    objDeptDefAllData.Tables.Add(objUserDeptData);

                    // The value sent in is "ADD"; on success the call returns "deptId,relationId".
                    // Example: "12,57" gives NodeId 12 and DeptID 12 for the new department, and
                    // RelationId 57 for its tree link.
                    string reValue = "ADD";
                    bool isOk = ModelBuilder.SaveUserDeptData(objDeptDefAllData, ref reValue);
                    if (isOk)
                    {
                        string[] reValues = reValue.Split(',');
                        row["NodeId"] = Convert.ToInt32(reValues[0]);
                        frmDeptDef._ReturnDataRow["DeptID"] = Convert.ToInt32(reValues[0]);
                        row["RelationId"] = Convert.ToInt32(reValues[1]);
                        row.AcceptChanges();
                        frmDeptDef._ReturnDataRow.AcceptChanges();
                        // Both new rows enter the cache already accepted, so they are not seen as
                        // pending changes by the sort save.
                        this._UserDeptAllData.Tables["SYS_UserDept"].ImportRow(row);
                        this._UserDeptAllData.Tables["SYS_DEPTDEF"].ImportRow(frmDeptDef._ReturnDataRow);

                        TreeNode t = new TreeNode();
                        t.Text = Convert.ToString(frmDeptDef._ReturnDataRow["Dept_NAME"]);
                        // The node holds the cached row, so sort and delete act on the cache.
                        t.Tag = this._UserDeptAllData.Tables["SYS_UserDept"].Rows[this._UserDeptAllData.Tables["SYS_UserDept"].Rows.Count - 1];
                        t.ImageKey = c_Org;
                        t.SelectedImageKey = c_Org;
                        if (Samed)
                        {
                            selectedNode.Parent.Nodes.Add(t);
                            selectedNode.Parent.Expand();
                        }
                        else
                        {
                            selectedNode.Nodes.Add(t);
                            selectedNode.Expand();
                        }
                        return;
                    }
                    SystemInfo.ShowMessageInfo("添加失败！" + reValue);
                }
            }
            else
            {
                SystemInfo.ShowMessageInfo("请先选择节点！");
            }
        }

        private void itemAddNextLevel_Click(object sender, EventArgs e)
        {
            AddNode(false);

        }

        /// <summary>
        /// 修改节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itemModifyNode_Click(object sender, EventArgs e)
        {
            // Edits the selected department's definition through the dialog and saves it as an
            // update of SYS_DEPTDEF only. The root and user nodes are refused. On success the
            // cached SYS_DEPTDEF row is replaced and the node text is refreshed from Dept_NAME.
            TreeNode selectedNode = tvUserNode.SelectedNode;
            if (selectedNode != null)
            {
                if (selectedNode.Parent == null)
                {
                    SystemInfo.ShowMessageInfo("请先选择要操作的节点！");
                    return;
                }
                frmDeptDef frmDeptDef = new frmDeptDef();
                frmDeptDef._IsEdit = true;
                frmDeptDef._DeptDefTable = this._DeptDefStruct;
                DataRow sourceRow = selectedNode.Tag as DataRow;
                if (Convert.ToInt32(sourceRow["isUser"]) == 1)
                {
                    SystemInfo.ShowMessageInfo("请选择角色节点！");
                    return;
                }
                // A department link's NodeID is its DeptID, which is how the SYS_DEPTDEF row is
                // found.
                int DeptID = Convert.ToInt32(sourceRow["NodeID"]);
                frmDeptDef._DeptDefRow = GetDept_NAMEDataRow(DeptID);
                if (frmDeptDef.ShowDialog() == DialogResult.OK)
                {
                    // An edit may keep its own code; only another DeptID with the same code blocks
                    // it.
                    if (CheckIsDeptCodeExist(false,Convert.ToInt32(frmDeptDef._ReturnDataRow["DeptID"]), Convert.ToString(frmDeptDef._ReturnDataRow["Dept_Code"])))
                    {
                        SystemInfo.ShowMessageInfo("部门编号已经存在！");
                        return;
                    }
                    DataSet obDeptDefAll = new DataSet();
                    DataTable objDeptTable = this._DeptDefStruct.Clone();
                    objDeptTable.ImportRow(frmDeptDef._ReturnDataRow);
                    objDeptTable.TableName = "SYS_DEPTDEF";
                    obDeptDefAll.Tables.Add(objDeptTable);
                    // AcceptChanges then SetModified makes the imported row look like an update to
                    // the save call.
                    objDeptTable.AcceptChanges();
                    objDeptTable.Rows[0].SetModified();
                    string reValue = string.Empty;
                    bool isOk = ModelBuilder.SaveUserDeptData(obDeptDefAll, ref reValue);
                    if (!isOk)
                    {
                        SystemInfo.ShowMessageInfo("修改失败！" + reValue);
                        return ;
                    }
                    // The old cached definition is dropped and the saved one imported, so later
                    // lookups by DeptID find the edited values.
                    this._UserDeptAllData.Tables["SYS_DEPTDEF"].Rows.Remove(frmDeptDef._DeptDefRow);
                    this._UserDeptAllData.Tables["SYS_DEPTDEF"].ImportRow(objDeptTable.Rows[0]);
                    objDeptTable.AcceptChanges();
                    selectedNode.Text = Convert.ToString(objDeptTable.Rows[0]["Dept_NAME"]);
                    SystemInfo.ShowMessageInfo("修改成功！");
                }
            }
            else
            {
                SystemInfo.ShowMessageInfo("请先选择节点！");
            }
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itemDeleteNode_Click(object sender, EventArgs e)
        {
            // Deletes the selected node and its whole subtree after confirmation. For a department
            // this takes every link below it and the SYS_DEPTDEF rows of each department in it.
            // The root is refused. Copies of the rows are saved as deletes; the cached rows and
            // the tree change only after the save succeeds.
            TreeNode selectedNode = tvUserNode.SelectedNode;
            if (selectedNode != null)
            {
                if (selectedNode.Parent == null)
                {
                    SystemInfo.ShowMessageInfo("请先选择要操作的节点！");
                    return;
                }
                if (SystemInfo.ShowQuestionBox("确定要删除吗？") == DialogResult.Yes)
                {
                    List<DataRow> objDeleteDeptDefRows = new List<DataRow>();
                    List<DataRow> objDeleteUserDeptRows = new List<DataRow>();
                    GetDeletedRows(objDeleteDeptDefRows, objDeleteUserDeptRows, selectedNode);
                    DataTable objDeptDefDeletedTable = this._DeptDefStruct.Clone();
                    DataTable objUserDeptDeletedTable = this._UserDeptStruct.Clone();
                    foreach (DataRow dataRow in objDeleteDeptDefRows)
                    {
                        objDeptDefDeletedTable.ImportRow(dataRow);
                    }
                    // The copies are accepted before Delete: Delete on an Unchanged row only marks
                    // it Deleted and keeps it in Rows. Without this the copies would stay Added,
                    // Delete would remove them outright, the foreach below would fail, and no
                    // delete would reach the server.
                    objDeptDefDeletedTable.AcceptChanges();

                    foreach (DataRow dataRow in objDeleteUserDeptRows)
                    {
                        objUserDeptDeletedTable.ImportRow(dataRow);
                    }
                    objUserDeptDeletedTable.AcceptChanges();



                    foreach (DataRow dataRow in objDeptDefDeletedTable.Rows)
                    {
                        dataRow.Delete();
                    }


                    foreach (DataRow dataRow in objUserDeptDeletedTable.Rows)
                    {
                        dataRow.Delete();
                    }

                    DataSet objDeleteDataSet = new DataSet();
                    objDeleteDataSet.Tables.Add(objDeptDefDeletedTable);
                    objDeleteDataSet.Tables.Add(objUserDeptDeletedTable);
                    string reValue = string.Empty;
                    bool isOk = ModelBuilder.SaveUserDeptData(objDeleteDataSet, ref reValue);
                    if (!isOk)
                    {
                        SystemInfo.ShowMessageInfo("删除失败！" + reValue);
                        return;
                    }
                    SystemInfo.ShowMessageInfo("删除成功！");
                    DataRow selectedNodeTagDataRow = selectedNode.Tag as DataRow;
                    // Only the selected user's own placement record is dropped here. Records for
                    // users inside a deleted department stay, but SetUserDeptID skips recorded
                    // nodes that are no longer in a tree view.
                    if (Convert.ToInt32(selectedNodeTagDataRow["IsUser"]) == 1 && selectedNode.Parent != null)
                    {
                        DeleteRowFromUserTreeNode(Convert.ToInt32(selectedNodeTagDataRow["NodeID"]), selectedNode.Parent);
                    }


                    // The deleted rows leave the cache with the tree node.
                    objDeleteDeptDefRows.ForEach(r => r.Table.Rows.Remove(r));
                    objDeleteUserDeptRows.ForEach(r => r.Table.Rows.Remove(r));
                    selectedNode.Remove();
                }
            }
            else
            {
                SystemInfo.ShowMessageInfo("请先选择节点！");
            }
        }

        private void itemExpandAll_Click(object sender, EventArgs e)
        {
            tvUserNode.ExpandAll();
        }

        private void itemCloseNode_Click(object sender, EventArgs e)
        {
            tvUserNode.CollapseAll();
        }



        /// <summary>
        /// Builds the children of CurrNode from the cache and recurses into each department. Users
        /// whose PNodeId equals PRelationId come first, sorted by name, then departments sorted by
        /// SortNum then NodeID, or by NodeID alone without that column. Move up and move down
        /// depend on users staying ahead of departments. PRelationId -1 selects top-level
        /// departments, those with a null or 0 PNodeId. Any exception is shown and ends the build
        /// of that branch.
        /// </summary>
        private void CreateUserNodeTreeNode(TreeNode CurrNode, int PRelationId)
        {
            try
            {
                TreeNode treeNode;
                string Sorts = "NodeText"; 
                DataRow[] drs = _UserDeptAllData.Tables["SYS_UserDept"].Select(string.Format("isUser=1 And PNodeId={0}", PRelationId), Sorts);
                foreach (DataRow dr in drs)
                {
                    treeNode = new TreeNode();
                    treeNode.ImageKey = c_User;
                    treeNode.SelectedImageKey = c_User;
                    treeNode.Text = dr["NodeText"].ToString();
                    treeNode.Tag = dr;
                    CurrNode.Nodes.Add(treeNode);
                }

                // Example: with SortNum present, departments with SortNum 2, 2 and 5 and NodeIDs
                // 9, 4 and 1 are listed as 4, 9, 1.
                string Sort =    _UserDeptAllData.Tables["SYS_UserDept"].Columns.Contains  ("SortNum") ? "SortNum,NodeID" : "NodeID";
                string Condition = (PRelationId == -1) ? "isUser=0 And (PNodeId IS NULL OR PNodeId=0)" : string.Format("isUser=0 And PNodeId={0}", PRelationId);
                drs = _UserDeptAllData.Tables["SYS_UserDept"].Select(Condition, Sort);
                foreach (DataRow dr in drs)
                {
                    treeNode = new TreeNode();
                    treeNode.ImageKey = c_Org;
                    treeNode.SelectedImageKey = c_Org;
                    treeNode.Text = dr["NodeText"].ToString();
                    treeNode.Tag = dr;
                    CurrNode.Nodes.Add(treeNode);
                }
                // Expands the root and the nodes just under it; deeper levels stay collapsed.
                if (CurrNode.Parent == null)
                {
                    CurrNode.Expand();    
                } 
                else if (CurrNode.Parent.Parent == null)
                {
                    CurrNode.Expand();
                }


                // Only department nodes are recursed into, through their RelationId, since
                // children point at a parent's RelationId.
                foreach (TreeNode tn1 in CurrNode.Nodes)
                {
                    if (tn1.ImageKey == c_Org)
                    {
                        CreateUserNodeTreeNode(tn1, Convert.ToInt32((tn1.Tag as DataRow)["RelationId"]));
                    }
                }

            }
            catch (Exception ex)
            {
                SystemInfo.ShowMessageInfo(ex.Message);
            }



        }

        /// <summary>
        /// Name of the first staff row with this ST_ID; empty when there is none or that row is
        /// deleted. Used while rows are loaded to fill NodeText.
        /// </summary>
        private string GetST_NAME(DataTable SYS_STAFFDEF, int ST_ID)
        {
            DataRow[] objRow = SYS_STAFFDEF.Select(string.Format("ST_ID={0}", ST_ID));
            if (objRow.Length > 0)
            {
                if (objRow[0].RowState != DataRowState.Deleted && objRow[0].RowState != DataRowState.Deleted)
                {
                    return objRow[0]["ST_NAME"].ToString();

                }
            }
            return string.Empty;
        }
        /// <summary>
        /// First non-deleted SYS_STAFFDEF row of the cache for this ST_ID, or null.
        /// </summary>
        private DataRow  GetST_NAMEDataRow(int ST_ID)
        {
            DataRow[] objRow = this._UserDeptAllData.Tables["SYS_STAFFDEF"].Select(string.Format("ST_ID={0}", ST_ID));
            if (objRow.Length > 0)
            {
                if (objRow[0].RowState != DataRowState.Deleted)
                {
                    return objRow[0]  ;

                }
            }
            return null ;
        }






        /// <summary>
        /// Name of the first department with this DeptID, read from a table given by the caller;
        /// empty when there is none. Deleted rows are not checked here.
        /// </summary>
        private string GetDept_NAME(DataTable SYS_DEPTDEF, int DeptID)
        {
            DataRow[] objRow = SYS_DEPTDEF.Select(string.Format("DeptID={0}", DeptID));
            if (objRow.Length > 0)
            {
                return objRow[0]["Dept_NAME"].ToString();
            }
            return string.Empty;
        }
        /// <summary>
        /// First non-deleted cached SYS_DEPTDEF row for this DeptID, or null; edit and delete use
        /// it to find a department's definition.
        /// </summary>
        private DataRow GetDept_NAMEDataRow(int DeptID)
        {
            DataRow[] objRow = this._UserDeptAllData.Tables["SYS_DEPTDEF"].Select(string.Format("DeptID={0}", DeptID));
            if (objRow.Length > 0)
            {
                if (objRow[0].RowState != DataRowState.Deleted)
                {
                    return objRow[0];
                }
            }
            return null;
        }

        private void itemClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The context menu items only forward to the matching toolbar handlers.
        /// </summary>
        private void itemCReflash_Click(object sender, EventArgs e)
        {
            this.itemReflash_Click(null, null);
        }

        private void itemCAddSameLevel_Click(object sender, EventArgs e)
        {
            itemAddSameLevel_Click(null, null);
        }

        private void itemCAddNextLevel_Click(object sender, EventArgs e)
        {
            itemAddNextLevel_Click(null, null);
        }

        private void itemCModifyNode_Click(object sender, EventArgs e)
        {
            itemModifyNode_Click(null, null);
        }

        private void itemCDeleteNode_Click(object sender, EventArgs e)
        {
            itemDeleteNode_Click(null, null);
        }

        /// <summary>
        /// Loading starts when the form first shows, then the staff list is set up; the tree fills
        /// only when the worker completes.
        /// </summary>
        private void frmUserDept_Shown(object sender, EventArgs e)
        {
            this.itemReflash_Click(null, null);
            ucStaffList1.InitUserTree();
        }

        #region 后台方式加载并保存数据
        /// <summary>
        /// Runs on the worker thread and touches no controls. It loads all tables, adds a NodeText
        /// column and fills it with the staff name or the department name of each row's NodeId.
        /// AcceptChanges makes this fill no pending change, so the later GetChanges in the sort
        /// save only sees real edits.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            string Message = string.Empty;
            DataSet objData = ModelBuilder.GetUserDeptData(ref Message);
            if (objData != null)
            {
                objData.Tables["SYS_UserDept"].Columns.Add("NodeText", typeof(string));
                foreach (DataRow objDr in objData.Tables["SYS_UserDept"].Rows)
                {
                    if (Convert.ToInt32(objDr["isUser"]) == 1)
                    {
                        objDr["NodeText"] = GetST_NAME(objData.Tables["SYS_STAFFDEF"], Convert.ToInt32(objDr["NodeId"]));
                    }
                    else
                    {
                        objDr["NodeText"] = GetDept_NAME(objData.Tables["SYS_DEPTDEF"], Convert.ToInt32(objDr["NodeId"]));
                    }
                }
                objData.AcceptChanges();
                UserDeptAllData = objData;
            }
            else
            {
                // A failed load reaches the completed handler as its error.
                throw new Exception(Message);
            }
        }

        /// <summary>
        /// Runs back on the form's thread. The tree is built only after a successful load, and the
        /// sort buttons start enabled only when the loaded table has a SortNum column.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            labLoadInfo.SendToBack();
            labLoadInfo.Visible = false;
            if (e.Error != null)
            {
                SystemInfo.ShowMessageInfo("加载数据失败！" + e.Error.Message);
                return;
            }
            EnableSort = _UserDeptAllData.Tables["SYS_UserDept"].Columns.Contains("SortNum");
                CreateUserNodeTreeNode(tvUserNode.Nodes[0], -1);
        }
        #endregion
        /// <summary>
        /// 得用删除泛型集合
        /// </summary>
        /// <param name="DeptDefRows"></param>
        /// <param name="UserDeptRows"></param>
        /// <param name="CurrTNode"></param>
        private void GetDeletedRows(List<DataRow> DeptDefRows, List<DataRow> UserDeptRows, TreeNode CurrTNode)
        {
            // Walks CurrTNode and all nodes below it depth first and collects their SYS_UserDept
            // rows. For each department it also collects the SYS_DEPTDEF row found by NodeID, when
            // one exists. Contains keeps each row in a list only once. Every node passed in must
            // carry a DataRow Tag, so the root must not be passed.
            DataRow TreeNodeData = CurrTNode.Tag as DataRow;
            if (!UserDeptRows.Contains(TreeNodeData))
            {
                UserDeptRows.Add(TreeNodeData);
            }
            if (Convert.ToInt32(TreeNodeData["isUser"]) != 1)
            {
                int DeptID = Convert.ToInt32(TreeNodeData["NodeID"]);
                DataRow objTemp = GetDept_NAMEDataRow(DeptID);
                if (objTemp != null)
                {
                    if (!DeptDefRows.Contains(objTemp))
                    {
                        DeptDefRows.Add(objTemp);
                    }
                }
            }
            foreach (TreeNode nd in CurrTNode.Nodes)
            {
                this.GetDeletedRows(DeptDefRows, UserDeptRows, nd);
            }
        }
        /// <summary>
        /// Looks only at the direct children of tn. A staff member may sit under several
        /// departments, but only once under each.
        /// </summary>
        private bool CheckIsUserNodeExist(TreeNode tn, int ST_ID)
        {
            DataRow tagRow = null;
            foreach (TreeNode tempTn in tn.Nodes)
            {
                tagRow = tempTn.Tag as DataRow;
                if (Convert.ToInt32(tagRow["isUser"]) == 1 && Convert.ToInt32(tagRow["NodeId"] ) == ST_ID  )
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when the code is already used by another department in the cache. A blank or
        /// whitespace-only code always gives false. Quotes are doubled for the Select filter:
        /// O'Neil becomes 'O''Neil'. When Added is true any row counts; otherwise rows with the
        /// same DeptID are ignored.
        /// </summary>
        private bool CheckIsDeptCodeExist(bool Added,int DeptID,string DeptCode)
        {
            if (DeptCode.Trim() == string.Empty)
            {
                return false;
            }
            string escapedDeptCode = DeptCode.Replace("'", "''");
            DataRow [] objRows = null;
            if( Added )
            {
                objRows = _UserDeptAllData.Tables["SYS_DEPTDEF"].Select(string.Format("Dept_Code='{0}'",escapedDeptCode));
            }
            else
            {
                objRows = _UserDeptAllData.Tables["SYS_DEPTDEF"].Select(string.Format("DeptID<>{0} AND Dept_Code='{1}'",DeptID, escapedDeptCode));
            }
            if( objRows.Length > 0 )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The root cannot be dragged; any other node starts a move drag of itself.
        /// </summary>
        private void tvUserNode_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode t =  e.Item as TreeNode ;
            if (t == null)
            {
                return ;
            }
            if (t.Parent == null  )
            {
                return;
            }
            
            tvUserNode.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void tvUserNode_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Moves a node under the department (or the root) it is dropped on, after confirmation.
        /// The drop is ignored on empty space, on the node itself and on user nodes. A drop onto
        /// the node's current parent does nothing unless that parent is the root. Moves into its
        /// own subtree and duplicate users are refused, and staff cannot go under the root.
        /// </summary>
        private void tvUserNode_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                if (SystemInfo.ShowQuestionBox("确定要移动吗？") != DialogResult.Yes )
                {
                    return ;
                }
                Point p = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode destinationNode = ((TreeView)sender).GetNodeAt(p);
                TreeNode newNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");

                if( destinationNode == null || destinationNode == newNode )
                {
                    return ;
                }
                
                DataRow dataRowNewNode = newNode.Tag as DataRow;
               
                DataRow dataRowDestinationNode = destinationNode.Tag as DataRow;
                // Kept so the cached row can be restored if the save fails.
                object oldPNodeID = dataRowNewNode["PNodeID"];
                if (destinationNode.Parent == null || newNode.Parent != destinationNode)
                {

                    if (CheckDestinationNodeParentIsNewNode(newNode, destinationNode))
                    {
                        SystemInfo.ShowMessageInfo("不能直接拖动到下级节点！");
                        return;
                    }
                    if (Convert.ToInt32(dataRowNewNode["isUser"]) == 1 && CheckIsUserNodeExist(destinationNode, Convert.ToInt32(dataRowNewNode["NodeID"])))
                    {
                        SystemInfo.ShowMessageInfo(string.Format("{0} 已经存在！", dataRowNewNode["NodeText"]));
                        return;
                    }

                    if (destinationNode.Parent == null || newNode.Parent != destinationNode)
                    
                    {
                        if (dataRowDestinationNode != null)
                        {
                            if (Convert.ToInt32(dataRowDestinationNode["isUser"]) == 1)
                            {
                                return;
                            }


                            // The cached row is changed before the save; a failed save puts the old
                            // parent back.
                            dataRowNewNode["PNodeID"] = dataRowDestinationNode["RelationId"];
                        }
                        else
                        {
                            // Staff belong under a department, not under the root.
                            if (Convert.ToInt32(dataRowNewNode["isUser"]) == 1)
                            {
                                SystemInfo.ShowMessageInfo("请先选择部门节点！");
                                return;
                            }
                            dataRowNewNode["PNodeID"] = 0;
                        }


                        DataSet objDataSet = new DataSet ();
                        DataTable objUserDeptData = _UserDeptStruct.Clone();
                        // The copy carries the new PNodeID; after AcceptChanges and SetModified it
                        // is saved as an update.
                        objUserDeptData.ImportRow(dataRowNewNode);
                        objUserDeptData.AcceptChanges();
                        objUserDeptData.Rows[0].SetModified();
                        objDataSet.Tables.Add(objUserDeptData);
                        string reValue = string.Empty;
                        bool isOk = ModelBuilder.SaveUserDeptData(objDataSet, ref reValue);
                        if (isOk)
                        {
                            // The old department link of a moved user goes once the move is saved.
                            if (Convert.ToInt32(dataRowNewNode["IsUser"]) == 1 && newNode.Parent != null)
                            {
                                DeleteRowFromUserTreeNode(Convert.ToInt32(dataRowNewNode["NodeID"]), newNode.Parent);
                            }

                            // Remove followed by Add moves the node together with all its
                            // children.
                            newNode.Remove();
                            destinationNode.Nodes.Add(newNode);
                            destinationNode.Expand();
                           
                            if (Convert.ToInt32(dataRowNewNode["isUser"]) == 1)
                            {
                                SetUserDeptID(destinationNode, Convert.ToInt32(dataRowNewNode["NodeID"]), newNode.Text, 1, false);
                                AddUserTreeNodeTable(Convert.ToInt32(dataRowNewNode["NodeID"]), destinationNode);
                                
                            }
                            else
                            {
                                // Moving a department (IsAfterDraged) gives each user inside the
                                // nearest ancestor department of type 1 at its new place.
                                ResetUserDeptAfterMoveDeptNode(newNode);
                            }
                            return;
                        }
                        dataRowNewNode["PNodeID"] = oldPNodeID;
                        SystemInfo.ShowMessageInfo("移动失败！" + reValue);
                    }
                }

            }
        }
        /// <summary>
        /// 检查移动后的节点的上级是不是移动的节点(检察不能直接移动到下级)
        /// </summary>
        /// <param name="NewNode"></param>
        /// <param name="DestinationNode"></param>
        /// <returns></returns>
        private bool CheckDestinationNodeParentIsNewNode(TreeNode NewNode, TreeNode DestinationNode)
        {
            // Walks up from the drop target. It is true when the dragged node is one of the
            // target's ancestors, so a node cannot be dropped into its own subtree.
            TreeNode tn = DestinationNode;
            while (tn.Parent != null)
            {
                tn = tn.Parent;
                if (tn == NewNode)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Asks for search text and marks the matches; says so when nothing matches.
        /// </summary>
        private void itemSelectNode_Click(object sender, EventArgs e)
        {
            frmSelectTreeNode selectTreeNode = new frmSelectTreeNode();
            if (selectTreeNode.ShowDialog() == DialogResult.OK)
            {
                bool Selected = SelectTreeNode(selectTreeNode.NodeText);
                if (!Selected)
                {
                    SystemInfo.ShowMessageInfo("没有您所要查找的节点！");
                }
            }


        }
        /// <summary>
        /// Matches each node whose trimmed text contains the trimmed text sought, ignoring case.
        /// Each match is coloured blue, its parent expanded and the match selected, so the last
        /// match in depth-first order ends up selected. Empty search text matches every node.
        /// </summary>
        private bool SelectTreeNode(string NodeText)
        {
            bool Selected = false;
            foreach (TreeNode tn in tvUserNode.Nodes)
            {
                if (tn.Text.Trim().ToLower().IndexOf(NodeText.Trim() .ToLower()) > -1)
                {
                    Selected = true;
                    tn.Expand();
                    tn.ForeColor = Color.Blue;
                    tvUserNode.SelectedNode = tn;
                }
                SelectTreeNode(ref Selected, tn, NodeText);
            }
            return Selected;
        }
        private void SelectTreeNode(ref bool Selected, TreeNode treeNode, string NodeText)
        {
            foreach (TreeNode tn in treeNode.Nodes)
            {
                if (tn.Text.Trim().ToLower().IndexOf(NodeText.Trim().ToLower()) > -1)
                {
                    Selected = true;
                    treeNode.Expand();
                    tn.ForeColor = Color.Blue;
                    tvUserNode.SelectedNode = tn;

                }
                SelectTreeNode(ref Selected, tn, NodeText);
            }
        }

        /// <summary>
        /// Walks from UserDeptNode up through its ancestors to the root, whose Tag is not a
        /// DataRow. It adds the first department whose SYS_DEPTDEF row has NodeType equal to
        /// depType and whose DeptID is not already in the dictionary, then stops. Departments
        /// already present are passed over and the walk goes on upward. Example: a user under Team
        /// (type 2) inside Sales (type 1), with depType 1, adds Sales.
        /// </summary>
        private void GetUserDeptData(TreeNode UserDeptNode, int depType, ref Dictionary<int, string> objDictionary)
        {

            DataRow TreeNodeDataRow = UserDeptNode.Tag as DataRow;
            while (TreeNodeDataRow != null)
            {
                int isUser = Convert.ToInt32(TreeNodeDataRow["IsUser"]);
                if (isUser == 0)
                {
                    int DeptID = Convert.ToInt32(TreeNodeDataRow["NodeID"]);
                    if (!objDictionary.ContainsKey(DeptID))
                    {
                        DataRow[] DeptDefData = _UserDeptAllData.Tables["SYS_DEPTDEF"].Select(string.Format("DeptID={0} and NodeType={1}", DeptID, depType));
                        if (DeptDefData.Length > 0)
                        {
                            string DeptName = Convert.ToString(DeptDefData[0]["DEPT_NAME"]);

                            objDictionary.Add(DeptID, DeptName);
                            return;
                        }
                    }
                }
                if (UserDeptNode.Parent == null)
                {
                    TreeNodeDataRow = null;
                }
                else
                {
                    UserDeptNode = UserDeptNode.Parent;
                    TreeNodeDataRow = UserDeptNode.Tag as DataRow;
                }
            }
        }


        /// <summary>
        /// With no department of deptType above CurrentNode nothing is set. Otherwise, unless a
        /// department was moved, the user's other recorded departments are added too; more than
        /// one choice opens a picker, exactly one is used directly.
        /// </summary>
        private void SetUserDeptID(TreeNode CurrentNode, int UserID, string UserName, int deptType, bool IsAfterDraged)
        {
            Dictionary<int, string> objDictionary = new Dictionary<int, string>();
            GetUserDeptData(CurrentNode, deptType, ref objDictionary);
            //如果没有上级部门，所属部门只能为自己
            if (objDictionary.Count == 0)
            {
                return;
            }
            // Stays -1 unless one department is chosen; only a positive id is sent to the server.
            int setDeptID = -1;
            // After a department move only the nearest department at the new place counts, not the
            // user's other recorded departments.
            DataRow[] UserNodeRows = IsAfterDraged ? new DataRow[0] : _UserTreeNode.Select(string.Format("UserID={0}", UserID));
            TreeNode perDeptNode;
            foreach (DataRow dr in UserNodeRows)
            {
                perDeptNode = dr["PreDeptNode"] as TreeNode;
                // Recorded nodes that have been removed from the tree no longer count.
                if (perDeptNode.TreeView != null)
                {
                    GetUserDeptData(perDeptNode, deptType, ref  objDictionary);
                }
            }
            if (objDictionary.Count > 1)
            {
                // With several departments the user chooses in a dialog; whatever DeptID the
                // dialog leaves is used, and a non-positive value sends nothing.
                using (frmSelectDept objfrm = new frmSelectDept())
                {
                    objfrm.UserName = UserName;
                    objfrm.UserDeptData = objDictionary;
                    objfrm.ShowDialog();
                    setDeptID = objfrm.DeptID;
                }
            }
            else if (objDictionary.Count > 0)
            {
                // Exactly one entry here, so its key is taken directly.
                int[] DeptID = new int[objDictionary.Keys.Count];
                objDictionary.Keys.CopyTo(DeptID, 0);
                setDeptID = DeptID[0];
            }
            if (setDeptID > 0)
            {
                string reValue = string.Empty;
                AlvaViaService objCore = new AlvaViaService();
                // A failed call only shows a message; the tree move or link save before it stays.
                bool isOk = objCore.SetUserDeptID(UserID, setDeptID, ref reValue);
                if (!isOk)
                {
                    SystemInfo.ShowMessageInfo(string.Format("设置用户ID {0} 得部门编号失败！原因：{1}", UserID, reValue));
                }


            }
        }


        /// <summary>
        /// 添加部门添加人，记录人所属部门树中新添加的节点
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="preDeptNode"></param>
        private void AddUserTreeNodeTable(int UserID, TreeNode preDeptNode)
        {
            // Records that a user was placed under this department node. The node's Tag must be a
            // department row, since its NodeID is read as the DeptID. Entries are not checked for
            // duplicates.
            DataRow preDept = preDeptNode.Tag as DataRow;
            DataRow dr = _UserTreeNode.NewRow();
            dr["UserID"] = UserID;
            dr["PreDeptNode"] = preDeptNode;
            dr["DeptID"] = preDept["NodeID"];
            _UserTreeNode.Rows.Add(dr);
        }

        /// <summary>
        /// After a department moves, resets the home department of every user inside it from that
        /// user's own parent node. IsAfterDraged is true, so only the ancestors at the new place
        /// are considered. The placement records are not changed.
        /// </summary>
        private void ResetUserDeptAfterMoveDeptNode(TreeNode DragedDeptNode)
        {
            
            List<TreeNode> UserTreeNodeList = new List<TreeNode>();
            GetAllUserTreeNode(DragedDeptNode, ref UserTreeNodeList);
            DataRow tempDataRow;
            int UserID;
            foreach (TreeNode ut in UserTreeNodeList)
            {
                tempDataRow = ut.Tag as DataRow;
                if (tempDataRow != null)
                {
                    UserID = Convert.ToInt32(tempDataRow["NodeID"]);
                    SetUserDeptID(ut.Parent ,UserID ,ut.Text , 1, true);
                }
            }
        }

        /// <summary>
        /// Collects user nodes anywhere below the node: users are added, departments are searched
        /// further, and nodes without a DataRow Tag are skipped.
        /// </summary>
        private void GetAllUserTreeNode(TreeNode DragedDeptNode, ref List<TreeNode> UserTreeNodeList)
        {
            DataRow tempDataRow;
            int isUser;
            foreach (TreeNode tn in DragedDeptNode.Nodes)
            {
                tempDataRow = tn.Tag as DataRow;
                if (tempDataRow != null)
                { 
                    isUser = Convert.ToInt32(tempDataRow["isUser"]);
                    if (isUser == 1)
                    {
                        UserTreeNodeList.Add(tn);
                    }
                    else
                    {
                        GetAllUserTreeNode(tn, ref UserTreeNodeList);
                    }
                }
            }
        }


        /// <summary>
        /// Removes the first placement record for this user under this exact node. The node is
        /// matched by reference and the user id compared as text. Only one record goes even if the
        /// pair was recorded twice.
        /// </summary>
        private void DeleteRowFromUserTreeNode(int UserID,TreeNode preNode)
        {
            DataRow rowtemp = null;
            foreach(DataRow dr in _UserTreeNode.Rows)
            {
                if(dr["PreDeptNode"] == preNode && dr["UserID"].ToString() == UserID.ToString())
                {
                    rowtemp = dr;
                    break;
                }

            }
            if (rowtemp != null)
            {
                _UserTreeNode.Rows.Remove(rowtemp);

            }
        }

        #region 排序和保存排序
        /// <summary>
        /// Moves a department one place up among its siblings and renumbers SortNum; nothing is
        /// saved until Save Sort. A department cannot move above a user. Since users are listed
        /// first, the first department under a node cannot move up. Example: a department at index
        /// 3 is reinserted at index 2.
        /// </summary>
        private void itemMovePrev_Click(object sender, EventArgs e)
        {
            TreeNode tn = tvUserNode.SelectedNode;
            if (tn == null)
            {
                return;
            }
            if (tn.PrevNode != null && tn.PrevNode.ImageKey == c_User)
            {
                return;
            }
            TreeNodeCollection tnc = tn.Parent == null ? tvUserNode.Nodes : tn.Parent.Nodes;
            if (tn.Index == 0)
            {
                return;
            }
            // Remove does not keep tn.Index on every runtime (Mono sets it to 0), so the old index
            // is taken first and the node goes back one place before it.
            int index = tn.Index;
            tn.Remove();
            tnc.Insert(index - 1, tn);
            tvUserNode.SelectedNode = tn;
            ResetSortNum(tnc);
        }

        /// <summary>
        /// Moves a department one place down and renumbers SortNum. The last child, or a node
        /// followed by a user, stays put.
        /// </summary>
        private void itemMoveNext_Click(object sender, EventArgs e)
        {
            TreeNode tn = tvUserNode.SelectedNode;
            if (tn == null)
            {
                return;
            }
            if (tn.NextNode != null && tn.NextNode.ImageKey == c_User)
            {
                return;
            }
            TreeNodeCollection tnc = tn.Parent == null ? tvUserNode.Nodes : tn.Parent.Nodes;
            // Example: with 4 siblings the node at index 3 is last, since 4 == 3 + 1, so nothing
            // moves.
            if (tnc.Count == tn.Index + 1)
            {
                return;
            }
            int index = tn.Index;
            tn.Remove();
            tnc.Insert(index + 1, tn);
            tvUserNode.SelectedNode = tn;
            ResetSortNum(tnc);
        }

        /// <summary>
        /// Writes each department sibling's position into its cached row's SortNum. Users count in
        /// the index, so after two users the departments get 2, 3, 4 and so on. Writing marks those
        /// rows Modified for the sort save.
        /// </summary>
        private void ResetSortNum(TreeNodeCollection objTreeNodeCollection)
        {
            DataRow dr;
            foreach (TreeNode tn in objTreeNodeCollection)
            {
                if (tn.ImageKey == c_Org)
                {
                    dr = tn.Tag as DataRow;
                    dr["SortNum"] = tn.Index;
                }
            }
        }

        /// <summary>
        /// Sends every pending change in the cached SYS_UserDept table with only its RelationId and
        /// SortNum columns. This includes rows changed by a drag, which stay Modified in the cache.
        /// Column names are compared without case. With no pending change nothing happens. Only a
        /// successful save accepts all cache changes.
        /// </summary>
        private void itemSaveSort_Click(object sender, EventArgs e)
        {
            DataTable objTable = _UserDeptAllData.Tables["SYS_UserDept"].GetChanges();
            if (objTable != null)
            {
                List<DataColumn> cols = new List<DataColumn>();
                foreach (DataColumn objCol in objTable.Columns)
                {
                    if (objCol.ColumnName.ToUpper() != "RelationId".ToUpper() && objCol.ColumnName.ToUpper() != "SortNum".ToUpper())
                    {
                        cols.Add(objCol);
                    }
                }
                foreach (DataColumn objCol in cols)
                {
                    objTable.Columns.Remove(objCol);
                }
                string reString = string.Empty;
                // The query matches no rows and names the two columns that are sent.
                string Sql = "Select RelationId,SortNum From SYS_UserDept where 0=1";
                bool isOk = AlvaVia.DataView.AlvaViaDataView.ExecuteUpdate(Sql, objTable, ref reString);
                if (isOk)
                {
                    SystemInfo.ShowMessageInfo("排序保存成功！"); 
                    _UserDeptAllData.Tables["SYS_UserDept"].AcceptChanges();
                } 
                else
                {
                    SystemInfo.ShowMessageInfo("排序保存失败！原因：" + reString);
                }
            }



        }

        #endregion

        /// <summary>
        /// The sort buttons are enabled only for department nodes, and only when SortNum exists.
        /// The root's "Root" key and user nodes turn them off.
        /// </summary>
        private void tvUserNode_AfterSelect(object sender, TreeViewEventArgs e)
        {
            EnableSort = _UserDeptAllData.Tables["SYS_UserDept"].Columns.Contains("SortNum") && e.Node.ImageKey == c_Org;
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the context menu and the image
        /// list, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-built layout and event wiring. The root node uses image key "Root", and the
        /// image list names its images Root, Org and User to match the keys used in code. The tree
        /// accepts drops and shows the context menu. The sort buttons start disabled until a load
        /// or a selection enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("部门结构");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucStaffList1 = new ucStaffList();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.itemReflash = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.itemAddSameLevel = new System.Windows.Forms.ToolStripButton();
            this.itemAddNextLevel = new System.Windows.Forms.ToolStripButton();
            this.itemModifyNode = new System.Windows.Forms.ToolStripButton();
            this.itemDeleteNode = new System.Windows.Forms.ToolStripButton();
            this.itemClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemSelectNode = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExpandAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.itemCloseNode = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.itemMovePrev = new System.Windows.Forms.ToolStripButton();
            this.itemMoveNext = new System.Windows.Forms.ToolStripButton();
            this.itemSaveSort = new System.Windows.Forms.ToolStripButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.tvUserNode = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemCReflash = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.itemCAddSameLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.itemCAddNextLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.itemCModifyNode = new System.Windows.Forms.ToolStripMenuItem();
            this.itemCDeleteNode = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.labLoadInfo = new System.Windows.Forms.Label();
            this.Domain.SuspendLayout();
            this.PanelTitileICO.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelFooter
            // 
            this.PanelFooter.Size = new System.Drawing.Size(597, 0);
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.tvUserNode);
            this.Domain.Controls.Add(this.splitter1);
            this.Domain.Controls.Add(this.groupBox1);
            this.Domain.Controls.Add(this.toolStrip1);
            this.Domain.Controls.Add(this.labLoadInfo);
            this.Domain.Size = new System.Drawing.Size(944, 516);
            // 
            // labelText
            // 
            this.labelText.Size = new System.Drawing.Size(906, 24);
            this.labelText.Text = "部门结构";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucStaffList1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox1.Location = new System.Drawing.Point(709, 25);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(235, 491);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "人员信息";
            // 
            // ucStaffList1
            // 
            this.ucStaffList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucStaffList1.Location = new System.Drawing.Point(3, 17);
            this.ucStaffList1.Name = "ucStaffList1";
            this.ucStaffList1.Size = new System.Drawing.Size(229, 471);
            this.ucStaffList1.StaffType = StaffType.NoDeleted;
            this.ucStaffList1.TabIndex = 1;
            this.ucStaffList1.OnUserListDoubleClickHander2 += new ucStaffList.UserListDoubleClickHander2(this.ucStaffList1_OnUserListDoubleClickHander2);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemReflash,
            this.toolStripSeparator1,
            this.itemAddSameLevel,
            this.itemAddNextLevel,
            this.itemModifyNode,
            this.itemDeleteNode,
            this.itemClose,
            this.toolStripSeparator2,
            this.itemSelectNode,
            this.toolStripSeparator5,
            this.itemExpandAll,
            this.toolStripSeparator3,
            this.itemCloseNode,
            this.toolStripSeparator6,
            this.itemMovePrev,
            this.itemMoveNext,
            this.itemSaveSort});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(944, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // itemReflash
            // 
            this.itemReflash.Image = ((System.Drawing.Image)(resources.GetObject("itemReflash.Image")));
            this.itemReflash.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemReflash.Name = "itemReflash";
            this.itemReflash.Size = new System.Drawing.Size(49, 22);
            this.itemReflash.Text = "刷新";
            this.itemReflash.Click += new System.EventHandler(this.itemReflash_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // itemAddSameLevel
            // 
            this.itemAddSameLevel.Image = ((System.Drawing.Image)(resources.GetObject("itemAddSameLevel.Image")));
            this.itemAddSameLevel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemAddSameLevel.Name = "itemAddSameLevel";
            this.itemAddSameLevel.Size = new System.Drawing.Size(73, 22);
            this.itemAddSameLevel.Text = "增加同级";
            this.itemAddSameLevel.Click += new System.EventHandler(this.itemAddSameLevel_Click);
            // 
            // itemAddNextLevel
            // 
            this.itemAddNextLevel.Image = ((System.Drawing.Image)(resources.GetObject("itemAddNextLevel.Image")));
            this.itemAddNextLevel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemAddNextLevel.Name = "itemAddNextLevel";
            this.itemAddNextLevel.Size = new System.Drawing.Size(73, 22);
            this.itemAddNextLevel.Text = "增加下级";
            this.itemAddNextLevel.Click += new System.EventHandler(this.itemAddNextLevel_Click);
            // 
            // itemModifyNode
            // 
            this.itemModifyNode.Image = ((System.Drawing.Image)(resources.GetObject("itemModifyNode.Image")));
            this.itemModifyNode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemModifyNode.Name = "itemModifyNode";
            this.itemModifyNode.Size = new System.Drawing.Size(73, 22);
            this.itemModifyNode.Text = "修改节点";
            this.itemModifyNode.Click += new System.EventHandler(this.itemModifyNode_Click);
            // 
            // itemDeleteNode
            // 
            this.itemDeleteNode.Image = ((System.Drawing.Image)(resources.GetObject("itemDeleteNode.Image")));
            this.itemDeleteNode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemDeleteNode.Name = "itemDeleteNode";
            this.itemDeleteNode.Size = new System.Drawing.Size(73, 22);
            this.itemDeleteNode.Text = "删除节点";
            this.itemDeleteNode.Click += new System.EventHandler(this.itemDeleteNode_Click);
            // 
            // itemClose
            // 
            this.itemClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.itemClose.Image = ((System.Drawing.Image)(resources.GetObject("itemClose.Image")));
            this.itemClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemClose.Name = "itemClose";
            this.itemClose.Size = new System.Drawing.Size(49, 22);
            this.itemClose.Text = "关闭";
            this.itemClose.Visible = false;
            this.itemClose.Click += new System.EventHandler(this.itemClose_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // itemSelectNode
            // 
            this.itemSelectNode.Image = ((System.Drawing.Image)(resources.GetObject("itemSelectNode.Image")));
            this.itemSelectNode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemSelectNode.Name = "itemSelectNode";
            this.itemSelectNode.Size = new System.Drawing.Size(73, 22);
            this.itemSelectNode.Text = "查找节点";
            this.itemSelectNode.Click += new System.EventHandler(this.itemSelectNode_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // itemExpandAll
            // 
            this.itemExpandAll.Image = ((System.Drawing.Image)(resources.GetObject("itemExpandAll.Image")));
            this.itemExpandAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemExpandAll.Name = "itemExpandAll";
            this.itemExpandAll.Size = new System.Drawing.Size(73, 22);
            this.itemExpandAll.Text = "展开节点";
            this.itemExpandAll.Click += new System.EventHandler(this.itemExpandAll_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // itemCloseNode
            // 
            this.itemCloseNode.Image = ((System.Drawing.Image)(resources.GetObject("itemCloseNode.Image")));
            this.itemCloseNode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemCloseNode.Name = "itemCloseNode";
            this.itemCloseNode.Size = new System.Drawing.Size(73, 22);
            this.itemCloseNode.Text = "合拢节点";
            this.itemCloseNode.Click += new System.EventHandler(this.itemCloseNode_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // itemMovePrev
            // 
            this.itemMovePrev.Enabled = false;
            this.itemMovePrev.Image = ((System.Drawing.Image)(resources.GetObject("itemMovePrev.Image")));
            this.itemMovePrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemMovePrev.Name = "itemMovePrev";
            this.itemMovePrev.Size = new System.Drawing.Size(49, 22);
            this.itemMovePrev.Text = "上移";
            this.itemMovePrev.Click += new System.EventHandler(this.itemMovePrev_Click);
            // 
            // itemMoveNext
            // 
            this.itemMoveNext.Enabled = false;
            this.itemMoveNext.Image = ((System.Drawing.Image)(resources.GetObject("itemMoveNext.Image")));
            this.itemMoveNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemMoveNext.Name = "itemMoveNext";
            this.itemMoveNext.Size = new System.Drawing.Size(49, 22);
            this.itemMoveNext.Text = "下移";
            this.itemMoveNext.Click += new System.EventHandler(this.itemMoveNext_Click);
            // 
            // itemSaveSort
            // 
            this.itemSaveSort.Enabled = false;
            this.itemSaveSort.Image = ((System.Drawing.Image)(resources.GetObject("itemSaveSort.Image")));
            this.itemSaveSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemSaveSort.Name = "itemSaveSort";
            this.itemSaveSort.Size = new System.Drawing.Size(73, 22);
            this.itemSaveSort.Text = "保存排序";
            this.itemSaveSort.Click += new System.EventHandler(this.itemSaveSort_Click);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(706, 25);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 491);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // tvUserNode
            // 
            this.tvUserNode.AllowDrop = true;
            this.tvUserNode.ContextMenuStrip = this.contextMenuStrip1;
            this.tvUserNode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvUserNode.HideSelection = false;
            this.tvUserNode.ImageIndex = 0;
            this.tvUserNode.ImageList = this.imageList1;
            this.tvUserNode.Location = new System.Drawing.Point(0, 25);
            this.tvUserNode.Name = "tvUserNode";
            treeNode1.ImageKey = "Root";
            treeNode1.Name = "Root";
            treeNode1.SelectedImageKey = "Root";
            treeNode1.Text = "部门结构";
            this.tvUserNode.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.tvUserNode.SelectedImageIndex = 0;
            this.tvUserNode.Size = new System.Drawing.Size(706, 491);
            this.tvUserNode.TabIndex = 3;
            this.tvUserNode.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvUserNode_DragDrop);
            this.tvUserNode.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvUserNode_AfterSelect);
            this.tvUserNode.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvUserNode_DragEnter);
            this.tvUserNode.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvUserNode_ItemDrag);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemCReflash,
            this.toolStripSeparator4,
            this.itemCAddSameLevel,
            this.itemCAddNextLevel,
            this.itemCModifyNode,
            this.itemCDeleteNode});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(119, 120);
            // 
            // itemCReflash
            // 
            this.itemCReflash.Name = "itemCReflash";
            this.itemCReflash.Size = new System.Drawing.Size(118, 22);
            this.itemCReflash.Text = "刷\u3000\u3000新";
            this.itemCReflash.Click += new System.EventHandler(this.itemCReflash_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(115, 6);
            // 
            // itemCAddSameLevel
            // 
            this.itemCAddSameLevel.Name = "itemCAddSameLevel";
            this.itemCAddSameLevel.Size = new System.Drawing.Size(118, 22);
            this.itemCAddSameLevel.Text = "增加同级";
            this.itemCAddSameLevel.Click += new System.EventHandler(this.itemCAddSameLevel_Click);
            // 
            // itemCAddNextLevel
            // 
            this.itemCAddNextLevel.Name = "itemCAddNextLevel";
            this.itemCAddNextLevel.Size = new System.Drawing.Size(118, 22);
            this.itemCAddNextLevel.Text = "增加下级";
            this.itemCAddNextLevel.Click += new System.EventHandler(this.itemCAddNextLevel_Click);
            // 
            // itemCModifyNode
            // 
            this.itemCModifyNode.Name = "itemCModifyNode";
            this.itemCModifyNode.Size = new System.Drawing.Size(118, 22);
            this.itemCModifyNode.Text = "修改节点";
            this.itemCModifyNode.Click += new System.EventHandler(this.itemCModifyNode_Click);
            // 
            // itemCDeleteNode
            // 
            this.itemCDeleteNode.Name = "itemCDeleteNode";
            this.itemCDeleteNode.Size = new System.Drawing.Size(118, 22);
            this.itemCDeleteNode.Text = "删除节点";
            this.itemCDeleteNode.Click += new System.EventHandler(this.itemCDeleteNode_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Root");
            this.imageList1.Images.SetKeyName(1, "Org");
            this.imageList1.Images.SetKeyName(2, "User");
            // 
            // labLoadInfo
            // 
            this.labLoadInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labLoadInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.labLoadInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labLoadInfo.Location = new System.Drawing.Point(341, 346);
            this.labLoadInfo.Name = "labLoadInfo";
            this.labLoadInfo.Size = new System.Drawing.Size(141, 23);
            this.labLoadInfo.TabIndex = 7;
            this.labLoadInfo.Text = "正在加载数据....";
            this.labLoadInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labLoadInfo.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(954, 545);
            this.Name = "MainForm";
            this.Text = "部门结构";
            this.Shown += new System.EventHandler(this.frmUserDept_Shown);
            this.Controls.SetChildIndex(this.PanelFooter, 0);
            this.Controls.SetChildIndex(this.Domain, 0);
            this.Domain.ResumeLayout(false);
            this.Domain.PerformLayout();
            this.PanelTitileICO.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
