namespace AlvaVia.Windows.UserDeptManageLib
{
    partial class ucStaffList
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucStaffList));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("人员信息");
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tvUserList = new System.Windows.Forms.TreeView();
            this.cbUseDeptModel = new System.Windows.Forms.CheckBox();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Root");
            this.imageList1.Images.SetKeyName(1, "wd");
            this.imageList1.Images.SetKeyName(2, "User");
            this.imageList1.Images.SetKeyName(3, "PinYin");
            // 
            // tvUserList
            // 
            this.tvUserList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvUserList.HideSelection = false;
            this.tvUserList.ImageIndex = 0;
            this.tvUserList.ImageList = this.imageList1;
            this.tvUserList.Location = new System.Drawing.Point(0, 16);
            this.tvUserList.Name = "tvUserList";
            treeNode1.ImageKey = "Root";
            treeNode1.Name = "Root";
            treeNode1.SelectedImageKey = "Root";
            treeNode1.Text = "人员信息";
            this.tvUserList.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.tvUserList.SelectedImageIndex = 0;
            this.tvUserList.Size = new System.Drawing.Size(186, 314);
            this.tvUserList.TabIndex = 2;
            this.tvUserList.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvUserList_NodeMouseDoubleClick);
            this.tvUserList.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvUserList_AfterCheck);
            this.tvUserList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvUserList_AfterSelect);
            // 
            // cbUseDeptModel
            // 
            this.cbUseDeptModel.AutoSize = true;
            this.cbUseDeptModel.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbUseDeptModel.Location = new System.Drawing.Point(0, 0);
            this.cbUseDeptModel.Name = "cbUseDeptModel";
            this.cbUseDeptModel.Size = new System.Drawing.Size(186, 16);
            this.cbUseDeptModel.TabIndex = 3;
            this.cbUseDeptModel.Text = "按拼音分组显示";
            this.cbUseDeptModel.UseVisualStyleBackColor = true;
            this.cbUseDeptModel.CheckedChanged += new System.EventHandler(this.cbUseDeptModel_CheckedChanged);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "Root");
            this.imageList2.Images.SetKeyName(1, "Org");
            this.imageList2.Images.SetKeyName(2, "User");
            // 
            // ucStaffList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvUserList);
            this.Controls.Add(this.cbUseDeptModel);
            this.Name = "ucStaffList";
            this.Size = new System.Drawing.Size(186, 330);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TreeView tvUserList;
        private System.Windows.Forms.CheckBox cbUseDeptModel;
        private System.Windows.Forms.ImageList imageList2;
    }
}
