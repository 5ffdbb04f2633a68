// Stand-in for the framework's portal service (AlvaVia.Framework.RenteviaPortal) on PostgreSQL,
// its client settings (RenteviaConfig, AlvaViaConfiguration: the host's .config) and the model
// runtime's entry (AlvaVia.Windows.Model.CoreRuntime).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AlvaVia.Types;
using Npgsql;

namespace AlvaVia.Types
{
    public enum ConnectionMode { Lan, Net }
}

namespace AlvaVia.Framework
{
    public static class RenteviaConfig
    {
        /// <summary>A client setting of the host's .config; null when unset.</summary>
        public static string GetClientValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }

    public static class AlvaViaConfiguration
    {
        public static ConnectionMode ConnectionMode
        {
            get { return RenteviaConfig.GetClientValue("ConnectionMode") == "Net" ? ConnectionMode.Net : ConnectionMode.Lan; }
        }
    }

    /// <summary>
    /// Widgets of a portal data source (RP_WIDGET, with the users' instance state in
    /// RP_WIDGETINSTANCE), roles (RP_ROLE), grants (RP_WIDGETROLE) and role templates (RP_ROLETEMPLATE).
    /// </summary>
    public static class RenteviaPortal
    {
        private static bool Run(ref string errMsg, string sql, params NpgsqlParameter[] args) { return Db.Run(sql, ref errMsg, args); }

        private static NpgsqlParameter P(string name, object value) { return new NpgsqlParameter(name, value ?? DBNull.Value); }

        /// <summary>The data source's widgets in their order.</summary>
        public static DataSet GetRenteviaPortalWidgets(string dataSourceGuid, ref string errMessage)
        {
            return Db.Query("Table", "select ID, Name, Url, Icon, DefaultState, OrderNo from RP_WIDGET where DataSourceGuid=@ds order by OrderNo, ID", ref errMessage, P("ds", dataSourceGuid));
        }

        public static DataSet GetRenteviaPortalWidget(string dataSourceGuid, int widgetID, ref string errMsg)
        {
            return Db.Query("Table", "select ID, Name, Url, Icon, DefaultState, OrderNo from RP_WIDGET where DataSourceGuid=@ds and ID=@id", ref errMsg, P("ds", dataSourceGuid), P("id", widgetID));
        }

        public static DataSet GetRenteviaPortalWidgetNames(string dataSourceGuid, ref string errMsg)
        {
            return Db.Query("Table", "select ID, Name from RP_WIDGET where DataSourceGuid=@ds order by OrderNo, ID", ref errMsg, P("ds", dataSourceGuid));
        }

        /// <summary>A new widget at the end of the data source's order.</summary>
        public static bool AddRenteviaPortalWidget(string dataSourceGuid, string name, string url, string icon, string defaultState, ref string errMsg)
        {
            return Run(ref errMsg, "insert into RP_WIDGET (DataSourceGuid, Name, Url, Icon, DefaultState, OrderNo) " +
                "select @ds, @name, @url, @icon, @state, coalesce(max(OrderNo) + 1, 0) from RP_WIDGET where DataSourceGuid=@ds",
                P("ds", dataSourceGuid), P("name", name), P("url", url), P("icon", icon), P("state", defaultState));
        }

        public static bool UpdateRenteviaPortalWidget(string dataSourceGuid, int widgetID, string name, string url, string icon, string defaultState, ref string errMsg)
        {
            return Run(ref errMsg, "update RP_WIDGET set Name=@name, Url=@url, Icon=@icon, DefaultState=@state where DataSourceGuid=@ds and ID=@id",
                P("ds", dataSourceGuid), P("id", widgetID), P("name", name), P("url", url), P("icon", icon), P("state", defaultState));
        }

        /// <summary>Deletes the listed widgets ("-1,5,9": -1 is no widget) with their grants and state.</summary>
        public static bool DeleteRenteviaPortalWidget(string dataSourceGuid, string widgetIDs, ref string errMessage)
        {
            int[] ids = widgetIDs.Split(',').Select(id => Convert.ToInt32(id)).Where(id => id != -1).ToArray();
            return Run(ref errMessage, "delete from RP_WIDGETROLE where WidgetID = any(@ids) and WidgetID in (select ID from RP_WIDGET where DataSourceGuid=@ds); " +
                "delete from RP_WIDGETINSTANCE where WidgetID = any(@ids) and WidgetID in (select ID from RP_WIDGET where DataSourceGuid=@ds); " +
                "delete from RP_WIDGET where ID = any(@ids) and DataSourceGuid=@ds", P("ids", ids), P("ds", dataSourceGuid));
        }

        /// <summary>Drops the users' saved state of the widgets, so each starts again from its DefaultState.</summary>
        public static bool ResetRenteviaPortalWidgetInstanceState(string dataSourceGuid, List<int> widgetIDs, ref string msg)
        {
            return Run(ref msg, "delete from RP_WIDGETINSTANCE where WidgetID = any(@ids) and WidgetID in (select ID from RP_WIDGET where DataSourceGuid=@ds)",
                P("ids", widgetIDs.ToArray()), P("ds", dataSourceGuid));
        }

        /// <summary>orderTable: WID and OrderNo per widget.</summary>
        public static bool SetRenteviaPortalWidgetOrderNo(string dataSourceGuid, DataTable orderTable, out string msg)
        {
            msg = null;
            try
            {
                using (NpgsqlConnection conn = Db.Open())
                using (NpgsqlTransaction tx = conn.BeginTransaction())
                {
                    foreach (DataRow row in orderTable.Rows)
                    {
                        Db.Execute(conn, tx, "update RP_WIDGET set OrderNo=@no where ID=@id and DataSourceGuid=@ds",
                            P("no", Convert.ToInt32(row["OrderNo"])), P("id", Convert.ToInt32(row["WID"])), P("ds", dataSourceGuid));
                    }
                    tx.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return false;
            }
        }

        public static DataSet GetRenteviaRoles(ref string errMsg)
        {
            return Db.Query("Table", "select RoleID, Role_Name, relationid, pRelationid from RP_ROLE order by relationid", ref errMsg);
        }

        public static DataSet GetRenteviaPortalWidgetsPermission(ref string errMsg)
        {
            return Db.Query("Table", "select RoleID, WidgetID from RP_WIDGETROLE order by RoleID, WidgetID", ref errMsg);
        }

        public static bool SaveRenteviaPortalWidgetsPermission(List<int> widgetIDs, int roleID, ref string errMsg)
        {
            return Run(ref errMsg, "insert into RP_WIDGETROLE (RoleID, WidgetID) select @role, unnest(@ids) on conflict do nothing",
                P("role", roleID), P("ids", widgetIDs.ToArray()));
        }

        public static bool DeleteRenteviaPortalWidgetsPermission(int widgetID, int roleID, ref string errMsg)
        {
            return Run(ref errMsg, "delete from RP_WIDGETROLE where WidgetID=@widget and RoleID=@role", P("widget", widgetID), P("role", roleID));
        }

        public static DataSet GetWidgetRoleTemplate(ref string errMsg)
        {
            return Db.Query("Table", "select RoleID, TemplateName, Priority from RP_ROLETEMPLATE", ref errMsg);
        }

        /// <summary>Sets or replaces the role's one template.</summary>
        public static bool SaveWidgetRoleTemplate(int roleID, string templateName, int priority, ref string errMsg)
        {
            return Run(ref errMsg, "insert into RP_ROLETEMPLATE (RoleID, TemplateName, Priority) values (@role, @name, @priority) " +
                "on conflict (RoleID) do update set TemplateName=excluded.TemplateName, Priority=excluded.Priority",
                P("role", roleID), P("name", templateName), P("priority", priority));
        }

        public static bool DeleteWidgetRoleTemplate(int roleID, ref string errMsg)
        {
            return Run(ref errMsg, "delete from RP_ROLETEMPLATE where RoleID=@role", P("role", roleID));
        }

        /// <summary>
        /// Records a request of the user to edit the role's template in the web portal and returns
        /// its token (hex, safe in a URL).
        /// </summary>
        public static string CreateRenteviaPortalRequestFlg(int userID, string userName, string loginName, int roleID, string templateName)
        {
            string flg = Guid.NewGuid().ToString("N");
            using (NpgsqlConnection conn = Db.Open())
            {
                Db.Execute(conn, null, "insert into RP_REQUEST (Flg, UserID, LoginName, RoleID, TemplateName) values (@flg, @user, @login, @role, @name)",
                    P("flg", flg), P("user", userID), P("login", loginName), P("role", roleID), P("name", templateName));
            }
            return flg;
        }
    }
}

namespace AlvaVia.Windows.Model.CoreRuntime
{
    /// <summary>What the model runtime knows of the model a module is opened for.</summary>
    public class ModelInfo
    {
    }

    public interface ILoadForm
    {
        void Load(ModelInfo objModelInfo);
    }

    public static class MdiContainer
    {
        public static void SetMdiChildForm(Form frm)
        {
            AlvaVia.Windows.CoreRuntime.MdiContainer.SetMdiChildForm(frm);
        }
    }
}
