// Stand-in for the framework's data view (AlvaVia.DataView.AlvaViaDataView), on PostgreSQL.
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using AlvaVia.ClientModel;
using AlvaVia.Framework;
using Npgsql;

namespace AlvaVia.DataView
{
    public class AlvaViaDataView : DataSet
    {
        /// <summary>Parameters of the views being opened, by name.</summary>
        public static readonly System.Collections.Generic.Dictionary<string, string> ViewParameters = new System.Collections.Generic.Dictionary<string, string>();

        public AlvaViaDataView()
        {
        }

        public AlvaViaDataView(string dataViewGuid)
        {
            DataViewGuid = dataViewGuid;
        }

        public string DataViewGuid { get; set; }
        public string DataViewInstanceGuid { get; set; }

        public EcaDataViewModel Model { get { return new EcaDataViewModel(DataViewGuid); } }

        /// <summary>SQL conditions on the view's Table.Field names; both apply when set.</summary>
        public string FKFilter { get; set; }
        public string Filter { get; set; }

        /// <summary>The conditions in force; @OperUserID stands for the signed-in user.</summary>
        private string Where { get { return string.Join(" and ", new[] { FKFilter, Filter }.Where(f => !string.IsNullOrEmpty(f))); } }

        private static NpgsqlParameter[] Macros(string where)
        {
            return where.Contains("@OperUserID") ? new[] { new NpgsqlParameter("OperUserID", AlvaVia.Windows.CoreRuntime.CurrentUserInfo.UserID) } : new NpgsqlParameter[0];
        }

        /// <summary>Loads the view's rows that meet FKFilter and Filter into Tables[0].</summary>
        public void OpenDataView()
        {
            OpenDataView(0, int.MaxValue);
        }

        /// <summary>Loads count rows from start (in key order) into Tables[0].</summary>
        public void OpenDataView(int startRow, int rowCount)
        {
            Tables.Clear();
            using (EcaDataViewModel model = new EcaDataViewModel(DataViewGuid))
            {
                Tables.Add(model.Select(Where, startRow, rowCount, Macros(Where)));
            }
        }

        /// <summary>The number of the view's rows that meet the conditions.</summary>
        public int GetViewRecordCount(object parameters)
        {
            using (EcaDataViewModel model = new EcaDataViewModel(DataViewGuid))
            {
                return model.Count(Where, Macros(Where));
            }
        }

        /// <summary>The rows of the data view that meet the SQL condition.</summary>
        public static DataSet GetAnyDataSet(string dataSourceGuid, string filter)
        {
            AlvaViaDataView view = new AlvaViaDataView(dataSourceGuid) { Filter = filter };
            view.OpenDataView();
            return view;
        }

        /// <summary>Deletes every row of data.Tables[0] by its key; throws on failure.</summary>
        public void DeleteViewData(DataSet data)
        {
            DataTable table = data.Tables[0].Copy();
            table.AcceptChanges();
            foreach (DataRow row in table.Rows) row.Delete();
            using (EcaDataViewModel model = new EcaDataViewModel(DataViewGuid))
            {
                model.Save(table);
            }
        }

        /// <summary>Saves the changed rows; a failure is thrown, as the callers catch it.</summary>
        public bool UpdateViewData(DataSet data)
        {
            using (EcaDataViewModel model = new EcaDataViewModel(DataViewGuid))
            {
                model.Save(data.Tables[0]);
            }
            return true;
        }

        public DataRow NewDataViewRow()
        {
            if (Tables.Count == 0)
            {
                Filter = "0=1";
                OpenDataView();
            }
            return Tables[0].NewRow();
        }

        /// <summary>Tables[0] holds one new row of the view, with a temporary (negative) key until it is saved.</summary>
        public void NewDataView()
        {
            Filter = "0=1";
            OpenDataView();
            DataColumn key = Tables[0].Columns[Model.GetDataViewKeyName()];
            key.AutoIncrement = true;
            key.AutoIncrementSeed = -1;
            key.AutoIncrementStep = -1;
            Tables[0].Rows.Add(Tables[0].NewRow());
        }

        public bool BatchUpdate(DataSet data, ref string msg)
        {
            try
            {
                return UpdateViewData(data);
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return false;
            }
        }

        /// <summary>Inserts the row into the view's table at once.</summary>
        public void InsertViewDataRow(DataRow row)
        {
            using (EcaDataViewModel model = new EcaDataViewModel(DataViewGuid))
            {
                model.Insert(row);
            }
        }

        /// <summary>Runs one statement; a stored-procedure call "exec name args" runs as CALL name(args).</summary>
        public static bool ExecuteNonQuery(string sql, object parameters, ref string err)
        {
            try
            {
                using (NpgsqlConnection conn = Db.Open())
                {
                    Db.Execute(conn, null, Regex.Replace(sql, @"^\s*exec\s+([\w.]+)\s*(.*)$", "CALL $1($2)", RegexOptions.Singleline | RegexOptions.IgnoreCase));
                    return true;
                }
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes the changed rows of table back to the table that sql selects from, with the
        /// statements a command builder derives from that select (its key from the database).
        /// </summary>
        public static bool ExecuteUpdate(string sql, DataTable table, ref string err)
        {
            try
            {
                using (NpgsqlConnection conn = Db.Open())
                using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(sql, conn))
                using (NpgsqlCommandBuilder builder = new NpgsqlCommandBuilder(adapter))
                {
                    adapter.Update(table);
                    return true;
                }
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return false;
            }
        }
    }
}
