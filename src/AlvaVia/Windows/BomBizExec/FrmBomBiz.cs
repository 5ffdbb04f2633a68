/*
 * Runs the BOM business screen: a tree of BOM nodes on the left and, on the right, one tab of
 * subordinate grids for each detail view of the focused node's type. The constructor loads the
 * user's permission table, the business model and the BOM definition, but the tree itself is built
 * only when the form is first shown. After that, each row-selection event sets
 * _CurrentSelectedRow, resolves the node type's views into curNodeInfo, loads children on demand
 * and rebuilds the tabs. The add, modify, delete, view and find commands sit in menus that
 * CreateMenuItem rebuilds each time the action drop-down or the tree's context menu opens. Each
 * data command rechecks rights, lets a BizExtendBase extension cancel it beforehand and tells it
 * afterwards, and runs its form inside a modal FormContainer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTab;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.WinControl;
using AlvaVia.DataView;
using AlvaVia.ClientSdk;
using AlvaVia.Windows.SkinsLib;
using AlvaVia.ClientModel;
using System.Data;
using AlvaVia.Windows.FormRun;
using AlvaVia.Permission;

namespace AlvaVia.Windows.BomBizExec
{
    /// <summary>
    /// 专用BOM管理业务执行界面。
    /// </summary>
    public partial class FrmBomBiz : EcaForm
    {
        /// <summary>
        /// Everything after InitializeComponent runs in one try. Any failure leaves bomInfo null,
        /// and so does a BOM row with an empty GUID. FrmBomBiz_Shown treats a null bomInfo as the
        /// signal to close the form.
        /// </summary>
        public FrmBomBiz(string BizType)
        {
            InitializeComponent();
            try
            {

                // WinForms docks controls in reverse z-order. Bringing the Fill-docked panel to
                // the front makes it dock last, so it takes only the space that the left-docked
                // tree panel and splitter leave.
                this.panelSubViews.BringToFront();
                SkinsCore.ReflashSkins(Controls);
                this._BizType = BizType;
                // The permission table is fetched once for the current user and business type.
                // Every later CheckUserRight call filters this same table, so rights granted or
                // revoked after the form opens are not seen.
                this._UserPermission = AlvaViaPermission.GetPermissionDataTable(Convert.ToInt32(CurrentUserInfo.UserID), _BizType, SystemInfo.PermissionLastParameter);
                this._common = new WinControlCommon(this._BizType);
                this._bizModel = this._common.BizModel;

                // GetBomInfo returns false only when the root row's BOMRow_GUID is empty. If no
                // root row exists it returns true with bomInfo still null, so the dereference on
                // the next line throws and the catch below reports the load failure.
                if (!GetBomInfo())
                {
                    return;
                }
                // When the BOM defines no per-node views at all, the right-hand side is hidden and
                // the tree panel fills the form.
                if (bomInfo.BOMInfo.Tables["BOMNodeViews"].Rows.Count == 0)
                {
                    this.panel1Top.Visible = false;
                    this.panelSubViews.Visible = panel1Top.Visible;
                    plTree.Dock = DockStyle.Fill;
                }
                // The handler builds _SubViewCache, which decides which tabs a node can get. It
                // runs when the tree list raises this event after creating its columns.
                this.ucECAViewTreelist.OnAfterCreateECAViewGridColumns += new EventHandler(BomTreeList_OnAfterCreateECAViewGridColumns);
                // With AutoWidth off, the tree keeps each column's own width instead of squeezing
                // all columns into the control's width.
                this.ucECAViewTreelist.DevTreeList.OptionsView.AutoWidth = false; 
            }
            catch (Exception e)
            {
                // Clearing bomInfo here makes FrmBomBiz_Shown close the form instead of building a
                // tree without a BOM definition.
                this.bomInfo = null;
                ShowMessageInfo("加载BOM定义失败！" + e.Message);
            }
        }

        /// <summary>
        /// 功能参数。
        /// </summary>
        /// <remarks>
        /// 传入参数通过该属性得到。
        /// </remarks>
        public string FunctionParam
        {
            get { return this._FunctionParam; }
            set { this._FunctionParam = value; }

        }
        /// <summary>
        /// Raw function parameter string. When the tree has no configured width, the tab rebuild
        /// reads a SplitScale value from it through SystemInfo.GetParamValue.
        /// </summary>
        string _FunctionParam;

        /// <summary>
        /// 通用控件处理对象。
        /// </summary>
        WinControlCommon _common;

        /// <summary>
        /// 专用BOM所对应的业务层实体。
        /// </summary>
        /// <remarks>
        /// </remarks>
        EcaBizModel _bizModel;

        /// <summary>
        /// Exposes _MasterGuid, which itemAdd_Click overwrites with the selected row's master field
        /// value while it fills relation fields.
        /// </summary>
        public string sMasterGuid
        {
            get { return _MasterGuid; }
        }
        /// <summary>
        /// 当前用户权限。
        /// </summary>
        public DataTable UserPermission
        {
            get { return this._UserPermission; }
        }
        /// <summary>
        /// 当前用户权限。
        /// </summary>
        DataTable _UserPermission;

        /// <summary>
        /// 业务类型的Guid。
        /// </summary>
        string _BizType;

        /// <summary>
        /// 视图Guid。
        /// </summary>
        public string ViewGuid { get { return this.ucECAViewTreelist.ViewGuid; } }
        /// <summary>
        /// 视图标题。
        /// </summary>
        public string ViewCaption { get { return _ViewCaption; } }

        /// <summary>
        /// 通用列表对应的数据视图ID。
        /// </summary>
        public string ViewDataGuid { get { return this.ucECAViewTreelist.ViewDataGuid; } }

        /// <summary>
        /// 主表视图数据Guid。
        /// </summary>
        public string PViewDataGuid { get { return this._PViewDataGuid; } }

        /// <summary>
        /// 通用列表对应的视图标题。
        /// </summary>
        string _ViewCaption;
        /// <summary>
        /// 选定的数据行。
        /// </summary>
        public DataRow CurrentSelectedRow { get { return this._CurrentSelectedRow; } }
        /// <summary>
        /// 选定的数据行。
        /// </summary>
        DataRow _CurrentSelectedRow;

        /// <summary>
        /// 左右视图窗口的相关数据对应的DataRow.
        /// </summary>
        public DataRow LRDataRow { get { return this._CurrentSelectedRow; } }

        #region 工具栏
        /// <summary>
        /// Set once by CheckToolBarPermission during initialization and read only when menus are
        /// built, to enable or disable items. The click handlers check the rights again themselves.
        /// </summary>
        bool _EcaAllowAddPermission = false;
        bool _EcaAllowModifyPermission = false;
        bool _EcaAllowDeletePermission = false;
        bool _EcaAllowViewPermission = false;
        /// <summary>
        /// InitBomOption sets these three flags. Each is true when the model lacks the column or
        /// holds DBNull, so a model that does not mention them forbids adding, deleting and
        /// modifying at root level.
        /// </summary>
        bool _BomNotAllowAddTop = false;
        bool _BomNotAllowDeleteTop = false;
        bool _BomNotAllowModifyTop = false;
        /// <summary>
        /// It has the same default as the flags above, so unless the model says otherwise a delete
        /// removes the selected node's whole subtree.
        /// </summary>
        bool _BomCascadeDelete = false;
        /// <summary>
        /// 0 means no configured width. The tree width then follows the split scale computed each
        /// time the tabs are rebuilt.
        /// </summary>
        int _BomTreeWidth = 0;
        #endregion

        #region 右侧显示
        /// <summary>
        /// Holds the data-view GUIDs of the focused node's type. The selection handler writes it
        /// and BomTreeList_OnBomTreeListRelateHander reads it to decide which tabs to create; null
        /// means no tabs.
        /// </summary>
        CurNodeInfo curNodeInfo = new CurNodeInfo();
        #endregion

        /// <summary>
        /// The last find mode and condition are kept so the find-next key can repeat the search
        /// without asking again.
        /// </summary>
        string sFindCondition = string.Empty;

        #region BOM信息

        /// <summary>
        /// BOM definition with node types, relations and per-type views. Null means loading failed.
        /// </summary>
        EcaBOM bomInfo;

        /// <summary>
        /// 获取BOM信息。
        /// </summary>
        private bool GetBomInfo()
        {
            // Loads the definition only once. The BOM is found through the first data-view row
            // whose PGUID is empty or null, by reading that row's BOMRow_GUID.
            if (this.bomInfo == null)
            {
                DataTable dtView = this._bizModel.GetDataView();
                DataRow[] rows = dtView.Select("((PGUID='') OR (PGUID IS NULL))");
                if (rows.Length > 0)
                {
                    string bomRowGuid = rows[0]["BOMRow_GUID"].ToString();
                    if (string.IsNullOrEmpty(bomRowGuid))
                    {
                        SystemInfo.ShowMessageInfo("BOMGUID不能为空！");
                        return false;
                    }
                    this.bomInfo = new EcaBOM(bomRowGuid, this._common.ModelFilePath);
                }
            }
            return true;
        }

        #endregion
        /// <summary>
        /// Id of the node last focused by a find. Find-next scans from the id after it, and it
        /// starts at 0 before any find.
        /// </summary>
        int iCurFindedNode;
        int iFindType = 0;

        /// <summary>
        /// False only while itemAdd_Click refreshes the newly added row. Selection events raised
        /// during that refresh then skip the tab rebuild, and itemAdd_Click calls the rebuild
        /// itself afterwards.
        /// </summary>
        bool bAdded = true;

        /// <summary>
        /// Sub views the user may see, keyed by lower-cased data GUID so lookups ignore case.
        /// </summary>
        Dictionary<string, SubView> _SubViewCache = new Dictionary<string, SubView>();

        /// <summary>
        /// Reads Rows[0] of the view model, so the model must return at least one row. Example: if
        /// BomTreeWidth holds "250", the tree panel becomes 250 wide and the split scale is no
        /// longer applied when tabs are rebuilt.
        /// </summary>
        private void InitBomOption()
        {
            using (EcaDataViewModel model = new EcaDataViewModel(this.ucECAViewTreelist.ViewDataGuid))
            {
                using (DataTable dtt = model.GetDataViewModel())
                {
                    DataRow dr = dtt.Rows[0];
                    // Example: a missing column gives true, DBNull gives true, and a stored false
                    // gives false.
                    this._BomNotAllowAddTop = dtt.Columns.Contains("BomNotAllowAddTop") ? (dr["BomNotAllowAddTop"] == DBNull.Value || Convert.ToBoolean(dr["BomNotAllowAddTop"])) : true;
                    this._BomNotAllowDeleteTop = dtt.Columns.Contains("BomNotAllowDeleteTop") ? (dr["BomNotAllowDeleteTop"] == DBNull.Value || Convert.ToBoolean(dr["BomNotAllowDeleteTop"])) : true;
                    this._BomNotAllowModifyTop = dtt.Columns.Contains("BomNotAllowModifyTop") ? (dr["BomNotAllowModifyTop"] == DBNull.Value || Convert.ToBoolean(dr["BomNotAllowModifyTop"])) : true;
                    this._BomCascadeDelete = dtt.Columns.Contains("BomCascadeDelete") ? (dr["BomCascadeDelete"] == DBNull.Value || Convert.ToBoolean(dr["BomCascadeDelete"])) : true;
                    this._BomTreeWidth = dtt.Columns.Contains("BomTreeWidth") && dr["BomTreeWidth"] != DBNull.Value ? (int.Parse(dr["BomTreeWidth"].ToString())) : 0;

                    if (this._BomTreeWidth > 0)
                    {
                        this.plTree.Width = this._BomTreeWidth;
                    }
                }
            }
        }
        #region 工具条处理
        /// <summary>
        /// Written by itemAdd_Click for each relation it copies, and read back through sMasterGuid.
        /// </summary>
        public string _MasterGuid = string.Empty;
        /// <summary>
        /// The condition is stored even when empty so the find-next key reuses it. GoFind itself
        /// runs only for a non-empty condition.
        /// </summary>
        private void Find_Click(object sender, EventArgs e)
        {
            frmFind frm = new frmFind();
            frm.ShowDialog();//进行查找窗体获取数据
            if (frm.DialogResult == DialogResult.OK)
            {
                this.iFindType = frm.iFindType;
                this.sFindCondition = frm.sCondition;
                //开始查找
                if (frm.sCondition != string.Empty) GoFind(frm.iFindType, frm.sCondition);
            }
        }

        /// <summary>
        /// The sender must be a ToolStripMenuItem whose Tag is a NodeTypeInfo, as CreateMenuItem
        /// builds them. The tag's node code and AddLevel decide the new record's type and parent
        /// after the form closes.
        /// </summary>
        private void itemAdd_Click(object sender, EventArgs e)
        {

            string sRelaField = string.Empty;
            string sMasterField = string.Empty;

            #region 增加表单易读性

            if (ucECAViewTreelist.IsLoadingData)
            {
                ShowMessageInfo("数据正在加载中，不能添加数据！");
                return;
            }

            // This is the same right-code pair that sets _EcaAllowAddPermission, checked again
            // here because a menu may have been built before a refresh.
            if (!CheckUserRight("701", "702"))
            {
                ShowMessageInfo("没有权限进行此操作！");
                return;
            }

            int handle = ucECAViewTreelist.GetFocusedRowHandle();

            if (this.ucECAViewTreelist._NewForm_GUID.Trim() == string.Empty)
            {
                ShowMessageBox("没有配置好新增数据的表单！");
                return;
            }
            #endregion
            try
            {

                #region 新增
                // The code treats Rows[0] of the new view's first table as the record being added.
                AlvaViaDataView MyView = new AlvaViaDataView(this.ucECAViewTreelist.ViewDataGuid);
                MyView.NewDataView();

                string MyKeyFieldName = MyView.Model.GetDataViewKeyName();
                DataColumn column = MyView.Tables[0].Columns[MyKeyFieldName];
                DataTable tb = MyView.Tables[0];
                // With a primary key on the key column, the later Merge matches the form's saved
                // row to this row by key, as DataTable.Merge does, instead of appending a second
                // row.
                tb.PrimaryKey = new DataColumn[] { column };
                // For each relation row between the parent view and this view, the master row's
                // left field value is copied into the new record's right field. Example: with
                // LAlias_Name "ID" and RAlias_Name "MasterID", the new row's MasterID gets
                // LRDataRow["ID"].
                if (PViewDataGuid != string.Empty)
                {
                    DataRow[] rows = _common.GetViewRelation(this.PViewDataGuid, this.ViewDataGuid);
                    for (int ii = 0; ii < rows.Length; ii++)
                    {
                        sMasterField = rows[ii]["LAlias_Name"].ToString();
                        sRelaField = rows[ii]["RAlias_Name"].ToString();

                        this._MasterGuid = Convert.ToString(this.LRDataRow[sMasterField]);

                        MyView.Tables[0].Rows[0][sRelaField] = this.sMasterGuid;
                    }
                }

                // The extension sees the new row before any form opens. Setting Cancel ends the
                // add with nothing shown or saved.
                BizExtendBase extend = BizExtendBase.GetBizExtend(this.ucECAViewTreelist.ViewGuid);
                if (extend != null)
                {
                    BizExtendBase.BeforeAddArgs e1 = new BizExtendBase.BeforeAddArgs();
                    e1.DataRow = MyView.Tables[0].Rows[0];
                    extend.BeforeAdd(e1);
                    if (e1.Cancel)
                    {
                        return;
                    }
                }

                // The last argument, 0, is the index of the new record within MyView.
                frmEcaAddForm frm = new frmEcaAddForm(null, this.ucECAViewTreelist._NewForm_GUID, MyView, 0);

                FormContainer cont = new FormContainer();
                cont.BizTypeGuid = this._BizType;
                cont.ViewInstanceGuid = this.ucECAViewTreelist.ViewGuid;
                cont.AddFormControl(frm);
                cont.ShowDialog();
                #endregion

                #region 操作成功后，更新界面
                // The container reports Yes only when the form has saved. Any other result leaves
                // the tree untouched.
                if (cont.DialogResult == DialogResult.Yes)
                {
                    #region 读取新增之后的数据，加入到DataView中


                    // The saved values come back from the form's own data set and are merged by
                    // key into the working row.
                    MyView.Tables[0].Merge(frm.FormDataSet[this.ucECAViewTreelist.ViewDataGuid].Table);


                    ToolStripMenuItem mi = (ToolStripMenuItem)sender;

                    NodeTypeInfo childNode = mi.Tag as NodeTypeInfo;

                    // The type and parent fields are filled only after the form has closed, so the
                    // UpdateViewData call below writes them in a second update.
                    MyView.Tables[0].Rows[0][this.bomInfo.FieldToNodeType] = childNode.NodeStandeCode;
                    if (childNode.AddLevel == 1) //添加子节点
                    {
                        // AddLevel 1 makes the new row a child of the selected node by copying its
                        // node id into the parent-id field; level 0 copies the selected node's own
                        // parent id, making it a sibling, and level 2 (top level) has no parent.
                        MyView.Tables[0].Rows[0][this.bomInfo.FieldToPNodeId] = this._CurrentSelectedRow[this.bomInfo.FieldToNodeId];
                    }
                    else if (childNode.AddLevel == 0 || childNode.AddLevel == 2) //添加同级和添加顶级
                    {
                        MyView.Tables[0].Rows[0][this.bomInfo.FieldToPNodeId] = childNode.AddLevel == 2 || this._CurrentSelectedRow == null ? DBNull.Value : this._CurrentSelectedRow[this.bomInfo.FieldToPNodeId];
                    }


                    // Writes the node type and parent id set above to the stored record.
                    MyView.UpdateViewData(MyView);
                    try
                    {
                        // The grid refresh can raise selection events. With bAdded false they skip
                        // the tab rebuild, which the call two lines below performs once.
                        this.bAdded = false;
                        string keyField = frm.KeyFieldName;
                        int keyValue = frm.CurrentKeyValue;
                        this.ucECAViewTreelist.UpdateGridViewRow(keyField, keyValue);
                        this.bAdded = true;
                        // The rebuild returns at once if the focused node is unchanged, since the
                        // handler compares node ids.
                        this.BomTreeList_OnBomTreeListRelateHander(this, true, new RelateArg(this._CurrentSelectedRow, string.Empty));
                    }
                    catch
                    {
                        // Resetting the flag on failure keeps later selection events rebuilding
                        // tabs normally.
                        this.bAdded = true;
                    }

                    if (extend != null)
                    {
                        BizExtendBase.AfterAddArgs e1 = new BizExtendBase.AfterAddArgs();
                        extend.AfterAdd(e1);
                    }
                    #endregion
                }
                #endregion
            }
            catch (Exception ee)
            {
                // Any exception from the add, including one from saving, is reported with this
                // single form-configuration message.
                ShowMessageBox("没有配置好新增数据的表单！");
                return;
            }
        }
        private void itemDelete_Click(object sender, EventArgs e)
        {
            if (ucECAViewTreelist.IsLoadingData)
            {
                ShowMessageInfo("数据正在加载中，不能删除数据！");
                return;
            }

            if (!CheckUserRight("705", "706"))
            {
                ShowMessageInfo("没有权限进行此操作！");
                return;
            }

            int handle = ucECAViewTreelist.GetFocusedRowHandle();
            // Only the first selected node is used below, but at least one must be selected.
            if (ucECAViewTreelist.DevTreeList.Selection.Count == 0)
            {
                ShowMessageBox("请选择要删除的记录！");
                return;
            }

            string Msg = this._BomCascadeDelete ? "确定要删除选中的记录,并级联删除其子节点的记录吗?" : "确定要删除选中的记录吗?";
            if (ShowQuestionBox(Msg) == DialogResult.Yes)
            {
                // An empty table with the tree source's structure, placed in a DataSet because
                // BatchUpdate takes a whole data set.
                DataTable dt = ucECAViewTreelist.GetDataSourceStruct();
                AlvaVia.DataView.AlvaViaDataView MyView = new AlvaVia.DataView.AlvaViaDataView();
                MyView.DataViewGuid = this.ViewDataGuid;
                MyView.DataViewInstanceGuid = this.ViewGuid;
                DataSet dts = new DataSet();
                dts.Tables.Add(dt);


                List<DataRow> willBeDeleteRow = new List<DataRow>();

                if (_BomCascadeDelete)
                {

                    try
                    {
                        // Collects the first selected node and its entire subtree. Exceptions are
                        // swallowed, leaving whatever rows were gathered so far.
                        this.GetCascadeDeleteRow(ucECAViewTreelist.DevTreeList.Selection[0], ref willBeDeleteRow);
                    }
                    catch
                    { }
                }
                else
                {
                    // Without cascade, the row comes from _CurrentSelectedRow, set by the
                    // selection handler, not from the selection itself.
                    willBeDeleteRow.Add(this._CurrentSelectedRow);
                }
                foreach (DataRow row in willBeDeleteRow)
                {
                    // The rows are copied, so the tree's own rows stay untouched until the server
                    // confirms the delete.
                    dt.ImportRow(row);
                }
                Msg = string.Empty;
                BizExtendBase extend = BizExtendBase.GetBizExtend(this.ucECAViewTreelist.ViewGuid);
                if (extend != null)
                {
                    BizExtendBase.BeforeDeleteArgs e1 = new BizExtendBase.BeforeDeleteArgs();
                    // The extension sees the first row to delete and the whole table, and can
                    // cancel before anything is sent.
                    e1.DataRow = dt.Rows[0];
                    e1.DeleteData = dt;
                    extend.BeforeDelete(e1);
                    if (e1.Cancel)
                    {
                        return;
                    }
                }
                // The copies are marked Deleted so BatchUpdate sends them as deletions.
                foreach (DataRow row in dt.Rows)
                {
                    row.Delete();
                }


                // On success the originals are deleted too. AcceptChanges on the first collected
                // row's table then removes them from the tree's data for good.
                if (MyView.BatchUpdate(dts, ref Msg))
                {
                   
                    foreach (DataRow row in willBeDeleteRow)
                    {
                        row.Delete();
                    }
                    willBeDeleteRow[0].Table.AcceptChanges();

                }
                else
                {
                    // Msg holds the reason that BatchUpdate returned.
                    ShowMessageBox("删除失败！" + Msg);
                }
                // AfterDelete runs whether or not the batch update succeeded, with the table of
                // copied rows.
                if (extend != null)
                {
                    BizExtendBase.AfterDeleteArgs e1 = new BizExtendBase.AfterDeleteArgs();
                    e1.DataTable = dt;
                    extend.AfterDelete(e1);
                }

            }
        }

        /// <summary>
        /// Walks the subtree depth-first and adds each node before its children. Example: A with
        /// child B (which has child C) and child D gives [A, B, C, D].
        /// </summary>
        private void GetCascadeDeleteRow(TreeListNode treeListNode, ref List<DataRow> willBeDeleteRow)
        {
            DataRowView row = ucECAViewTreelist.DevTreeList.GetDataRecordByNode(treeListNode) as DataRowView;
            willBeDeleteRow.Add(row.Row);
            foreach (TreeListNode t in treeListNode.Nodes)
            {
                GetCascadeDeleteRow(t, ref willBeDeleteRow);
            }
        }
        private void itemModify_Click(object sender, EventArgs e)
        {
            if (ucECAViewTreelist.IsLoadingData)
            {
                ShowMessageInfo("数据正在加载中，不能修改数据！");
                return;
            }

            if (!CheckUserRight("703", "704"))
            {
                ShowMessageInfo("没有权限进行此操作！");
                return;
            }

            // When the row's table belongs to a data set, this focused handle is also used as the
            // row index in MyView.Tables[0].
            int handle = ucECAViewTreelist.GetFocusedRowHandle();
            if (handle < 0)
            {
                ShowMessageBox(string.Format("请选择要修改的[{0}]记录!", this.ViewCaption));
                return;
            }
            if (this.ucECAViewTreelist._EditForm_GUID.Trim() == string.Empty)
            {
                ShowMessageBox("没有配置好编辑数据的表单！");
                return;
            }

            // The row comes from the first selected node, while handle comes from the focused row.
            DataRow row = ucECAViewTreelist.GetDataRow(ucECAViewTreelist.DevTreeList.Selection[0]); ;
            AlvaViaDataView MyView = null;
            // A row whose table has no DataSet is copied alone into a new view, and the handle
            // becomes 0 because the edit form addresses rows within that view.
            if (row.Table.DataSet == null)
            {
                MyView = new AlvaViaDataView();
                MyView.DataViewGuid = this.ViewDataGuid;
                MyView.Tables.Add(row.Table.Clone());
                MyView.Tables[0].ImportRow(row);
                handle = 0;
            }
            else
            {
                // Otherwise the edit form works on the tree's own data set, so edits apply to the
                // displayed rows in place.
                MyView = row.Table.DataSet as AlvaViaDataView;
            }
            BizExtendBase extend = BizExtendBase.GetBizExtend(this.ucECAViewTreelist.ViewGuid);
            if (extend != null)
            {
                BizExtendBase.BeforeModifyArgs e1 = new BizExtendBase.BeforeModifyArgs();
                e1.DataRow = MyView.Tables[0].Rows[handle];
                extend.BeforeModify(e1);
                if (e1.Cancel)
                {
                    return;
                }
            }
            frmECAEditForm frm = new frmECAEditForm(null, this.ucECAViewTreelist._EditForm_GUID, MyView, handle);
            FormContainer cont = new FormContainer();
            cont.BizTypeGuid = this._BizType;
            cont.ViewInstanceGuid = this.ucECAViewTreelist.ViewGuid;
            cont.AddFormControl(frm);
            cont.ShowDialog();
            // On save, the row is reloaded by its key. Refresh errors are ignored and AfterModify
            // still runs.
            if (cont.DialogResult == DialogResult.Yes)
            {
                try
                {
                    string keyField = frm.KeyFieldName;
                    int keyValue = frm.CurrentKeyValue;
                    this.ucECAViewTreelist.UpdateGridViewRow(keyField, keyValue);
                }
                catch
                {
                }
                if (extend != null)
                {
                    BizExtendBase.AfterModifyArgs e1 = new BizExtendBase.AfterModifyArgs();
                    extend.AfterModify(e1);
                }
            }
        }
        /// <summary>
        /// Needs only the view right pair and, unlike add, modify and delete, no check for data
        /// still loading. The form's result is not used.
        /// </summary>
        private void itemView_Click(object sender, EventArgs e)
        {
            if (!CheckUserRight("707", "708"))
            {
                ShowMessageInfo("没有权限进行此操作！");
                return;
            }

            int handle = ucECAViewTreelist.GetFocusedRowHandle();
            if (handle < 0)
            {
                ShowMessageBox(string.Format("请选择要查看的[{0}]记录!", this.ViewCaption));
                return;
            }

            if (this.ucECAViewTreelist._ViewForm_GUID.Trim() == string.Empty)
            {
                ShowMessageBox("没有配置好查看数据的表单！");
                return;
            }
            DataRow row = ucECAViewTreelist.GetDataRow(ucECAViewTreelist.DevTreeList.Selection[0]);
            AlvaViaDataView MyView = null;
            if (row.Table.DataSet == null)
            {
                // Same single-row copy as in itemModify_Click, but here the data GUID is passed to
                // the constructor.
                MyView = new AlvaViaDataView(this.ViewDataGuid);
                MyView.Tables.Add(row.Table.Clone());
                MyView.Tables[0].ImportRow(row);
                handle = 0;
            }
            else
            {
                MyView = row.Table.DataSet as AlvaViaDataView;
            }
            frmECAViewForm frm = new frmECAViewForm(null, this.ucECAViewTreelist._ViewForm_GUID, MyView, handle);
            FormContainer cont = new FormContainer();
            cont.BizTypeGuid = this._BizType;
            cont.ViewInstanceGuid = this.ucECAViewTreelist.ViewGuid;
            cont.AddFormControl(frm);
            cont.ShowDialog();

        }
        #endregion

        #region 各种方法

        /// <summary>
        /// Fetches the sub views through GetSubViewInfos(1) and keeps only those whose own GUID
        /// grants the 707/708 view right. The rest get no tab later.
        /// </summary>
        private void BomTreeList_OnAfterCreateECAViewGridColumns(object sender, EventArgs e)
        {
            subViews = ucECAViewTreelist.GetSubViewInfos(1);
            SVS = new SubViews();
            SVS.Clear();  
            for (int i = 0; i < subViews.Count; i++)
            {
                if (CheckUserRight(subViews[i].Guid, "707", "708"))
                {
                    SVS.Add(subViews[i]);
                }
            }
            subViews.Clear();
            this.BomTreeList_OnBomTreeListGetSubInfoHander(this, SVS);
        }
        /// <summary>
        /// A null table throws. During initialization the exception reaches FrmBomBiz_Shown, which
        /// shows its message.
        /// </summary>
        void CheckToolBarPermission()
        {
            if (this._UserPermission == null)
            {
                throw new Exception("请提供当前用户的权限集UserPermission");
            }

            this._EcaAllowAddPermission = CheckUserRight("701", "702");
            this._EcaAllowDeletePermission = CheckUserRight("705", "706");
            this._EcaAllowModifyPermission = CheckUserRight("703", "704");
            this._EcaAllowViewPermission = CheckUserRight("707", "708");

        }
        /// <summary>
        /// The allow code wins over the deny code, and the default is to allow. Example: rows for
        /// view V with only 708 give false, rows with both 707 and 708 give true, and no rows give
        /// true.
        /// </summary>
        bool CheckUserRight(string viewGuid, string strYesCode, string strNoCode)
        {
            // Both values go into the DataTable.Select expression inside single quotes.
            string FilterString = "ObjFK='{0}' AND RightType_Code='{1}'";
            string sFilter = string.Format(FilterString, viewGuid, strYesCode);
            DataRow[] rows = this.UserPermission.Select(sFilter);
            if (rows.Length > 0)//允许
            {
                return true;
            }
            sFilter = string.Format(FilterString, viewGuid, strNoCode);
            rows = this.UserPermission.Select(sFilter);
            if (rows.Length > 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks rights against the tree's main view GUID.
        /// </summary>
        private bool CheckUserRight(string strYesCode, string strNoCode)
        {
            return CheckUserRight(this.ViewGuid, strYesCode, strNoCode);
        }
        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so a data GUID that is
        /// already cached makes this handler throw.
        /// </summary>
        private void BomTreeList_OnBomTreeListGetSubInfoHander(object sender, SubViews e)
        {
            for (int i = 0; i < e.Count; i++)
            {
                _SubViewCache.Add(e[i].DataGuid.ToLower(), e[i]);
            }
        }

        private string _PViewDataGuid = string.Empty;
        /// <summary>
        /// Starts at -1, which no node id matches, so the first selection always builds the tabs.
        /// </summary>
        int _CurrentTreeListNodeID = -1;

        SubViews SVS = new SubViews();
        SubViews subViews = new SubViews();

        /// <summary>
        /// Rebuilds the right-hand tabs for the focused node. It disposes the old pages, creates
        /// one ucSubordinateGrid page per cached view listed in curNodeInfo, sizes the tree panel,
        /// tags each page with e and refreshes the selected page.
        /// </summary>
        private void BomTreeList_OnBomTreeListRelateHander(object sender, bool visible, RelateArg e)
        {
            try
            {
                if (ucECAViewTreelist.DevTreeList.Selection.Count == 0)
                {
                    return;
                }
                // A repeated call for the same focused node returns here before BeginUpdate, so
                // tabs are rebuilt only when focus moves to another node.
                if (this._CurrentTreeListNodeID == this.ucECAViewTreelist.DevTreeList.Selection[0].Id)
                {
                    return;
                }
                this._CurrentTreeListNodeID = this.ucECAViewTreelist.DevTreeList.Selection[0].Id;

                this.tabMain.BeginUpdate();
                // The tab control becomes visible again only through Show in the branch below. A
                // node with no views leaves it hidden.
                this.tabMain.Visible = false;
                // Controls are gathered first and disposed afterwards because disposing a page
                // removes it from TabPages, which would change the collection during its own
                // enumeration.
                List<Control> Ctrs = new List<Control>();
                foreach (DevExpress.XtraTab.XtraTabPage page in this.tabMain.TabPages)
                {
                    Ctrs.Add(page.Controls[0]);
                    Ctrs.Add(page);
                }
                foreach (Control ctr in Ctrs)
                {
                    ctr.Dispose();
                }
                this.tabMain.TabPages.Clear();
            }
            catch
            { }
            try
            {
                if (this.curNodeInfo.DataViewGuids != null)
                {                          

                    // The handler is detached while pages are added, so adding the first page does
                    // not refresh a grid whose page has no Tag yet. It is reattached after the tab
                    // control is shown.
                    this.tabMain.SelectedPageChanged -= new TabPageChangedEventHandler(this.tabMain_SelectedPageChanged);
                    for (int ii = 0; ii < this.curNodeInfo.DataViewGuids.Length; ii++)
                    {
                        // A view that the permissions filtered out of the sub-view cache gets no tab.
                        if (!this._SubViewCache.ContainsKey(this.curNodeInfo.DataViewGuids[ii].ToLower()))
                        {
                            continue;
                        }
                        SubView sv = this._SubViewCache[this.curNodeInfo.DataViewGuids[ii].ToLower()];
                        XtraTabPage page = new XtraTabPage();
                        ucSubordinateGrid dvTreelist = new ucSubordinateGrid(); ;

                        page.Text = sv.Title;
                        dvTreelist.Tag = sv;
                        page.Controls.Add(dvTreelist);
                        this.tabMain.TabPages.Add(page);

                        dvTreelist.Dock = DockStyle.Fill;
                        
                        SkinsCore.ReflashSkins(dvTreelist.Controls);

                        // Each grid receives the permission table so it can apply the same rights
                        // rules to its own view.
                        dvTreelist.InitECAViewGrid(sv, this._UserPermission);
                    }

                    if (_BomTreeWidth < 1)
                    {
                        // The split scale is the percentage of the form width given to the tabs.
                        // The function parameter takes precedence over the view setting.
                        string SplitScale = SystemInfo.GetParamValue(FunctionParam, "SplitScale");
                        if (string.IsNullOrEmpty(SplitScale))
                        {
                            SplitScale = _bizModel.GetDataViewSetting(this.ViewGuid, "RelaSplitScale");
                            // A stored "0" is read as 60, and an empty value also becomes 60 on
                            // the next line.
                            if (SplitScale == "0")
                                SplitScale = "60";
                        }

                        double iSplitScale = string.IsNullOrEmpty(SplitScale) ? 60.0 : Convert.ToDouble(SplitScale);
                        // Example: a form width of 800 with scale 60 gives the tree 800 / 100 * 40
                        // = 320.
                        this.plTree.Width = (int)(Convert.ToDouble(base.Width) / 100.0 * (100.0 - iSplitScale));
                    }

                    this.tabMain.Show();
                    this.tabMain.SelectedPageChanged += new TabPageChangedEventHandler(this.tabMain_SelectedPageChanged);

                    foreach (DevExpress.XtraTab.XtraTabPage page in this.tabMain.TabPages)
                    {
                        // ReflashMainView reads this RelateArg from the selected page's Tag to get
                        // the master row or a configuration error.
                        page.Tag = e;
                    }

                    // Only the selected page loads data now. The others load when selected,
                    // through tabMain_SelectedPageChanged.
                    this.ReflashMainView();
                }
            }
            catch (Exception ee)
            {
                ShowMessageInfo("加载失败！" + ee.Message);
            }
            finally
            {
                this.tabMain.EndUpdate();
                SystemInfo.ReleaseMemory();
            }
        }
        /// 下列方法已经作废
        private void BomTreeList_OnBomTreeListCurrRowChangedHander(object sender, bool visible, RelateArg e)
        {
            // When the form is not visible, the right-hand side is hidden. Otherwise every page is
            // retagged with the new row and the selected one refreshed.
            if (!this.Visible)
            {               
                this.panel1Top.Visible = false;
                this.panelSubViews.Visible = this.panel1Top.Visible;
                return;
            }

            foreach (DevExpress.XtraTab.XtraTabPage page in this.tabMain.TabPages)
            {
                page.Tag = e;
            }
            this.ReflashMainView();
        }
        /// <summary>
        /// Refreshes only the selected page, and only while the right-hand panel is visible.
        /// </summary>
        private void ReflashMainView()
        {
            if (this.panel1Top.Visible)
            {
                if (this.tabMain.SelectedTabPage != null)
                {
                    this.tabMain.Refresh();
                    foreach (Control ctr in this.tabMain.SelectedTabPage.Controls)
                    {
                        if ((ctr as AlvaVia.Windows.WinControl.ucSubordinateGrid) != null)
                        {
                            RelateArg arg = this.tabMain.SelectedTabPage.Tag as RelateArg;
                            AlvaVia.Windows.WinControl.ucSubordinateGrid dvTree = (AlvaVia.Windows.WinControl.ucSubordinateGrid)ctr;
                            // An empty RelateConfigErrorMsg means the grid can load rows for the
                            // master row. Otherwise the grid is emptied and shows the message
                            // instead.
                            if (arg.RelateConfigErrorMsg.Trim() == string.Empty)//没有配置错误
                            {
                                dvTree.MasterGridView.HideConfigMessageInfo();
                                dvTree.MasterGridView.ReflashData(arg.MasterCurrentDataRow);
                            }
                            else
                            {
                                dvTree.MasterGridView.ClearViewData();
                                dvTree.MasterGridView.ShowConfigMessageInfo(arg.RelateConfigErrorMsg);
                            }
                            // Only the first subordinate grid on the page is handled.
                            break;
                        }

                    }
                }
            }
        }


        /// <summary>
        /// The three helpers differ only in icon and buttons. Info uses Asterisk, the message box
        /// uses Warning, and the question returns the Yes/No choice.
        /// </summary>
        private void ShowMessageInfo(string Msg)
        {
            MessageBox.Show(Msg, "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        private void ShowMessageBox(string Msg)
        {
            MessageBox.Show(Msg, "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        private DialogResult ShowQuestionBox(string Msg)
        {
            return MessageBox.Show(Msg, "系统信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
        #endregion

        //添加的菜单栏一起加入进去
        private void InitECAViewTreeList(string bizType, DataTable UserPermission)
        {
            // Builds the tree from the fields, not from the parameters. Bom options and permission
            // flags are set after InitECAViewGrid and before ReflashData, so the tree width and
            // menu flags are in place before rows load.
            this.ucECAViewTreelist.SetBestFitColumn(true);
            this.ucECAViewTreelist.SetIndicatorVisible(false);
            this.ucECAViewTreelist.BizModel = this._bizModel;            
            this.ucECAViewTreelist.InitECAViewGrid(this._BizType);
            this._ViewCaption = this.ucECAViewTreelist.ViewCaption;
            this.InitBomOption();
            this.CheckToolBarPermission();
            this.ucECAViewTreelist.ReflashData();

            // A fresh context menu is given to the tree. Its Opening handler rebuilds the items
            // every time, so they match the selection at that moment.
            this.ucECAViewTreelist.DevTreeList.ContextMenuStrip = new ContextMenuStrip();
            this.ucECAViewTreelist.DevTreeList.ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip_Opening);
            SkinsCore.SetToolStripStyle(Windows.SkinsLib.EcaFormType.EcaForm, this.ucECAViewTreelist.DevTreeList.ContextMenuStrip);

            EcaBizModel biz = new EcaBizModel(ucECAViewTreelist.BizType);
            // The extension receives toolStrip1 and the tree list so it can attach its own items
            // and behavior to them.
            BizExtendBase.Extend(ucECAViewTreelist.BizType, ucECAViewTreelist.ViewGuid, ucECAViewTreelist.ViewDataGuid, biz,
                this.toolStrip1, this.ucECAViewTreelist.DevTreeList, true);

            // Fills the context menu once at start. Each opening rebuilds it again.
            CreateMenuItem(this.ucECAViewTreelist.DevTreeList.ContextMenuStrip.Items);
        }
        private void FrmBomBiz_Shown(object sender, EventArgs e)
        {
            try
            {
                // The tree is built when the form is first shown rather than in the constructor;
                // without a BOM definition the form closes, and a setup error is shown.
                if (this.bomInfo == null)
                {
                    this.Close();
                    return;
                }
                this.InitECAViewTreeList(this._BizType, this._UserPermission);
            }
            catch (Exception ee)
            {
                // Errors while building the tree are shown, but the form stays open.
                ShowMessageInfo(ee.Message);
            }
        }

        /// <summary>
        /// Sets _CurrentSelectedRow, works out the focused node type's detail views, loads the
        /// node's children when it has none yet, and then rebuilds the tabs unless an add is in
        /// progress.
        /// </summary>
        private void ucECAViewTreeList1_OnSelectedRowChanged(object sender, RowArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            //表示 删除之后选择的焦点对应的行已经被删掉了而产生错误

            if (this._CurrentSelectedRow != null && this._CurrentSelectedRow.RowState == DataRowState.Deleted)
            {
                // The focused row can still be one marked Deleted. It is removed here and a
                // neighboring row becomes current, ignoring e.RowIndex.
                DataTable tbl = this._CurrentSelectedRow.Table;
                int iCol = tbl.Rows.IndexOf(this._CurrentSelectedRow);
                DataRow currentRow = null;
                // Example: with 3 rows, deleting index 1 makes the row at index 2 current, while
                // deleting index 2 wraps to Rows[0]. If it was the only row, it is removed and the
                // handler returns without touching the tabs.
                if (tbl.Rows.Count - 1 == iCol)
                {
                    if (tbl.Rows.Count == 1)
                    {
                        tbl.Rows.Remove(this._CurrentSelectedRow);
                        return;
                    }
                    else
                    {
                        currentRow = tbl.Rows[0];
                    }
                    iCol++;
                }
                else
                {
                    currentRow = tbl.Rows[iCol + 1];
                    iCol--;
                }
                tbl.Rows.Remove(this._CurrentSelectedRow);
                this._CurrentSelectedRow = currentRow;
            }
            else
            {
                // In the normal case, the event's row index is used directly as the index into the
                // tree's source table.
                this._CurrentSelectedRow = ucECAViewTreelist.GetDataSourceTable().Rows[e.RowIndex];
            }

            #region 更新右边需要显示的信息
            //右边显示的节点
            string strPNode = string.Empty;
            string strFatherNode = string.Empty;

            DataSet ds = bomInfo.BOMInfo;

            if (ds != null && this._CurrentSelectedRow[bomInfo.FieldToNodeType] != DBNull.Value)
            {
                // The node type value goes into the expression unquoted, so StandeCode is matched
                // as a number.
                DataRow[] nodes = ds.Tables["BOMNodeTypeDef"].Select("StandeCode=" + this._CurrentSelectedRow[bomInfo.FieldToNodeType].ToString());
                if (nodes.Length > 0)
                {
                    strFatherNode = nodes[0]["Row_GUID"].ToString(); 
                }
                // If no type definition matched, strFatherNode stays empty and only views with an
                // empty BomNodeTypeID are picked.
                DataRow[] nodeview = (ds.Tables["BOMNodeViews"].Select("BomNodeTypeID='" + strFatherNode + "'"));
                curNodeInfo.DataViewGuids = new string[nodeview.Length];
                for (int i = 0; i < nodeview.Length; i++)
                {
                    curNodeInfo.DataViewGuids[i] = nodeview[i]["DataViewGuid"].ToString();
                }
            }
            else
            {
                // A node without a type has no detail views.
                curNodeInfo.DataViewGuids = null;
            }
            // Children load on demand. A childless node gets its children fetched by parent id,
            // with quotes doubled for the filter, and merged into the tree's table. This repeats
            // each time such a node is selected.
            if (!this.ucECAViewTreelist.DevTreeList.Selection[0].HasChildren)
            {
                AlvaViaDataView MyView = new AlvaViaDataView();
                MyView.DataViewGuid = this.ucECAViewTreelist.ViewDataGuid;
                MyView.Filter = this.bomInfo.FieldToPNodeId + "='" + this._CurrentSelectedRow[bomInfo.FieldToNodeId].ToString().Replace("'", "''") + "'";
                MyView.OpenDataView();
                this.ucECAViewTreelist.GetDataSourceTable().Merge(MyView.Tables[0]);
            }
            if (e.RowIndex < 0)
            {
                return;
            }
            #endregion
            if (!this.bAdded)
            {
                return;
            }
            // The tabs are rebuilt for the new row. The node-id check inside skips the rebuild
            // when focus has not actually moved.
            this.BomTreeList_OnBomTreeListRelateHander(this, true, new RelateArg(this._CurrentSelectedRow, string.Empty));
        }
        /// <summary>
        /// Refreshes the selected tab's grid, like tabMain_SelectedPageChanged.
        /// </summary>
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ReflashMainView();
        }
        /// <summary>
        /// Rebuilds a menu from scratch. One selected node gets sibling and child add submenus, no
        /// selection gets a top-level submenu, and several selected nodes get neither. Modify,
        /// delete, view and find follow, separated, and the extension goes last.
        /// </summary>
        private void CreateMenuItem(ToolStripItemCollection dropDownItems)
        {
            dropDownItems.Clear();

            int selCount = ucECAViewTreelist.DevTreeList.Selection.Count;

            string strPNode = string.Empty;
            if (selCount == 1)
            {
                #region
                #region 得到当前选定的节点的类型信息
                string InstanceGuid = (ucECAViewTreelist.DevTreeList.Selection[0])[bomInfo.FieldToNodeType.ToUpper()].ToString();

                // An empty type becomes "-1" so the Select expression below stays valid.
                if (InstanceGuid == "")
                {
                    InstanceGuid = "-1";
                }
                DataRow[] rows = bomInfo.GetBomDetailInfo().Tables["BOMNodeTypeDef"].Select("StandeCode=" + InstanceGuid);
                if (rows.Length > 0)
                {
                    strPNode = rows[0]["Row_GUID"].ToString();

                    #region 添加同级菜单
                    ToolStripMenuItem[] menuItems = new ToolStripMenuItem[rows.Length];
                    // Every sibling item is built from strPNode, the first match's GUID, with
                    // AddLevel 0 so itemAdd_Click copies the selected node's parent.
                    for (int i = 0; i < rows.Length; i++)
                    {
                        NodeTypeInfo nodeInfo = new NodeTypeInfo(bomInfo.GetBomDetailInfo(), strPNode, 0);
                        menuItems[i] = new ToolStripMenuItem(nodeInfo.NodeName, null, this.itemAdd_Click);
                        menuItems[i].Tag = nodeInfo;
                        menuItems[i].Name = nodeInfo.NodeName;
                    }

                    ToolStripMenuItem item = new ToolStripMenuItem("添加同级", null, menuItems);
                    item.Name = "添加同级";

                    dropDownItems.Add(item);

                    foreach (ToolStripMenuItem subMenuItem in menuItems)
                    {
                        subMenuItem.Enabled = this._EcaAllowAddPermission;
                        // Siblings of a root node would be roots too, so they are blocked when
                        // top-level adding is forbidden.
                        if (this.ucECAViewTreelist.DevTreeList.Selection[0].ParentNode == null && this._BomNotAllowAddTop)
                            subMenuItem.Enabled = false;
                    }
                    #endregion
                }
                else//没找到
                {
                    // When the node type has no definition, a single item with a NodeTypeInfo
                    // built from fixed values stands in, still routed to itemAdd_Click.
                    NodeTypeInfo nodeInfo = new NodeTypeInfo(9999, string.Empty, 0);
                    ToolStripMenuItem item = new ToolStripMenuItem("添加同级", null, this.itemAdd_Click);
                    item.Name = "添加同级";
                    item.Tag = nodeInfo;
                    dropDownItems.Add(item);
                    item.Enabled = this._EcaAllowAddPermission;
                    if (this.ucECAViewTreelist.DevTreeList.Selection[0].ParentNode == null && this._BomNotAllowAddTop)
                        item.Enabled = false;
                }
                #endregion

                #region 添加子层次
                // Child types are the BOMNodeRelation rows whose parent type is strPNode, and each
                // item carries AddLevel 1. Child items check only the add right, not the top-level
                // flag.
                rows = bomInfo.GetBomDetailInfo().Tables["BOMNodeRelation"].Select("PBomNodeTypeID='" + strPNode + "'");
                if (rows.Length > 0)
                {
                    ToolStripMenuItem[] subMenuItem = new ToolStripMenuItem[rows.Length];
                    for (int i = 0; i < rows.Length; i++)
                    {
                        NodeTypeInfo nodeInfo = new NodeTypeInfo(bomInfo.GetBomDetailInfo(), rows[i]["BomNodeTypeID"].ToString(), 1);
                        subMenuItem[i] = new ToolStripMenuItem(nodeInfo.NodeName, null, this.itemAdd_Click);
                        subMenuItem[i].Tag = nodeInfo;
                        subMenuItem[i].Name = nodeInfo.NodeName;
                    }

                    ToolStripMenuItem item = new ToolStripMenuItem("添加下级", null, subMenuItem);
                    item.Name = "添加下级";
                    dropDownItems.Add(item);
                    foreach (ToolStripMenuItem subMenu in subMenuItem)
                    {
                        subMenu.Enabled = this._EcaAllowAddPermission;
                    }
                }
                else
                {
                    NodeTypeInfo nodeInfo = new NodeTypeInfo(9999, string.Empty, 1);
                    ToolStripMenuItem item = new ToolStripMenuItem("添加下级", null, this.itemAdd_Click);
                    item.Name = "添加下级";
                    item.Tag = nodeInfo;
                    dropDownItems.Add(item);
                    item.Enabled = this._EcaAllowAddPermission;
                }
                #endregion
                #endregion
            }
            else if (selCount == 0)
            {
                #region
                #region 添加顶级
                // Only types marked CanBeRoot = 1 may be added at top level, and each item carries
                // AddLevel 2, which gives the new row no parent.
                DataRow[] rows = bomInfo.GetBomDetailInfo().Tables["BOMNodeTypeDef"].Select("CanBeRoot is not null and CanBeRoot=1");
                if (rows.Length > 0)
                {
                    ToolStripMenuItem[] subMenuItem = new ToolStripMenuItem[rows.Length];
                    for (int i = 0; i < rows.Length; i++)
                    {
                        strPNode = rows[i]["Row_GUID"].ToString();
                        NodeTypeInfo nodeInfo = new NodeTypeInfo(bomInfo.GetBomDetailInfo(), strPNode, 2);
                        subMenuItem[i] = new ToolStripMenuItem(nodeInfo.NodeName, null, this.itemAdd_Click);
                        subMenuItem[i].Tag = nodeInfo;
                    }

                    ToolStripMenuItem item = new ToolStripMenuItem("添加顶级", null, subMenuItem);
                    dropDownItems.Add(item);
                    // Top-level adding is enabled only when _BomNotAllowAddTop is false, as the
                    // same flag disables sibling adding at a root node.
                    item.Enabled = this._EcaAllowAddPermission && !this._BomNotAllowAddTop;
                }
                else
                {
                    NodeTypeInfo nodeInfo = new NodeTypeInfo(99999, string.Empty, 2);
                    ToolStripMenuItem item = new ToolStripMenuItem("添加顶级", null, this.itemAdd_Click);
                    item.Tag = nodeInfo;
                    dropDownItems.Add(item);
                    item.Enabled = this._EcaAllowAddPermission && !this._BomNotAllowAddTop;
                }
                #endregion
                #endregion
            }
            // Selection counts are never negative, so modify, delete, view and find are added for
            // every selection.
            if (selCount >= 0)
            {
                if (dropDownItems.Count > 0)
                {
                    dropDownItems.Insert(dropDownItems.Count, new System.Windows.Forms.ToolStripSeparator());
                }

                ToolStripMenuItem menuItem = new ToolStripMenuItem("修改", null, this.itemModify_Click);
                menuItem.Name = "修改";
                menuItem.Tag = null;
                dropDownItems.Add(menuItem);
                if (dropDownItems.Count > 0)
                {
                    dropDownItems.Insert(dropDownItems.Count, new System.Windows.Forms.ToolStripSeparator());
                }
                menuItem.Enabled = this._EcaAllowModifyPermission;
                // A root node cannot be modified when _BomNotAllowModifyTop is set, whatever the
                // user's rights.
                if (this.ucECAViewTreelist.DevTreeList.Selection.Count > 0 && this.ucECAViewTreelist.DevTreeList.Selection[0].ParentNode == null && this._BomNotAllowModifyTop)
                {
                    menuItem.Enabled = false;
                }

                menuItem = new ToolStripMenuItem("删除", null, this.itemDelete_Click);
                menuItem.Name = "删除";
                menuItem.Tag = null;
                dropDownItems.Add(menuItem);
                if (dropDownItems.Count > 0)
                {
                    dropDownItems.Insert(dropDownItems.Count, new System.Windows.Forms.ToolStripSeparator());
                }
                menuItem.Enabled = this._EcaAllowDeletePermission;
                // The same root-level restriction applies to deletion through
                // _BomNotAllowDeleteTop.
                if (this.ucECAViewTreelist.DevTreeList.Selection.Count > 0 && this.ucECAViewTreelist.DevTreeList.Selection[0].ParentNode == null && this._BomNotAllowDeleteTop)
                {
                    menuItem.Enabled = false;
                }

                menuItem = new ToolStripMenuItem("查看", null, this.itemView_Click);
                menuItem.Name = "查看";
                menuItem.Tag = null;
                dropDownItems.Add(menuItem);
                menuItem.Enabled = this._EcaAllowViewPermission;

                if (dropDownItems.Count > 0)
                {
                    dropDownItems.Insert(dropDownItems.Count, new System.Windows.Forms.ToolStripSeparator());
                }
                // Find is always enabled, since it only moves focus.
                menuItem = new ToolStripMenuItem("查找", null, this.Find_Click);
                menuItem.Name = "查找";
                menuItem.Tag = null;
                dropDownItems.Add(menuItem);

            }
            #region 插件处理工具栏

            BizExtendBase extend = BizExtendBase.GetBizExtend(this.ucECAViewTreelist.ViewGuid);
            if (extend != null)
            {
                // The extension runs after all built-in items exist, so it can change or extend
                // the finished list.
                extend.BomAfterCreateMenu(dropDownItems);
            }
            #endregion
        }

        private void btnAction_DropDownOpening(object sender, EventArgs e)
        {
            // Rebuilding on each opening keeps enabled states in step with the current selection.
            this.CreateMenuItem(this.btnAction.DropDownItems);
        }

        private void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.CreateMenuItem(this.ucECAViewTreelist.DevTreeList.ContextMenuStrip.Items);
        }

        //查找方法
        private void GoFind(int iFindType, string sFindCondition)
        {
            // Searches the column bound to the BOM's node-name field, compared case-insensitively.
            // Without one, a new unbound column is used instead.
            TreeListColumn dFindedColumn = new TreeListColumn();
            foreach (TreeListColumn column in ucECAViewTreelist.DevTreeList.Columns)
            {
                if (column.FieldName.ToUpper() == bomInfo.FieldToNodeName.ToUpper())
                {
                    dFindedColumn = column;
                    break;
                }
            }
            // Scans node ids from 0 up to AllNodesCount - 1 and focuses the first match. Mode 0
            // needs the exact display text, and mode 1 a case-sensitive substring.
            for (int i = 0; i < ucECAViewTreelist.DevTreeList.AllNodesCount; i++)
            {
                if (iFindType == 0)
                {
                    if (ucECAViewTreelist.DevTreeList.FindNodeByID(i).GetDisplayText(dFindedColumn) == sFindCondition)
                    {
                        ucECAViewTreelist.DevTreeList.SetFocusedNode(ucECAViewTreelist.DevTreeList.FindNodeByID(i));
                        iCurFindedNode = i;
                        return;
                    }
                }
                else if (iFindType == 1)
                {
                    if (ucECAViewTreelist.DevTreeList.FindNodeByID(i).GetDisplayText(dFindedColumn).Contains(sFindCondition))
                    {
                        ucECAViewTreelist.DevTreeList.SetFocusedNode(ucECAViewTreelist.DevTreeList.FindNodeByID(i));
                        iCurFindedNode = i;
                        return;
                    }
                }
            }
        }
        //继续查找方法
        private void GoNextFind(int iFindType, string sFindCondition)
        {
            TreeListColumn dFindedColumn = new TreeListColumn();
            foreach (TreeListColumn column in ucECAViewTreelist.DevTreeList.Columns)
            {
                if (column.FieldName.ToUpper() == bomInfo.FieldToNodeName.ToUpper())
                {
                    dFindedColumn = column;
                    break;
                }
            }
            // Resumes after the last found id and does not wrap around. With no further match,
            // focus and iCurFindedNode stay as they were. An empty condition in mode 1 matches
            // every node, so focus just moves to the next id.
            for (int i = iCurFindedNode + 1; i < ucECAViewTreelist.DevTreeList.AllNodesCount; i++)
            {
                if (iFindType == 0)
                {
                    if (ucECAViewTreelist.DevTreeList.FindNodeByID(i).GetDisplayText(dFindedColumn) == sFindCondition)
                    {
                        ucECAViewTreelist.DevTreeList.SetFocusedNode(ucECAViewTreelist.DevTreeList.FindNodeByID(i));
                        iCurFindedNode = i;
                        return;
                    }
                }
                else if (iFindType == 1)
                {
                    if (ucECAViewTreelist.DevTreeList.FindNodeByID(i).GetDisplayText(dFindedColumn).Contains(sFindCondition))
                    {
                        ucECAViewTreelist.DevTreeList.SetFocusedNode(ucECAViewTreelist.DevTreeList.FindNodeByID(i));
                        iCurFindedNode = i;
                        return;
                    }
                }
            }
        }
        //快捷键
        private void FrmBomBiz_KeyDown(object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so the form sees these keys before the focused control
            // does.
            if (e.KeyCode == Keys.F && e.Control)
            {
                this.Find_Click(sender, null);
            }
            // This check is separate from the Ctrl+F one: a key whose KeyValue is 114 repeats the
            // last search with the stored mode and condition.
            if (e.KeyValue.ToString() == "114")
            {
                this.GoNextFind(this.iFindType, this.sFindCondition);
            }
            
        }

        private void tabMain_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Switching tabs loads data for the newly selected page only.
            this.ReflashMainView();
        }
    }

}
