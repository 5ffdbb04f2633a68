/*
 * Main portal management form with a widgets tab and a role-permission tab, each hosting one user
 * control; switching tabs refreshes the control on the page just selected, and the data source
 * guid is read once from client settings for all dialogs.
 */
using System;
using System.Windows.Forms;
using AlvaVia.Framework;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.PortalManageLib
{
    /// <summary>
    /// 门户管理：栏目管理和栏目权限两页。
    /// </summary>
    public class MainForm : RenteviaForm
    {
        /// <summary>
        /// 门户数据源，来自客户端设置RenteviaPortalDataSourceGuid。
        /// </summary>
        internal static readonly string RenteviaPortalDataSourceGuid = RenteviaConfig.GetClientValue("RenteviaPortalDataSourceGuid");

        private System.ComponentModel.IContainer components = null;
        private TabControl tabMain;
        private TabPage pageWidgets;
        private TabPage pageRoles;
        private UCWidgets ucWidgets;
        private UCWidgetsInRoles ucWidgetsInRoles;
        /// <summary>
        /// Set the first time the roles page is selected; until then, selecting that page triggers
        /// no reload.
        /// </summary>
        private bool _RolesShown;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.tabMain = new TabControl();
            this.pageWidgets = new TabPage();
            this.ucWidgets = new UCWidgets();
            this.pageRoles = new TabPage();
            this.ucWidgetsInRoles = new UCWidgetsInRoles();
            this.Domain.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.pageWidgets.SuspendLayout();
            this.pageRoles.SuspendLayout();
            this.SuspendLayout();
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.tabMain);
            // 
            // labelText
            // 
            this.labelText.Text = "门户管理";
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.pageWidgets);
            this.tabMain.Controls.Add(this.pageRoles);
            this.tabMain.Dock = DockStyle.Fill;
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.TabIndex = 0;
            this.tabMain.SelectedIndexChanged += new EventHandler(this.tabMain_SelectedIndexChanged);
            // 
            // pageWidgets
            // 
            this.pageWidgets.Controls.Add(this.ucWidgets);
            this.pageWidgets.Name = "pageWidgets";
            this.pageWidgets.TabIndex = 0;
            this.pageWidgets.Text = "栏目管理";
            // 
            // ucWidgets
            // 
            this.ucWidgets.Dock = DockStyle.Fill;
            this.ucWidgets.Name = "ucWidgets";
            this.ucWidgets.TabIndex = 0;
            // 
            // pageRoles
            // 
            this.pageRoles.Controls.Add(this.ucWidgetsInRoles);
            this.pageRoles.Name = "pageRoles";
            this.pageRoles.TabIndex = 1;
            this.pageRoles.Text = "栏目权限";
            // 
            // ucWidgetsInRoles
            // 
            this.ucWidgetsInRoles.Dock = DockStyle.Fill;
            this.ucWidgetsInRoles.Name = "ucWidgetsInRoles";
            this.ucWidgetsInRoles.TabIndex = 0;
            // 
            // MainForm
            // 
            this.Name = "MainForm";
            this.Text = "门户管理";
            this.Domain.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.pageWidgets.ResumeLayout(false);
            this.pageRoles.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each page loads itself when first shown; shown again, it reloads, so that widgets
        /// changed on the other page appear.
        /// </summary>
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selection other than the roles page is the widgets page, which reloads every
            // time it is selected.
            if (tabMain.SelectedTab != pageRoles)
            {
                ucWidgets.ReflashData();
                return;
            }
            if (_RolesShown)
            {
                ucWidgetsInRoles.ReflashData();
            }
            _RolesShown = true;
        }
    }
}
