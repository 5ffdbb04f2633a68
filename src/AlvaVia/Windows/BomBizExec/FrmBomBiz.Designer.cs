namespace AlvaVia.Windows.BomBizExec
{
    partial class FrmBomBiz
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ToolStripSeparator SeparatorView;
        private System.Windows.Forms.ToolStripButton btnPre;
        private System.Windows.Forms.ToolStripSeparator SeparatorRelate;
        private System.Windows.Forms.ToolStripButton btnCheckOut;
        private System.Windows.Forms.ToolStripButton btnCheckIn;
        private System.Windows.Forms.ToolStripButton btnCancelCheck;
        public System.Windows.Forms.ToolStripButton itemVersion;
        public System.Windows.Forms.ToolStripSeparator SeparatorTranstaion;
        private System.Windows.Forms.ToolStripDropDownButton itemWorkFlow;
        private System.Windows.Forms.ToolStripMenuItem itemAddWorkFlow;
        private System.Windows.Forms.ToolStripMenuItem itemViewWorkFlow;
        private System.Windows.Forms.ToolStripSeparator SeparatorReport;
        private System.Windows.Forms.ToolStripButton itemReport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripProgressBar DataGetProgress;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;

        public System.Windows.Forms.ToolStripButton itemRelate;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ImageList imgLit;
        private System.Windows.Forms.Panel plTree;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton btnAction;
        private System.Windows.Forms.ToolStripMenuItem 添加ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 修改ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem 定位iToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker backgroundDelete;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar2;

        internal AlvaVia.Windows.WinControl.ucECAViewTreeList ucECAViewTreelist;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmBomBiz));
            this.imgLit = new System.Windows.Forms.ImageList(this.components);
            this.SeparatorView = new System.Windows.Forms.ToolStripSeparator();
            this.SeparatorRelate = new System.Windows.Forms.ToolStripSeparator();
            this.SeparatorTranstaion = new System.Windows.Forms.ToolStripSeparator();
            this.itemWorkFlow = new System.Windows.Forms.ToolStripDropDownButton();
            this.itemAddWorkFlow = new System.Windows.Forms.ToolStripMenuItem();
            this.itemViewWorkFlow = new System.Windows.Forms.ToolStripMenuItem();
            this.SeparatorReport = new System.Windows.Forms.ToolStripSeparator();
            this.itemReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.DataGetProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.btnPre = new System.Windows.Forms.ToolStripButton();
            this.btnCheckOut = new System.Windows.Forms.ToolStripButton();
            this.btnCheckIn = new System.Windows.Forms.ToolStripButton();
            this.btnCancelCheck = new System.Windows.Forms.ToolStripButton();
            this.itemVersion = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.itemRelate = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAction = new System.Windows.Forms.ToolStripDropDownButton();
            this.添加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.定位iToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripProgressBar2 = new System.Windows.Forms.ToolStripProgressBar();
            this.panelSubViews = new System.Windows.Forms.Panel();
            this.plTree = new System.Windows.Forms.Panel();
            this.ucECAViewTreelist = new AlvaVia.Windows.WinControl.ucECAViewTreeList();
            this.panel1 = new System.Windows.Forms.Panel();
            this.backgroundDelete = new System.ComponentModel.BackgroundWorker();
            this.splitterControl1 = new System.Windows.Forms.Splitter();
            this.panel1Top = new System.Windows.Forms.Panel();
            this.tabMain = new DevExpress.XtraTab.XtraTabControl();
            this.Domain.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panelSubViews.SuspendLayout();
            this.plTree.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel1Top.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).BeginInit();
            this.SuspendLayout();
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.panelSubViews);
            this.Domain.Controls.Add(this.splitterControl1);
            this.Domain.Controls.Add(this.plTree);
            this.Domain.Size = new System.Drawing.Size(758, 467);
            // 
            // imgLit
            // 
            this.imgLit.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLit.ImageStream")));
            this.imgLit.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLit.Images.SetKeyName(0, "036.GIF");
            this.imgLit.Images.SetKeyName(1, "005.GIF");
            // 
            // SeparatorView
            // 
            this.SeparatorView.Name = "SeparatorView";
            this.SeparatorView.Size = new System.Drawing.Size(6, 25);
            // 
            // SeparatorRelate
            // 
            this.SeparatorRelate.Name = "SeparatorRelate";
            this.SeparatorRelate.Size = new System.Drawing.Size(6, 25);
            // 
            // SeparatorTranstaion
            // 
            this.SeparatorTranstaion.Name = "SeparatorTranstaion";
            this.SeparatorTranstaion.Size = new System.Drawing.Size(6, 25);
            // 
            // itemWorkFlow
            // 
            this.itemWorkFlow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemAddWorkFlow,
            this.itemViewWorkFlow});
            this.itemWorkFlow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemWorkFlow.Name = "itemWorkFlow";
            this.itemWorkFlow.Size = new System.Drawing.Size(42, 22);
            this.itemWorkFlow.Text = "事务";
            // 
            // itemAddWorkFlow
            // 
            this.itemAddWorkFlow.Name = "itemAddWorkFlow";
            this.itemAddWorkFlow.Size = new System.Drawing.Size(94, 22);
            this.itemAddWorkFlow.Text = "新建";
            // 
            // itemViewWorkFlow
            // 
            this.itemViewWorkFlow.Name = "itemViewWorkFlow";
            this.itemViewWorkFlow.Size = new System.Drawing.Size(94, 22);
            this.itemViewWorkFlow.Text = "查看";
            // 
            // SeparatorReport
            // 
            this.SeparatorReport.Name = "SeparatorReport";
            this.SeparatorReport.Size = new System.Drawing.Size(6, 25);
            // 
            // itemReport
            // 
            this.itemReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemReport.Name = "itemReport";
            this.itemReport.Size = new System.Drawing.Size(33, 22);
            this.itemReport.Text = "报表";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // DataGetProgress
            // 
            this.DataGetProgress.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.DataGetProgress.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this.DataGetProgress.Name = "DataGetProgress";
            this.DataGetProgress.Size = new System.Drawing.Size(140, 17);
            this.DataGetProgress.Step = 100;
            this.DataGetProgress.ToolTipText = "数据获取完成度";
            this.DataGetProgress.Visible = false;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;            
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(33, 22);
            this.toolStripButton1.Text = "添加";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.toolStripProgressBar1.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(140, 17);
            this.toolStripProgressBar1.Step = 100;
            this.toolStripProgressBar1.ToolTipText = "数据获取完成度";
            this.toolStripProgressBar1.Visible = false;
            // 
            // btnPre
            // 
            this.btnPre.Image = global::AlvaVia.Win.Normal.Properties.Resources.ThumbnailView;
            this.btnPre.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(49, 22);
            this.btnPre.Text = "预览";
            // 
            // btnCheckOut
            // 
            this.btnCheckOut.Image = global::AlvaVia.Win.Normal.Properties.Resources.签出;
            this.btnCheckOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckOut.Name = "btnCheckOut";
            this.btnCheckOut.Size = new System.Drawing.Size(49, 22);
            this.btnCheckOut.Text = "签出";
            // 
            // btnCheckIn
            // 
            this.btnCheckIn.Image = global::AlvaVia.Win.Normal.Properties.Resources.签入;
            this.btnCheckIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckIn.Name = "btnCheckIn";
            this.btnCheckIn.Size = new System.Drawing.Size(49, 22);
            this.btnCheckIn.Text = "签入";
            // 
            // btnCancelCheck
            // 
            this.btnCancelCheck.Image = global::AlvaVia.Win.Normal.Properties.Resources.取消签入;
            this.btnCancelCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancelCheck.Name = "btnCancelCheck";
            this.btnCancelCheck.Size = new System.Drawing.Size(49, 22);
            this.btnCancelCheck.Text = "取消";
            // 
            // itemVersion
            // 
            this.itemVersion.Image = global::AlvaVia.Win.Normal.Properties.Resources.相关;
            this.itemVersion.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemVersion.Name = "itemVersion";
            this.itemVersion.Size = new System.Drawing.Size(49, 22);
            this.itemVersion.Text = "版本";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Image = global::AlvaVia.Win.Normal.Properties.Resources.删除;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(49, 22);
            this.toolStripButton2.Text = "删除";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Image = global::AlvaVia.Win.Normal.Properties.Resources.修改;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(49, 22);
            this.toolStripButton3.Text = "修改";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Image = global::AlvaVia.Win.Normal.Properties.Resources.查看;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(49, 22);
            this.toolStripButton4.Text = "查看";
            // 
            // itemRelate
            // 
            this.itemRelate.Image = global::AlvaVia.Win.Normal.Properties.Resources.相关;
            this.itemRelate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemRelate.Name = "itemRelate";
            this.itemRelate.Size = new System.Drawing.Size(49, 22);
            this.itemRelate.Text = "相关";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
            this.toolStripDropDownButton1.Image = global::AlvaVia.Win.Normal.Properties.Resources.事务;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(58, 22);
            this.toolStripDropDownButton1.Text = "事务";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(94, 22);
            this.toolStripMenuItem1.Text = "新建";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(94, 22);
            this.toolStripMenuItem2.Text = "查看";
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Image = global::AlvaVia.Win.Normal.Properties.Resources.报表;
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(49, 22);
            this.toolStripButton5.Text = "报表";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAction,
            this.toolStripProgressBar2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(171, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAction
            // 
            this.btnAction.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加ToolStripMenuItem,
            this.修改ToolStripMenuItem,
            this.删除ToolStripMenuItem,
            this.toolStripSeparator7,
            this.定位iToolStripMenuItem});
            this.btnAction.Image = ((System.Drawing.Image)(resources.GetObject("btnAction.Image")));
            this.btnAction.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAction.Name = "btnAction";
            this.btnAction.Size = new System.Drawing.Size(58, 22);
            this.btnAction.Text = "操作";
            this.btnAction.DropDownOpening += new System.EventHandler(this.btnAction_DropDownOpening);
            // 
            // 添加ToolStripMenuItem
            // 
            this.添加ToolStripMenuItem.Name = "添加ToolStripMenuItem";
            this.添加ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.添加ToolStripMenuItem.Text = "添加";
            // 
            // 修改ToolStripMenuItem
            // 
            this.修改ToolStripMenuItem.Name = "修改ToolStripMenuItem";
            this.修改ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.修改ToolStripMenuItem.Text = "修改";
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(149, 6);
            // 
            // 定位iToolStripMenuItem
            // 
            this.定位iToolStripMenuItem.Name = "定位iToolStripMenuItem";
            this.定位iToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.定位iToolStripMenuItem.Text = "定位";
            // 
            // toolStripProgressBar2
            // 
            this.toolStripProgressBar2.Name = "toolStripProgressBar2";
            this.toolStripProgressBar2.Size = new System.Drawing.Size(100, 22);
            this.toolStripProgressBar2.Visible = false;
            // 
            // panelSubViews
            // 
            this.panelSubViews.Controls.Add(this.panel1Top);
            this.panelSubViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSubViews.Location = new System.Drawing.Point(177, 0);
            this.panelSubViews.Name = "panel2";
            this.panelSubViews.Size = new System.Drawing.Size(581, 467);
            this.panelSubViews.TabIndex = 7;
            // 
            // plTree
            // 
            this.plTree.Controls.Add(this.ucECAViewTreelist);
            this.plTree.Controls.Add(this.panel1);
            this.plTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.plTree.Location = new System.Drawing.Point(0, 0);
            this.plTree.Name = "plTree";
            this.plTree.Size = new System.Drawing.Size(171, 467);
            this.plTree.TabIndex = 0;
            // 
            // ucECAViewTreelist
            // 
            this.ucECAViewTreelist.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.ucECAViewTreelist.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ucECAViewTreelist.BackgroundImage")));
            this.ucECAViewTreelist.BomModel = null;
            this.ucECAViewTreelist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucECAViewTreelist.Location = new System.Drawing.Point(0, 25);
            this.ucECAViewTreelist.Name = "ucECAViewTreelist";
            this.ucECAViewTreelist.Size = new System.Drawing.Size(171, 442);
            this.ucECAViewTreelist.TabIndex = 4;
            this.ucECAViewTreelist.OnSelectedRowChanged += new AlvaVia.Windows.WinControl.ucECAViewTreeList.SelectedRowChangedHander(this.ucECAViewTreeList1_OnSelectedRowChanged);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(171, 25);
            this.panel1.TabIndex = 0;
            // 
            // backgroundDelete
            // 
            this.backgroundDelete.WorkerReportsProgress = true;
            this.backgroundDelete.WorkerSupportsCancellation = true;            
            // 
            // splitterControl1
            // 
            this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.splitterControl1.Location = new System.Drawing.Point(171, 0);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(3, 467);
            this.splitterControl1.TabIndex = 6;
            this.splitterControl1.TabStop = false;
            this.splitterControl1.BringToFront();            
            // 
            // panel1Top
            // 
            this.panel1Top.Controls.Add(this.tabMain);
            this.panel1Top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1Top.Location = new System.Drawing.Point(0, 0);
            this.panel1Top.Name = "panel1Top";
            this.panel1Top.Size = new System.Drawing.Size(581, 241);
            this.panel1Top.TabIndex = 8;
            // 
            // tabMain
            // 
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.Size = new System.Drawing.Size(581, 241);
            this.tabMain.TabIndex = 0;
            this.tabMain.Text = "xtraTabControl1";            
            // 
            // FrmBomBiz
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.ClientSize = new System.Drawing.Size(776, 539);
            this.KeyPreview = true;
            this.Name = "FrmBomBiz";
            this.Text = "通用BOM";
            this.Shown += new System.EventHandler(this.FrmBomBiz_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmBomBiz_KeyDown);
            this.Domain.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelSubViews.ResumeLayout(false);
            this.plTree.ResumeLayout(false);
            this.plTree.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel1Top.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelSubViews;
        private System.Windows.Forms.Splitter splitterControl1;
        private System.Windows.Forms.Panel panel1Top;        
        private DevExpress.XtraTab.XtraTabControl tabMain;
    }
}
