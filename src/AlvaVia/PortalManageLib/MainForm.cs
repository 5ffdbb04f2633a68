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

        private TabControl tabMain;
        private TabPage pageWidgets;
        private TabPage pageRoles;
        private UCWidgets ucWidgets;
        private UCWidgetsInRoles ucWidgetsInRoles;
        private bool _RolesShown;

        public MainForm()
        {
            ucWidgets = new UCWidgets { Dock = DockStyle.Fill };
            ucWidgetsInRoles = new UCWidgetsInRoles { Dock = DockStyle.Fill };
            pageWidgets = new TabPage("栏目管理");
            pageWidgets.Controls.Add(ucWidgets);
            pageRoles = new TabPage("栏目权限");
            pageRoles.Controls.Add(ucWidgetsInRoles);
            tabMain = new TabControl { Dock = DockStyle.Fill };
            tabMain.TabPages.AddRange(new[] { pageWidgets, pageRoles });
            tabMain.SelectedIndexChanged += new EventHandler(tabMain_SelectedIndexChanged);
            Domain.Controls.Add(tabMain);
            labelText.Text = Text = "门户管理";
        }

        /// <summary>
        /// Each page loads itself when first shown; shown again, it reloads, so that widgets
        /// changed on the other page appear.
        /// </summary>
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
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
