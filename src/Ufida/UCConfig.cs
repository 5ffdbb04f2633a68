/*
 * Edits two per-user settings for the Ufida export. The constructor loads Ufida_Location and
 * Ufida_DeleteXml through SystemConfigInfo into the controls. Save writes both back: the path
 * trimmed, and the flag as "1" or "0".
 */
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
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txtLocation;
        private Button btnBrowse;
        private CheckBox cbDeleteXml;
        private Button btnSave;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtLocation = new TextBox();
            this.btnBrowse = new Button();
            this.cbDeleteXml = new CheckBox();
            this.btnSave = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(16, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "导出目录：";
            // 
            // txtLocation
            // 
            this.txtLocation.Location = new Point(100, 16);
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.Size = new Size(300, 21);
            this.txtLocation.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new Point(405, 15);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(30, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // cbDeleteXml
            // 
            this.cbDeleteXml.AutoSize = true;
            this.cbDeleteXml.Location = new Point(100, 48);
            this.cbDeleteXml.Name = "cbDeleteXml";
            this.cbDeleteXml.Size = new Size(168, 16);
            this.cbDeleteXml.TabIndex = 3;
            this.cbDeleteXml.Text = "手工上报成功后删除XML文件";
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(100, 80);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "保存";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // UCConfig
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtLocation);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.cbDeleteXml);
            this.Controls.Add(this.btnSave);
            this.Name = "UCConfig";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public UCConfig()
        {
            InitializeComponent();
            txtLocation.Text = SystemConfigInfo.GetUserConfig("Ufida_Location");
            // Any stored value other than "0", including an empty one, checks the box, so it
            // starts checked until "0" has been saved.
            cbDeleteXml.Checked = SystemConfigInfo.GetUserConfig("Ufida_DeleteXml") != "0";
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current text. Cancelling it leaves the text unchanged.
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
            // The path is stored as entered, without checking that the folder exists.
            SystemConfigInfo.SetUserConfig("Ufida_Location", txtLocation.Text.Trim());
            SystemConfigInfo.SetUserConfig("Ufida_DeleteXml", cbDeleteXml.Checked ? "1" : "0");
            SystemInfo.ShowMessageInfo("保存成功！");
        }
    }
}
