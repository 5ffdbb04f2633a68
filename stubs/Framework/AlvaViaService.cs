// Stand-in for the application server's service client (AlvaVia.RENTEVIAService), on PostgreSQL.
using System;
using AlvaVia.Framework;
using Npgsql;

namespace AlvaVia.RENTEVIAService
{
    public class AlvaViaService
    {
        /// <summary>The database server's date and time.</summary>
        public DateTime GetSystemDate()
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                return (DateTime)Db.Execute(conn, null, "select localtimestamp");
            }
        }

        /// <summary>Stores deptId as the home department of the staff member userId.</summary>
        public bool SetUserDeptID(int userId, int deptId, ref string reValue)
        {
            try
            {
                using (NpgsqlConnection conn = Db.Open())
                {
                    Db.Execute(conn, null, "update SYS_STAFFDEF set ST_DEPTID=@dept where ST_ID=@user",
                        new NpgsqlParameter("dept", deptId), new NpgsqlParameter("user", userId));
                    return true;
                }
            }
            catch (Exception ex)
            {
                reValue = ex.Message;
                return false;
            }
        }
    }
}
