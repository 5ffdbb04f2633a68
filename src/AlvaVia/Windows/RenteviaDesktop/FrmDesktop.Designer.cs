namespace AlvaVia.Windows.RenteviaDesktop
{
    partial class FrmDesktop
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDesktop));
            this.lvDesktopFill = new System.Windows.Forms.ListView();
            this.DesktopModuleMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelWinDesktop = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.DesktopModuleMenu.SuspendLayout();
            this.panelWinDesktop.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvDesktopFill
            // 
            this.lvDesktopFill.ContextMenuStrip = this.DesktopModuleMenu;
            this.lvDesktopFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDesktopFill.FullRowSelect = true;
            this.lvDesktopFill.LabelEdit = true;
            this.lvDesktopFill.Location = new System.Drawing.Point(0, 0);
            this.lvDesktopFill.Name = "lvDesktopFill";
            this.lvDesktopFill.Size = new System.Drawing.Size(384, 467);
            this.lvDesktopFill.TabIndex = 0;
            this.lvDesktopFill.UseCompatibleStateImageBehavior = false;
            this.lvDesktopFill.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvDesktopFill_AfterLabelEdit);
            this.lvDesktopFill.DoubleClick += new System.EventHandler(this.lvDesktopFill_DoubleClick);
            this.lvDesktopFill.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvDesktopFill_BeforeLabelEdit);
            // 
            // DesktopModuleMenu
            // 
            this.DesktopModuleMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemRemove});
            this.DesktopModuleMenu.Name = "MyModuleMenu";
            this.DesktopModuleMenu.Size = new System.Drawing.Size(101, 26);
            this.DesktopModuleMenu.Opening += new System.ComponentModel.CancelEventHandler(this.DesktopModuleMenu_Opening);
            // 
            // itemRemove
            // 
            this.itemRemove.Name = "itemRemove";
            this.itemRemove.Size = new System.Drawing.Size(100, 22);
            this.itemRemove.Text = "移除";
            this.itemRemove.Click += new System.EventHandler(this.itemRemove_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Root");
            this.imageList1.Images.SetKeyName(1, "Task");
            this.imageList1.Images.SetKeyName(2, "Form");
            this.imageList1.Images.SetKeyName(3, "Project");
            // 
            // panelRight
            // 
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(384, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(388, 467);
            this.panelRight.TabIndex = 3;
            // 
            // panelWinDesktop
            // 
            this.panelWinDesktop.Controls.Add(this.splitter1);
            this.panelWinDesktop.Controls.Add(this.lvDesktopFill);
            this.panelWinDesktop.Controls.Add(this.panelRight);
            this.panelWinDesktop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWinDesktop.Location = new System.Drawing.Point(0, 0);
            this.panelWinDesktop.Name = "panelWinDesktop";
            this.panelWinDesktop.Size = new System.Drawing.Size(772, 467);
            this.panelWinDesktop.TabIndex = 4;
            this.panelWinDesktop.Visible = false;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(381, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 467);
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            // 
            // FrmDesktop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(772, 467);
            this.Controls.Add(this.panelWinDesktop);
            this.Name = "FrmDesktop";
            this.Text = "我的桌面";
            this.DesktopModuleMenu.ResumeLayout(false);
            this.panelWinDesktop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lvDesktopFill;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip DesktopModuleMenu;
        private System.Windows.Forms.ToolStripMenuItem itemRemove;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panelWinDesktop;
        private System.Windows.Forms.Splitter splitter1;
    }
}
