// Stand-in for the framework's signed-in user and per-user settings (AlvaVia.Windows.CoreRuntime).
// The sign-in service is not rebuilt: the user comes from the host's .config (UserID, UserName, LoginName).
using System;
using System.Configuration;
using AlvaVia.Framework;
using Npgsql;

namespace AlvaVia.Windows.CoreRuntime
{
    public static class CurrentUserInfo
    {
        public static int UserID
        {
            get { return Convert.ToInt32(ConfigurationManager.AppSettings["UserID"]); }
        }

        public static string UserName
        {
            get { return ConfigurationManager.AppSettings["UserName"]; }
        }

        public static string LoginName
        {
            get { return ConfigurationManager.AppSettings["LoginName"]; }
        }
    }

    /// <summary>Per-user settings of the signed-in user, in SYS_USERCONFIG.</summary>
    public static class SystemConfigInfo
    {
        public static string GetUserConfig(string key)
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                return Db.Execute(conn, null, "select ConfigValue from SYS_USERCONFIG where UserID=@user and ConfigKey=@key",
                    new NpgsqlParameter("user", CurrentUserInfo.UserID), new NpgsqlParameter("key", key)) as string;
            }
        }

        public static void SetUserConfig(string key, string value)
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                Db.Execute(conn, null, "insert into SYS_USERCONFIG (UserID, ConfigKey, ConfigValue) values (@user, @key, @value) " +
                    "on conflict (UserID, ConfigKey) do update set ConfigValue=excluded.ConfigValue",
                    new NpgsqlParameter("user", CurrentUserInfo.UserID), new NpgsqlParameter("key", key), new NpgsqlParameter("value", value));
            }
        }
    }
}
