// Stand-in for the host shell's runtime (AlvaVia.Windows.CoreRuntime): the entry interface of a
// module, the MDI container the host registers and the framework's message boxes.
using System.Windows.Forms;

namespace AlvaVia.Windows.CoreRuntime
{
    public interface ILoadForm
    {
        void Load(int HasMDIForm, int ShowModel, int WindowState, string strBizType, string strParam);
    }

    public static class MdiContainer
    {
        /// <summary>The host's MDI main window; the host sets it before it loads a module.</summary>
        public static Form MdiParent { get; set; }

        public static void SetMdiChildForm(Form frm)
        {
            frm.MdiParent = MdiParent;
            frm.Show();
        }

        public static void CloseAllMdiChildForm()
        {
            foreach (Form child in MdiParent.MdiChildren)
            {
                child.Close();
            }
        }
    }

    public static class SystemInfo
    {
        private static System.Data.DataSet _UserModule;

        /// <summary>The signed-in user's navigation modules (SYS_BIZNAV through SYS_USERNAV).</summary>
        public static System.Data.DataSet s_UserModule
        {
            get
            {
                if (_UserModule == null)
                {
                    string err = null;
                    _UserModule = AlvaVia.Framework.Db.Query("UserModule", "select n.* from SYS_BIZNAV n join SYS_USERNAV u on u.BizNavId=n.BizNavId where u.UserID=@user",
                        ref err, new Npgsql.NpgsqlParameter("user", CurrentUserInfo.UserID));
                }
                return _UserModule;
            }
        }

        /// <summary>The shell's workflow is not here: the task it was given is shown.</summary>
        public static void OpenWorkflowTask(string taskGuid, bool isModal)
        {
            ShowMessageInfo("工作流任务：" + taskGuid);
        }

        /// <summary>The last argument of the permission query; the stand-in's host sets none.</summary>
        public static string PermissionLastParameter = string.Empty;

        /// <summary>The value of key in a "Key=Value;..." parameter; null when absent.</summary>
        public static string GetParamValue(string param, string key)
        {
            foreach (string pair in (param ?? string.Empty).Split(';'))
            {
                string[] kv = pair.Split(new[] { '=' }, 2);
                if (kv.Length == 2 && kv[0].Trim().Equals(key, System.StringComparison.OrdinalIgnoreCase)) return kv[1].Trim();
            }
            return null;
        }

        public static void ReleaseMemory()
        {
            System.GC.Collect();
        }

        public static void ShowMessageInfo(string message)
        {
            MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowQuestionBox(string message)
        {
            return ShowQuestionBox(message, true);
        }

        /// <summary>Yes/No question; defaultYes chooses which button has the focus.</summary>
        public static DialogResult ShowQuestionBox(string message, bool defaultYes)
        {
            return MessageBox.Show(message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                defaultYes ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2);
        }
    }
}
