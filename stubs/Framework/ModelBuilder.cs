// Stand-in for the framework's model builder (AlvaVia.Framework.ModelBuilder): the server calls
// of the modules, done on PostgreSQL.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Npgsql;

namespace AlvaVia.Framework
{
    public static class ModelBuilder
    {
        /// <summary>Departments, their tree links and the staff names, as three tables.</summary>
        public static DataSet GetUserDeptData(ref string msg)
        {
            try
            {
                using (NpgsqlConnection conn = Db.Open())
                {
                    DataSet ds = new DataSet();
                    Db.Fill(conn, ds, "SYS_DEPTDEF", "select * from SYS_DEPTDEF");
                    Db.Fill(conn, ds, "SYS_UserDept", "select * from SYS_UserDept");
                    Db.Fill(conn, ds, "SYS_STAFFDEF", "select ST_ID, ST_NAME from SYS_STAFFDEF");
                    return ds;
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Saves the Added, Modified and Deleted rows of SYS_DEPTDEF and SYS_UserDept in one
        /// transaction. A new link with no NodeId takes the department inserted in the same call.
        /// reValue "ADD" comes back as "DeptID,RelationId"; otherwise as the new RelationId, if any.
        /// On failure reValue is the reason.
        /// </summary>
        public static bool SaveUserDeptData(DataSet ds, ref string reValue)
        {
            Dictionary<string, string> keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "SYS_DEPTDEF", "DeptID" }, { "SYS_UserDept", "RelationId" }
            };
            try
            {
                using (NpgsqlConnection conn = Db.Open())
                using (NpgsqlTransaction tx = conn.BeginTransaction())
                {
                    object newDeptId = null, newRelationId = null;
                    foreach (DataTable table in ds.Tables.Cast<DataTable>().OrderBy(t => keys[t.TableName] != "DeptID"))
                    {
                        string key = keys[table.TableName];
                        DataTable dbTable = Db.Fill(conn, null, table.TableName, "select * from " + table.TableName + " where 0=1");
                        List<string> cols = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)
                            .Where(c => dbTable.Columns.Contains(c) && !c.Equals(key, StringComparison.OrdinalIgnoreCase)).ToList();
                        foreach (DataRow row in table.Rows)
                        {
                            if (row.RowState == DataRowState.Added)
                            {
                                List<NpgsqlParameter> args = cols.Where(c => row[c] != DBNull.Value)
                                    .Select(c => new NpgsqlParameter(c, row[c])).ToList();
                                if (key == "RelationId" && row["NodeId"] == DBNull.Value && newDeptId != null)
                                {
                                    args.Add(new NpgsqlParameter("NodeId", newDeptId));
                                }
                                object id = Db.Execute(conn, tx, string.Format("insert into {0} ({1}) values ({2}) returning {3}", table.TableName,
                                    string.Join(",", args.Select(a => a.ParameterName)), string.Join(",", args.Select(a => "@" + a.ParameterName)), key), args.ToArray());
                                if (key == "DeptID") newDeptId = id; else newRelationId = id;
                            }
                            else if (row.RowState == DataRowState.Modified)
                            {
                                List<NpgsqlParameter> args = cols.Select(c => new NpgsqlParameter(c, row[c])).ToList();
                                args.Add(new NpgsqlParameter("key_", row[key, DataRowVersion.Original]));
                                Db.Execute(conn, tx, string.Format("update {0} set {1} where {2}=@key_", table.TableName,
                                    string.Join(",", cols.Select(c => c + "=@" + c)), key), args.ToArray());
                            }
                            else if (row.RowState == DataRowState.Deleted)
                            {
                                Db.Execute(conn, tx, string.Format("delete from {0} where {1}=@key_", table.TableName, key),
                                    new NpgsqlParameter("key_", row[key, DataRowVersion.Original]));
                            }
                        }
                    }
                    tx.Commit();
                    reValue = reValue == "ADD" ? newDeptId + "," + newRelationId : Convert.ToString(newRelationId);
                    return true;
                }
            }
            catch (Exception ex)
            {
                reValue = ex.Message;
                return false;
            }
        }

        /// <summary>Staff with their pinyin initial, ECA-user flag and removed flag (nFlag 1).</summary>
        public static DataSet GetStaffsData()
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                DataSet ds = new DataSet();
                Db.Fill(conn, ds, "SYS_STAFFDEF", "select ST_ID, ST_NAME, ST_Initial, IsEcaUser, nFlag from SYS_STAFFDEF");
                return ds;
            }
        }
    }
}
