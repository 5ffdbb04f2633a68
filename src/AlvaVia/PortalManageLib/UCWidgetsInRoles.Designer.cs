namespace AlvaVia.PortalManageLib
{
    partial class UCWidgetsInRoles
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCWidgetsInRoles));
            this.panel1Top = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lvWidgets = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSetWidgetRoleTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.tvWidgetsInRenteviaRoles = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.itemEditTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1Top.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1Top
            // 
            this.panel1Top.Controls.Add(this.label1);
            this.panel1Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1Top.Location = new System.Drawing.Point(0, 0);
            this.panel1Top.Name = "panel1Top";
            this.panel1Top.Size = new System.Drawing.Size(589, 32);
            this.panel1Top.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(353, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "注：在右边的栏目列表中把选中的栏目拖动到左边的角色节点上。";
            // 
            // lvWidgets
            // 
            this.lvWidgets.AllowDrop = true;
            this.lvWidgets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvWidgets.Location = new System.Drawing.Point(262, 32);
            this.lvWidgets.Name = "lvWidgets";
            this.lvWidgets.Size = new System.Drawing.Size(327, 486);
            this.lvWidgets.SmallImageList = this.imageList1;
            this.lvWidgets.TabIndex = 1;
            this.lvWidgets.Tag = "NoSkin";
            this.lvWidgets.UseCompatibleStateImageBehavior = false;
            this.lvWidgets.View = System.Windows.Forms.View.List;
            this.lvWidgets.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvWidgets_DragEnter);
            this.lvWidgets.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvWidgets_ItemDrag);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, c_RoleIconName);
            this.imageList1.Images.SetKeyName(1, c_WidgetIconName);
            this.imageList1.Images.SetKeyName(2, c_TemplateIcoName);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemDelete,
            this.itemSetWidgetRoleTemplate,
            this.itemEditTemplate});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 92);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // itemDelete
            // 
            this.itemDelete.Name = "itemDelete";
            this.itemDelete.Size = new System.Drawing.Size(152, 22);
            this.itemDelete.Text = "删除";
            this.itemDelete.Visible = false;
            this.itemDelete.Click += new System.EventHandler(this.itemDelete_Click);
            // 
            // itemSetWidgetRoleTemplate
            // 
            this.itemSetWidgetRoleTemplate.Name = "itemSetWidgetRoleTemplate";
            this.itemSetWidgetRoleTemplate.Size = new System.Drawing.Size(152, 22);
            this.itemSetWidgetRoleTemplate.Text = "模板";
            this.itemSetWidgetRoleTemplate.ToolTipText = "用户第一次访问门户时创建的默认界面。";
            this.itemSetWidgetRoleTemplate.Visible = false;
            this.itemSetWidgetRoleTemplate.Click += new System.EventHandler(this.itemSetWidgetRoleTemplate_Click);
            // 
            // tvWidgetsInRenteviaRoles
            // 
            this.tvWidgetsInRenteviaRoles.AllowDrop = true;
            this.tvWidgetsInRenteviaRoles.ContextMenuStrip = this.contextMenuStrip1;
            this.tvWidgetsInRenteviaRoles.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvWidgetsInRenteviaRoles.ImageIndex = 0;
            this.tvWidgetsInRenteviaRoles.ImageList = this.imageList1;
            this.tvWidgetsInRenteviaRoles.Location = new System.Drawing.Point(0, 32);
            this.tvWidgetsInRenteviaRoles.Name = "tvWidgetsInRenteviaRoles";
            this.tvWidgetsInRenteviaRoles.SelectedImageIndex = 0;
            this.tvWidgetsInRenteviaRoles.ShowNodeToolTips = true;
            this.tvWidgetsInRenteviaRoles.Size = new System.Drawing.Size(259, 486);
            this.tvWidgetsInRenteviaRoles.TabIndex = 2;
            this.tvWidgetsInRenteviaRoles.Tag = "NoSkin";
            this.tvWidgetsInRenteviaRoles.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvWidgetsInRenteviaRoles_NodeMouseDoubleClick);
            this.tvWidgetsInRenteviaRoles.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvWidgetsInRenteviaRoles_DragDrop);
            this.tvWidgetsInRenteviaRoles.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvWidgetsInRenteviaRoles_AfterSelect);
            this.tvWidgetsInRenteviaRoles.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvWidgetsInRenteviaRoles_DragEnter);
            this.tvWidgetsInRenteviaRoles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvWidgetsInRenteviaRoles_KeyDown);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(259, 32);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 486);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // itemEditTemplate
            // 
            this.itemEditTemplate.Name = "itemEditTemplate";
            this.itemEditTemplate.Size = new System.Drawing.Size(152, 22);
            this.itemEditTemplate.Text = "配置";
            this.itemEditTemplate.Visible = false;
            this.itemEditTemplate.Click += new System.EventHandler(this.itemEditTemplate_Click);
            // 
            // UCWidgetsInRoles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvWidgets);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.tvWidgetsInRenteviaRoles);
            this.Controls.Add(this.panel1Top);
            this.Name = "UCWidgetsInRoles";
            this.Size = new System.Drawing.Size(589, 518);
            this.Load += new System.EventHandler(this.UCWidgetsInRoles_Load);
            this.panel1Top.ResumeLayout(false);
            this.panel1Top.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1Top;
        private System.Windows.Forms.ListView lvWidgets;
        private System.Windows.Forms.TreeView tvWidgetsInRenteviaRoles;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem itemDelete;
        private System.Windows.Forms.ToolStripMenuItem itemSetWidgetRoleTemplate;
        private System.Windows.Forms.ToolStripMenuItem itemEditTemplate;
    }
}
