// Stand-in for the Epdm program (epdm.exe): the bridge the Epdm module calls by reflection. It
// logs in with the given settings, shows its registration window and opens a module's window as
// an MDI child of the host.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Epdm
{
    public class OutBridge
    {
        /// <summary>The user logged in, null before a login.</summary>
        public string UserName { get; private set; }

        public static void Main()
        {
            Application.Run(new Form { Text = "Epdm" });
        }

        /// <summary>Logs the user in; an empty connection string is refused with a message.</summary>
        public bool InitUserLogin(string dataType, string connString, string userName, string userPwd, out string message)
        {
            if (string.IsNullOrEmpty(connString))
            {
                message = "没有设置Epdm连接串。";
                return false;
            }
            UserName = userName;
            message = string.Empty;
            return true;
        }

        public void RegisterInfo()
        {
            using (Form form = new Form { Text = "Epdm注册信息", ClientSize = new Size(300, 80), StartPosition = FormStartPosition.CenterScreen })
            {
                form.Controls.Add(new Label { Text = "已注册用户：" + UserName, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
                form.ShowDialog();
            }
        }

        /// <summary>Opens the window of the module as an MDI child of the host's main window.</summary>
        public void ToolBoxItemClick(Form mdiParent, string moduleId)
        {
            Form form = new Form { Text = moduleId, MdiParent = mdiParent, WindowState = FormWindowState.Maximized };
            form.Controls.Add(new Label { Text = "Epdm模块：" + moduleId, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            form.Show();
        }
    }
}
