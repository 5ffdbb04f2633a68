// Stand-in for the framework's business model: a biz type's data views (EcaBizModel, in
// SYS_BIZVIEW), the per-form helper WinControlCommon and the cross-tab control ucPublicPivotList.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlvaVia.Framework;
using AlvaVia.Windows.CoreRuntime;
using Npgsql;

namespace AlvaVia.ClientModel
{
    public class EcaBizModel
    {
        public EcaBizModel(string bizType) : this(bizType, null)
        {
        }

        public EcaBizModel(string bizType, string modelFilePath)
        {
            BizType = bizType;
            ModelFilePath = modelFilePath;
        }

        public string BizType { get; private set; }
        public string ModelFilePath { get; private set; }

        /// <summary>
        /// The biz type's data views: GUID, PGUID (empty for the top one), DATA_GUID, DATA_NAME,
        /// DataViewLevel, SortNum, ViewVisible, for a child view the RelateField that follows
        /// the master's MasterField, and the BOM a view shows (BOMRow_GUID).
        /// </summary>
        public DataTable GetDataView()
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                return Db.Fill(conn, null, "DataView", "select GUID, coalesce(PGUID, '') as PGUID, DATA_GUID, DATA_NAME, DataViewLevel, SortNum, ViewVisible, RelateField, MasterField, BOMRow_GUID, DefaultRowSet " +
                    "from SYS_BIZVIEW where BizType=@biz order by DataViewLevel, SortNum", new NpgsqlParameter("biz", BizType));
            }
        }

        /// <summary>A view setting (a column of the view's SYS_BIZVIEW row); "" when not set.</summary>
        public string GetDataViewSetting(string viewGuid, string name)
        {
            DataRow[] rows = GetDataView().Select(string.Format("GUID='{0}'", viewGuid.Replace("'", "''")));
            return rows.Length == 0 || !rows[0].Table.Columns.Contains(name) ? string.Empty : Convert.ToString(rows[0][name]);
        }

        /// <summary>The fields of the biz type's views, with their lookups (hasLookup "1": ATTR_LOOKUPTABLE_GUID, LKKeyField_Name, LKField_Name).</summary>
        public DataTable GetDataViewCols()
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                return Db.Fill(conn, null, "DataViewCols", "select f.DataGuid as DATA_GUID, f.Alias_Name, '1' as bVisible, case when f.LookupGuid is null then '0' else '1' end as hasLookup, " +
                    "f.LookupField as LKField_Name, f.LookupGuid as ATTR_LOOKUPTABLE_GUID, f.LookupKeyField as LKKeyField_Name " +
                    "from SYS_DATAVIEWFIELD f where f.DataGuid in (select DATA_GUID from SYS_BIZVIEW where BizType=@biz) order by f.DataGuid, f.SortNum", new NpgsqlParameter("biz", BizType));
            }
        }

        /// <summary>The model's field part: the fields of its views.</summary>
        public DataTable GetViewFieldModel()
        {
            return GetDataViewCols();
        }

        /// <summary>The model's record part: its views.</summary>
        public DataTable GetViewRecordModel()
        {
            return GetDataView();
        }

        /// <summary>The forms of the biz type's view instances: DATAVIEWGUID, NewForm_GUID, EditForm_GUID, ViewForm_GUID.</summary>
        public DataTable GetDataViewSheets()
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                return Db.Fill(conn, null, "DataViewSheet", "select s.DATAVIEWGUID, s.NewForm_GUID, s.EditForm_GUID, s.ViewForm_GUID from SYS_DATAVIEWSHEET s " +
                    "join SYS_BIZVIEW v on v.GUID=s.DATAVIEWGUID where v.BizType=@biz", new NpgsqlParameter("biz", BizType));
            }
        }
    }
}

namespace AlvaVia.Windows.WinControl
{
    using AlvaVia.ClientModel;

    public class WinControlCommon
    {
        public WinControlCommon(string bizType)
        {
            ModelFilePath = Path.Combine(Application.StartupPath, Convert.ToString(ConfigurationManager.AppSettings["EcaModelPath"]));
            BizModel = new EcaBizModel(bizType, ModelFilePath);
        }

        public EcaBizModel BizModel { get; private set; }
        public string ModelFilePath { get; private set; }

        /// <summary>How a child view follows its master: LAlias_Name (master field), RAlias_Name (child field).</summary>
        public DataRow[] GetViewRelation(string pViewDataGuid, string viewDataGuid)
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                return Db.Fill(conn, null, "Relation", "select c.MasterField as LAlias_Name, c.RelateField as RAlias_Name from SYS_BIZVIEW c join SYS_BIZVIEW p on p.GUID=c.PGUID " +
                    "where c.BizType=@biz and p.DATA_GUID=@parent and c.DATA_GUID=@child", new NpgsqlParameter("biz", BizModel.BizType),
                    new NpgsqlParameter("parent", pViewDataGuid), new NpgsqlParameter("child", viewDataGuid)).Select();
            }
        }
    }

    /// <summary>
    /// The biz type's top data view as a cross-tab: the fields whose PivotArea is "row" down the
    /// side, "column" across, the "data" fields summed in the cells (counted where not numeric),
    /// with totals.
    /// </summary>
    public class ucPublicPivotList : UserControl
    {
        private readonly DataGridView _Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };

        public ucPublicPivotList()
        {
            Controls.Add(_Grid);
        }

        public EcaBizModel BizModel { get; set; }
        public string ViewType { get; set; }

        public void InitECAViewGrid(string bizType, string functionParam)
        {
            DataRow top = (BizModel ?? new EcaBizModel(bizType)).GetDataView().Select("PGUID=''").FirstOrDefault();
            if (top == null)
            {
                SystemInfo.ShowMessageInfo(string.Format("业务类型<{0}>没有配置数据视图！", bizType));
                return;
            }
            DataTable fields, data;
            using (EcaDataViewModel model = new EcaDataViewModel((string)top["DATA_GUID"]))
            {
                fields = model.GetDataViewFieds();
                data = model.Select(null);
            }
            Func<string, DataRow[]> area = a => fields.Select("PivotArea='" + a + "'");
            _Grid.DataSource = Pivot(data, area("row"), area("column"), area("data"));
        }

        private static DataTable Pivot(DataTable data, DataRow[] rowFields, DataRow[] columnFields, DataRow[] dataFields)
        {
            Func<DataRow, DataRow[], string> key = (r, f) => string.Join("/", f.Select(x => Convert.ToString(r[(string)x["Alias_Name"]])));
            List<string> columns = data.Rows.Cast<DataRow>().Select(r => key(r, columnFields)).Distinct().OrderBy(c => c, StringComparer.Ordinal).ToList();
            columns.Add("合计");
            DataTable pivot = new DataTable("Pivot");
            foreach (DataRow f in rowFields) pivot.Columns.Add((string)f["Caption"]);
            foreach (string c in columns)
                foreach (DataRow d in dataFields)
                    pivot.Columns.Add(dataFields.Length > 1 ? c + " - " + d["Caption"] : c, typeof(decimal));
            var groups = data.Rows.Cast<DataRow>().GroupBy(r => key(r, rowFields)).OrderBy(g => g.Key, StringComparer.Ordinal).Select(g => g.ToList()).ToList();
            groups.Add(data.Rows.Cast<DataRow>().ToList());
            for (int i = 0; i < groups.Count; i++)
            {
                List<object> values = rowFields.Select(f => (object)(i < groups.Count - 1 ? groups[i][0][(string)f["Alias_Name"]] : "合计")).ToList();
                foreach (string c in columns)
                    foreach (DataRow d in dataFields)
                    {
                        string field = (string)d["Alias_Name"];
                        List<DataRow> cell = groups[i].Where(r => c == "合计" || key(r, columnFields) == c).ToList();
                        bool numeric = data.Columns[field].DataType != typeof(string) && data.Columns[field].DataType != typeof(DateTime) && data.Columns[field].DataType != typeof(bool);
                        values.Add(numeric ? cell.Where(r => r[field] != DBNull.Value).Sum(r => Convert.ToDecimal(r[field])) : cell.Count(r => r[field] != DBNull.Value));
                    }
                pivot.Rows.Add(values.ToArray());
            }
            return pivot;
        }
    }
}
