/*
 * Runs a content-management window with a tree of channels on the left and a content list on the
 * right, whose rows follow the focused channel, with any child views of that list in tabs below.
 * The constructor reads options from a semicolon-separated parameter string. InitTreeList then
 * loads the business model, the user's permissions, the lookup columns and the tree columns from a
 * CMS model XML file. InitUcPublicList builds the content list and tabs from the same model, so it
 * has to run second. Context-menu handlers add, edit, view and delete channel rows through dialog
 * forms and merge the results back into the tree's DataTable. Publishing handlers pass channel and
 * content rows to EcaCmsAnaly.ReleaseData, and a cache of dictionary views is shared by lookup
 * resolution and by every dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using AlvaVia.ClientModel;
using AlvaVia.ClientSdk;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.FormRun;
using AlvaVia.Windows.SkinsLib;
using AlvaVia.Windows.WinControl;
using AlvaVia.DataView;
using AlvaVia.Win.Normal.Properties;
using AlvaVia.Permission;
using System.Configuration;

namespace AlvaVia.Windows.BizCmsExec
{
    public partial class frmCmsMain : EcaForm
    {
        //参数处理
        string cmsparams = string.Empty;

        #region 公开内部属性及变量
        /// <summary>
        /// Business type key, set from the constructor argument inside InitTreeList and passed to
        /// the permission query, to every SubView and to every FormContainer opened from the menu.
        /// </summary>
        string BizType = string.Empty;
        /// <summary>
        /// Folder of business model files given to EcaBizModel, built once when the form is created
        /// by appending the EcaModelPath app setting to the startup folder with a backslash.
        /// </summary>
        string ModelFilePath = Application.StartupPath + @"\" + ConfigurationManager.AppSettings.Get("EcaModelPath");

        /// <summary>
        /// 树对应数据源视图Guid
        /// </summary>
        string TreelistDataViewGuid = string.Empty;

        /// <summary>
        /// 树对应数据源视图实例Guid
        /// </summary>
        string TreelistViewGuid = string.Empty;

        /// <summary>
        /// 树对应数据源视图实例名称
        /// </summary>
        string TreelistCaption = string.Empty;

        /// <summary>
        /// Form GUIDs of the view, edit and add dialogs for the tree's data view. InitTreeList
        /// fills them only when exactly one sheet row matches, and the menu handlers refuse to open
        /// a dialog while the matching one is blank.
        /// </summary>
        string TreelistViewSheet = string.Empty;
        string TreelistEditSheet = string.Empty;
        string TreelistAddSheet = string.Empty;
        /// <summary>
        /// Column names of the tree's group and status fields from the CmsTreeDEF row; the status
        /// column decides in treeList1_FocusedNodeChanged whether the content list is enabled.
        /// </summary>
        string TreeListGroup = string.Empty;
        string treeListStatus = string.Empty;

        //权限用字段视图GUID
        string PermissionDataViewGuid = string.Empty;

        //权限用字段用户列
        string PermissionUserField = string.Empty;

        //权限用字段频道列
        string PermissionChannelField = string.Empty;

        //字典缓存表格
        Dictionary<string, AlvaViaDataView> _DictionaryCache = new Dictionary<string, AlvaViaDataView>();
        string RightSql = string.Empty;

        string DataSourceGuid = string.Empty;
        /// <summary>
        /// Data view GUID of the content list from the CmsContent row; InitUcPublicList uses it to
        /// pick the master list when the model has both ViewVisible and SortNum columns.
        /// </summary>
        string ContentViewGuid = string.Empty;
        string RightViewGuid = string.Empty;

        /// <summary>
        /// Column of a content row that holds its channel key (contentForeignKey in the model XML);
        /// ucMainPublicList_OnListAfterDelete reads it to find the tree node to republish.
        /// </summary>
        string ContentId = string.Empty;
        string FieldToNode = string.Empty;
        string FieldToPNode = string.Empty;
        string FieldToNodeName = string.Empty;
        /// <summary>
        /// Title and URL column names from the CmsTreeDEF row, the same names used to add the name
        /// and hidden URL columns to the tree.
        /// </summary>
        string FieldTitle = string.Empty;
        string FieldUrl = string.Empty;

        //CMS模式设置
        string modelguid = string.Empty;
        #endregion

        /// <summary>
        /// Order matters here: cmsparams must be set before GetParam reads it, and InitTreeList
        /// must run before InitUcPublicList, which needs bizModel, TreelistViewGuid,
        /// ContentViewGuid and _UserPermission from it.
        /// </summary>
        public frmCmsMain(string BizType, string param)
        {
            InitializeComponent();
            cmsparams = param;
            // Only the exact value 1 turns this on. GetParam returns the text after the last '=',
            // so a "ShowContent=1" segment gives "1", while a missing key gives an empty string
            // and the flag stays false.
            bShowContentOnOneData = GetParam("ShowContent") == "1";
            InitTreeList(BizType);
            InitUcPublicList(1);
        }

        /// <summary>
        /// Passed unchanged to every EcaCmsAnaly this form creates for publishing.
        /// </summary>
        private bool bShowContentOnOneData;
        /// <summary>
        /// One model instance is shared by the tree setup, the main list and every child list in
        /// the tabs.
        /// </summary>
        EcaBizModel bizModel = null;

        /// <summary>
        /// 获取业务模型对象
        /// </summary>
        /// <param name="BizType"></param>
        /// <returns></returns>
        private EcaBizModel GetBizModel(string BizType)
        {
            // The cached model is reused only while both its field model and its record model have
            // rows. Otherwise a new one is loaded from ModelFilePath, so an empty model is
            // reloaded on the next call.
            if (bizModel == null || bizModel.GetViewFieldModel().Rows.Count == 0 || bizModel.GetViewRecordModel().Rows.Count == 0)
            {
                bizModel = new EcaBizModel(BizType, ModelFilePath);
            }
            return bizModel;
        }

        #region 初始化界面
        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitTreeList(string BizType)
        {
            // Read first because the model XML path below is built from it; GetParam returns the
            // value upper-cased.
            modelguid = GetParam("CmsConfig");
            this.BizType = BizType;
            // Permission rows for the current user and business type. CheckToolBarPermission and
            // CheckUserRight read only this table, and it is also handed to every ucPublicList.
            _UserPermission = AlvaViaPermission.GetPermissionDataTable(Convert.ToInt32(AlvaVia.Windows.CoreRuntime.CurrentUserInfo.UserID), this.BizType, AlvaVia.Windows.CoreRuntime.SystemInfo.PermissionLastParameter);

            bizModel = GetBizModel(BizType);

            DataTable dtDataView = bizModel.GetDataView();
            // The tree's data view is the root view, one whose PGUID is empty or null. If zero or
            // several rows match, the three Treelist GUID fields keep their empty values.
            DataRow[] resultDataViewPRows = dtDataView.Select("((PGUID='') OR (PGUID IS NULL))");
            if (resultDataViewPRows != null && resultDataViewPRows.Length == 1)
            {
                TreelistDataViewGuid = resultDataViewPRows[0]["DATA_GUID"].ToString();
                TreelistViewGuid = resultDataViewPRows[0]["GUID"].ToString();
                TreelistCaption = resultDataViewPRows[0]["DATA_NAME"].ToString();
            }

            DataTable dtDataViewSheets = bizModel.GetDataViewSheets();
            // The form GUIDs are taken only when exactly one sheet row belongs to the view.
            // Otherwise the add, edit and view sheets stay empty, and the menu handlers show a
            // configuration message instead of a dialog.
            DataRow[] resultDataViewSheets = dtDataViewSheets.Select(string.Format("DATAVIEWGUID='{0}'", TreelistViewGuid));
            if (resultDataViewSheets != null && resultDataViewSheets.Length == 1)
            {
                TreelistAddSheet = resultDataViewSheets[0]["NewForm_GUID"].ToString();
                TreelistEditSheet = resultDataViewSheets[0]["EditForm_GUID"].ToString();
                TreelistViewSheet = resultDataViewSheets[0]["ViewForm_GUID"].ToString();
            }

            DataTable dt = bizModel.GetDataViewCols();
            // Clone copies only the schema, so _dtHasLookup starts empty and receives those
            // columns of the tree view whose hasLookup value is the string "1";
            // ViewDataAfterRelatingDictionary reads these rows later.
            _dtHasLookup = dt.Clone();
            string filter = string.Format("DATA_GUID='{0}'", TreelistDataViewGuid);
            DataRow[] dataRows = dt.Select(filter);
            string sAliasname = String.Empty;
            string sLKField_Name;
            string sbVisible;
            string isLookup;
            for (int i = 0; i < dataRows.Length; i++)
            {
                sAliasname = Convert.ToString(dataRows[i]["Alias_Name"]);
                sbVisible = Convert.ToString(dataRows[i]["bVisible"]);
                isLookup = Convert.ToString(dataRows[i]["hasLookup"]);
                if (isLookup == "1")
                {
                    sLKField_Name = Convert.ToString(dataRows[i]["LKField_Name"]);
                    string sAliasname2 = string.Format("{0}_{1}", sAliasname, sLKField_Name);
                    _dtHasLookup.ImportRow(dataRows[i]);
                }
            }

            //CMS模式配置
            string ErrMessage = "没有找到配置文件SchedulerConfig";
            string FilePath = Application.StartupPath + @"\Config\model";

            ModelUtil.InitialModel(FilePath, modelguid, ref ErrMessage);

            DataSet dsModel = new DataSet();

            // The model file is Config\model\<modelguid>.xml under the startup folder, and ReadXml
            // throws if it is missing. Each read below takes row 0 of a named table, so a missing
            // or empty CmsTreeDEF, CmsContent or CMSPurview table also throws.
            dsModel.ReadXml(Application.StartupPath + @"\Config\model\" + modelguid + ".xml");

            DataSourceGuid = dsModel.Tables["CmsTreeDEF"].Rows[0]["dataviewguid"].ToString();
            ContentViewGuid = dsModel.Tables["CmsContent"].Rows[0]["dataviewguid"].ToString();

            ContentId = dsModel.Tables["CmsContent"].Rows[0]["contentForeignKey"].ToString();

            // The purview table gives the data view and the user and channel column names that
            // InitTreeListDataSource uses to limit the tree for users without change rights.
            PermissionDataViewGuid = dsModel.Tables["CMSPurview"].Rows[0]["dataviewguid"].ToString();
            PermissionUserField = dsModel.Tables["CMSPurview"].Rows[0]["PurviewUser"].ToString();
            PermissionChannelField = dsModel.Tables["CMSPurview"].Rows[0]["PurviewForeignKey"].ToString();

            treeList1.BeginInit();
            treeList1.Columns.Clear();
            // The key and parent columns turn the flat DataTable into a hierarchy. Rows whose
            // parent value equals RootValue, set to -1 in the designer, become top-level nodes.
            treeList1.KeyFieldName = dsModel.Tables["CmsTreeDEF"].Rows[0]["FieldToNode"].ToString();
            treeList1.ParentFieldName = dsModel.Tables["CmsTreeDEF"].Rows[0]["FieldToPNode"].ToString();

            FieldUrl = dsModel.Tables["CmsTreeDEF"].Rows[0]["FieldToNodeUrl"].ToString();
            FieldTitle = dsModel.Tables["CmsTreeDEF"].Rows[0]["FieldToNodeName"].ToString();

            TreeListGroup = dsModel.Tables["CmsTreeDEF"].Rows[0]["splitField"].ToString();

            treeListStatus = dsModel.Tables["CmsTreeDEF"].Rows[0]["statusField"].ToString();

            // Only the name column is shown. The URL, group and status columns are added but
            // hidden, so they are bound without taking space in the tree.
            string nodenamefield = dsModel.Tables["CmsTreeDEF"].Rows[0]["FieldToNodeName"].ToString();
            treeList1.Columns.AddField(nodenamefield);
            treeList1.Columns[nodenamefield].Caption = TreelistCaption;
            treeList1.Columns[nodenamefield].Name = "name";
            treeList1.Columns[nodenamefield].VisibleIndex = 0;

            string nodeurlfield = dsModel.Tables["CmsTreeDEF"].Rows[0]["FieldToNodeUrl"].ToString();
            treeList1.Columns.AddField(nodeurlfield);
            treeList1.Columns[nodeurlfield].Caption = TreelistCaption;
            treeList1.Columns[nodeurlfield].Name = "url";
            treeList1.Columns[nodeurlfield].VisibleIndex = 0;
            treeList1.Columns[nodeurlfield].Visible = false;

            string nodegroupfield = TreeListGroup;
            treeList1.Columns.AddField(nodegroupfield);
            treeList1.Columns[nodegroupfield].Caption = TreelistCaption;
            treeList1.Columns[nodegroupfield].Name = "isgroup";
            treeList1.Columns[nodegroupfield].VisibleIndex = 0;
            treeList1.Columns[nodegroupfield].Visible = false;

            treeList1.Columns.AddField(treeListStatus);
            treeList1.Columns[treeListStatus].Caption = TreelistCaption;
            treeList1.Columns[treeListStatus].Name = "status";
            treeList1.Columns[treeListStatus].VisibleIndex = 0;
            treeList1.Columns[treeListStatus].Visible = false;

            // The data is bound between BeginInit and EndInit, so the tree is built once, after
            // the key, the parent field and all columns are set.
            InitTreeListDataSource();
            treeList1.EndInit();
        }
        #endregion

        /// <summary>
        /// Matching ignores case and works by substring. The whole string is upper-cased and split
        /// on ';', any segment that contains the name counts, and the last such segment wins. For
        /// "ShowContent=1;CmsConfig=ab", GetParam("CmsConfig") returns "AB". A segment without '='
        /// is returned whole, because LastIndexOf gives -1 and the substring then starts at 0.
        /// </summary>
        private string GetParam(string paramName)
        {
            string ret = string.Empty;
            string FuncParamup = cmsparams.ToUpper();
            string[] sArrayFuncParams = FuncParamup.Split(';');
            for (int i = 0; i < sArrayFuncParams.Length; i++)
            {
                if (!string.IsNullOrEmpty(sArrayFuncParams[i]) && sArrayFuncParams[i].Contains(paramName.ToUpper()))
                {
                    ret = sArrayFuncParams[i].Substring(sArrayFuncParams[i].LastIndexOf("=") + 1);
                }
            }
            return ret;
        }

        /// <summary>
        /// Users who hold add, edit or delete rights see every channel. All other users see only
        /// the channels listed for them in the CMS purview view, through an IN filter on the tree
        /// key.
        /// </summary>
        private void InitTreeListDataSource()
        {
            string strFilter = string.Empty;
            if (!CheckToolBarPermission())
            {
                strFilter = string.Format("{0} in (", treeList1.KeyFieldName);

                AlvaViaDataView evPurview = new AlvaViaDataView(PermissionDataViewGuid);
                evPurview.Filter = string.Format("{0}=@OperUserID", PermissionUserField);
                evPurview.OpenDataView();

                // A restricted user with no purview rows leaves here before DataSource is set, so
                // the tree shows no channels.
                if (evPurview == null || evPurview.Tables.Count == 0 || evPurview.Tables[0].Rows.Count == 0)
                {
                    return;
                }

                // Channel keys are appended as written, separated by commas and without quotes.
                // Purview rows with channels 3 and 7 and a key column ID give the filter "ID in
                // (3,7)".
                for (int i = 0; i < evPurview.Tables[0].Rows.Count; i++)
                {
                    strFilter += evPurview.Tables[0].Rows[i][PermissionChannelField].ToString();
                    if (i != evPurview.Tables[0].Rows.Count - 1)
                    {
                        strFilter += ",";
                    }
                }

                strFilter += ")";
            }

            DataTable dtOrigView = null;
            AlvaViaDataView ecaOrig = new AlvaViaDataView();
            ecaOrig.DataViewGuid = TreelistDataViewGuid;
            ecaOrig.DataViewInstanceGuid = TreelistViewGuid;
            if (!string.IsNullOrEmpty(strFilter))
            {
                ecaOrig.Filter = strFilter;
            }
            ecaOrig.OpenDataView();

            // Lookup display columns are added before binding, so the tree's DataTable, and every
            // clone or copy of it that a dialog receives, carries them as well.
            dtOrigView = ViewDataAfterRelatingDictionary(ecaOrig.Tables[0]);

            treeList1.DataSource = dtOrigView;
        }

        private DataTable _dtHasLookup;
        /// <summary>
        /// Adds a display column for each lookup field of the tree view and fills it from a
        /// dictionary view. The given table is changed in place and returned. If _dtHasLookup is
        /// null or lacks any of its four descriptor columns, the table comes back untouched.
        /// </summary>
        public DataTable ViewDataAfterRelatingDictionary(DataTable dtOrigViewData)
        {
            string value = string.Empty;
            string strPKField_Name = string.Empty;
            Type valueFieldType = typeof(int);
            string strfDataGuid = string.Empty;
            string strAlias_Name = string.Empty;
            string strLKField_Name = string.Empty;
            string strLKKeyField_Name = string.Empty;
            string strAddColumn = string.Empty;
            string strAddColumnValue = string.Empty;
            DataTable dtHasLookup = _dtHasLookup;

            if (dtHasLookup == null)
            {
                return dtOrigViewData;
            }

            if (!dtHasLookup.Columns.Contains("ATTR_LOOKUPTABLE_GUID"))
            {
                return dtOrigViewData;
            }

            if (!dtHasLookup.Columns.Contains("Alias_Name"))
            {
                return dtOrigViewData;
            }

            if (!dtHasLookup.Columns.Contains("LKField_Name"))
            {
                return dtOrigViewData;
            }

            if (!dtHasLookup.Columns.Contains("LKKeyField_Name"))
            {
                return dtOrigViewData;
            }

            //处理需要字段对照的表
            DataRow dr;
            for (int i = 0; i < dtHasLookup.Rows.Count; i++)
            {
                dr = dtHasLookup.Rows[i];
                strfDataGuid = Convert.ToString(dr["ATTR_LOOKUPTABLE_GUID"] == DBNull.Value ? "" : dr["ATTR_LOOKUPTABLE_GUID"]);
                strAlias_Name = Convert.ToString(dr["Alias_Name"] == DBNull.Value ? "" : dr["Alias_Name"]);
                strLKField_Name = Convert.ToString(dr["LKField_Name"] == DBNull.Value ? "" : dr["LKField_Name"]);
                strLKKeyField_Name = Convert.ToString(dr["LKKeyField_Name"] == DBNull.Value ? "" : dr["LKKeyField_Name"]);

                // A lookup row is applied only when all four descriptor values are non-blank. For
                // Alias_Name TypeId and LKField_Name TypeName, the new column is named
                // TypeId_TypeName.
                if (strfDataGuid.Trim() != string.Empty && strAlias_Name.Trim() != string.Empty
                    && strLKField_Name.Trim() != string.Empty && strLKKeyField_Name.Trim() != string.Empty)
                {
                    strAddColumn = string.Format("{0}_{1}", strAlias_Name, strLKField_Name);

                    // Checking first lets the method run again on the same table without adding
                    // the column twice.
                    if (!dtOrigViewData.Columns.Contains(strAddColumn))
                    {
                        dtOrigViewData.Columns.Add(strAddColumn);
                    }

                    AlvaViaDataView ecaDict = null;
                    // Each dictionary view is opened once for the life of the form and kept under
                    // its GUID. The add, edit and view dialogs later receive copies of every
                    // cached table.
                    if (_DictionaryCache.ContainsKey(strfDataGuid))
                    {
                        ecaDict = _DictionaryCache[strfDataGuid];
                    }
                    else
                    {
                        ecaDict = new AlvaViaDataView(strfDataGuid);
                        ecaDict.OpenDataView();
                        // Naming the table after its GUID keeps the dictionary copies distinct
                        // when several of them are added to one dialog's data view.
                        ecaDict.Tables[0].TableName = strfDataGuid;

                        if (_DictionaryCache == null)
                        {
                            _DictionaryCache = new Dictionary<string, AlvaViaDataView>();
                        }
                        _DictionaryCache.Add(strfDataGuid, ecaDict);
                    }

                    if (ecaDict.Tables.Count != 0)
                    {
                        // A dictionary that lacks either the key column or the display column
                        // throws, and this stops the whole tree load.
                        if (!ecaDict.Tables[0].Columns.Contains(strLKKeyField_Name))
                            throw new Exception(string.Format("字典中没有包含LKKeyField_Name字段:{0}", strLKKeyField_Name));

                        if (!ecaDict.Tables[0].Columns.Contains(strLKField_Name))
                            throw new Exception(string.Format("字典中没有包含strLKField_Name字段:{0}", strLKField_Name));

                        // The key column's type decides in GetDictionaryFileValue whether the
                        // looked-up value is quoted in the filter.
                        valueFieldType = ecaDict.Tables[0].Columns[strLKKeyField_Name].DataType;

                        for (int j = 0; j < dtOrigViewData.Rows.Count; j++)
                        {
                            // Null and empty source values are skipped, so their display cell
                            // keeps its default null.
                            if (dtOrigViewData.Rows[j][strAlias_Name] != DBNull.Value)
                            {
                                value = dtOrigViewData.Rows[j][strAlias_Name].ToString();
                                if (value != string.Empty)
                                {
                                    dtOrigViewData.Rows[j][strAddColumn] = GetDictionaryFileValue(ecaDict.Tables[0], valueFieldType, strLKKeyField_Name, value, strLKField_Name);
                                }
                            }
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format("没有取到字典表:{0}", strfDataGuid));
                    }
                }
            }
            return dtOrigViewData;
        }

        /// <summary>
        /// Looks the value up through the table's DefaultView.RowFilter, so that filter stays set
        /// on the shared cached table after the call. An int key is compared unquoted (TypeId=5)
        /// and any other type quoted (Code='A1'). The first matching row's return column is
        /// returned, or DBNull when no row matches or that column is missing.
        /// </summary>
        private object GetDictionaryFileValue(DataTable dtDictionary
            , Type valueFieldType, string valueFieldName, string valueFieldValue, string returnFieldName)
        {
            string filterTpl = "{0}='{1}'";
            string filterTplInt = "{0}={1}";
            string filterValue = (valueFieldType == typeof(int) ? filterTplInt : filterTpl);
            dtDictionary.DefaultView.RowFilter = string.Format(filterValue, valueFieldName, valueFieldValue);
            if (dtDictionary.Columns.Contains(returnFieldName) && dtDictionary.DefaultView.Count > 0)
            {
                return dtDictionary.DefaultView[0][returnFieldName];
            }
            else
            {
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Builds the master content list and one tab per child view. With both ViewVisible and
        /// SortNum present, the master is the child of the tree view whose data_Guid equals
        /// ContentViewGuid; otherwise it is the child at DataViewLevel iDataViewLevel. Only the
        /// first match is used, so an empty selection throws.
        /// </summary>
        private void InitUcPublicList(int iDataViewLevel)
        {
            DataTable dtDataView = bizModel.GetDataView();
            DataRow[] resultDataViewPRows;

            if (dtDataView.Columns.Contains("ViewVisible") && dtDataView.Columns.Contains("SortNum"))
            {
                resultDataViewPRows = dtDataView.Select(string.Format("PGUID='{0}' AND data_Guid='{1}'", TreelistViewGuid, ContentViewGuid));
            }
            else
            {
                resultDataViewPRows = dtDataView.Select(string.Format("PGUID='{0}' AND DataViewLevel='{1}'", TreelistViewGuid, iDataViewLevel));
            }

            // The tree view and its data view are given as the parent of the content view, and the
            // result becomes the main list's view.
            SubView MasterSubView = new SubView(
                BizType,
                resultDataViewPRows[0]["DATA_NAME"].ToString(),
                TreelistViewGuid,
                TreelistDataViewGuid,
                resultDataViewPRows[0]["GUID"].ToString(),
                resultDataViewPRows[0]["DATA_GUID"].ToString()
                );

            ucMainPublicList.BizModel = bizModel;
            ucMainPublicList.InitECAViewGrid(MasterSubView, _UserPermission);

            DataRow[] secRows;
            // Child views sit one level below the master. When ViewVisible exists, views are kept
            // only where it is 0 or null, and when SortNum exists they are ordered by it, which
            // gives four branches.
            if (dtDataView.Columns.Contains("ViewVisible") && dtDataView.Columns.Contains("SortNum"))
            {
                secRows = dtDataView.Select(string.Format("PGUID='{0}' AND DataViewLevel='{1}' and (ViewVisible=0 or ViewVisible is null)", resultDataViewPRows[0]["GUID"].ToString(), iDataViewLevel + 1), "SortNum");
            }
            else if (dtDataView.Columns.Contains("ViewVisible"))
            {
                secRows = dtDataView.Select(string.Format("PGUID='{0}' AND DataViewLevel='{1}' and (ViewVisible=0 or ViewVisible is null)", resultDataViewPRows[0]["GUID"].ToString(), iDataViewLevel + 1));
            }
            else if (dtDataView.Columns.Contains("SortNum"))
            {
                secRows = dtDataView.Select(string.Format("PGUID='{0}' AND DataViewLevel='{1}'", resultDataViewPRows[0]["GUID"].ToString(), iDataViewLevel + 1), "SortNum");
            }
            else
            {
                secRows = dtDataView.Select(string.Format("PGUID='{0}' AND DataViewLevel='{1}'", resultDataViewPRows[0]["GUID"].ToString(), iDataViewLevel + 1));
            }
            // The pages are cleared first, so a repeated call does not stack duplicate tabs.
            tabMain.TabPages.Clear();

            for (int i = 0; i < secRows.Length; i++)
            {
                SubView SecondSubView = new SubView(
                            BizType,
                            secRows[i]["DATA_NAME"].ToString(),
                            resultDataViewPRows[0]["GUID"].ToString(),
                            resultDataViewPRows[0]["DATA_GUID"].ToString(),
                            secRows[i]["GUID"].ToString(),
                            secRows[i]["DATA_GUID"].ToString()
                            );

                DevExpress.XtraTab.XtraTabPage modelpage = new DevExpress.XtraTab.XtraTabPage();
                modelpage.Text = secRows[i]["DATA_NAME"].ToString();

                // Each tab owns its own ucPublicList with the same business model and permission
                // table; ReflashSubView finds it by walking the page's controls.
                ucPublicList childView = new ucPublicList();
                childView.BizModel = bizModel;
                childView.InitECAViewGrid(SecondSubView, _UserPermission);

                modelpage.Controls.Add(childView);
                childView.Dock = DockStyle.Fill;

                tabMain.TabPages.Add(modelpage);
                tabMain.Visible = true;
            }
        }
        #region 用到的变量
        DataTable _UserPermission;
        #endregion

        #region 列表事件

        private void MasterGridView_OnMasterViewRelateHander(object sender, bool visible, RelateArg e)
        {
            MessageBox.Show("11");
            splitContainer2.Panel2Collapsed = !splitContainer2.Panel2Collapsed;
            foreach (DevExpress.XtraTab.XtraTabPage item in tabMain.TabPages)
            {
                item.Tag = e;
            }
            ReflashSubView();
        }

        /// <summary>
        /// Only the selected tab's list is refreshed (a model with no child views has no tab). Its
        /// Tag must hold the RelateArg set by the caller, and a non-empty config error shows a
        /// message instead of data.
        /// </summary>
        private void ReflashSubView()
        {
            DevExpress.XtraTab.XtraTabPage selectitem = tabMain.SelectedTabPage;
            if (selectitem == null)
            {
                return;
            }
            foreach (Control item in selectitem.Controls)
            {
                if (item is ucPublicList)
                {
                    RelateArg arg = selectitem.Tag as RelateArg;
                    ucPublicList childView = (ucPublicList)item;
                    // The message is trimmed, so RelateConfigErrorMsg has to be non-null here; a
                    // blank message means the relation is usable and the data is loaded.
                    if (arg.RelateConfigErrorMsg.Trim() == string.Empty)
                    {
                        childView.HideConfigMessageInfo();
                        childView.ReflashData(arg.MasterCurrentDataRow);
                    }
                    else
                    {
                        childView.ClearViewData();
                        childView.ShowConfigMessageInfo(arg.RelateConfigErrorMsg);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Left and right clicks both move focus to the node under the cursor, so the context menu
        /// and the content list act on the clicked channel. A click on empty space keeps the
        /// previous focus.
        /// </summary>
        private void treeList1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right || e.Button == MouseButtons.Left)
            {
                TreeListHitInfo hi = treeList1.CalcHitInfo(new Point(e.X, e.Y));
                if (hi.Node != null)
                {
                    treeList1.SetFocusedNode(hi.Node);
                }
            }
        }

        /// <summary>
        /// Expanded nodes show image 0 and collapsed nodes image 1, which are the contract.ico and
        /// Expand.ico keys set on imageList1.
        /// </summary>
        private void treeList1_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            if (e.Node.Expanded)
            {
                e.NodeImageIndex = 0;
            }
            else
            {
                e.NodeImageIndex = 1;
            }
        }

        /// <summary>
        /// A channel whose status reads 0 disables the content list and leaves the rows it already
        /// shows. The node Id is used as a row index into the bound DataTable. Only Unchanged rows
        /// reload the list, so a row with pending changes does not refresh it.
        /// </summary>
        private void treeList1_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }
            if (Convert.ToInt32(e.Node.GetValue(treeListStatus)) == 0)
            {
                ucMainPublicList.Enabled = false;
                return;
            }
            ucMainPublicList.Enabled = true;
            DataRow r = (treeList1.DataSource as DataTable).Rows[Convert.ToInt32(e.Node.Id)];
            if (r.RowState == DataRowState.Unchanged)
            {
                ucMainPublicList.ReflashData(r);
            }
        }

        /// <summary>
        /// Each relate event flips the tab panel between collapsed and shown, without looking at
        /// the Visible argument. The same RelateArg is stored on every tab page, so whichever tab
        /// is selected can read it in ReflashSubView.
        /// </summary>
        private void ucMainPublicList_OnMasterViewRelateHander(object sender, bool Visible, RelateArg e)
        {
            splitContainer2.Panel2Collapsed = !splitContainer2.Panel2Collapsed;
            foreach (DevExpress.XtraTab.XtraTabPage item in tabMain.TabPages)
            {
                item.Tag = e;
            }
            ReflashSubView();
        }

        /// <summary>
        /// Row changes update the tabs only while the panel is shown. While it is collapsed, the
        /// tags keep the older RelateArg until the next relate event replaces them.
        /// </summary>
        private void ucMainPublicList_OnMasterCurrRowChangedHander(object sender, bool Visible, RelateArg e)
        {
            if (!splitContainer2.Panel2Collapsed)
            {
                foreach (DevExpress.XtraTab.XtraTabPage item in tabMain.TabPages)
                {
                    item.Tag = e;
                }
                ReflashSubView();
            }
        }
        #endregion
        /// <summary>
        /// Sets each menu item from a grant and deny code pair for the tree view and reports
        /// whether the user may change channels, with publishing following the add right. Holding
        /// only the view right returns false and leaves the menu detached, because the designer
        /// does not assign contextMenuStrip1 to the tree. It throws while _UserPermission is null,
        /// so it can run only after InitTreeList has loaded that table.
        /// </summary>
        private bool CheckToolBarPermission()
        {
            if (_UserPermission == null)
            {
                throw new Exception("请提供当前用户的权限集UserPermission");
            }
            ToolStripMenuItemAdd.Enabled = CheckUserRight(TreelistViewGuid, "701", "702");
            ToolStripMenuItemDelete.Enabled = CheckUserRight(TreelistViewGuid, "705", "706");
            ToolStripMenuItemEdit.Enabled = CheckUserRight(TreelistViewGuid, "703", "704");
            ToolStripMenuItemView.Enabled = CheckUserRight(TreelistViewGuid, "707", "708");
            toolStripItemCms.Enabled = ToolStripMenuItemAdd.Enabled;

            if (ToolStripMenuItemAdd.Enabled || ToolStripMenuItemDelete.Enabled || ToolStripMenuItemEdit.Enabled)
            {
                treeList1.ContextMenuStrip = contextMenuStrip1;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 检查按钮的权限
        /// </summary>
        /// <param name="viewGuid">视图GUID</param>
        /// <param name="strYesCode">权限类型</param>
        /// <param name="strNoCode">禁止权限类型</param>
        /// <returns></returns>
        private bool CheckUserRight(string viewGuid, string strYesCode, string strNoCode)
        {
            string sTemp = "ObjFK='{0}' AND RightType_Code='{1}'";
            string sSql = string.Format(sTemp, viewGuid, strYesCode);
            DataRow[] foundRows = _UserPermission.Select(sSql);
            if (foundRows.Length > 0)
            {
                return true;
            }

            sSql = string.Format(sTemp, viewGuid, strNoCode);
            foundRows = _UserPermission.Select(sSql);
            if (foundRows.Length > 0)
            {
                return false;
            }

            return true;
        }

        private void ToolStripMenuItemAdd_Click(object sender, EventArgs e)
        {
            // A negative key is treated as having no usable selection; with no node at all (an
            // empty tree) the new channel goes to the top level.
            int iID = treeList1.FocusedNode == null ? 0 : Convert.ToInt32(treeList1.FocusedNode.GetValue(treeList1.KeyFieldName));

            if (iID < 0)
            {
                MessageBox.Show("请选择要查看的记录", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (TreelistAddSheet.Trim() == string.Empty)
            {
                MessageBox.Show(string.Format("没有配置好 [{0}] 的表单", TreelistCaption), "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                AlvaViaDataView ecaAdd = new AlvaViaDataView(TreelistDataViewGuid);
                ecaAdd.NewDataView();
                // The new channel becomes a sibling of the focused node by copying that node's
                // parent value. With no focused node it gets RootValue and lands at the top level.
                ecaAdd.Tables[0].Rows[0][treeList1.ParentFieldName] = treeList1.FocusedNode == null ? treeList1.RootValue : treeList1.FocusedNode.GetValue(treeList1.ParentFieldName);

                // Copies of every cached dictionary table are added beside the new row, so the
                // form works on its own copies and the cached tables are not changed by it.
                foreach (AlvaViaDataView ecaGlobalDictTbl in _DictionaryCache.Values)
                {
                    ecaAdd.Tables.Add(ecaGlobalDictTbl.Tables[0].Copy());
                }

                frmEcaAddForm FormAdd = new frmEcaAddForm(null, TreelistAddSheet, ecaAdd, 0);

                FormContainer formContainer = new FormContainer();
                formContainer.BizTypeGuid = BizType;
                formContainer.ViewInstanceGuid = TreelistViewGuid;
                formContainer.WorkFlowList = null;
                formContainer.AddFormControl(FormAdd);
                formContainer.ShowDialog();

                // Only DialogResult.Yes counts as saved. The form's table is merged into the tree
                // source, and AcceptChanges marks the rows Unchanged, which
                // treeList1_FocusedNodeChanged requires before it loads the content list.
                if (formContainer.DialogResult == DialogResult.Yes)
                {
                    DataRow newRow = FormAdd.CurrentRow.Row;

                    (treeList1.DataSource as DataTable).Merge(newRow.Table.Copy());
                    (treeList1.DataSource as DataTable).AcceptChanges();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("表单添加数据出错！原因" + ex.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }


        private void ToolStripMenuItemEdit_Click(object sender, EventArgs e)
        {
            // No focused node yields -1, which the check below rejects with a message.
            int iID = treeList1.FocusedNode == null ? -1 : Convert.ToInt32(treeList1.FocusedNode.GetValue(treeList1.KeyFieldName));

            if (iID < 0)
            {
                MessageBox.Show("请选择要查看的记录", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (TreelistEditSheet.Trim() == string.Empty)
            {
                MessageBox.Show(string.Format("没有配置好 [{0}] 的表单", TreelistCaption), "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The key is compared unquoted, so the tree key column is taken as numeric. Exactly
            // one match is required, and anything else returns silently.
            DataRow[] rows = (treeList1.DataSource as DataTable).Select(treeList1.KeyFieldName + "=" + iID);

            if (rows.Length != 1) return;

            // The form edits a row imported into a cloned table, so a cancelled dialog leaves the
            // tree row untouched.
            DataTable dtClone = new DataTable();
            dtClone = rows[0].Table.Clone();
            dtClone.ImportRow(rows[0]);
            AlvaViaDataView ecaEdit = new AlvaViaDataView(TreelistDataViewGuid);
            ecaEdit.Tables.Add(dtClone);

            foreach (AlvaViaDataView ecaGlobalDictTbl in _DictionaryCache.Values)
            {
                ecaEdit.Tables.Add(ecaGlobalDictTbl.Tables[0].Copy());
            }
            frmECAEditForm FormEdit = new frmECAEditForm(null, TreelistEditSheet, ecaEdit, 0);

            FormContainer formContainer = new FormContainer();
            formContainer.BizTypeGuid = BizType;
            formContainer.ViewInstanceGuid = TreelistViewGuid;
            formContainer.WorkFlowList = null;
            formContainer.AddFormControl(FormEdit);
            formContainer.ShowDialog();

            if (formContainer.DialogResult == DialogResult.Yes)
            {
                // On Yes the edited values are copied back by position, which needs the form's row
                // to have the same column layout as the tree table. AcceptChanges and
                // RefreshDataSource then redraw the node.
                rows[0].ItemArray = FormEdit.CurrentRow.Row.ItemArray;
                (treeList1.DataSource as DataTable).AcceptChanges();
                treeList1.RefreshDataSource();
            }
        }

        private void ToolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            int iID = treeList1.FocusedNode == null ? -1 : Convert.ToInt32(treeList1.FocusedNode.GetValue(treeList1.KeyFieldName));

            if (iID < 0)
            {
                MessageBox.Show("请选择要查看的记录", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                if (MessageBox.Show(string.Format("确定要删除当前被选中的[{0}]数据吗?", TreelistCaption), "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DataRow[] rows = (treeList1.DataSource as DataTable).Select(treeList1.KeyFieldName + " =" + iID);
                    if (rows.Length != 1) return;

                    AlvaViaDataView ecaDelete = new AlvaViaDataView();
                    ecaDelete.DataViewGuid = TreelistDataViewGuid;
                    ecaDelete.DataViewInstanceGuid = TreelistViewGuid;
                    DataSet dsDelete = new DataSet();

                    // The row is copied into a one-table DataSet before it is removed from the
                    // tree. DeleteViewData receives this copy, and the catch block below restores
                    // the tree from it.
                    DataTable dtClone = rows[0].Table.Clone();
                    dsDelete.Tables.Add(dtClone);
                    dtClone.Rows.Clear();
                    dtClone.ImportRow(rows[0]);

                    // The parent node is taken before the row is removed, so focus can move to it
                    // after a successful delete.
                    TreeListNode uppernode = treeList1.FindNodeByKeyID(rows[0][treeList1.KeyFieldName]).ParentNode;

                    try
                    {
                        // The focus handler is detached while the row is removed, so the list is
                        // not reloaded for a node that is being deleted. It is reattached after
                        // the server delete; a failed delete puts the row back and is reported.
                        this.treeList1.FocusedNodeChanged -= treeList1_FocusedNodeChanged;
                        (treeList1.DataSource as DataTable).Rows.Remove(rows[0]);

                        ecaDelete.DeleteViewData(dsDelete);
                        this.treeList1.FocusedNodeChanged += treeList1_FocusedNodeChanged;

                        treeList1.SetFocusedNode(uppernode);
                    }
                    catch (Exception)
                    {
                        (treeList1.DataSource as DataTable).ImportRow(dtClone.Rows[0]);
                        this.treeList1.FocusedNodeChanged += treeList1_FocusedNodeChanged;
                        throw;
                    }
                }

            }
            catch (System.Exception ex)
            {
                // A failed server delete reaches here through the rethrow, after the row has been
                // put back in the tree.
                MessageBox.Show("删除数据出错！原因：" + ex.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void ToolStripMenuItemView_Click(object sender, EventArgs e)
        {
            int iID = treeList1.FocusedNode == null ? -1 : Convert.ToInt32(treeList1.FocusedNode.GetValue(treeList1.KeyFieldName));

            if (iID < 0)
            {
                MessageBox.Show("请选择要查看的记录", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (TreelistViewSheet.Trim() == string.Empty)
            {
                MessageBox.Show(string.Format("没有配置好 [{0}] 的表单", TreelistCaption), "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Rows are matched by the unquoted key, as in the edit handler.
            DataRow[] rows = (treeList1.DataSource as DataTable).Select(treeList1.KeyFieldName + "=" + iID);

            AlvaViaDataView ecaView = new AlvaViaDataView(TreelistDataViewGuid);
            ecaView.Tables.Add(rows[0].Table.Clone());
            for (int i = 0; i < rows.Length; i++)
            {
                ecaView.Tables[0].ImportRow(rows[0]);
            }

            foreach (AlvaViaDataView ecaGlobalDictTbl in _DictionaryCache.Values)
            {
                ecaView.Tables.Add(ecaGlobalDictTbl.Tables[0].Copy());
            }

            // Unlike the add and edit forms, the view form gets the key value as its last
            // argument, and the dialog result is not checked because nothing is written back.
            frmECAViewForm FormView = new frmECAViewForm(null, TreelistViewSheet, ecaView, iID);

            FormContainer formContainer = new FormContainer();
            formContainer.BizTypeGuid = BizType;
            formContainer.ViewInstanceGuid = TreelistViewGuid;
            formContainer.WorkFlowList = null;
            formContainer.AddFormControl(FormView);
            formContainer.ShowDialog();
        }

        private void ToolStripMenuItemFind_Click(object sender, EventArgs e)
        {
        }

        private void btnNav_Click(object sender, EventArgs e)
        {
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }

        private void toolBtnAddSub_Click(object sender, EventArgs e)
        {
            int iID = treeList1.FocusedNode == null ? -1 : Convert.ToInt32(treeList1.FocusedNode.GetValue(treeList1.KeyFieldName));

            if (iID < 0)
            {
                MessageBox.Show("请选择要查看的记录", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (TreelistAddSheet.Trim() == string.Empty)
            {
                MessageBox.Show(string.Format("没有配置好 [{0}] 的表单", TreelistCaption), "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                AlvaViaDataView ecaAdd = new AlvaViaDataView(TreelistDataViewGuid);
                ecaAdd.NewDataView();
                // The parent is set to the focused node's own key, so the new channel becomes its
                // child. FocusedNode is non-null here, because a null focus gives -1 and was
                // rejected above.
                ecaAdd.Tables[0].Rows[0][treeList1.ParentFieldName] = treeList1.FocusedNode.GetValue(treeList1.KeyFieldName);

                foreach (AlvaViaDataView ecaGlobalDictTbl in _DictionaryCache.Values)
                {
                    ecaAdd.Tables.Add(ecaGlobalDictTbl.Tables[0].Copy());
                }

                frmEcaAddForm FormAdd = new frmEcaAddForm(null, TreelistAddSheet, ecaAdd, 0);

                FormContainer formContainer = new FormContainer();
                formContainer.BizTypeGuid = BizType;
                formContainer.ViewInstanceGuid = TreelistViewGuid;
                formContainer.WorkFlowList = null;
                formContainer.AddFormControl(FormAdd);
                formContainer.ShowDialog();

                if (formContainer.DialogResult == DialogResult.Yes)
                {
                    DataRow newRow = FormAdd.CurrentRow.Row;

                    (treeList1.DataSource as DataTable).Merge(newRow.Table.Copy());
                    (treeList1.DataSource as DataTable).AcceptChanges();

                    // After the merge, focus moves to the new node's parent, which is the node
                    // that was focused, and CmsListAfterOption republishes that node's children.
                    TreeListNode uppernode = treeList1.FindNodeByKeyID(newRow[treeList1.KeyFieldName]).ParentNode;
                    treeList1.SetFocusedNode(uppernode);

                    CmsListAfterOption(uppernode);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("表单添加数据出错！原因" + ex.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #region 树数据添加修改删除处理

        /// <summary>
        /// 添加树结构节点
        /// 添加一个节点后，需要重新发布前面栏目
        /// </summary>
        /// <param name="pNode"></param>
        private void CmsListAfterOption(TreeListNode pNode)
        {
            // Only the direct children of pNode are visited. Children at tree level 0 or 1 go
            // through btnNav_Click with null arguments instead of being released. Deeper children
            // are released only when they are leaves, using the node Id as the row index and the
            // same list-page arguments as toolStripListCms_Click; deeper children that have their
            // own children are skipped.
            foreach (TreeListNode rNode in pNode.Nodes)
            {
                if (rNode.Level < 2)
                {
                    btnNav_Click(null, null);
                }
                else if (rNode.Nodes.Count == 0)//重发布前面最后栏
                {
                    DataRow ldr = (treeList1.DataSource as DataTable).Rows[Convert.ToInt32(rNode.Id)];
                    EcaCmsAnaly CmsAnaly = new EcaCmsAnaly(modelguid, bShowContentOnOneData);
                    CmsAnaly.ReleaseData(null,ldr,false,true,false);
                    // DoEvents between releases keeps the window processing messages while the
                    // loop runs.
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// 列表数据删除，同时删除当前栏和静态页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucMainPublicList_OnListAfterDelete(object sender, AfterDeleteEventArgs e)
        {
            //发布列表页

            EcaCmsAnaly CmsAnaly = new EcaCmsAnaly(modelguid, bShowContentOnOneData);
            // Only the first deleted row handle is read. Its ContentId column holds the channel
            // key, which is converted through a string to int, so a non-numeric value throws.
            DataRow dr = this.ucMainPublicList.ucECAViewGrid1.GetDataRow(e.DeletedRows[0]);
            int strFieldToNodeValue = Convert.ToInt32(dr[ContentId.ToString()].ToString());

            // The tree node with that key supplies the channel row. That row is released with the
            // first flag set to true, unlike the other list releases in this form.
            object recode = treeList1.GetDataRecordByNode(treeList1.FindNodeByKeyID(strFieldToNodeValue));

            CmsAnaly.ReleaseData(null, (recode as DataRowView).Row, true, true,false);
            
        }
        #endregion

        private void toolStripItemCms_Click(object sender, EventArgs e)
        {
            //发布栏目下面内容
            // toolStripItemCms ， 单击发布相应的节点

            if ((treeList1.FocusedNode == null))
                return;

            //清除临时文件夹
            DelTempDic(string.Format("{0}\\{1}", Application.StartupPath, @"\Config\temp"));

            // The temp folder has already been emptied at this point. The focused node's Id
            // indexes the tree DataTable to get the channel row that owns every page released
            // below.
            TreeListNode nodeFocus = treeList1.FocusedNode;
            DataRow drOwner = (treeList1.DataSource as DataTable).Rows[Convert.ToInt32(nodeFocus.Id)];

            //发布内容页
            DataTable mstdt = this.ucMainPublicList.ucECAViewGrid1.GridViewDataTable;

            // Every row currently in the main list's grid table is released as a content page with
            // the channel row as its owner, each through a new EcaCmsAnaly. The channel's list
            // page is released last, after all content pages.
            foreach (DataRow dr in mstdt.Rows)
            {
                EcaCmsAnaly CmsAnaly = new EcaCmsAnaly(modelguid, bShowContentOnOneData);
                CmsAnaly.ReleaseData(dr,drOwner, false, false, true);
                Application.DoEvents();
            }

            //发布列表页
            EcaCmsAnaly CmsAnalyList = new EcaCmsAnaly(modelguid, bShowContentOnOneData);
            CmsAnalyList.ReleaseData(null,drOwner,false,true,false);
        }

        /// <summary>
        /// Releases only the focused channel's list page, without clearing the temp folder or
        /// touching any content pages.
        /// </summary>
        private void toolStripListCms_Click(object sender, EventArgs e)
        {
            if ((treeList1.FocusedNode == null))
                return;

            TreeListNode nodeFocus = treeList1.FocusedNode;
            DataRow drOwner = (treeList1.DataSource as DataTable).Rows[Convert.ToInt32(nodeFocus.Id)];

            //发布列表页
            EcaCmsAnaly CmsAnalyList = new EcaCmsAnaly(modelguid, bShowContentOnOneData);
            CmsAnalyList.ReleaseData(null, drOwner, false, true, false);
        }

        /// <summary>
        /// Empties the folder but keeps it: the top-level files are deleted first, then each
        /// subfolder with everything in it. Directory.GetFiles throws when the folder does not
        /// exist, so the publish handler then fails before anything is released.
        /// </summary>
        private void DelTempDic(string path)
        {
            string[] fileName = Directory.GetFiles(path);

            foreach (string filesName in fileName)
            {
                File.Delete(filesName);
            }

            string[] dirName = Directory.GetDirectories(path);

            foreach (string dirsName in dirName)
            {
                Directory.Delete(dirsName, true);
            }
        }
    }
}
