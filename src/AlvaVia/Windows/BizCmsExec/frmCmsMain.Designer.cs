namespace AlvaVia.Windows.BizCmsExec
{
    partial class frmCmsMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCmsMain));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.ucMainPublicList = new AlvaVia.Windows.WinControl.ucPublicList();
            this.tabMain = new DevExpress.XtraTab.XtraTabControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtnAddSub = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemFind = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNav = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripItemCms = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripListCms = new System.Windows.Forms.ToolStripMenuItem();
            this.Domain.SuspendLayout();
            this.PanelTitileICO.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelFooter
            // 
            this.PanelFooter.Size = new System.Drawing.Size(597, 0);
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.splitContainer1);
            this.Domain.Size = new System.Drawing.Size(1014, 636);
            // 
            // labelText
            // 
            this.labelText.Size = new System.Drawing.Size(976, 24);
            this.labelText.Text = "Form1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeList1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1014, 636);
            this.splitContainer1.SplitterDistance = 174;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeList1
            // 
            this.treeList1.Appearance.EvenRow.BackColor = System.Drawing.Color.PowderBlue;
            this.treeList1.Appearance.EvenRow.Options.UseBackColor = true;
            this.treeList1.Appearance.FocusedRow.BackColor = System.Drawing.Color.RoyalBlue;
            this.treeList1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Location = new System.Drawing.Point(0, 0);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.OptionsSelection.InvertSelection = true;
            this.treeList1.OptionsSelection.MultiSelect = true;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.RootValue = -1;
            this.treeList1.SelectImageList = this.imageList1;
            this.treeList1.Size = new System.Drawing.Size(174, 636);
            this.treeList1.TabIndex = 1;
            this.treeList1.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.treeList1_GetSelectImage);
            this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            this.treeList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "contract.ico");
            this.imageList1.Images.SetKeyName(1, "Expand.ico");
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.webBrowser1);
            this.splitContainer2.Panel1.Controls.Add(this.ucMainPublicList);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.tabMain);
            this.splitContainer2.Panel2Collapsed = true;
            this.splitContainer2.Size = new System.Drawing.Size(836, 636);
            this.splitContainer2.SplitterDistance = 394;
            this.splitContainer2.TabIndex = 0;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(836, 636);
            this.webBrowser1.TabIndex = 2;
            this.webBrowser1.Visible = false;
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // ucMainPublicList
            // 
            this.ucMainPublicList.BizModel = null;
            this.ucMainPublicList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucMainPublicList.FunctionParam = null;
            this.ucMainPublicList.GridFormVisible = "0";
            this.ucMainPublicList.Location = new System.Drawing.Point(0, 0);
            this.ucMainPublicList.Name = "ucMainPublicList";
            this.ucMainPublicList.ShowButtons = null;
            this.ucMainPublicList.Size = new System.Drawing.Size(836, 636);
            this.ucMainPublicList.TabIndex = 1;
            this.ucMainPublicList.ViewType = null;
            this.ucMainPublicList.OnMasterCurrRowChangedHander += new AlvaVia.Windows.WinControl.ucPublicList.MasterViewRelateHander(this.ucMainPublicList_OnMasterCurrRowChangedHander);
            this.ucMainPublicList.AfterDelete2 += new AlvaVia.Windows.WinControl.ucPublicList.AfterDeleteEventHandler(this.ucMainPublicList_OnListAfterDelete);
            this.ucMainPublicList.OnMasterViewRelateHander += new AlvaVia.Windows.WinControl.ucPublicList.MasterViewRelateHander(this.ucMainPublicList_OnMasterViewRelateHander);
            // 
            // tabMain
            // 
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.Size = new System.Drawing.Size(150, 46);
            this.tabMain.TabIndex = 1;
            this.tabMain.Text = "xtraTabControl1";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAdd,
            this.toolBtnAddSub,
            this.ToolStripMenuItemEdit,
            this.ToolStripMenuItemDelete,
            this.ToolStripMenuItemView,
            this.toolStripSeparator1,
            this.ToolStripMenuItemFind,
            this.btnNav,
            this.toolStripItemCms,
            this.toolStripListCms});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 208);
            // 
            // ToolStripMenuItemAdd
            // 
            this.ToolStripMenuItemAdd.Image = global::AlvaVia.Win.Normal.Properties.Resources.添加;
            this.ToolStripMenuItemAdd.Name = "ToolStripMenuItemAdd";
            this.ToolStripMenuItemAdd.Size = new System.Drawing.Size(124, 22);
            this.ToolStripMenuItemAdd.Text = "添加栏目";
            this.ToolStripMenuItemAdd.Click += new System.EventHandler(this.ToolStripMenuItemAdd_Click);
            // 
            // toolBtnAddSub
            // 
            this.toolBtnAddSub.Image = global::AlvaVia.Win.Normal.Properties.Resources.添加1;
            this.toolBtnAddSub.Name = "toolBtnAddSub";
            this.toolBtnAddSub.Size = new System.Drawing.Size(124, 22);
            this.toolBtnAddSub.Text = "添加子栏目";
            this.toolBtnAddSub.Click += new System.EventHandler(this.toolBtnAddSub_Click);
            // 
            // ToolStripMenuItemEdit
            // 
            this.ToolStripMenuItemEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ToolStripMenuItemEdit.Image = global::AlvaVia.Win.Normal.Properties.Resources.修改;
            this.ToolStripMenuItemEdit.Name = "ToolStripMenuItemEdit";
            this.ToolStripMenuItemEdit.Size = new System.Drawing.Size(124, 22);
            this.ToolStripMenuItemEdit.Text = "修改栏目";
            this.ToolStripMenuItemEdit.Click += new System.EventHandler(this.ToolStripMenuItemEdit_Click);
            // 
            // ToolStripMenuItemDelete
            // 
            this.ToolStripMenuItemDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolStripMenuItemDelete.Image = global::AlvaVia.Win.Normal.Properties.Resources.删除;
            this.ToolStripMenuItemDelete.Name = "ToolStripMenuItemDelete";
            this.ToolStripMenuItemDelete.Size = new System.Drawing.Size(124, 22);
            this.ToolStripMenuItemDelete.Text = "删除栏目";
            this.ToolStripMenuItemDelete.Click += new System.EventHandler(this.ToolStripMenuItemDelete_Click);
            // 
            // ToolStripMenuItemView
            // 
            this.ToolStripMenuItemView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ToolStripMenuItemView.Image = global::AlvaVia.Win.Normal.Properties.Resources.查看;
            this.ToolStripMenuItemView.Name = "ToolStripMenuItemView";
            this.ToolStripMenuItemView.Size = new System.Drawing.Size(124, 22);
            this.ToolStripMenuItemView.Text = "查看栏目";
            this.ToolStripMenuItemView.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(121, 6);
            // 
            // ToolStripMenuItemFind
            // 
            this.ToolStripMenuItemFind.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ToolStripMenuItemFind.Image = global::AlvaVia.Win.Normal.Properties.Resources.Find;
            this.ToolStripMenuItemFind.Name = "ToolStripMenuItemFind";
            this.ToolStripMenuItemFind.Size = new System.Drawing.Size(124, 22);
            this.ToolStripMenuItemFind.Text = "查找";
            this.ToolStripMenuItemFind.Visible = false;
            this.ToolStripMenuItemFind.Click += new System.EventHandler(this.ToolStripMenuItemFind_Click);
            // 
            // btnNav
            // 
            this.btnNav.Name = "btnNav";
            this.btnNav.Size = new System.Drawing.Size(124, 22);
            this.btnNav.Text = "生成导航";
            this.btnNav.Click += new System.EventHandler(this.btnNav_Click);
            // 
            // toolStripItemCms
            // 
            this.toolStripItemCms.Name = "toolStripItemCms";
            this.toolStripItemCms.Size = new System.Drawing.Size(152, 22);
            this.toolStripItemCms.Text = "重生发布";
            this.toolStripItemCms.Click += new System.EventHandler(this.toolStripItemCms_Click);
            // 
            // toolStripListCms
            // 
            this.toolStripListCms.Name = "toolStripListCms";
            this.toolStripListCms.Size = new System.Drawing.Size(152, 22);
            this.toolStripListCms.Text = "发布列表";
            this.toolStripListCms.Click += new System.EventHandler(this.toolStripListCms_Click);
            // 
            // frmCmsMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 665);
            this.Name = "frmCmsMain";
            this.Text = "Form1";
            this.Controls.SetChildIndex(this.PanelFooter, 0);
            this.Controls.SetChildIndex(this.Domain, 0);
            this.Domain.ResumeLayout(false);
            this.PanelTitileICO.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAdd;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemEdit;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelete;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemView;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFind;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private AlvaVia.Windows.WinControl.ucPublicList ucMainPublicList;
        private DevExpress.XtraTab.XtraTabControl tabMain;
        private System.Windows.Forms.ToolStripMenuItem btnNav;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.ToolStripMenuItem toolBtnAddSub;
        private System.Windows.Forms.ToolStripMenuItem toolStripItemCms;
        private System.Windows.Forms.ToolStripMenuItem toolStripListCms;
    }
}
