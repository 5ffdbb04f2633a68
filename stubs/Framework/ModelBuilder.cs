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

        /// <summary>
        /// The special days of one calendar (userId -1 = the shared one): type 0 working or
        /// overtime days, type 1 rest or leave days.
        /// </summary>
        public static DataSet GetSpecialWorkingDay(int userId, int type, ref string errInfo)
        {
            return Db.Query("SYS_WORKINGDAY", "select WD_ID, WD_YEAR, WD_MONTH, WD_DATE, WD_WEEKDATE, WD_DESC, ST_ID, WD_TYPE from SYS_WORKINGDAY where ST_ID=@user and WD_TYPE=@type order by WD_DATE",
                ref errInfo, new NpgsqlParameter("user", userId), new NpgsqlParameter("type", type));
        }

        /// <summary>Deletes the days with the comma-separated WD_IDs; -1 and an empty list delete nothing.</summary>
        public static bool DeleteAllWorkDate(string ids, ref string errInfo)
        {
            int[] list = ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => Convert.ToInt32(id)).Where(id => id != -1).ToArray();
            return Db.Run("delete from SYS_WORKINGDAY where WD_ID = any(@ids)", ref errInfo, new NpgsqlParameter("ids", list));
        }

        /// <summary>
        /// Inserts the rows of ds.Tables[0] as days of calendar userId; year and month come from
        /// WD_DATE where a row lacks them.
        /// </summary>
        public static bool IntiWorkingDay(int userId, DataSet ds, ref string errInfo)
        {
            try
            {
                using (NpgsqlConnection conn = Db.Open())
                using (NpgsqlTransaction tx = conn.BeginTransaction())
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        DateTime date = Convert.ToDateTime(row["WD_DATE"]);
                        Db.Execute(conn, tx, "insert into SYS_WORKINGDAY (WD_YEAR, WD_MONTH, WD_DATE, WD_WEEKDATE, WD_DESC, ST_ID, WD_TYPE) values (@year, @month, @date, @week, @desc, @user, @type)",
                            new NpgsqlParameter("year", row["WD_YEAR"] == DBNull.Value ? date.Year : row["WD_YEAR"]),
                            new NpgsqlParameter("month", row["WD_MONTH"] == DBNull.Value ? date.Month : row["WD_MONTH"]),
                            new NpgsqlParameter("date", NpgsqlTypes.NpgsqlDbType.Date) { Value = date.Date },
                            new NpgsqlParameter("week", NpgsqlTypes.NpgsqlDbType.Varchar) { Value = row["WD_WEEKDATE"] },
                            new NpgsqlParameter("desc", NpgsqlTypes.NpgsqlDbType.Varchar) { Value = row["WD_DESC"] },
                            new NpgsqlParameter("user", row["ST_ID"] == DBNull.Value ? userId : row["ST_ID"]),
                            new NpgsqlParameter("type", row["WD_TYPE"] == DBNull.Value ? 0 : row["WD_TYPE"]));
                    }
                    tx.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                errInfo = ex.Message;
                return false;
            }
        }

        /// <summary>The rest weekdays of the shared calendar, WD_Day 1 = Monday ... 7 = Sunday.</summary>
        public static DataSet GetSysWeekDay(ref string errInfo)
        {
            return Db.Query("SYS_WEEKDAY", "select WD_Day from SYS_WEEKDAY", ref errInfo);
        }

        public static bool AddSysWeekDay(int day, ref string errInfo)
        {
            return Db.Run("insert into SYS_WEEKDAY (WD_Day) values (@day) on conflict do nothing", ref errInfo, new NpgsqlParameter("day", day));
        }

        public static bool DeleteSysWeekDay(int day, ref string errInfo)
        {
            return Db.Run("delete from SYS_WEEKDAY where WD_Day=@day", ref errInfo, new NpgsqlParameter("day", day));
        }
    }
}
