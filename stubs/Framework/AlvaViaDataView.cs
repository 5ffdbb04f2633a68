// Stand-in for the framework's data view (AlvaVia.DataView.AlvaViaDataView), on PostgreSQL.
using System;
using System.Data;
using AlvaVia.Framework;
using Npgsql;

namespace AlvaVia.DataView
{
    public class AlvaViaDataView : DataSet
    {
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
