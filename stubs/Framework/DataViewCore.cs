// Stand-in for the framework's data-view core: model documents (AlvaVia.ClientModel.ModelUtil),
// data-view metadata (EcaDataViewModel) and the data-view grid (AlvaVia.Windows.WinControl.ucECAViewGrid).
// A data view is a row of SYS_DATAVIEW (caption, table, key field) with its fields in
// SYS_DATAVIEWFIELD (Alias_Name, the Table.Field it maps to, caption, DisplayFormat and the
// PivotArea it takes in a cross-tab).
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlvaVia.Framework;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Npgsql;

namespace AlvaVia.ClientModel
{
    public static class ModelUtil
    {
        /// <summary>Writes the stored model document name to Config\model\name.xml beside the program.</summary>
        public static bool InitialModel(string modelName, ref string errorInfo)
        {
            return InitialModel(Path.Combine(Application.StartupPath, "Config", "model"), modelName, ref errorInfo);
        }

        /// <summary>Writes the stored model document name to folder\name.xml.</summary>
        public static bool InitialModel(string folder, string modelName, ref string errorInfo)
        {
            try
            {
                using (NpgsqlConnection conn = Db.Open())
                {
                    string content = Db.Execute(conn, null, "select Content from SYS_MODEL where Name=@name", new NpgsqlParameter("name", modelName)) as string;
                    if (content == null)
                    {
                        errorInfo = string.Format("模型<{0}>不存在！", modelName);
                        return false;
                    }
                    Directory.CreateDirectory(folder);
                    File.WriteAllText(Path.Combine(folder, modelName + ".xml"), content);
                    return true;
                }
            }
            catch (Exception ex)
            {
                errorInfo = ex.Message;
                return false;
            }
        }
    }

    public class EcaDataViewModel : IDisposable
    {
        private readonly DataRow _View;
        private readonly DataTable _Fields;

        public EcaDataViewModel(string dataViewGuid)
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                _View = Db.Fill(conn, null, "SYS_DATAVIEW", "select * from SYS_DATAVIEW where GUID=@guid", new NpgsqlParameter("guid", dataViewGuid)).Rows[0];
                _Fields = Db.Fill(conn, null, "SYS_DATAVIEWFIELD", "select Alias_Name, FieldName, Caption, DisplayFormat, PivotArea from SYS_DATAVIEWFIELD where DataGuid=@guid order by SortNum",
                    new NpgsqlParameter("guid", dataViewGuid));
            }
        }

        internal string Caption { get { return Convert.ToString(_View["Caption"]); } }
        internal string KeyField { get { return Convert.ToString(_View["KeyField"]); } }

        /// <summary>The Table.Field that the view's field alias maps to.</summary>
        public string getFieldNameWithTableName(string field)
        {
            return _Fields.Rows.Cast<DataRow>().Where(r => string.Equals((string)r["Alias_Name"], field, StringComparison.OrdinalIgnoreCase))
                .Select(r => (string)r["FieldName"]).FirstOrDefault();
        }

        public DataTable GetDataViewFieds()
        {
            return _Fields.Copy();
        }

        /// <summary>The view's rows (columns named by alias) that meet the given SQL condition.</summary>
        internal DataTable Select(string where, params NpgsqlParameter[] args)
        {
            return Select(where, 0, int.MaxValue, args);
        }

        /// <summary>count of those rows from start, in key order (where the view holds its key).</summary>
        internal DataTable Select(string where, int start, int count, params NpgsqlParameter[] args)
        {
            string key = getFieldNameWithTableName(KeyField);
            string sql = "select " + AliasedFields + " from " + _View["TableName"] + (string.IsNullOrEmpty(where) ? "" : " where " + where) +
                (key == null ? "" : " order by " + key) + (count == int.MaxValue ? "" : " offset @offset_ limit @limit_");
            if (count != int.MaxValue)
            {
                args = args.Concat(new[] { new NpgsqlParameter("offset_", start), new NpgsqlParameter("limit_", count) }).ToArray();
            }
            using (NpgsqlConnection conn = Db.Open())
            {
                return Db.Fill(conn, null, Convert.ToString(_View["TableName"]), sql, args);
            }
        }

        /// <summary>The view's fields as a select list, each named by its alias.</summary>
        private string AliasedFields
        {
            get { return string.Join(", ", _Fields.Rows.Cast<DataRow>().Select(r => r["FieldName"] + " as \"" + r["Alias_Name"] + "\"")); }
        }

        internal int Count(string where, params NpgsqlParameter[] args)
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                return Convert.ToInt32(Db.Execute(conn, null, "select count(*) from " + _View["TableName"] + (string.IsNullOrEmpty(where) ? "" : " where " + where), args));
            }
        }

        public DataTable GetDataViewModel()
        {
            return _View.Table.Copy();
        }

        public string GetDataViewKeyName()
        {
            return KeyField;
        }

        private string Column(string alias)
        {
            return getFieldNameWithTableName(alias).Split('.').Last();
        }

        /// <summary>
        /// Inserts the row's non-null fields into the view's table; the row then holds what the
        /// database stored (the new key and the defaults).
        /// </summary>
        internal void Insert(DataRow row)
        {
            var values = _Fields.Rows.Cast<DataRow>().Select(f => (string)f["Alias_Name"])
                .Where(a => row.Table.Columns.Contains(a) && row[a] != DBNull.Value && !a.Equals(KeyField, StringComparison.OrdinalIgnoreCase))
                .Select((a, i) => new { Column = Column(a), Parameter = new NpgsqlParameter("p" + i, row[a]) }).ToList();
            using (NpgsqlConnection conn = Db.Open())
            {
                DataRow stored = Db.Fill(conn, null, "", string.Format("insert into {0} ({1}) values ({2}) returning {3}", _View["TableName"], string.Join(",", values.Select(v => v.Column)),
                    string.Join(",", values.Select(v => "@" + v.Parameter.ParameterName)), AliasedFields),
                    values.Select(v => v.Parameter).ToArray()).Rows[0];
                foreach (DataColumn column in stored.Table.Columns)
                {
                    if (row.Table.Columns.Contains(column.ColumnName)) row[column.ColumnName] = stored[column];
                }
            }
        }

        /// <summary>Writes the table's added, modified and deleted rows to the view's table (by key) and accepts them.</summary>
        internal void Save(DataTable table)
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                foreach (DataRow row in table.Rows.Cast<DataRow>().ToList())
                {
                    if (row.RowState == DataRowState.Added)
                    {
                        Insert(row);
                    }
                    else if (row.RowState == DataRowState.Modified)
                    {
                        var values = _Fields.Rows.Cast<DataRow>().Select(f => (string)f["Alias_Name"])
                            .Where(a => table.Columns.Contains(a) && !a.Equals(KeyField, StringComparison.OrdinalIgnoreCase))
                            .Select((a, i) => new { Column = Column(a), Parameter = new NpgsqlParameter("p" + i, row[a]) }).ToList();
                        Db.Execute(conn, null, string.Format("update {0} set {1} where {2}=@key_", _View["TableName"],
                            string.Join(",", values.Select(v => v.Column + "=@" + v.Parameter.ParameterName)), Column(KeyField)),
                            values.Select(v => v.Parameter).Concat(new[] { new NpgsqlParameter("key_", row[KeyField, DataRowVersion.Original]) }).ToArray());
                    }
                    else if (row.RowState == DataRowState.Deleted)
                    {
                        Db.Execute(conn, null, string.Format("delete from {0} where {1}=@key_", _View["TableName"], Column(KeyField)),
                            new NpgsqlParameter("key_", row[KeyField, DataRowVersion.Original]));
                    }
                }
            }
            table.AcceptChanges();
        }

        public void Dispose()
        {
        }
    }
}

namespace AlvaVia.Windows.WinControl
{
    using AlvaVia.ClientModel;

    /// <summary>A grid over one data view: its columns and caption from the metadata, its rows on demand.</summary>
    public class ucECAViewGrid : UserControl
    {
        private readonly GridControl _Grid = new GridControl { Dock = DockStyle.Fill };
        public Panel ucEcaFilter1 = new Panel { Dock = DockStyle.Top, Height = 0 };
        public GridView DevGridView = new GridView();

        public ucECAViewGrid()
        {
            _Grid.MainView = DevGridView;
            Controls.Add(_Grid);
            Controls.Add(ucEcaFilter1);
            StaticFilterString = "";
        }

        public string ViewDataGuid { get; private set; }
        public string ViewCaption { get; private set; }
        public string KeyFieldName { get; private set; }
        public DataTable GridViewDataTable { get; private set; }
        /// <summary>A SQL condition on the view's Table.Field names that every load applies.</summary>
        public string StaticFilterString { get; set; }

        // Settings the designers write; the stand-in keeps them.
        public object BizModel { get; set; }
        public bool BizUsePaging { get; set; }
        public string CustomerFilterString { get; set; }
        public bool ExternalDataSource { get; set; }
        public object FilterParameters { get; set; }
        public int FirstLoadDefaultRecordCount { get; set; }
        public string FirstLoadDefaultSqlWhere { get; set; }
        public object FunctionParam { get; set; }
        public string GridFormVisible { get; set; }
        public bool IsSelectDataDialog { get; set; }
        public string MainRecordName { get; set; }
        public bool NeedGroup { get; set; }
        public bool ReflashDataAsync { get; set; }
        public int TotalRecordCount { get; set; }
        public bool UseToSetViewFields { get; set; }
        public string ViewGuid { get; set; }

        public void InitECAViewGridControl(string dataViewGuid)
        {
            ViewDataGuid = dataViewGuid;
            using (EcaDataViewModel model = new EcaDataViewModel(dataViewGuid))
            {
                ViewCaption = model.Caption;
                KeyFieldName = model.KeyField;
                DevGridView.Columns.Clear();
                foreach (DataRow field in model.GetDataViewFieds().Rows)
                {
                    DevGridView.Columns.Add(new GridColumn { Caption = (string)field["Caption"], FieldName = (string)field["Alias_Name"],
                        Visible = true, VisibleIndex = DevGridView.Columns.Count, Width = 100 });
                }
            }
        }

        public void ReflashData()
        {
            ReflashData(StaticFilterString);
        }

        /// <summary>Loads the rows that meet a condition with parameters.</summary>
        internal void ReflashData(string where, params NpgsqlParameter[] args)
        {
            using (EcaDataViewModel model = new EcaDataViewModel(ViewDataGuid))
            {
                DoReflashGridViewData(model.Select(where, args), true);
            }
        }

        public void DoReflashGridViewData(DataTable table, bool reflash)
        {
            GridViewDataTable = table;
            _Grid.DataSource = table;
        }

        public DataRow GetDataRow(int rowHandle)
        {
            return DevGridView.GetDataRow(rowHandle);
        }

        public DataRow[] GetSelectedDataRow()
        {
            return DevGridView.GetSelectedRows().Where(h => h >= 0).Select(h => DevGridView.GetDataRow(h)).ToArray();
        }
    }
}
