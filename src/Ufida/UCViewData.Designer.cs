using AlvaVia.Windows.WinControl;
using System.Windows.Forms;
namespace Ufida
{
    partial class UCViewData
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCViewData));
            this.PanelBottom = new System.Windows.Forms.Panel();
            this.btnCheckSelect = new System.Windows.Forms.Button();
            this.btnUnCheckAll = new System.Windows.Forms.Button();
            this.btnCheckSelectAll = new System.Windows.Forms.Button();
            this.panelGrid = new System.Windows.Forms.Panel();
            this.headerPanel = new System.Windows.Forms.Panel();
            this.HeaderGrid = new AlvaVia.Windows.WinControl.ucECAViewGrid();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.bodyPanel = new System.Windows.Forms.GroupBox();
            this.BodyGrid = new AlvaVia.Windows.WinControl.ucECAViewGrid();
            this.PanelBottom.SuspendLayout();
            this.panelGrid.SuspendLayout();
            this.headerPanel.SuspendLayout();
            this.bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelBottom
            // 
            this.PanelBottom.Controls.Add(this.btnCheckSelect);
            this.PanelBottom.Controls.Add(this.btnUnCheckAll);
            this.PanelBottom.Controls.Add(this.btnCheckSelectAll);
            this.PanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelBottom.Location = new System.Drawing.Point(0, 409);
            this.PanelBottom.Name = "PanelBottom";
            this.PanelBottom.Size = new System.Drawing.Size(589, 35);
            this.PanelBottom.TabIndex = 2;
            this.PanelBottom.Visible = false;
            // 
            // btnCheckSelect
            // 
            this.btnCheckSelect.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCheckSelect.Location = new System.Drawing.Point(164, 6);
            this.btnCheckSelect.Name = "btnCheckSelect";
            this.btnCheckSelect.Size = new System.Drawing.Size(75, 23);
            this.btnCheckSelect.TabIndex = 0;
            this.btnCheckSelect.Text = "勾选选中行";
            this.btnCheckSelect.UseVisualStyleBackColor = true;
            this.btnCheckSelect.Click += new System.EventHandler(this.btnCheckSelect_Click);
            // 
            // btnUnCheckAll
            // 
            this.btnUnCheckAll.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnUnCheckAll.Location = new System.Drawing.Point(342, 6);
            this.btnUnCheckAll.Name = "btnUnCheckAll";
            this.btnUnCheckAll.Size = new System.Drawing.Size(75, 23);
            this.btnUnCheckAll.TabIndex = 0;
            this.btnUnCheckAll.Text = "取消勾选";
            this.btnUnCheckAll.UseVisualStyleBackColor = true;
            this.btnUnCheckAll.Click += new System.EventHandler(this.btnUnCheckAll_Click);
            // 
            // btnCheckSelectAll
            // 
            this.btnCheckSelectAll.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCheckSelectAll.Location = new System.Drawing.Point(253, 6);
            this.btnCheckSelectAll.Name = "btnCheckSelectAll";
            this.btnCheckSelectAll.Size = new System.Drawing.Size(75, 23);
            this.btnCheckSelectAll.TabIndex = 0;
            this.btnCheckSelectAll.Text = "全部勾选";
            this.btnCheckSelectAll.UseVisualStyleBackColor = true;
            this.btnCheckSelectAll.Click += new System.EventHandler(this.btnCheckSelectAll_Click);
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.headerPanel);
            this.panelGrid.Controls.Add(this.splitter1);
            this.panelGrid.Controls.Add(this.bodyPanel);
            this.panelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGrid.Location = new System.Drawing.Point(0, 0);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Size = new System.Drawing.Size(589, 409);
            this.panelGrid.TabIndex = 3;
            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.HeaderGrid);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(589, 206);
            this.headerPanel.TabIndex = 2;
            // 
            // HeaderGrid
            // 
            this.HeaderGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.HeaderGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HeaderGrid.BackgroundImage")));
            this.HeaderGrid.BizModel = null;
            this.HeaderGrid.BizUsePaging = false;
            this.HeaderGrid.CustomerFilterString = null;
            this.HeaderGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderGrid.ExternalDataSource = true;
            this.HeaderGrid.FilterParameters = null;
            this.HeaderGrid.FirstLoadDefaultRecordCount = -1;
            this.HeaderGrid.FirstLoadDefaultSqlWhere = null;
            this.HeaderGrid.FunctionParam = null;
            this.HeaderGrid.GridFormVisible = "0";
            this.HeaderGrid.IsSelectDataDialog = false;
            this.HeaderGrid.Location = new System.Drawing.Point(0, 0);
            this.HeaderGrid.MainRecordName = null;
            this.HeaderGrid.Name = "HeaderGrid";
            this.HeaderGrid.NeedGroup = true;
            this.HeaderGrid.ReflashDataAsync = true;
            this.HeaderGrid.Size = new System.Drawing.Size(589, 206);
            this.HeaderGrid.StaticFilterString = "";
            this.HeaderGrid.TabIndex = 0;
            this.HeaderGrid.TotalRecordCount = 0;
            this.HeaderGrid.UseToSetViewFields = false;
            this.HeaderGrid.ViewGuid = "";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 206);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(589, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            this.splitter1.Visible = false;
            // 
            // bodyPanel
            // 
            this.bodyPanel.Controls.Add(this.BodyGrid);
            this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bodyPanel.Location = new System.Drawing.Point(0, 209);
            this.bodyPanel.Name = "bodyPanel";
            this.bodyPanel.Size = new System.Drawing.Size(589, 200);
            this.bodyPanel.TabIndex = 3;
            this.bodyPanel.TabStop = false;
            this.bodyPanel.Visible = false;
            // 
            // BodyGrid
            // 
            this.BodyGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.BodyGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BodyGrid.BackgroundImage")));
            this.BodyGrid.BizModel = null;
            this.BodyGrid.BizUsePaging = false;
            this.BodyGrid.CustomerFilterString = null;
            this.BodyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BodyGrid.ExternalDataSource = true;
            this.BodyGrid.FilterParameters = null;
            this.BodyGrid.FirstLoadDefaultRecordCount = -1;
            this.BodyGrid.FirstLoadDefaultSqlWhere = null;
            this.BodyGrid.FunctionParam = null;
            this.BodyGrid.GridFormVisible = "0";
            this.BodyGrid.IsSelectDataDialog = false;
            this.BodyGrid.Location = new System.Drawing.Point(3, 17);
            this.BodyGrid.MainRecordName = null;
            this.BodyGrid.Name = "BodyGrid";
            this.BodyGrid.NeedGroup = true;
            this.BodyGrid.ReflashDataAsync = true;
            this.BodyGrid.Size = new System.Drawing.Size(583, 180);
            this.BodyGrid.StaticFilterString = "";
            this.BodyGrid.TabIndex = 1;
            this.BodyGrid.TotalRecordCount = 0;
            this.BodyGrid.UseToSetViewFields = false;
            this.BodyGrid.ViewGuid = "";
            // 
            // UCViewData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelGrid);
            this.Controls.Add(this.PanelBottom);
            this.Name = "UCViewData";
            this.Size = new System.Drawing.Size(589, 444);
            this.PanelBottom.ResumeLayout(false);
            this.panelGrid.ResumeLayout(false);
            this.headerPanel.ResumeLayout(false);
            this.bodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.Panel PanelBottom;
        private System.Windows.Forms.Button btnCheckSelect;
        private System.Windows.Forms.Button btnUnCheckAll;
        private System.Windows.Forms.Button btnCheckSelectAll;
        private System.Windows.Forms.Panel panelGrid;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.GroupBox bodyPanel;
        internal ucECAViewGrid HeaderGrid;
        internal ucECAViewGrid BodyGrid;
    }
}
