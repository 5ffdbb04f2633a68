/*
 * Builds a master-detail screen for one business type once the form is shown. It reads the type's
 * data views and uses the first top-level view (empty PGUID, level 1) as the master list. Each
 * visible level-2 child of that view gets a tab page with its own list, in SortNum order. Both
 * master events store the same RelateArg in every tab's Tag but refresh only the selected tab.
 * Switching tabs refreshes the newly selected tab from its stored Tag, so unselected tabs catch up
 * only when they are opened.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AlvaVia.ClientModel;
using AlvaVia.Permission;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;
using AlvaVia.Windows.WinControl;
using DevExpress.XtraTab;

namespace AlvaVia.Windows.CSMasterDetail
{
    /// <summary>
    /// 主从表：业务类型的一级视图为主表，其下级视图各占一页，随主表当前行刷新。
    /// </summary>
    public class frmMasterDetail : EcaForm
    {
        /// <summary>
        /// Business type key; it selects the permissions, the biz model and every SubView built in
        /// frmMasterDetail_Shown.
        /// </summary>
        private readonly string _BizType;
        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        private XtraTabControl tabDetail;

        /// <summary>主表列表。</summary>
        public ucPublicList MasterDetail;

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
            this.splitContainer1 = new SplitContainer();
            this.MasterDetail = new ucPublicList();
            this.tabDetail = new XtraTabControl();
            this.Domain.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.splitContainer1);
            // 
            // labelText
            // 
            this.labelText.Text = "主从表";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.MasterDetail);
            this.splitContainer1.Panel2.Controls.Add(this.tabDetail);
            this.splitContainer1.TabIndex = 0;
            // 
            // MasterDetail
            // 
            this.MasterDetail.Dock = DockStyle.Fill;
            this.MasterDetail.Name = "MasterDetail";
            this.MasterDetail.TabIndex = 0;
            this.MasterDetail.OnMasterCurrRowChangedHander += new ucPublicList.MasterViewRelateHander(this.MasterDetail_OnMasterRelate);
            this.MasterDetail.OnMasterViewRelateHander += new ucPublicList.MasterViewRelateHander(this.MasterDetail_OnMasterRelate);
            // 
            // tabDetail
            // 
            this.tabDetail.Dock = DockStyle.Fill;
            this.tabDetail.Name = "tabDetail";
            this.tabDetail.TabIndex = 0;
            this.tabDetail.SelectedIndexChanged += new EventHandler(this.tabDetail_SelectedIndexChanged);
            // 
            // frmMasterDetail
            // 
            this.Name = "frmMasterDetail";
            this.Text = "主从表";
            this.Shown += new EventHandler(this.frmMasterDetail_Shown);
            this.Domain.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public frmMasterDetail(string bizType)
        {
            _BizType = bizType;
            InitializeComponent();
        }

        /// <summary>
        /// Set up once shown, when FunctionParam has been given: the child tabs first, so the
        /// master's first row already reaches them.
        /// </summary>
        private void frmMasterDetail_Shown(object sender, EventArgs e)
        {
            // Permissions are read once here and passed to the master list and to every child
            // list.
            DataTable permissions = AlvaViaPermission.GetPermissionDataTable(Convert.ToInt32(CurrentUserInfo.UserID), _BizType, SystemInfo.PermissionLastParameter);
            EcaBizModel bizModel = new WinControlCommon(_BizType).BizModel;
            DataTable views = bizModel.GetDataView();
            // If several top-level views match, only the first is used. If none match, nothing is
            // built and the form stays empty.
            DataRow[] masters = views.Select("PGUID='' AND DataViewLevel=1");
            if (masters.Length == 0)
            {
                SystemInfo.ShowMessageInfo(string.Format("业务类型<{0}>没有配置数据视图！", _BizType));
                return;
            }
            DataRow master = masters[0];
            // The master GUID goes straight into the filter text. Only children whose ViewVisible
            // is 0 or null get a tab; any other value is skipped.
            foreach (DataRow child in views.Select(string.Format("PGUID='{0}' AND DataViewLevel=2 AND (ViewVisible=0 OR ViewVisible IS NULL)", master["GUID"]), "SortNum"))
            {
                // Every child list shares the one bizModel instance with the master list.
                ucPublicList childView = new ucPublicList { Dock = DockStyle.Fill, BizModel = bizModel };
                // A child SubView carries the master's GUID and DATA_GUID as its parent keys; the
                // master's own SubView below passes empty strings in their place.
                childView.InitECAViewGrid(new SubView(_BizType, child["DATA_NAME"].ToString(), master["GUID"].ToString(), master["DATA_GUID"].ToString(),
                    child["GUID"].ToString(), child["DATA_GUID"].ToString()), permissions);
                XtraTabPage page = new XtraTabPage { Text = child["DATA_NAME"].ToString() };
                page.Controls.Add(childView);
                tabDetail.TabPages.Add(page);
            }
            MasterDetail.BizModel = bizModel;
            MasterDetail.InitECAViewGrid(new SubView(_BizType, master["DATA_NAME"].ToString(), "", "", master["GUID"].ToString(), master["DATA_GUID"].ToString()), permissions);
        }

        /// <summary>
        /// The row-change and relate events both land here. Giving every page the same arg means a
        /// tab selected later still refreshes against the latest master row.
        /// </summary>
        private void MasterDetail_OnMasterRelate(object sender, bool visible, RelateArg e)
        {
            foreach (XtraTabPage page in tabDetail.TabPages)
            {
                page.Tag = e;
            }
            ReflashSubView();
        }

        private void tabDetail_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReflashSubView();
        }

        /// <summary>The selected tab's list follows the master row its Tag holds.</summary>
        private void ReflashSubView()
        {
            // There is nothing to refresh when no tab is selected or the master has not yet raised
            // an event.
            XtraTabPage page = tabDetail.SelectedTab as XtraTabPage;
            RelateArg arg = page == null ? null : page.Tag as RelateArg;
            if (arg == null)
            {
                return;
            }
            // The list added in frmMasterDetail_Shown must stay the page's first control for this
            // cast to hold.
            ucPublicList childView = (ucPublicList)page.Controls[0];
            // A non-blank config error empties the child list and shows the message in place of
            // its data.
            if (arg.RelateConfigErrorMsg.Trim() == string.Empty)
            {
                childView.HideConfigMessageInfo();
                childView.ReflashData(arg.MasterCurrentDataRow);
            }
            else
            {
                childView.ClearViewData();
                childView.ShowConfigMessageInfo(arg.RelateConfigErrorMsg);
            }
        }
    }
}
