// Stand-in plumbing: the framework's data calls go straight to PostgreSQL (connection "AlvaVia"
// of the host's .config) instead of through the application server.
using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace AlvaVia.Framework
{
    internal static class Db
    {
        public static NpgsqlConnection Open()
        {
            NpgsqlConnection conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["AlvaVia"].ConnectionString);
            conn.Open();
            return conn;
        }

        public static DataTable Fill(NpgsqlConnection conn, DataSet ds, string tableName, string sql, params NpgsqlParameter[] args)
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(args);
                DataTable table = new DataTable(tableName);
                new NpgsqlDataAdapter(cmd).Fill(table);
                if (ds != null)
                {
                    ds.Tables.Add(table);
                }
                return table;
            }
        }

        public static object Execute(NpgsqlConnection conn, NpgsqlTransaction tx, string sql, params NpgsqlParameter[] args)
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn, tx))
            {
                cmd.Parameters.AddRange(args);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>One query as a data set with one table; null and errInfo on failure.</summary>
        public static DataSet Query(string tableName, string sql, ref string errInfo, params NpgsqlParameter[] args)
        {
            try
            {
                using (NpgsqlConnection conn = Db.Open())
                {
                    DataSet ds = new DataSet();
                    Db.Fill(conn, ds, tableName, sql, args);
                    return ds;
                }
            }
            catch (Exception ex)
            {
                errInfo = ex.Message;
                return null;
            }
        }

        /// <summary>One statement; false and errInfo on failure.</summary>
        public static bool Run(string sql, ref string errInfo, params NpgsqlParameter[] args)
        {
            try
            {
                using (NpgsqlConnection conn = Db.Open())
                {
                    Db.Execute(conn, null, sql, args);
                    return true;
                }
            }
            catch (Exception ex)
            {
                errInfo = ex.Message;
                return false;
            }
        }
    }
}
