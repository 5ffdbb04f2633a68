using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaVia.Windows.CoreRuntime;

namespace Ufida
{
    /// <summary>
    /// 设置：当前用户的导出目录(Ufida_Location)和手工上报后是否删除XML文件(Ufida_DeleteXml)。
    /// </summary>
    public class UCConfig : UserControl
    {
        private TextBox txtLocation;
        private Button btnBrowse;
        private CheckBox cbDeleteXml;
        private Button btnSave;

        public UCConfig()
        {
            txtLocation = new TextBox { Name = "txtLocation", Location = new Point(100, 16), Width = 300 };
            btnBrowse = new Button { Name = "btnBrowse", Text = "...", Location = new Point(405, 15), Width = 30 };
            cbDeleteXml = new CheckBox { Name = "cbDeleteXml", Text = "手工上报成功后删除XML文件", Location = new Point(100, 48), AutoSize = true };
            btnSave = new Button { Name = "btnSave", Text = "保存", Location = new Point(100, 80) };
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            btnSave.Click += new EventHandler(btnSave_Click);
            Controls.AddRange(new Control[] { new Label { Text = "导出目录：", Location = new Point(16, 20), AutoSize = true },
                txtLocation, btnBrowse, cbDeleteXml, btnSave });
            txtLocation.Text = SystemConfigInfo.GetUserConfig("Ufida_Location");
            cbDeleteXml.Checked = SystemConfigInfo.GetUserConfig("Ufida_DeleteXml") != "0";
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog { SelectedPath = txtLocation.Text })
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    txtLocation.Text = dlg.SelectedPath;
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SystemConfigInfo.SetUserConfig("Ufida_Location", txtLocation.Text.Trim());
            SystemConfigInfo.SetUserConfig("Ufida_DeleteXml", cbDeleteXml.Checked ? "1" : "0");
            SystemInfo.ShowMessageInfo("保存成功！");
        }
    }
}
