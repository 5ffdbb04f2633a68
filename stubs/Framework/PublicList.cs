// Stand-in for the framework's list control (AlvaVia.Windows.WinControl.ucPublicList) over one
// sub-view of a biz type: a master list reports its current row (and, on 关联数据, asks its
// screen to show the related lists), a child list shows the rows
// that follow a master row (the relation in SYS_BIZVIEW: the child's RelateField follows the
// master's MasterField). Also the user's permissions (AlvaVia.Permission.AlvaViaPermission).
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvaVia.ClientModel;
using AlvaVia.Framework;
using Npgsql;

namespace AlvaVia.Permission
{
    public static class AlvaViaPermission
    {
        /// <summary>
        /// The user's permission rows for the biz type: ObjFK (a view instance guid) and
        /// RightType_Code (701/702 add, 703/704 edit, 705/706 delete, 707/708 view: allow/deny).
        /// </summary>
        public static DataTable GetPermissionDataTable(int userId, string bizType, string lastParameter)
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                return Db.Fill(conn, null, "Permission", "select ObjFK, RightType_Code from SYS_PERMISSION where UserID=@user and BizType=@biz",
                    new NpgsqlParameter("user", userId), new NpgsqlParameter("biz", bizType));
            }
        }
    }
}

namespace AlvaVia.Windows.WinControl
{
    /// <summary>One data view of a biz type, with the view it hangs under (empty for the master).</summary>
    public class SubView
    {
        public SubView(string bizType, string dataName, string parentViewInstGuid, string parentDataGuid, string viewInstGuid, string dataGuid)
        {
            BizType = bizType;
            DataName = dataName;
            ParentGuid = parentViewInstGuid;
            Guid = viewInstGuid;
            DataGuid = dataGuid;
        }

        public string BizType { get; private set; }
        public string DataName { get; private set; }
        public string Title { get { return DataName; } }
        public string ParentGuid { get; private set; }
        public string Guid { get; private set; }
        public string DataGuid { get; private set; }
    }

    public class RelateArg : EventArgs
    {
        public RelateArg(DataRow masterCurrentDataRow, string relateConfigErrorMsg)
        {
            MasterCurrentDataRow = masterCurrentDataRow;
            RelateConfigErrorMsg = relateConfigErrorMsg;
        }

        public DataRow MasterCurrentDataRow { get; private set; }
        public string RelateConfigErrorMsg { get; private set; }
    }

    public class SubViews : System.Collections.Generic.List<SubView>
    {
    }

    public class AfterDeleteEventArgs : EventArgs
    {
        public int[] DeletedRows { get; set; }
    }

    public class ucPublicList : UserControl
    {
        public delegate void MasterViewRelateHander(object sender, bool visible, RelateArg e);
        public delegate void AfterDeleteEventHandler(object sender, AfterDeleteEventArgs e);

        public event MasterViewRelateHander OnMasterCurrRowChangedHander;
        public event MasterViewRelateHander OnMasterViewRelateHander;
        public event AfterDeleteEventHandler AfterDelete2;

        public ucECAViewGrid ucECAViewGrid1 = new ucECAViewGrid { Dock = DockStyle.Fill };
        private readonly Label _ConfigMessage = new Label { Dock = DockStyle.Top, ForeColor = Color.Red, Visible = false };
        private SubView _SubView;
        private bool _CanView = true;
        private string _RelateColumn, _MasterField;

        public ucPublicList()
        {
            ToolStrip tools = new ToolStrip();
            tools.Items.Add(new ToolStripButton("关联数据", null, delegate
            {
                int handle = ucECAViewGrid1.DevGridView.FocusedRowHandle;
                if (OnMasterViewRelateHander != null)
                    OnMasterViewRelateHander(this, true, new RelateArg(handle >= 0 ? ucECAViewGrid1.GetDataRow(handle) : null, handle >= 0 ? "" : "请选择主表记录！"));
            }) { Name = "btnRelate" });
            Controls.Add(ucECAViewGrid1);
            Controls.Add(_ConfigMessage);
            Controls.Add(tools);
            ucECAViewGrid1.DevGridView.FocusedRowChanged += delegate (object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
            {
                if (OnMasterCurrRowChangedHander != null && e.FocusedRowHandle >= 0)
                    OnMasterCurrRowChangedHander(this, true, new RelateArg(ucECAViewGrid1.GetDataRow(e.FocusedRowHandle), ""));
            };
        }

        public EcaBizModel BizModel { get; set; }
        public string FunctionParam { get; set; }
        public string ShowButtons { get; set; }
        public string GridFormVisible { get; set; }
        public string ViewType { get; set; }

        /// <summary>
        /// Sets the list up for the sub-view; a master (no parent) loads its rows at once. A view
        /// the permissions deny (708 without 707) shows a message instead.
        /// </summary>
        public void InitECAViewGrid(SubView subView, DataTable permissions)
        {
            _SubView = subView;
            ucECAViewGrid1.InitECAViewGridControl(subView.DataGuid);
            DataRow view = (BizModel ?? new EcaBizModel(subView.BizType)).GetDataView().Select(string.Format("GUID='{0}'", subView.Guid.Replace("'", "''"))).FirstOrDefault();
            string relateField = view == null ? "" : Convert.ToString(view["RelateField"]);
            _MasterField = view == null ? "" : Convert.ToString(view["MasterField"]);
            using (EcaDataViewModel model = new EcaDataViewModel(subView.DataGuid))
            {
                _RelateColumn = relateField == "" ? null : model.getFieldNameWithTableName(relateField);
            }
            Func<string, bool> has = code => permissions != null && permissions.Rows.Cast<DataRow>()
                .Any(r => Convert.ToString(r["ObjFK"]) == subView.Guid && Convert.ToString(r["RightType_Code"]) == code);
            _CanView = has("707") || !has("708");
            if (!_CanView)
            {
                ShowConfigMessageInfo("没有查看权限！");
            }
            else if (string.IsNullOrEmpty(subView.ParentGuid))
            {
                ucECAViewGrid1.ReflashData();
            }
        }

        /// <summary>A child list loads the rows that follow the master row (the relation read at set-up).</summary>
        public void ReflashData(DataRow master)
        {
            if (!_CanView)
            {
                ShowConfigMessageInfo("没有查看权限！");
                return;
            }
            if (master == null || _RelateColumn == null || _MasterField == "")
            {
                ClearViewData();
                if (master != null) ShowConfigMessageInfo(string.Format("视图<{0}>没有配置关联字段！", _SubView.DataName));
                return;
            }
            ucECAViewGrid1.ReflashData(_RelateColumn + " = @master", new NpgsqlParameter("master", master[_MasterField]));
        }

        public void ClearViewData()
        {
            ucECAViewGrid1.DoReflashGridViewData(null, true);
        }

        public void ShowConfigMessageInfo(string message)
        {
            _ConfigMessage.Text = message;
            _ConfigMessage.Visible = true;
        }

        public void HideConfigMessageInfo()
        {
            _ConfigMessage.Visible = false;
        }
    }
}
