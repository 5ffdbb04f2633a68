// Stand-in for the framework's desktop service (AlvaVia.Windows.Service.DesktopService, on
// PostgreSQL), the shell's navigation (AlvaVia.Windows.Startup: ucNavigation, FuncInfo), the
// utilities that hand work to the shell (AlvaVia.WinExt.RenteviaUtility), button rules
// (ConfigButtonNode) and the error log (AlvaVia.Common.ExceptionLog). The shell's parts are plain:
// a navigation function opens its module through the module's LoadForm, as the host registers.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlvaVia.ClientModel;
using AlvaVia.DataView;
using AlvaVia.Framework;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.FormRun;
using AlvaVia.Windows.Startup;
using Npgsql;

namespace mshtml
{
    /// <summary>Stand-in for the browser's COM document library: the members the modules read.</summary>
    public interface IHTMLElement
    {
        string outerHTML { get; }
        string innerHTML { get; }
    }

    public interface IHTMLDocument3
    {
        IHTMLElement documentElement { get; }
    }
}

namespace AxSHDocVw
{
    /// <summary>Stand-in for the browser ActiveX wrapper: it keeps the address it is sent to.</summary>
    public class AxWebBrowser : System.Windows.Forms.Control, System.ComponentModel.ISupportInitialize
    {
        public System.Windows.Forms.AxHost.State OcxState { get; set; }
        public string LocationURL { get; private set; }
        /// <summary>Raised by the page's window.close; no page runs here.</summary>
        public event DWebBrowserEvents2_WindowClosingEventHandler WindowClosing;
        /// <summary>Raised by a link that opens a new window; no page runs here.</summary>
        public event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;

        public void Navigate(string url) { LocationURL = url; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class DWebBrowserEvents2_WindowClosingEvent
    {
        public bool cancel;
    }

    public delegate void DWebBrowserEvents2_WindowClosingEventHandler(object sender, DWebBrowserEvents2_WindowClosingEvent e);

    public class DWebBrowserEvents2_NewWindow3Event
    {
        public bool cancel;
        public string bstrUrl;
    }

    public delegate void DWebBrowserEvents2_NewWindow3EventHandler(object sender, DWebBrowserEvents2_NewWindow3Event e);
}

namespace EcaPLFa.GroupPlugIn
{
    /// <summary>The framework's modeless progress prompt.</summary>
    public class frmProcessPrompt : System.Windows.Forms.Form
    {
        private readonly System.Windows.Forms.ProgressBar _Progress = new System.Windows.Forms.ProgressBar { Dock = System.Windows.Forms.DockStyle.Bottom };

        public frmProcessPrompt()
        {
            Controls.Add(_Progress);
            ClientSize = new System.Drawing.Size(300, 40);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
        }

        public void EcaShowProcessPrompt(string caption, int max)
        {
            Text = caption;
            _Progress.Maximum = Math.Max(max, 1);
            _Progress.Value = 0;
            Show();
        }

        public void EcaSetProcessValue(int value) { _Progress.Value = Math.Min(value, _Progress.Maximum); }

        public void EcaHideProcessPrompt() { Hide(); }
    }
}

namespace AlvaVia.Common
{
    public static class EcaConfig
    {
        /// <summary>A client setting of the host's .config (the same as RenteviaConfig's); null when unset.</summary>
        public static string GetClientValue(string key)
        {
            return AlvaVia.Framework.RenteviaConfig.GetClientValue(key);
        }
    }

    public static class ExceptionLog
    {
        /// <summary>Appends the exception to ExceptionLog.txt beside the program.</summary>
        public static void Write(Exception ex)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExceptionLog.txt"), DateTime.Now + " " + ex + Environment.NewLine);
        }
    }
}

namespace AlvaVia.Windows.Startup
{
    /// <summary>A navigation function: the module it runs (NavExecCOMGUID), its biz type and parameter.</summary>
    public class FuncInfo
    {
        public FuncInfo(string navExecComGuid, string bizTypeGuid)
        {
            NavExecCOMGUID = navExecComGuid;
            BizTypeGuid = bizTypeGuid;
        }

        public string NavExecCOMGUID { get; private set; }
        public string BizTypeGuid { get; private set; }
        public string WinParam { get; set; }
        public string PageName { get; set; }
        public int ShowModel { get; set; }
        public string BizNav_Id { get; set; }

        public FuncInfo Copy()
        {
            return (FuncInfo)MemberwiseClone();
        }
    }

    /// <summary>The shell's navigation; the host sets the instance with the way it opens a module.</summary>
    public class ucNavigation
    {
        public static ucNavigation s_Instance;
        private readonly Action<string, string, string> _OpenModule;

        public ucNavigation(Action<string, string, string> openModule)
        {
            _OpenModule = openModule;
        }

        /// <summary>Runs the function: opens its module with its biz type and parameter.</summary>
        public void AfterFunctionSelectedHander(object sender, string text, FuncInfo info)
        {
            _OpenModule(info.NavExecCOMGUID, info.BizTypeGuid, info.WinParam);
        }
    }
}

namespace AlvaVia.WinExt
{
    public enum RenteviaFormType { Add, Edit, View }

    public static class RenteviaUtility
    {
        /// <summary>Opens the navigation module (SYS_BIZNAV.biznav_guid) through the shell's navigation.</summary>
        public static void OpenNavModule(string bizNavGuid)
        {
            DataRow nav = SystemInfo.s_UserModule.Tables[0].Select(string.Format("biznav_guid='{0}'", bizNavGuid.Replace("'", "''")))[0];
            FuncInfo info = new FuncInfo(Convert.ToString(nav["NavExecCOMGUID"]), Convert.ToString(nav["BizType_Guid"]));
            info.WinParam = Convert.ToString(nav["NavExecInfGUID"]);
            ucNavigation.s_Instance.AfterFunctionSelectedHander(null, Convert.ToString(nav["NavName"]), info);
        }

        /// <summary>Shows the record in the model-driven form of its view, editable or read-only.</summary>
        public static void LoadRenteviaForm(bool isModal, RenteviaFormType formType, string bizGuid, string viewGuid, string dataGuid, string formGuid, DataRow dataRow)
        {
            AlvaViaDataView view = new AlvaViaDataView(dataGuid);
            view.Tables.Add(dataRow.Table.Clone());
            view.Tables[0].ImportRow(dataRow);
            EcaRunForm form = formType == RenteviaFormType.View ? (EcaRunForm)new frmECAViewForm(null, formGuid, view, 0) : new frmECAEditForm(null, formGuid, view, 0);
            using (FormContainer container = new FormContainer { BizTypeGuid = bizGuid, ViewInstanceGuid = viewGuid })
            {
                container.AddFormControl(form);
                container.ShowDialog();
            }
        }
    }
}

namespace AlvaVia.Windows.WinControl
{
    /// <summary>A button's context rule for a view (SYS_BUTTONRULE: a condition on the record); none = enabled.</summary>
    public class ConfigButtonNode
    {
        private readonly string _Rule;

        public ConfigButtonNode(string startupPath, string viewGuid, string buttonName)
        {
            using (NpgsqlConnection conn = Db.Open())
            {
                _Rule = Db.Execute(conn, null, "select EnableRule from SYS_BUTTONRULE where ViewGuid=@view and ButtonName=@button",
                    new NpgsqlParameter("view", viewGuid), new NpgsqlParameter("button", buttonName)) as string;
            }
        }

        public bool CheckEnable(DataRow row, string defaultRowSet)
        {
            if (string.IsNullOrEmpty(_Rule)) return true;
            DataTable one = row.Table.Clone();
            one.ImportRow(row);
            return one.Select(_Rule).Length > 0;
        }
    }
}

namespace AlvaVia.Windows.Service
{
    /// <summary>
    /// The desktop's data: common shortcuts (SYS_COMMONMODULE), a user's shortcuts
    /// (SYS_DESKTOPMODULE) and followed items (SYS_DESKTOPDATA: Type 数据/事务/项目 with their
    /// Arguments XML).
    /// </summary>
    public static class DesktopService
    {
        private static DataSet Query(string sql, params NpgsqlParameter[] args)
        {
            string err = null;
            DataSet ds = Db.Query("Table", sql, ref err, args);
            if (ds == null) throw new InvalidOperationException(err);
            return ds;
        }

        public static DataSet GetCommonlyModules()
        {
            return Query("select n.biznav_guid, n.navname, n.imgid from SYS_COMMONMODULE c join SYS_BIZNAV n on n.biznav_guid=c.biznav_guid order by c.SortNum");
        }

        public static DataSet GetDesktopModules(int userId)
        {
            return Query("select d.biznavid, d.biznav_guid, d.navname, n.imgid from SYS_DESKTOPMODULE d join SYS_BIZNAV n on n.biznav_guid=d.biznav_guid " +
                "where d.UserID=@user order by d.biznavid", new NpgsqlParameter("user", userId));
        }

        public static bool UpdateModuleName(int biznavid, int userId, string newName, ref string msg)
        {
            return Db.Run("update SYS_DESKTOPMODULE set navname=@name where biznavid=@id and UserID=@user", ref msg,
                new NpgsqlParameter("name", newName), new NpgsqlParameter("id", biznavid), new NpgsqlParameter("user", userId));
        }

        public static bool DeleteDesktopModules(List<int> biznavids, int userId, ref string msg)
        {
            return Db.Run("delete from SYS_DESKTOPMODULE where biznavid = any(@ids) and UserID=@user", ref msg,
                new NpgsqlParameter("ids", biznavids.ToArray()), new NpgsqlParameter("user", userId));
        }

        public static DataSet GetUserDesktopData(int userId)
        {
            return Query("select ID, Type, NAME, DATAFROM, ADDTIME from SYS_DESKTOPDATA where UserID=@user order by ADDTIME", new NpgsqlParameter("user", userId));
        }

        public static DataSet GetDesktopData(int id)
        {
            return Query("select ID, Arguments from SYS_DESKTOPDATA where ID=@id", new NpgsqlParameter("id", id));
        }

        public static bool UpdateDesktopData(int id, string newName, ref string msg)
        {
            return Db.Run("update SYS_DESKTOPDATA set NAME=@name where ID=@id", ref msg, new NpgsqlParameter("name", newName), new NpgsqlParameter("id", id));
        }

        public static bool DeleteDesktopData(List<int> ids, ref string msg)
        {
            return Db.Run("delete from SYS_DESKTOPDATA where ID = any(@ids)", ref msg, new NpgsqlParameter("ids", ids.ToArray()));
        }
    }
}

namespace AlvaVia.ClientModel
{
    public class RenteviaDataViewModel : EcaDataViewModel
    {
        public RenteviaDataViewModel(string dataViewGuid) : base(dataViewGuid) { }
    }

    public class RenteviaBizModel : EcaBizModel
    {
        public RenteviaBizModel(string bizType, string modelFilePath) : base(bizType, modelFilePath) { }
    }
}
