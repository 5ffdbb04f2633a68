// Stand-in for the framework's BOM support: the BOM definition (AlvaVia.ClientModel.EcaBOM in
// SYS_BOM*), the tree over a data view (ucECAViewTreeList), the detail grid (ucSubordinateGrid),
// the model-driven forms (AlvaVia.Windows.FormRun) and the biz-extension hook (AlvaVia.ClientSdk).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvaVia.ClientModel;
using AlvaVia.DataView;
using AlvaVia.Framework;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;
using AlvaVia.Windows.WinControl;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Npgsql;

namespace AlvaVia.ClientModel
{
    /// <summary>
    /// A BOM: its node types (BOMNodeTypeDef: Row_GUID, StandeCode, NodeName, CanBeRoot), the
    /// child types each allows (BOMNodeRelation), the detail views per type (BOMNodeViews) and
    /// the columns of the tree's view that hold a node's type, id, parent id and name.
    /// </summary>
    public class EcaBOM
    {
        private readonly DataSet _Info = new DataSet();

        public EcaBOM(string bomRowGuid, string modelFilePath)
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                NpgsqlParameter bom = new NpgsqlParameter("bom", bomRowGuid);
                DataRow def = Db.Fill(conn, null, "BOM", "select * from SYS_BOM where Row_GUID=@bom", bom).Rows[0];
                FieldToNodeType = (string)def["FieldToNodeType"];
                FieldToNodeId = (string)def["FieldToNodeId"];
                FieldToPNodeId = (string)def["FieldToPNodeId"];
                FieldToNodeName = (string)def["FieldToNodeName"];
                Db.Fill(conn, _Info, "BOMNodeTypeDef", "select Row_GUID, StandeCode, NodeName, CanBeRoot from SYS_BOMNODETYPE where BomGuid=@bom order by StandeCode", bom.Clone());
                Db.Fill(conn, _Info, "BOMNodeRelation", "select PBomNodeTypeID, BomNodeTypeID from SYS_BOMNODERELATION where BomGuid=@bom", bom.Clone());
                Db.Fill(conn, _Info, "BOMNodeViews", "select BomNodeTypeID, DataViewGuid from SYS_BOMNODEVIEW where BomGuid=@bom", bom.Clone());
            }
        }

        public DataSet BOMInfo { get { return _Info; } }
        public string FieldToNodeType { get; private set; }
        public string FieldToNodeId { get; private set; }
        public string FieldToPNodeId { get; private set; }
        public string FieldToNodeName { get; private set; }

        public DataSet GetBomDetailInfo()
        {
            return _Info;
        }
    }
}

namespace AlvaVia.ClientSdk
{
    /// <summary>The hook for a view's biz extension (plug-in); none is configured in this stand-in.</summary>
    public class BizExtendBase
    {
        public class BeforeAddArgs { public DataRow DataRow; public bool Cancel; }
        public class AfterAddArgs { }
        public class BeforeDeleteArgs { public DataRow DataRow; public DataTable DeleteData; public bool Cancel; }
        public class AfterDeleteArgs { public DataTable DataTable; }
        public class BeforeModifyArgs { public DataRow DataRow; public bool Cancel; }
        public class AfterModifyArgs { }

        public static BizExtendBase GetBizExtend(string viewGuid) { return null; }

        public static void Extend(string bizType, string viewGuid, string viewDataGuid, EcaBizModel bizModel, ToolStrip toolStrip, TreeList treeList, bool isBom) { }

        public virtual void BeforeAdd(BeforeAddArgs e) { }
        public virtual void AfterAdd(AfterAddArgs e) { }
        public virtual void BeforeDelete(BeforeDeleteArgs e) { }
        public virtual void AfterDelete(AfterDeleteArgs e) { }
        public virtual void BeforeModify(BeforeModifyArgs e) { }
        public virtual void AfterModify(AfterModifyArgs e) { }
        public virtual void BomAfterCreateMenu(ToolStripItemCollection items) { }
    }
}

namespace AlvaVia.Windows.FormRun
{
    /// <summary>A model-driven form: one labelled input per field of the view (the key aside) for one row.</summary>
    public class EcaRunForm : UserControl
    {
        private readonly AlvaViaDataView _View;
        private readonly DataRow _Row;
        private readonly Dictionary<string, TextBox> _Inputs = new Dictionary<string, TextBox>();

        protected EcaRunForm(object owner, string formGuid, AlvaViaDataView view, int rowHandle, bool readOnly)
        {
            _View = view;
            FormDataSet = new Dictionary<string, System.Data.DataView> { { view.DataViewGuid, view.Tables[0].DefaultView } };
            using (EcaDataViewModel model = new EcaDataViewModel(view.DataViewGuid))
            {
                KeyFieldName = model.GetDataViewKeyName();
                // The row is given by its place in the table or, past the end, by its key.
                DataRowCollection rows = view.Tables[0].Rows;
                _Row = rowHandle < rows.Count ? rows[rowHandle] : rows.Cast<DataRow>().First(r => Convert.ToString(r[KeyFieldName]) == rowHandle.ToString());
                foreach (DataRow field in model.GetDataViewFieds().Rows.Cast<DataRow>().Where(f => !((string)f["Alias_Name"]).Equals(KeyFieldName, StringComparison.OrdinalIgnoreCase)))
                {
                    string alias = (string)field["Alias_Name"];
                    Controls.Add(new Label { Text = field["Caption"] + "：", Location = new Point(12, 14 + _Inputs.Count * 28), AutoSize = true });
                    TextBox input = new TextBox { Name = alias, Location = new Point(100, 10 + _Inputs.Count * 28), Width = 220, ReadOnly = readOnly, Text = Convert.ToString(_Row[alias]) };
                    _Inputs[alias] = input;
                    Controls.Add(input);
                }
            }
            Size = new Size(340, 20 + _Inputs.Count * 28);
        }

        public Dictionary<string, System.Data.DataView> FormDataSet { get; private set; }
        /// <summary>The row the form shows.</summary>
        public DataRowView CurrentRow { get { return _View.Tables[0].DefaultView.Cast<DataRowView>().FirstOrDefault(v => v.Row == _Row); } }
        public string KeyFieldName { get; private set; }
        public int CurrentKeyValue { get; private set; }

        /// <summary>Writes the inputs into the row (empty = null) and saves it through the data view.</summary>
        internal bool Save(ref string err)
        {
            try
            {
                foreach (KeyValuePair<string, TextBox> input in _Inputs)
                {
                    _Row[input.Key] = input.Value.Text.Trim() == string.Empty ? (object)DBNull.Value : input.Value.Text.Trim();
                }
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return false;
            }
            if (!_View.BatchUpdate(_View, ref err)) return false;
            CurrentKeyValue = Convert.ToInt32(_Row[KeyFieldName]);
            return true;
        }
    }

    public class frmEcaAddForm : EcaRunForm
    {
        public frmEcaAddForm(object owner, string formGuid, AlvaViaDataView view, int rowHandle) : base(owner, formGuid, view, rowHandle, false) { }
    }

    public class frmECAEditForm : EcaRunForm
    {
        public frmECAEditForm(object owner, string formGuid, AlvaViaDataView view, int rowHandle) : base(owner, formGuid, view, rowHandle, false) { }
    }

    public class frmECAViewForm : EcaRunForm
    {
        public frmECAViewForm(object owner, string formGuid, AlvaViaDataView view, int rowHandle) : base(owner, formGuid, view, rowHandle, true) { }
    }

    /// <summary>The dialog a model-driven form runs in; 保存 closes it with Yes once the form is saved.</summary>
    public class FormContainer : EcaForm
    {
        private EcaRunForm _Form;
        private readonly Button btnSave = new Button { Name = "btnSave", Text = "保存" };
        private readonly Button btnClose = new Button { Name = "btnClose", Text = "关闭", DialogResult = DialogResult.Cancel };

        public FormContainer()
        {
            btnSave.Click += delegate
            {
                string err = null;
                if (_Form.Save(ref err)) DialogResult = DialogResult.Yes;
                else SystemInfo.ShowMessageInfo("保存失败！" + err);
            };
            CancelButton = btnClose;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public string BizTypeGuid { get; set; }
        public string ViewInstanceGuid { get; set; }
        /// <summary>The workflow the record runs in; the stand-in runs none.</summary>
        public object WorkFlowList { get; set; }

        public void AddFormControl(EcaRunForm form)
        {
            _Form = form;
            Domain.Controls.Add(form);
            btnSave.Location = new Point(form.Width - 170, form.Height + 8);
            btnClose.Location = new Point(form.Width - 85, form.Height + 8);
            btnSave.Visible = !(form is frmECAViewForm);
            Domain.Controls.AddRange(new Control[] { btnSave, btnClose });
            ClientSize = new Size(form.Width + 10, form.Height + 70);
            labelText.Text = Text = form is frmEcaAddForm ? "新增" : form is frmECAEditForm ? "修改" : "查看";
        }
    }
}

namespace AlvaVia.Windows.WinControl
{
    public class RowArgs : EventArgs
    {
        public RowArgs(int rowIndex) { RowIndex = rowIndex; }
        public int RowIndex { get; private set; }
    }

    /// <summary>
    /// A tree over the biz type's top data view: its key and parent fields (SYS_DATAVIEW.KeyField,
    /// ParentField) link the rows; the top rows load first, children as the form merges them in.
    /// </summary>
    public class ucECAViewTreeList : UserControl
    {
        public delegate void SelectedRowChangedHander(object sender, RowArgs e);

        public event SelectedRowChangedHander OnSelectedRowChanged;
        public event EventHandler OnAfterCreateECAViewGridColumns;

        private readonly TreeList _TreeList = new TreeList { Dock = DockStyle.Fill };
        private string _ParentField;

        public ucECAViewTreeList()
        {
            Controls.Add(_TreeList);
            _NewForm_GUID = _EditForm_GUID = _ViewForm_GUID = string.Empty;
            _TreeList.FocusedNodeChanged += delegate (object sender, FocusedNodeChangedEventArgs e)
            {
                if (OnSelectedRowChanged != null) OnSelectedRowChanged(this, new RowArgs(GetFocusedRowHandle()));
            };
        }

        public TreeList DevTreeList { get { return _TreeList; } }
        public object BomModel { get; set; }
        public EcaBizModel BizModel { get; set; }
        public string BizType { get; private set; }
        public string ViewGuid { get; private set; }
        public string ViewDataGuid { get; private set; }
        public string ViewCaption { get; private set; }
        public bool IsLoadingData { get; private set; }
        public string _NewForm_GUID;
        public string _EditForm_GUID;
        public string _ViewForm_GUID;

        public void SetBestFitColumn(bool bestFit) { }
        public void SetIndicatorVisible(bool visible) { }

        public void InitECAViewGrid(string bizType)
        {
            BizType = bizType;
            BizModel = BizModel ?? new EcaBizModel(bizType);
            DataRow top = BizModel.GetDataView().Select("PGUID=''")[0];
            ViewGuid = (string)top["GUID"];
            ViewDataGuid = (string)top["DATA_GUID"];
            DataRow sheet = BizModel.GetDataViewSheets().Select(string.Format("DATAVIEWGUID='{0}'", ViewGuid)).FirstOrDefault();
            if (sheet != null)
            {
                _NewForm_GUID = Convert.ToString(sheet["NewForm_GUID"]);
                _EditForm_GUID = Convert.ToString(sheet["EditForm_GUID"]);
                _ViewForm_GUID = Convert.ToString(sheet["ViewForm_GUID"]);
            }
            using (EcaDataViewModel model = new EcaDataViewModel(ViewDataGuid))
            {
                DataRow view = model.GetDataViewModel().Rows[0];
                ViewCaption = Convert.ToString(view["Caption"]);
                _TreeList.KeyFieldName = model.GetDataViewKeyName();
                _TreeList.ParentFieldName = _ParentField = Convert.ToString(view["ParentField"]);
                _TreeList.Columns.Clear();
                foreach (DataRow field in model.GetDataViewFieds().Rows)
                {
                    _TreeList.Columns.Add(new TreeListColumn { FieldName = (string)field["Alias_Name"], Caption = (string)field["Caption"], Visible = true });
                }
            }
            if (OnAfterCreateECAViewGridColumns != null) OnAfterCreateECAViewGridColumns(this, EventArgs.Empty);
        }

        /// <summary>Loads the top rows (no parent).</summary>
        public void ReflashData()
        {
            using (EcaDataViewModel model = new EcaDataViewModel(ViewDataGuid))
            {
                _TreeList.DataSource = model.Select(model.getFieldNameWithTableName(_ParentField) + " is null");
            }
        }

        public DataTable GetDataSourceTable() { return (DataTable)_TreeList.DataSource; }
        public DataTable GetDataSourceStruct() { return GetDataSourceTable().Clone(); }
        public DataRow GetDataRow(DevExpress.XtraTreeList.Nodes.TreeListNode node) { return ((DataRowView)_TreeList.GetDataRecordByNode(node)).Row; }
        public int GetFocusedRowHandle() { return _TreeList.Selection.Count == 0 ? -1 : _TreeList.Selection[0].Id; }

        /// <summary>Reloads the record with that key into the tree: its values, or a new node.</summary>
        public void UpdateGridViewRow(string keyField, int keyValue)
        {
            DataTable table = GetDataSourceTable();
            using (EcaDataViewModel model = new EcaDataViewModel(ViewDataGuid))
            {
                foreach (DataRow fresh in model.Select(model.getFieldNameWithTableName(keyField) + " = @key", new NpgsqlParameter("key", keyValue)).Rows)
                {
                    DataRow row = table.Rows.Cast<DataRow>().FirstOrDefault(r => r.RowState != DataRowState.Deleted && Convert.ToInt32(r[keyField]) == keyValue);
                    if (row == null) table.Rows.Add(fresh.ItemArray);
                    else row.ItemArray = fresh.ItemArray;
                    table.AcceptChanges();
                }
            }
        }

        /// <summary>The child views of the tree's view, for the given level.</summary>
        public SubViews GetSubViewInfos(int level)
        {
            SubViews subViews = new SubViews();
            foreach (DataRow view in BizModel.GetDataView().Select(string.Format("PGUID='{0}'", ViewGuid), "SortNum"))
            {
                subViews.Add(new SubView(BizType, (string)view["DATA_NAME"], ViewGuid, ViewDataGuid, (string)view["GUID"], (string)view["DATA_GUID"]));
            }
            return subViews;
        }
    }

    /// <summary>A detail grid: a list of a sub-view that follows the master row.</summary>
    public class ucSubordinateGrid : UserControl
    {
        public ucSubordinateGrid()
        {
            MasterGridView = new ucPublicList { Dock = DockStyle.Fill };
            Controls.Add(MasterGridView);
        }

        public ucPublicList MasterGridView { get; private set; }

        public void InitECAViewGrid(SubView subView, DataTable userPermission)
        {
            MasterGridView.InitECAViewGrid(subView, userPermission);
        }
    }
}
