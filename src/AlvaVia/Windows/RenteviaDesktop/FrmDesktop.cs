/*
 * Shows a user's desktop either as a hosted web page or as a native desktop. If the URL, after the
 * user id is filled in, starts with http or https, a WebBrowser navigates to it. Otherwise the
 * form shows a list view of shortcut modules and a tab control with three grids, each a filtered
 * view of one shared desktop data table. Grid double-clicks and the "open" menu go through
 * OpenMyData, which reads the row's stored XML arguments and opens a form, a workflow task or a
 * project based on the row's Type. Renames and deletes call DesktopService first and change the
 * local view only when the call reports success.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using System.IO;
using System.Security.Permissions;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;
using System.Drawing;
using mshtml;
using HtmlDocument = System.Windows.Forms.HtmlDocument;

using AlvaVia.Windows;
using AlvaVia.Windows.EcaDesktop;
using AlvaVia.Windows.Startup;
using AlvaVia.WinExt;
using AlvaVia.DataView;
using AlvaVia.Permission;
using AlvaVia.ClientModel;
using AlvaVia.Windows.WinControl;
using AlvaVia.Windows.Service;
using AlvaVia.RENTEVIAService;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using AlvaVia.Windows.SkinsLib;
using AlvaVia.Windows.CoreRuntime;

namespace AlvaVia.Windows.RenteviaDesktop
{
    public partial class FrmDesktop : Form
    {
        /// <summary>
        /// Created only on the native path in InitDesktop; AddTabPageGridControl adds pages to it,
        /// so it must exist before any InitMy* call.
        /// </summary>
        DevExpress.XtraTab.XtraTabControl _TabControl;
        DevExpress.XtraGrid.GridControl _FormGridControl;
        DevExpress.XtraGrid.GridControl _TaskGridControl;
        DevExpress.XtraGrid.GridControl _ProjectGridControl;
        DevExpress.XtraGrid.Views.Grid.GridView _FormGridView;
        DevExpress.XtraGrid.Views.Grid.GridView _TaskGridView;
        DevExpress.XtraGrid.Views.Grid.GridView _ProjectGridView;

        /// <summary>
        /// Shared by the three grids: each grid binds its own DataView over Tables[0], filtered on
        /// Type. Rename and delete change rows here, and the change then shows in whichever grid
        /// holds the row.
        /// </summary>
        DataSet _DesktopData;

        /// <summary>
        /// Items in this group come from the common module list and can't be renamed or removed:
        /// BeforeLabelEdit and DesktopModuleMenu_Opening cancel for them. Items in _MyModuleGroup
        /// carry the biznavid in Name for the service calls.
        /// </summary>
        ListViewGroup _CommonlyGroup;
        ListViewGroup _MyModuleGroup;

        /// <summary>
        /// Set only on the web path; OnSizeChanged checks it for null because the native path never
        /// creates it.
        /// </summary>
        WebBrowser _DesktopBrowser;

        public FrmDesktop()
        {
            InitializeComponent();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_DesktopBrowser != null)
            {
                _DesktopBrowser.Size = this.Size;
            }

            // Integer division runs before the multiply, so a width of 772 gives 772 / 5 = 154,
            // then 154 * 3 = 462 for the right panel.
            panelWinDesktop.Width = this.Width;
            panelRight.Width = panelWinDesktop.Width / 5 * 3;
        }

        /// <summary>
        /// Builds one tab page holding a grid with DATAFROM, NAME and ADDTIME columns, multi-row
        /// selection and a count footer on NAME. It adds a context menu with open, rename and
        /// delete items. The new control, view and open item go back through ref parameters so each
        /// InitMy* caller can keep them in its fields; InitMyProject uses the returned open item to
        /// remove it again.
        /// </summary>
        private void AddTabPageGridControl(bool doubleClick, string tabPageText, string nameCaption,
            ref DevExpress.XtraGrid.GridControl gc, ref DevExpress.XtraGrid.Views.Grid.GridView gv, ref ToolStripItem openMenu)
        {
            DevExpress.XtraTab.XtraTabPage page = new DevExpress.XtraTab.XtraTabPage();
            page.Text = "我关注的" + tabPageText;

            gc = new DevExpress.XtraGrid.GridControl();
            gc.Dock = DockStyle.Fill;

            gv = new DevExpress.XtraGrid.Views.Grid.GridView();
            gv.OptionsSelection.MultiSelect = true;
            gv.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.RowSelect;
            gv.OptionsView.ShowGroupedColumns = true;
            gv.OptionsView.ShowAutoFilterRow = true;
            gv.OptionsView.ColumnAutoWidth = true;

            gv.OptionsView.ShowFooter = true;

            gv.GridControl = gc;
            gc.MainView = gv;

            // Field names are upper case to match the column names that InitDesktopData forces to
            // upper case.
            DevExpress.XtraGrid.Columns.GridColumn colDataFrom = gv.Columns.AddField("DATAFROM");
            colDataFrom.Caption = "来源";
            colDataFrom.Visible = true;

            DevExpress.XtraGrid.Columns.GridColumn colName = gv.Columns.AddField("NAME");
            colName.Caption = nameCaption;
            colName.SummaryItem.DisplayFormat = "计数={0}";
            colName.SummaryItem.FieldName = "NAME";
            colName.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Count;
            colName.Visible = true;

            DevExpress.XtraGrid.Columns.GridColumn colAddTime = gv.Columns.AddField("ADDTIME");
            colAddTime.Caption = "添加时间";
            colAddTime.Visible = true;

            gc.ContextMenuStrip = new ContextMenuStrip();
            openMenu = new ToolStripMenuItem("打  开", null, OpenMyData);
            ToolStripMenuItem renameMenu = new ToolStripMenuItem("重命名", null, RenameMyData);
            ToolStripMenuItem deleteMenu = new ToolStripMenuItem("删  除", null, DeleteMyData);

            // RenameMyData uses this Name as the title of its input dialog, for example the tab
            // text followed by 名称.
            renameMenu.Name = string.Format("{0}名称", tabPageText);

            // All three items share the same handlers across the grids; the Tag tells each handler
            // which view's focused or selected rows to act on.
            openMenu.Tag = gv;
            renameMenu.Tag = gv;
            deleteMenu.Tag = gv;

            gc.ContextMenuStrip.Items.AddRange(new ToolStripItem[] { openMenu, renameMenu, deleteMenu });

            // Cells can't be edited in place, so names change only through RenameMyData and its
            // service call.
            foreach (DevExpress.XtraGrid.Columns.GridColumn dCol in gv.Columns)
            {
                dCol.OptionsColumn.AllowFocus = false;
                dCol.OptionsColumn.AllowEdit = false;
            }

            gc.ViewCollection.Add(gv);
            page.Controls.Add(gc);

            _TabControl.TabPages.Add(page);

            // The project grid passes false, so only the form and task grids open a row on
            // double-click.
            if (doubleClick)
            {
                gv.DoubleClick += new EventHandler(gv_DoubleClick);
            }
        }

        private void gv_DoubleClick(object sender, EventArgs e)
        {
            // The sender here is the GridView itself, which OpenMyData tests for before it falls
            // back to a menu item's Tag.
            this.OpenMyData(sender, e);
        }

        public void InitDesktop(string webDesktopUrl)
        {
            // The argument is a composite format string: placeholder {0} is replaced with the
            // current user id. Any higher placeholder index throws FormatException.
            webDesktopUrl = string.Format(webDesktopUrl, CurrentUserInfo.UserID);
            if (webDesktopUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || webDesktopUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                _DesktopBrowser = new WebBrowser();
                // The page's script can reach this DesktopScriptCore object through
                // window.external.
                _DesktopBrowser.ObjectForScripting = new DesktopScriptCore();
                _DesktopBrowser.IsWebBrowserContextMenuEnabled = false;
                _DesktopBrowser.Dock = DockStyle.Fill;
                Controls.Add(_DesktopBrowser);
                _DesktopBrowser.Navigate(webDesktopUrl);

                panelWinDesktop.Hide();
            }
            else
            {
                lvDesktopFill.SmallImageList = SkinsCore.IcoImageList;
                lvDesktopFill.LargeImageList = SkinsCore.IcoImageList;

                panelWinDesktop.Show();

                // The tab control has to exist before InitMyForm, InitMyTask and InitMyProject add
                // their pages. InitDesktopData has to run before them, since SetGridDataSource
                // reads _DesktopData.
                this._TabControl = new DevExpress.XtraTab.XtraTabControl();
                this._TabControl.Dock = DockStyle.Fill;
                this.panelRight.Controls.Add(this._TabControl);

                InitCommonlyModule();
                InitDesktopModule();
                InitDesktopData();
                InitMyForm();
                InitMyTask();
                InitMyProject();
            }
        }

        /// <summary>
        /// Lists the common modules but skips any whose biznav_guid has no row in
        /// SystemInfo.s_UserModule, so the user sees only modules that exist in their module table.
        /// It clears the items but not the groups, and it runs before InitDesktopModule adds the
        /// second group.
        /// </summary>
        private void InitCommonlyModule()
        {
            _CommonlyGroup = new ListViewGroup("常用快捷方式");
            lvDesktopFill.Items.Clear();
            lvDesktopFill.Groups.Add(_CommonlyGroup);

            using (DataSet data = DesktopService.GetCommonlyModules())
            {
                foreach (DataRow dr in data.Tables[0].Rows)
                {
                    string bizGuid = dr["biznav_guid"].ToString();
                    string filter = string.Format("biznav_guid='{0}'", bizGuid);
                    DataRow[] navRow = SystemInfo.s_UserModule.Tables[0].Select(filter);
                    if (navRow.Length == 0)
                        continue;

                    ListViewItem item = new ListViewItem(_CommonlyGroup);
                    item.Text = dr["navname"].ToString();
                    // The double-click handler passes this biznav_guid to
                    // RenteviaUtility.OpenNavModule.
                    item.Tag = dr["biznav_guid"].ToString();
                    item.ImageKey = dr["imgid"].ToString();

                    lvDesktopFill.Items.Add(item);
                }
            }
        }

        private void InitDesktopModule()
        {
            _MyModuleGroup = new ListViewGroup("我的快捷方式");
            lvDesktopFill.Groups.Add(_MyModuleGroup);

            using (DataSet data = DesktopService.GetDesktopModules(CurrentUserInfo.UserID))
            {
                foreach (DataRow dr in data.Tables[0].Rows)
                {
                    ListViewItem item = new ListViewItem(_MyModuleGroup);
                    item.Text = dr["navname"].ToString();
                    item.Tag = dr["biznav_guid"].ToString();
                    item.ImageKey = dr["imgid"].ToString();
                    // The label-edit and remove handlers parse Name as an int id for the service
                    // calls.
                    item.Name = dr["biznavid"].ToString();

                    lvDesktopFill.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Loads the user's desktop data once for all three grids. Column names become upper case
        /// so the grids' DATAFROM, NAME and ADDTIME fields bind. Lookups such as dr["id"] still
        /// resolve because the DataColumnCollection indexer falls back to a case-insensitive match.
        /// </summary>
        private void InitDesktopData()
        {
            _DesktopData = DesktopService.GetUserDesktopData(CurrentUserInfo.UserID);
            foreach (DataColumn col in _DesktopData.Tables[0].Columns)
            {
                col.ColumnName = col.ColumnName.ToUpper();
            }
        }

        /// <summary>
        /// Each call makes a separate DataView, so the grids filter on their own over the same
        /// table. For example, type 事务 gives the RowFilter Type='事务'.
        /// </summary>
        private void SetGridDataSource(GridControl gc, string type)
        {
            System.Data.DataView dv = new System.Data.DataView(_DesktopData.Tables[0]);
            dv.RowFilter = string.Format("Type='{0}'", type);
            gc.DataSource = dv;
            gc.RefreshDataSource();
        }

        private void InitMyForm()
        {
            ToolStripItem menu = null;
            this.AddTabPageGridControl(true, "数据", "数据名称", ref _FormGridControl, ref _FormGridView, ref menu);

            SetGridDataSource(_FormGridControl, "数据");
        }

        private void InitMyTask()
        {
            ToolStripItem menu = null;
            this.AddTabPageGridControl(true, "事务", "任务名称(发起人)", ref _TaskGridControl, ref _TaskGridView, ref menu);

            SetGridDataSource(_TaskGridControl, "事务");
        }

        private void InitMyProject()
        {
            ToolStripItem menu = null;
            this.AddTabPageGridControl(false, "项目", "项目名称", ref _ProjectGridControl, ref _ProjectGridView, ref menu);

            SetGridDataSource(_ProjectGridControl, "项目");

            // menu.Owner is this grid's context menu strip. Removing the open item leaves rename
            // and delete, plus the per-row items that PrjContextMenuStrip_Opening adds.
            menu.Owner.Items.Remove(menu);

            _ProjectGridControl.ContextMenuStrip.Opening += PrjContextMenuStrip_Opening;
        }

        /// <summary>
        /// Rebuilds the project-specific menu items each time the menu opens, and cancels when no
        /// row has focus. It first strips every item whose Tag is a FuncInfo, left from the last
        /// opening. Then it loads the row's arguments and adds one item for each s_UserModule row
        /// whose PBizNavId equals FirstBizID and whose Implement is 1 or 2.
        /// </summary>
        private void PrjContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int rowHandle = _ProjectGridView.FocusedRowHandle;
            if (rowHandle < 0)
            {
                e.Cancel = true;
                return;
            }

            List<ToolStripItem> prjItems = new List<ToolStripItem>();
            foreach (ToolStripItem item in _ProjectGridControl.ContextMenuStrip.Items)
            {
                FuncInfo fun = item.Tag as FuncInfo;
                if (fun != null)
                {
                    prjItems.Add(item);
                }
            }

            foreach (var item in prjItems)
            {
                _ProjectGridControl.ContextMenuStrip.Items.Remove(item);
            }

            DataRow dr = _ProjectGridView.GetDataRow(rowHandle);
            {
                string prjId = dr["id"].ToString();
                int id = int.Parse(prjId);
                DataRow drArg = GetDesktopArgument(id);
                
                int prjBizNavId = int.Parse(drArg["FirstBizID"].ToString());
                // Rows come sorted by sortNum in descending order, but each one is inserted at
                // index 0, so the menu ends up ascending. Values 3, 2, 1 are inserted in that
                // order and show as 1, 2, 3, above rename and delete.
                DataRow[] preModel = SystemInfo.s_UserModule.Tables[0].Select(string.Format("PBizNavId={0} AND (Implement=1 OR Implement=2)", prjBizNavId), "sortNum desc");

                foreach (DataRow row in preModel)
                {
                    string name = Convert.ToString(row["NavName"]);
                    string navId = Convert.ToString(row["BizNavId"]);

                    ToolStripItem btn = new ToolStripMenuItem();
                    // The item's Name carries the project guid to PrjToolBtn_Click.
                    btn.Name = drArg["PrjGuid"].ToString();
                    btn.Text = name;
                    btn.TextAlign = ContentAlignment.MiddleLeft;

                    FuncInfo fun = new FuncInfo(Convert.ToString(row["NavExecCOMGUID"]), Convert.ToString(row["BizType_Guid"]));
                    fun.WinParam = Convert.ToString(row["NavExecInfGUID"]);
                    fun.PageName = row["Page"].ToString();
                    fun.ShowModel = 1;
                    fun.BizNav_Id = navId;
                    btn.Tag = fun;
                    btn.Click += new EventHandler(this.PrjToolBtn_Click);
                    _ProjectGridControl.ContextMenuStrip.Items.Insert(0, btn);
                }
            }
        }

        /// <summary>
        /// Works on a copy, so the FuncInfo stored in the Tag keeps its original WinParam across
        /// clicks. The copy's WinParam becomes the page name and the project guid joined by a
        /// semicolon, for example Page;guid.
        /// </summary>
        private void PrjToolBtn_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            FuncInfo info = menuItem.Tag as FuncInfo;
            FuncInfo newInfo = info.Copy();

            string prjGuid = menuItem.Name;
            
            newInfo.WinParam = string.Format("{0};{1}", info.PageName, prjGuid);
            ucNavigation.s_Instance.AfterFunctionSelectedHander(sender, menuItem.Text, newInfo);
        }

        /// <summary>
        /// Fetches the desktop record by id and parses its Arguments column, which holds XML text,
        /// into a new DataSet. It returns the first row of the first table. DTD processing is
        /// ignored and the resolver is null, so the parse loads no external DTD or entities. An
        /// empty result or an empty table throws on the Rows[0] index.
        /// </summary>
        private DataRow GetDesktopArgument(int id)
        {
            using (DataSet data = DesktopService.GetDesktopData(id))
            {
                DataRow dr = data.Tables[0].Rows[0];
                string arguments = dr["Arguments"].ToString();

                using (DataSet ds = new DataSet())
                {
                    byte[] postArray = Encoding.UTF8.GetBytes(arguments);
                    using (MemoryStream input = new MemoryStream(postArray))
                    {
                        XmlReaderSettings settings = new XmlReaderSettings();
                        settings.DtdProcessing = DtdProcessing.Ignore;
                        settings.XmlResolver = null;
                        using (XmlReader reader = XmlReader.Create(input, settings))
                        {
                            ds.ReadXml(reader);
                        }
                        return ds.Tables[0].Rows[0];
                    }
                }
            }
        }

        private void lvDesktopFill_DoubleClick(object sender, EventArgs e)
        {
            // Opens a shortcut only when exactly one item is selected; with more or none it does
            // nothing.
            if (lvDesktopFill.SelectedItems.Count != 1)
            {
                return;
            }

            ListViewItem item = lvDesktopFill.SelectedItems[0];
            string bizGuid = item.Tag.ToString();
            RenteviaUtility.OpenNavModule(bizGuid);
        }

        private void lvDesktopFill_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Blocks renaming for common shortcuts, so only the user's own shortcuts reach
            // AfterLabelEdit.
            ListViewItem item = lvDesktopFill.Items[e.Item];
            if (item.Group == _CommonlyGroup)
            {
                e.CancelEdit = true;
            }
        }

        private void lvDesktopFill_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            ListViewItem item = lvDesktopFill.Items[e.Item];

            // ListView passes a null label when the user cancels the edit or leaves the text
            // unchanged; no service call is made then.
            if (e.Label == null)
            {
                e.CancelEdit = true;
                return;
            }

            if (e.Label == string.Empty)
            {
                e.CancelEdit = true;
                SystemInfo.ShowMessageInfo("请输入名称！");
                return;
            }

            string msg = null;
            bool success = DesktopService.UpdateModuleName(int.Parse(item.Name), CurrentUserInfo.UserID, e.Label, ref msg);
            if (success)
            {
                SystemInfo.ShowMessageInfo("修改成功！");
            }
            else
            {
                // Cancelling the edit when the service fails puts the old text back on the item.
                e.CancelEdit = true;
                SystemInfo.ShowMessageInfo("修改失败！" + msg);
            }
        }

        /// <summary>
        /// Shows the remove menu only for the user's own shortcuts. Only the first selected item is
        /// checked for its group.
        /// </summary>
        private void DesktopModuleMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (lvDesktopFill.SelectedItems.Count == 0)
            {
                e.Cancel = true;
                return;
            }

            ListViewItem item = lvDesktopFill.SelectedItems[0];
            if (item.Group == _CommonlyGroup)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Asks for confirmation, then sends the ids of all selected items, parsed from Name, in
        /// one service call. The items leave the list only after the service reports success.
        /// </summary>
        private void itemRemove_Click(object sender, EventArgs e)
        {
            if (lvDesktopFill.SelectedItems.Count == 0)
            {
                return;
            }

            DialogResult dr = SystemInfo.ShowQuestionBox("确定要删除这些快捷方式吗？");
            if (dr != DialogResult.Yes)
            {
                return;
            }

            List<int> idList = new List<int>();
            foreach (ListViewItem item in lvDesktopFill.SelectedItems)
            {
                idList.Add(int.Parse(item.Name));
            }

            string msg = null;
            bool success = DesktopService.DeleteDesktopModules(idList, CurrentUserInfo.UserID, ref msg);
            if (success)
            {
                foreach (ListViewItem item in lvDesktopFill.SelectedItems)
                {
                    item.Remove();
                }
                SystemInfo.ShowMessageInfo("删除成功！");
            }
            else
            {
                SystemInfo.ShowMessageInfo("删除失败！" + msg);
            }
        }

        /// <summary>
        /// Shared by double-click and the "open" menu item: the sender is either the GridView or a
        /// menu item whose Tag holds the view. The focused row's id loads its arguments, and the
        /// Type column picks the opener. A Type other than the three shown opens nothing.
        /// </summary>
        private void OpenMyData(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gv = null;

            if (sender is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                gv = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            }
            else
            {
                ToolStripItem menu = sender as ToolStripItem;
                gv = menu.Tag as DevExpress.XtraGrid.Views.Grid.GridView;
            }

            int rowHandle = gv.FocusedRowHandle;
            if (rowHandle < 0)
                return;

            DataRow dr = gv.GetDataRow(rowHandle);
            int id = int.Parse(dr["id"].ToString());
            string type = dr["Type"].ToString();
            DataRow drArgument = GetDesktopArgument(id);

            if (type == "数据")
            {
                OpenRenteviaForm(drArgument);
            }
            else if (type == "事务")
            {
                OpenRenteviaWorkflowTask(drArgument);
            }
            else if (type == "项目")
            {
                OpenRenteviaProject(sender, drArgument);
            }
        }

        /// <summary>
        /// An allow row for the view wins over a deny row, and with neither present the user gets
        /// the right. For example, a deny row alone returns false, and a deny row together with an
        /// allow row returns true.
        /// </summary>
        private bool CheckUserRight(DataTable userPermission, string viewGuid, string strYesCode, string strNoCode)
        {
            string strTemplate = " ObjFK='{0}' AND RightType_Code='{1}'";

            //如果有“允许权限”则有权限
            string strExpression = string.Format(strTemplate, viewGuid, strYesCode);
            DataRow[] rows = userPermission.Select(strExpression);
            if (rows.Length > 0)
            {
                return true;
            }

            //如果有“屏蔽权限” 则没权限
            strExpression = string.Format(strTemplate, viewGuid, strNoCode);
            rows = userPermission.Select(strExpression);
            if (rows.Length > 0)
            {
                return false;
            }

            //默认给权限
            return true;
        }

        /// <summary>
        /// Swaps the global AlvaViaDataView.ViewParameters for the argument columns prefixed vp_,
        /// with the prefix cut off, so vp_Year becomes Year. It then loads the target row, decides
        /// between edit and view mode, and opens the form. After the form load returns it puts the
        /// saved parameters back. The parameters must be in place before OpenDataView and
        /// LoadRenteviaForm run.
        /// </summary>
        private void OpenRenteviaForm(DataRow drArgument)
        {
            string bizGuid = drArgument["BizGuid"].ToString();
            string viewGuid = drArgument["ViewGuid"].ToString();
            string dataGuid = drArgument["DataGuid"].ToString();
            string formGuid = drArgument["FormGuid"].ToString();
            string rowGuid = drArgument["RowGuid"].ToString();

            Dictionary<string, string> tempViewParameters = new Dictionary<string, string>();
            foreach (var m in AlvaViaDataView.ViewParameters)
            {
                tempViewParameters.Add(m.Key, m.Value);
            }
            AlvaViaDataView.ViewParameters.Clear();

            foreach (DataColumn col in drArgument.Table.Columns)
            {
                if (col.ColumnName.StartsWith("vp_"))
                {
                    string vpName = col.ColumnName.Substring(3);
                    AlvaViaDataView.ViewParameters.Add(vpName, drArgument[col.ColumnName].ToString());
                }
            }

            RenteviaDataViewModel dataModel = new RenteviaDataViewModel(dataGuid);
            string rowGuidFld = dataModel.getFieldNameWithTableName("Row_Guid");
            // Single quotes in the row guid are doubled so the filter stays a valid string
            // literal.
            string filter = string.Format("{0}='{1}'", rowGuidFld, rowGuid.Replace("'", "''"));

            AlvaViaDataView renteviaDataView = new AlvaViaDataView(dataGuid);
            renteviaDataView.Filter = filter;
            renteviaDataView.OpenDataView();
            // Takes the first row that the Row_Guid filter matches; the load expects exactly one.
            DataRow dataRow = renteviaDataView.Tables[0].Rows[0];

            bool enable = false;
            {
                // Edit mode needs both the allow/deny permission check on the view and the btnEdt
                // button config enabling it for this data row under the view's DefaultRowSet.
                string authorizeGuid = bizGuid;
                using (DataTable userPermission = AlvaViaPermission.GetPermissionDataTable(Convert.ToInt32(CurrentUserInfo.UserID), authorizeGuid, SystemInfo.PermissionLastParameter))
                {
                    //是否可修改
                    enable = this.CheckUserRight(userPermission, viewGuid, "703", "704");

                    RenteviaBizModel m_BizModel = new RenteviaBizModel(bizGuid, null);
                    DataTable m_DataView = m_BizModel.GetDataView();
                    DataRow[] dataViewRows = m_DataView.Select(string.Format("GUID='{0}'", viewGuid));
                    string defaultRowSet = dataViewRows[0]["DefaultRowSet"].ToString();
                    ConfigButtonNode btnConfig = new ConfigButtonNode(Application.StartupPath, viewGuid, "btnEdt");
                    bool enableByContext = btnConfig.CheckEnable(dataRow, defaultRowSet);
                    enable = enable && enableByContext;
                }
            }

            RenteviaFormType dataFormType = enable ? RenteviaFormType.Edit : RenteviaFormType.View;
            RenteviaUtility.LoadRenteviaForm(false, dataFormType, bizGuid, viewGuid, dataGuid, formGuid, dataRow);

            AlvaViaDataView.ViewParameters.Clear();
            foreach (var m in tempViewParameters)
            {
                AlvaViaDataView.ViewParameters.Add(m.Key, m.Value);
            }
            tempViewParameters.Clear();
        }

        private void OpenRenteviaWorkflowTask(DataRow drArgument)
        {
            string taskGuid = drArgument["TaskGuid"].ToString();

            // Passes the task guid from the stored arguments to SystemInfo.OpenWorkflowTask, with
            // false as its second argument.
            SystemInfo.OpenWorkflowTask(taskGuid, false);
        }

        /// <summary>
        /// Loads the project assembly from the startup folder and calls every public static method
        /// named LoadProject on LoadForm that takes two parameters, passing bizGuid and prjGuid. A
        /// missing file or type throws before any call is made.
        /// </summary>
        private void OpenRenteviaProject(object sender, DataRow drArgument)
        {
            string bizGuid = drArgument["BizGuid"].ToString();
            string prjGuid = drArgument["PrjGuid"].ToString();

            // 加载项目模块
            string path = string.Format(@"{0}\AlvaVia.Win.Prj.dll", Application.StartupPath);
            Assembly prjAssem = Assembly.LoadFile(path);

            Type type = prjAssem.GetType("AlvaVia.Windows.PrjMan.LoadForm");
            MethodInfo[] methodList = type.GetMethods();
            foreach (MethodInfo method in methodList)
            {
                if (method.Name == "LoadProject")
                {
                    ParameterInfo[] pList = method.GetParameters();
                    if (pList.Length == 2)
                    {
                        method.Invoke(null, new object[2] { bizGuid, prjGuid });
                    }
                }
            }
        }

        /// <summary>
        /// Opens an input dialog prefilled with the focused row's current name and sends the
        /// trimmed text to the service. On success it writes the same trimmed text into the shared
        /// row, and the grid shows the new name.
        /// </summary>
        private void RenameMyData(object sender, EventArgs e)
        {
            ToolStripItem menu = sender as ToolStripItem;
            DevExpress.XtraGrid.Views.Grid.GridView gv = menu.Tag as DevExpress.XtraGrid.Views.Grid.GridView;

            int rowHandle = gv.FocusedRowHandle;
            if (rowHandle < 0)
                return;

            using (FrmInput input = new FrmInput())
            {
                input.Text = menu.Name;
                input.IsRequired = true;
                DataRow dr = gv.GetDataRow(rowHandle);

                input.Input.Text = dr["Name"].ToString();
                if (input.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                int id = int.Parse(dr["id"].ToString());
                string msg = null;
                bool success = DesktopService.UpdateDesktopData(id, input.Input.Text.Trim(), ref msg);
                if (success)
                {
                    dr["Name"] = input.Input.Text.Trim();
                    SystemInfo.ShowMessageInfo("修改成功！");
                }
                else
                {
                    SystemInfo.ShowMessageInfo("修改失败！" + msg);
                }
            }
        }

        /// <summary>
        /// Collects every selected row and its id before calling the service, because deleting rows
        /// while walking the handles would shift them. On success each row is marked deleted in the
        /// shared table, and the filtered views stop showing it; on failure the rows stay and the
        /// message is shown.
        /// </summary>
        private void DeleteMyData(object sender, EventArgs e)
        {
            ToolStripItem menu = sender as ToolStripItem;
            DevExpress.XtraGrid.Views.Grid.GridView gv = menu.Tag as DevExpress.XtraGrid.Views.Grid.GridView;

            //遍历要处理的行
            int[] rowHandleAry = gv.GetSelectedRows();
            if (rowHandleAry.Length == 0)
            {
                return;
            }

            DialogResult res = SystemInfo.ShowQuestionBox("确定要删除吗？");
            if (res != DialogResult.Yes)
            {
                return;
            }

            List<int> idAry = new List<int>();
            List<DataRow> drAry = new List<DataRow>();
            foreach (int rowHandle in rowHandleAry)
            {
                DataRow dr = gv.GetDataRow(rowHandle);
                drAry.Add(dr);
                int id = int.Parse(dr["id"].ToString());
                idAry.Add(id);
            }

            string msg = null;
            var bRet = DesktopService.DeleteDesktopData(idAry, ref msg);
            if (bRet)
            {
                foreach (DataRow dr in drAry)
                {
                    dr.Delete();
                }
            }
            else
            {
                SystemInfo.ShowMessageInfo("删除失败！" + msg);
            }
        }
    }
}
