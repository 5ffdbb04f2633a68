/*
 * A Windows Forms screen that keeps working days and days off, either for a shared calendar (user
 * id -1) or for one staff member picked from a tree. Picking a tree node sets the current user and
 * reloads two DataSets from ModelBuilder: type 0 holds working days and type 1 holds days off, and
 * each is bound to its own grid. The add, delete and initialise actions call ModelBuilder and then
 * reload the DataSet they touched, so each grid shows what the server last returned. A checked
 * list of weekdays is read from ModelBuilder and written back to it as the shared rest days, and
 * initialisation uses those checks to drop dates and skip them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using AlvaVia.Windows.SkinsLib;
using System.Drawing;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.WorkingDayLib;
using AlvaVia.Framework;
using DevExpress.XtraGrid.Columns;
namespace AlvaVia.Windows.WorkingDayLib
{
    /// <summary>
    /// Derives from RenteviaForm; the Domain, labelText, PanelFooter and icon panel used in
    /// InitializeComponent come from that base.
    /// </summary>
    public class MainForm : RenteviaForm
    {
        #region Params
        /// <summary>
        /// 用户ID
        /// </summary>
        private int _CurrUserID = -1;
        /// <summary>
        /// Passed to frmAddDate; for the shared node it is the node's text.
        /// </summary>
        private string _CurrUserName = string.Empty;
        /// <summary>
        /// Working-day rows (type 0) for the current user, replaced on every load. It is left null
        /// after a failed load, while the initialise and add handlers read its first table
        /// directly.
        /// </summary>
        private DataSet _DsWorkDate = null;
        /// <summary>
        /// Day-off rows (type 1) for the current user; the duplicate checks also read them.
        /// </summary>
        private DataSet _DsUnWorkDate = null;

        #endregion

        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private IContainer components;

        private ucStaffList ucStaffList1;
        private Panel panelLeft;
        private Splitter splitter1;
        private Panel panelMain;
        private Panel panelTop;
        private Panel panelBottom;
        private Splitter splitter2;
        private GroupBox groupBox1;
        private ToolStrip toolStrip1;
        private GroupBox gbUnWorkDate;
        private GroupBox gbWorkDate;
        private ToolStripButton initWorkDate;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton itemAddWorkDate;
        private ToolStripButton itemDeleteWorkDate;
        private ToolStrip toolStrip2;
        private ToolStripButton itemAddUnWorkDate;
        private ToolStripButton itemDeleteUnWorkDate;
        public DevExpress.XtraGrid.GridControl gridWorkDate;
        private DevExpress.XtraGrid.Views.Grid.GridView gvWorkDate;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        private GridColumn gridColumn4;
        private GridColumn gridColumn5;
        public DevExpress.XtraGrid.GridControl gridUnWorkDate;
        private DevExpress.XtraGrid.Views.Grid.GridView gvUnWorkDate;
        private GridColumn gridColumn6;
        private GridColumn gridColumn7;
        private GridColumn gridColumn8;
        private GridColumn gridColumn9;
        private GridColumn gridColumn10;
        private GroupBox groupBox2;
        /// <summary>
        /// Holds seven items, with index 0 for Monday through index 6 for Sunday; the index plus
        /// one is the weekday number sent to ModelBuilder.
        /// </summary>
        private CheckedListBox txtWeekDay;
        private GridColumn gridColumn0;
        private GridColumn gridColumn11;
        private ToolStripButton itemClose;

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The staff list sits in a left panel whose width is set to 0, with its splitter hidden.
        /// The main panel stacks the working-day grid above the day-off grid and the weekday list.
        /// Both grids are read only, allow multi-select, and group by year then month, because
        /// GroupCount 2 applies to their first two sort columns.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ucStaffList1 = new ucStaffList();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.gbUnWorkDate = new System.Windows.Forms.GroupBox();
            this.gridUnWorkDate = new DevExpress.XtraGrid.GridControl();
            this.gvUnWorkDate = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtWeekDay = new System.Windows.Forms.CheckedListBox();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.itemAddUnWorkDate = new System.Windows.Forms.ToolStripButton();
            this.itemDeleteUnWorkDate = new System.Windows.Forms.ToolStripButton();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panelTop = new System.Windows.Forms.Panel();
            this.gbWorkDate = new System.Windows.Forms.GroupBox();
            this.gridWorkDate = new DevExpress.XtraGrid.GridControl();
            this.gvWorkDate = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn0 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.initWorkDate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.itemAddWorkDate = new System.Windows.Forms.ToolStripButton();
            this.itemDeleteWorkDate = new System.Windows.Forms.ToolStripButton();
            this.itemClose = new System.Windows.Forms.ToolStripButton();
            this.Domain.SuspendLayout();
            this.PanelTitileICO.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).BeginInit();
            this.panelLeft.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.gbUnWorkDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUnWorkDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvUnWorkDate)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.gbWorkDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWorkDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvWorkDate)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelFooter
            // 
            this.PanelFooter.Size = new System.Drawing.Size(597, 0);
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.panelMain);
            this.Domain.Controls.Add(this.splitter1);
            this.Domain.Controls.Add(this.panelLeft);
            this.Domain.Size = new System.Drawing.Size(914, 563);
            // 
            // labelText
            // 
            this.labelText.Size = new System.Drawing.Size(876, 24);
            this.labelText.Text = "工作日设置";
            // 
            // ucStaffList1
            // 
            this.ucStaffList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucStaffList1.Location = new System.Drawing.Point(3, 17);
            this.ucStaffList1.Name = "ucStaffList1";
            this.ucStaffList1.Size = new System.Drawing.Size(168, 543);
            this.ucStaffList1.StaffType = StaffType.NoDeleted;
            this.ucStaffList1.TabIndex = 2;
            this.ucStaffList1.OnUserListDoubleClickHander += new ucStaffList.UserListDoubleClickHander(this.ucStaffList1_OnUserListDoubleClickHander);
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.groupBox1);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(174, 563);
            this.panelLeft.TabIndex = 3;
            this.panelLeft.Width = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucStaffList1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(174, 563);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选项";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(174, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 563);
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            this.splitter1.Visible = false;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelBottom);
            this.panelMain.Controls.Add(this.splitter2);
            this.panelMain.Controls.Add(this.panelTop);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(177, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(737, 563);
            this.panelMain.TabIndex = 5;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.gbUnWorkDate);
            this.panelBottom.Controls.Add(this.toolStrip2);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 334);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(737, 229);
            this.panelBottom.TabIndex = 2;
            // 
            // gbUnWorkDate
            // 
            this.gbUnWorkDate.Controls.Add(this.gridUnWorkDate);
            this.gbUnWorkDate.Controls.Add(this.groupBox2);
            this.gbUnWorkDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbUnWorkDate.Location = new System.Drawing.Point(0, 25);
            this.gbUnWorkDate.Name = "gbUnWorkDate";
            this.gbUnWorkDate.Size = new System.Drawing.Size(737, 204);
            this.gbUnWorkDate.TabIndex = 2;
            this.gbUnWorkDate.TabStop = false;
            this.gbUnWorkDate.Text = "放假时间";
            // 
            // gridUnWorkDate
            // 
            this.gridUnWorkDate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridUnWorkDate.BackgroundImage")));
            this.gridUnWorkDate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.gridUnWorkDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUnWorkDate.EmbeddedNavigator.Appearance.BackColor = System.Drawing.Color.FromArgb(227, 241, 254);
            this.gridUnWorkDate.EmbeddedNavigator.Appearance.Options.UseBackColor = true;
            this.gridUnWorkDate.EmbeddedNavigator.Name = "";
            this.gridUnWorkDate.Location = new System.Drawing.Point(3, 17);
            this.gridUnWorkDate.LookAndFeel.SkinName = "Lilian";
            this.gridUnWorkDate.MainView = this.gvUnWorkDate;
            this.gridUnWorkDate.Name = "gridUnWorkDate";
            this.gridUnWorkDate.Size = new System.Drawing.Size(602, 184);
            this.gridUnWorkDate.TabIndex = 3;
            this.gridUnWorkDate.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvUnWorkDate});
            // 
            // gvUnWorkDate
            // 
            this.gvUnWorkDate.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvUnWorkDate.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvUnWorkDate.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.gvUnWorkDate.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.FromArgb(221, 231, 234);
            this.gvUnWorkDate.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.FromArgb(221, 231, 234);
            this.gvUnWorkDate.Appearance.ColumnFilterButtonActive.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.gvUnWorkDate.Appearance.ColumnFilterButtonActive.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.Empty.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gvUnWorkDate.Appearance.Empty.BackColor2 = System.Drawing.Color.White;
            this.gvUnWorkDate.Appearance.Empty.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(221, 231, 234);
            this.gvUnWorkDate.Appearance.EvenRow.BorderColor = System.Drawing.Color.FromArgb(221, 231, 234);
            this.gvUnWorkDate.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.EvenRow.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.EvenRow.Options.UseBorderColor = true;
            this.gvUnWorkDate.Appearance.EvenRow.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(216, 209, 179);
            this.gvUnWorkDate.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(216, 209, 179);
            this.gvUnWorkDate.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.gvUnWorkDate.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvUnWorkDate.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.White;
            this.gvUnWorkDate.Appearance.FilterPanel.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.FilterPanel.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(122, 114, 113);
            this.gvUnWorkDate.Appearance.FixedLine.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
            this.gvUnWorkDate.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.FocusedRow.BackColor = System.Drawing.Color.RoyalBlue;
            this.gvUnWorkDate.Appearance.FocusedRow.BorderColor = System.Drawing.Color.RoyalBlue;
            this.gvUnWorkDate.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.FocusedRow.Options.UseBorderColor = true;
            this.gvUnWorkDate.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.gvUnWorkDate.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.gvUnWorkDate.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.gvUnWorkDate.Appearance.FooterPanel.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(216, 209, 179);
            this.gvUnWorkDate.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(216, 209, 179);
            this.gvUnWorkDate.Appearance.GroupButton.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.GroupButton.Options.UseBorderColor = true;
            this.gvUnWorkDate.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvUnWorkDate.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvUnWorkDate.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.GroupFooter.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.gvUnWorkDate.Appearance.GroupFooter.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(246, 242, 213);
            this.gvUnWorkDate.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
            this.gvUnWorkDate.Appearance.GroupPanel.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.GroupRow.BackColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvUnWorkDate.Appearance.GroupRow.BorderColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvUnWorkDate.Appearance.GroupRow.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.GroupRow.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.GroupRow.Options.UseBorderColor = true;
            this.gvUnWorkDate.Appearance.GroupRow.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.gvUnWorkDate.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.gvUnWorkDate.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gvUnWorkDate.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.RoyalBlue;
            this.gvUnWorkDate.Appearance.HideSelectionRow.BorderColor = System.Drawing.Color.RoyalBlue;
            this.gvUnWorkDate.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.HideSelectionRow.Options.UseBorderColor = true;
            this.gvUnWorkDate.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.gvUnWorkDate.Appearance.HorzLine.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(242, 244, 236);
            this.gvUnWorkDate.Appearance.OddRow.BorderColor = System.Drawing.Color.FromArgb(242, 244, 236);
            this.gvUnWorkDate.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.OddRow.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.OddRow.Options.UseBorderColor = true;
            this.gvUnWorkDate.Appearance.OddRow.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(251, 252, 247);
            this.gvUnWorkDate.Appearance.Preview.Font = new System.Drawing.Font("Verdana", 7.5F);
            this.gvUnWorkDate.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(148, 148, 148);
            this.gvUnWorkDate.Appearance.Preview.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.Preview.Options.UseFont = true;
            this.gvUnWorkDate.Appearance.Preview.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(242, 244, 236);
            this.gvUnWorkDate.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.Row.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.Row.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.RowSeparator.BackColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvUnWorkDate.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.White;
            this.gvUnWorkDate.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.SelectedRow.BackColor = System.Drawing.Color.RoyalBlue;
            this.gvUnWorkDate.Appearance.SelectedRow.BorderColor = System.Drawing.Color.RoyalBlue;
            this.gvUnWorkDate.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.gvUnWorkDate.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.SelectedRow.Options.UseBorderColor = true;
            this.gvUnWorkDate.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gvUnWorkDate.Appearance.TopNewRow.BackColor = System.Drawing.Color.White;
            this.gvUnWorkDate.Appearance.TopNewRow.Options.UseBackColor = true;
            this.gvUnWorkDate.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.gvUnWorkDate.Appearance.VertLine.Options.UseBackColor = true;
            this.gvUnWorkDate.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.gvUnWorkDate.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn6,
            this.gridColumn11,
            this.gridColumn7,
            this.gridColumn8,
            this.gridColumn9,
            this.gridColumn10});
            this.gvUnWorkDate.GridControl = this.gridUnWorkDate;
            this.gvUnWorkDate.GroupCount = 2;
            this.gvUnWorkDate.GroupPanelText = "拖动列到这里进行分组";
            this.gvUnWorkDate.Name = "gvUnWorkDate";
            this.gvUnWorkDate.OptionsBehavior.AutoExpandAllGroups = true;
            this.gvUnWorkDate.OptionsBehavior.AutoPopulateColumns = false;
            this.gvUnWorkDate.OptionsSelection.MultiSelect = true;
            this.gvUnWorkDate.OptionsView.ColumnAutoWidth = false;
            this.gvUnWorkDate.OptionsView.EnableAppearanceEvenRow = true;
            this.gvUnWorkDate.OptionsView.EnableAppearanceOddRow = true;
            this.gvUnWorkDate.OptionsView.RowAutoHeight = true;
            this.gvUnWorkDate.OptionsView.ShowFooter = true;
            this.gvUnWorkDate.OptionsView.ShowGroupedColumns = true;
            this.gvUnWorkDate.OptionsView.ShowGroupPanel = false;
            this.gvUnWorkDate.PaintStyleName = "WindowsXP";
            this.gvUnWorkDate.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn11, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn7, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "WD_ID";
            this.gridColumn6.FieldName = "WD_ID";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn11
            // 
            this.gridColumn11.Caption = "年份";
            this.gridColumn11.FieldName = "WD_YEAR";
            this.gridColumn11.Name = "gridColumn11";
            this.gridColumn11.OptionsColumn.AllowEdit = false;
            this.gridColumn11.SummaryItem.DisplayFormat = "记录数:{0}";
            this.gridColumn11.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Count;
            this.gridColumn11.Visible = true;
            this.gridColumn11.VisibleIndex = 0;
            // 
            // gridColumn7
            // 
            this.gridColumn7.Caption = "月份";
            this.gridColumn7.FieldName = "WD_MONTH";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 1;
            // 
            // gridColumn8
            // 
            this.gridColumn8.Caption = "日期";
            this.gridColumn8.FieldName = "WD_DATE";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.Visible = true;
            this.gridColumn8.VisibleIndex = 2;
            this.gridColumn8.Width = 97;
            // 
            // gridColumn9
            // 
            this.gridColumn9.Caption = "星期";
            this.gridColumn9.FieldName = "WD_WEEKDATE";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.AllowEdit = false;
            this.gridColumn9.Visible = true;
            this.gridColumn9.VisibleIndex = 3;
            this.gridColumn9.Width = 114;
            // 
            // gridColumn10
            // 
            this.gridColumn10.Caption = "工作日描述";
            this.gridColumn10.FieldName = "WD_DESC";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.AllowEdit = false;
            this.gridColumn10.Visible = true;
            this.gridColumn10.VisibleIndex = 4;
            this.gridColumn10.Width = 376;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtWeekDay);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox2.Location = new System.Drawing.Point(605, 17);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(129, 184);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "公共假日";
            // 
            // txtWeekDay
            // 
            this.txtWeekDay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtWeekDay.FormattingEnabled = true;
            this.txtWeekDay.Items.AddRange(new object[] {
            "星期一",
            "星期二",
            "星期三",
            "星期四",
            "星期五",
            "星期六",
            "星期天"});
            this.txtWeekDay.Location = new System.Drawing.Point(3, 17);
            this.txtWeekDay.Name = "txtWeekDay";
            this.txtWeekDay.Size = new System.Drawing.Size(123, 164);
            this.txtWeekDay.TabIndex = 0;
            this.txtWeekDay.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.txtWeekDay_ItemCheck);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemAddUnWorkDate,
            this.itemDeleteUnWorkDate});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(737, 25);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // itemAddUnWorkDate
            // 
            this.itemAddUnWorkDate.Image = ((System.Drawing.Image)(resources.GetObject("itemAddUnWorkDate.Image")));
            this.itemAddUnWorkDate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemAddUnWorkDate.Name = "itemAddUnWorkDate";
            this.itemAddUnWorkDate.Size = new System.Drawing.Size(73, 22);
            this.itemAddUnWorkDate.Text = "新增假日";
            this.itemAddUnWorkDate.Click += new System.EventHandler(this.itemAddUnWorkDate_Click);
            // 
            // itemDeleteUnWorkDate
            // 
            this.itemDeleteUnWorkDate.Image = ((System.Drawing.Image)(resources.GetObject("itemDeleteUnWorkDate.Image")));
            this.itemDeleteUnWorkDate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemDeleteUnWorkDate.Name = "itemDeleteUnWorkDate";
            this.itemDeleteUnWorkDate.Size = new System.Drawing.Size(73, 22);
            this.itemDeleteUnWorkDate.Text = "删除假日";
            this.itemDeleteUnWorkDate.Click += new System.EventHandler(this.itemDeleteUnWorkDate_Click);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 331);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(737, 3);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.gbWorkDate);
            this.panelTop.Controls.Add(this.toolStrip1);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(737, 331);
            this.panelTop.TabIndex = 0;
            // 
            // gbWorkDate
            // 
            this.gbWorkDate.Controls.Add(this.gridWorkDate);
            this.gbWorkDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbWorkDate.Location = new System.Drawing.Point(0, 25);
            this.gbWorkDate.Name = "gbWorkDate";
            this.gbWorkDate.Size = new System.Drawing.Size(737, 306);
            this.gbWorkDate.TabIndex = 1;
            this.gbWorkDate.TabStop = false;
            this.gbWorkDate.Text = "上班时间";
            // 
            // gridWorkDate
            // 
            this.gridWorkDate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridWorkDate.BackgroundImage")));
            this.gridWorkDate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.gridWorkDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridWorkDate.EmbeddedNavigator.Appearance.BackColor = System.Drawing.Color.FromArgb(227, 241, 254);
            this.gridWorkDate.EmbeddedNavigator.Appearance.Options.UseBackColor = true;
            this.gridWorkDate.EmbeddedNavigator.Name = "";
            this.gridWorkDate.Location = new System.Drawing.Point(3, 17);
            this.gridWorkDate.LookAndFeel.SkinName = "Lilian";
            this.gridWorkDate.MainView = this.gvWorkDate;
            this.gridWorkDate.Name = "gridWorkDate";
            this.gridWorkDate.Size = new System.Drawing.Size(731, 286);
            this.gridWorkDate.TabIndex = 2;
            this.gridWorkDate.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvWorkDate});
            // 
            // gvWorkDate
            // 
            this.gvWorkDate.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvWorkDate.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvWorkDate.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.gvWorkDate.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.FromArgb(221, 231, 234);
            this.gvWorkDate.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.FromArgb(221, 231, 234);
            this.gvWorkDate.Appearance.ColumnFilterButtonActive.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.gvWorkDate.Appearance.ColumnFilterButtonActive.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.Empty.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gvWorkDate.Appearance.Empty.BackColor2 = System.Drawing.Color.White;
            this.gvWorkDate.Appearance.Empty.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(221, 231, 234);
            this.gvWorkDate.Appearance.EvenRow.BorderColor = System.Drawing.Color.FromArgb(221, 231, 234);
            this.gvWorkDate.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.EvenRow.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.EvenRow.Options.UseBorderColor = true;
            this.gvWorkDate.Appearance.EvenRow.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(216, 209, 179);
            this.gvWorkDate.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(216, 209, 179);
            this.gvWorkDate.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.gvWorkDate.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvWorkDate.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.White;
            this.gvWorkDate.Appearance.FilterPanel.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.FilterPanel.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(122, 114, 113);
            this.gvWorkDate.Appearance.FixedLine.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
            this.gvWorkDate.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.FocusedRow.BackColor = System.Drawing.Color.RoyalBlue;
            this.gvWorkDate.Appearance.FocusedRow.BorderColor = System.Drawing.Color.RoyalBlue;
            this.gvWorkDate.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.FocusedRow.Options.UseBorderColor = true;
            this.gvWorkDate.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.gvWorkDate.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.gvWorkDate.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.gvWorkDate.Appearance.FooterPanel.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(216, 209, 179);
            this.gvWorkDate.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(216, 209, 179);
            this.gvWorkDate.Appearance.GroupButton.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.GroupButton.Options.UseBorderColor = true;
            this.gvWorkDate.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvWorkDate.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvWorkDate.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.GroupFooter.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.gvWorkDate.Appearance.GroupFooter.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(246, 242, 213);
            this.gvWorkDate.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
            this.gvWorkDate.Appearance.GroupPanel.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.GroupRow.BackColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvWorkDate.Appearance.GroupRow.BorderColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvWorkDate.Appearance.GroupRow.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.GroupRow.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.GroupRow.Options.UseBorderColor = true;
            this.gvWorkDate.Appearance.GroupRow.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.gvWorkDate.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.gvWorkDate.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gvWorkDate.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.RoyalBlue;
            this.gvWorkDate.Appearance.HideSelectionRow.BorderColor = System.Drawing.Color.RoyalBlue;
            this.gvWorkDate.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.HideSelectionRow.Options.UseBorderColor = true;
            this.gvWorkDate.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.gvWorkDate.Appearance.HorzLine.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(242, 244, 236);
            this.gvWorkDate.Appearance.OddRow.BorderColor = System.Drawing.Color.FromArgb(242, 244, 236);
            this.gvWorkDate.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.OddRow.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.OddRow.Options.UseBorderColor = true;
            this.gvWorkDate.Appearance.OddRow.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(251, 252, 247);
            this.gvWorkDate.Appearance.Preview.Font = new System.Drawing.Font("Verdana", 7.5F);
            this.gvWorkDate.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(148, 148, 148);
            this.gvWorkDate.Appearance.Preview.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.Preview.Options.UseFont = true;
            this.gvWorkDate.Appearance.Preview.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(242, 244, 236);
            this.gvWorkDate.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.Row.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.Row.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.RowSeparator.BackColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.gvWorkDate.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.White;
            this.gvWorkDate.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.SelectedRow.BackColor = System.Drawing.Color.RoyalBlue;
            this.gvWorkDate.Appearance.SelectedRow.BorderColor = System.Drawing.Color.RoyalBlue;
            this.gvWorkDate.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.gvWorkDate.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.SelectedRow.Options.UseBorderColor = true;
            this.gvWorkDate.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gvWorkDate.Appearance.TopNewRow.BackColor = System.Drawing.Color.White;
            this.gvWorkDate.Appearance.TopNewRow.Options.UseBackColor = true;
            this.gvWorkDate.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.gvWorkDate.Appearance.VertLine.Options.UseBackColor = true;
            this.gvWorkDate.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.gvWorkDate.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn0,
            this.gridColumn5,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4});
            this.gvWorkDate.GridControl = this.gridWorkDate;
            this.gvWorkDate.GroupCount = 2;
            this.gvWorkDate.GroupPanelText = "拖动列到这里进行分组";
            this.gvWorkDate.Name = "gvWorkDate";
            this.gvWorkDate.OptionsBehavior.AutoExpandAllGroups = true;
            this.gvWorkDate.OptionsBehavior.AutoPopulateColumns = false;
            this.gvWorkDate.OptionsSelection.MultiSelect = true;
            this.gvWorkDate.OptionsView.ColumnAutoWidth = false;
            this.gvWorkDate.OptionsView.EnableAppearanceEvenRow = true;
            this.gvWorkDate.OptionsView.EnableAppearanceOddRow = true;
            this.gvWorkDate.OptionsView.RowAutoHeight = true;
            this.gvWorkDate.OptionsView.ShowFooter = true;
            this.gvWorkDate.OptionsView.ShowGroupedColumns = true;
            this.gvWorkDate.OptionsView.ShowGroupPanel = false;
            this.gvWorkDate.PaintStyleName = "WindowsXP";
            this.gvWorkDate.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn0, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn5, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "WD_ID";
            this.gridColumn1.FieldName = "WD_ID";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn0
            // 
            this.gridColumn0.Caption = "年份";
            this.gridColumn0.FieldName = "WD_YEAR";
            this.gridColumn0.Name = "gridColumn0";
            this.gridColumn0.OptionsColumn.AllowEdit = false;
            this.gridColumn0.SummaryItem.DisplayFormat = "记录数:{0}";
            this.gridColumn0.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Count;
            this.gridColumn0.Visible = true;
            this.gridColumn0.VisibleIndex = 0;
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "月份";
            this.gridColumn5.FieldName = "WD_MONTH";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 1;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "日期";
            this.gridColumn2.FieldName = "WD_DATE";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 2;
            this.gridColumn2.Width = 97;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "星期";
            this.gridColumn3.FieldName = "WD_WEEKDATE";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 3;
            this.gridColumn3.Width = 114;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "工作日描述";
            this.gridColumn4.FieldName = "WD_DESC";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 4;
            this.gridColumn4.Width = 376;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.initWorkDate,
            this.toolStripSeparator1,
            this.itemAddWorkDate,
            this.itemDeleteWorkDate,
            this.itemClose});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(737, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // initWorkDate
            // 
            this.initWorkDate.Image = ((System.Drawing.Image)(resources.GetObject("initWorkDate.Image")));
            this.initWorkDate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.initWorkDate.Name = "initWorkDate";
            this.initWorkDate.Size = new System.Drawing.Size(61, 22);
            this.initWorkDate.Text = "初始化";
            this.initWorkDate.Click += new System.EventHandler(this.initWorkDate_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // itemAddWorkDate
            // 
            this.itemAddWorkDate.Image = ((System.Drawing.Image)(resources.GetObject("itemAddWorkDate.Image")));
            this.itemAddWorkDate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemAddWorkDate.Name = "itemAddWorkDate";
            this.itemAddWorkDate.Size = new System.Drawing.Size(85, 22);
            this.itemAddWorkDate.Text = "新增工作日";
            this.itemAddWorkDate.Click += new System.EventHandler(this.itemAddWorkDate_Click);
            // 
            // itemDeleteWorkDate
            // 
            this.itemDeleteWorkDate.Image = ((System.Drawing.Image)(resources.GetObject("itemDeleteWorkDate.Image")));
            this.itemDeleteWorkDate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemDeleteWorkDate.Name = "itemDeleteWorkDate";
            this.itemDeleteWorkDate.Size = new System.Drawing.Size(85, 22);
            this.itemDeleteWorkDate.Text = "删除工作日";
            this.itemDeleteWorkDate.Click += new System.EventHandler(this.itemDeleteWorkDate_Click);
            // 
            // itemClose
            // 
            this.itemClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.itemClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.itemClose.Image = ((System.Drawing.Image)(resources.GetObject("itemClose.Image")));
            this.itemClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.itemClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemClose.Name = "itemClose";
            this.itemClose.Size = new System.Drawing.Size(23, 22);
            this.itemClose.Text = "toolStripButton1";
            this.itemClose.Visible = false;
            this.itemClose.Click += new System.EventHandler(this.itemClose_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(924, 592);
            this.Name = "MainForm";
            this.Text = "工作日设置";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.Domain.ResumeLayout(false);
            this.PanelTitileICO.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).EndInit();
            this.panelLeft.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.gbUnWorkDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridUnWorkDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvUnWorkDate)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.gbWorkDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridWorkDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvWorkDate)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The staff-list events are attached after InitializeComponent because ucStaffList1 is
        /// created there.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            this.ucStaffList1.OnAfterInitUserTreeHander += new ucStaffList.AfterInitUserTreeHander(ucStaffList1_OnAfterInitUserTreeHander);
            this.ucStaffList1.OnTreeNodeAfterSelect += new ucStaffList.TreeNodeAfterSelect(ucStaffList1_OnTreeNodeAfterSelect);
        }

        /// <summary>
        /// A node whose Tag is a UserInfo is treated as a staff member, and the group titles switch
        /// to overtime and holiday. The node named 公共日期 selects the shared calendar with titles for
        /// working and public rest time. For any other node nothing is reloaded and the current
        /// user stays as it was.
        /// </summary>
        void ucStaffList1_OnTreeNodeAfterSelect(TreeNode objTreeNode)
        {
            UserInfo objUserInfo = objTreeNode.Tag as UserInfo;
            if (objUserInfo != null)
            {
                this._CurrUserID = Convert.ToInt32(objUserInfo.ST_ID);
                this._CurrUserName = objUserInfo.ST_Name;
                this.gbWorkDate.Text = "加班时间";
                this.gbUnWorkDate.Text = "放假时间";

                LoadWorksDate(Convert.ToInt32(objUserInfo.ST_ID));
                LoadUnWorksDate(Convert.ToInt32(objUserInfo.ST_ID));
            }
            else if (objTreeNode.Name == "公共日期")
            {
                this._CurrUserID = -1;
                this._CurrUserName = objTreeNode.Text;
                this.gbWorkDate.Text = "上班时间";
                this.gbUnWorkDate.Text = "公休时间";
                LoadWorksDate(-1);
                LoadUnWorksDate(-1);
            }
            // Initialisation is offered only while the shared calendar is selected.
            initWorkDate.Enabled = (_CurrUserID == -1);
        }
        /// <summary>
        /// Runs after the staff tree is built. It adds the 公共日期 node at the top only if it is
        /// missing, then selects it so the shared calendar is the starting choice.
        /// </summary>
        void ucStaffList1_OnAfterInitUserTreeHander(TreeView objTreeView)
        {
            if (objTreeView.Nodes["公共日期"] == null)
            {
                TreeNode objTreeNode = new TreeNode();
                objTreeNode.Name = "公共日期";
                objTreeNode.SelectedImageKey = "wd";
                objTreeNode.ImageKey = "wd";
                objTreeNode.Text = "公共日期";
                objTreeView.Nodes.Insert(0, objTreeNode);
                objTreeView.SelectedNode = objTreeNode;
            }
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // The tree is built first, then the weekday checks are loaded from the server; both
            // wait until the form is first shown.
            this.ucStaffList1.InitUserTree();
            InitUnWorkDayWeekDay();
        }

        private void ucStaffList1_OnUserListDoubleClickHander(UserInfo objUserInfo)
        {

        }

        private void itemClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 初始化工作日
        /// </summary>
        private void initWorkDate_Click(object sender, EventArgs e)
        {
            // Works in two phases. First, existing working days that fall on a checked weekday or
            // also appear as days off are deleted on the server as one comma-joined id list; if
            // that fails, the handler stops with the local data unchanged. Then each day from
            // txtMinDate to txtMaxDate inclusive becomes a new shared row (ST_ID -1, WD_TYPE 0)
            // unless it is already excluded, and the batch is saved.
            frmInitWorkDate frm = new frmInitWorkDate();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                string errInfo = string.Empty;
                List<DataRow> removedRows = new List<DataRow>();
                string ids = string.Empty;
                DateTime tempDate;
                foreach (DataRow Dr in _DsWorkDate.Tables[0].Rows)
                {
                    tempDate = Convert.ToDateTime(Dr["WD_DATE"]);
                    // Passing true skips the working-day lookup, because every row here would
                    // otherwise match itself.
                    if (CheckExistInUnWorkDatesWhenInit(tempDate, true))
                    {
                        removedRows.Add(Dr);
                        if (ids.Trim() != string.Empty)
                            ids += ",";
                        // A row with no WD_ID contributes -1 to the list.
                        ids += Convert.ToString(Dr["WD_ID"] == DBNull.Value ? "-1" : Dr["WD_ID"]);
                    }
                }
                if (!ModelBuilder.DeleteAllWorkDate(ids, ref errInfo))
                {
                    SystemInfo.ShowMessageInfo("初始化失败！原因：" + errInfo);
                    frm.Dispose();
                    return;
                }

                // The local rows are removed only after the server delete succeeds, so the loop
                // below checks new dates against the surviving working days only.
                foreach (DataRow Dr in removedRows)
                {
                    _DsWorkDate.Tables[0].Rows.Remove(Dr);
                }
                // Clone copies the schema without rows, so the new batch starts empty with the
                // same columns.
                DataSet dsData = this._DsWorkDate.Clone();

                //重新添加工作日
                for (DateTime dTime = frm.txtMinDate.Value; dTime <= frm.txtMaxDate.Value; dTime = dTime.AddDays(1))
                {
                    // For example, with Saturday and Sunday checked, a seven-day range adds at
                    // most five rows.
                    if (CheckExistInUnWorkDatesWhenInit(dTime, false))
                        continue;
                    DataRow Dr = dsData.Tables[0].NewRow();
                    Dr["WD_MONTH"] = dTime.Month;
                    Dr["WD_DATE"] = dTime;
                    Dr["WD_WEEKDATE"] = GetWeekDate(dTime);
                    Dr["ST_ID"] = -1;
                    Dr["WD_TYPE"] = 0;
                    dsData.Tables[0].Rows.Add(Dr);
                }
                // Save reloads the working days, so the grid picks up the ids the server assigned.
                Save(dsData, true,true);
            }
            frm.Dispose();
        }
        /// <summary>
        /// 初始化设置工作日时检测是否存在于放假天
        /// </summary>
        private bool CheckExistInUnWorkDatesWhenInit(DateTime dTime, bool IsOldWorkDate)
        {
            // DayOfWeek counts Sunday as 0 and Monday to Saturday as 1 to 6, while the list runs
            // from Monday at index 0 to Sunday at index 6. Sunday is therefore mapped to 6 and
            // every other day to its value minus one; for example, Wednesday (3) maps to index 2.
            if (dTime.DayOfWeek == DayOfWeek.Sunday)
            {
                if (txtWeekDay.GetItemChecked(6) == true)
                    return true;
            }
            else
            {
                if (txtWeekDay.GetItemChecked((int)dTime.DayOfWeek - 1) == true)
                    return true;
            }
            // New dates are also excluded when they are already working days; old ones skip this
            // test.
            if (!IsOldWorkDate && CheckExistInWorkDates(dTime))
                return true;
            if (CheckExistInUnWorkDates(dTime))
                return true;
            return false;

        }
        /// <summary>
        /// Compares calendar days only. Both values are formatted as yyyyMMdd and parsed to int, so
        /// two times on the same day give the same number. Each call scans all rows.
        /// </summary>
        private bool CheckExistInWorkDates(DateTime dTime)
        {
            foreach (DataRow Dr in _DsWorkDate.Tables[0].Rows)
            {
                DateTime tempDate = Convert.ToDateTime(Dr["WD_DATE"]);
                if (Convert.ToInt32(tempDate.ToString("yyyyMMdd")) == Convert.ToInt32(dTime.ToString("yyyyMMdd")))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Same day-only comparison, made against the day-off rows.
        /// </summary>
        private bool CheckExistInUnWorkDates(DateTime dTime)
        {
            foreach (DataRow Dr in _DsUnWorkDate.Tables[0].Rows)
            {
                DateTime tempDate = Convert.ToDateTime(Dr["WD_DATE"]);
                if (Convert.ToInt32(tempDate.ToString("yyyyMMdd")) == Convert.ToInt32(dTime.ToString("yyyyMMdd")))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 加载工作日
        /// </summary>
        private void LoadWorksDate(int userID)
        {
            // The previous DataSet is disposed before it is replaced.
            if (_DsWorkDate != null)
                _DsWorkDate.Dispose();
            string errInfo = string.Empty;
            // Type 0 requests working days.
            _DsWorkDate = ModelBuilder.GetSpecialWorkingDay(userID, 0, ref errInfo);
            // On failure the field stays null and the grid keeps its previous data source.
            if (_DsWorkDate == null)
            {
                SystemInfo.ShowMessageInfo("获取上班时间失败！原因：" + errInfo);
                return;
            }
            // Fills WD_WEEKDATE from WD_DATE before binding, so the weekday column always matches
            // the date.
            InitWeekDate(ref _DsWorkDate);
            // Upper-casing makes the column names match the grid FieldName bindings and the
            // uppercase names used elsewhere, whatever case the server returns.
            foreach (DataColumn Column in this._DsWorkDate.Tables[0].Columns)
            {
                Column.ColumnName = Column.ColumnName.ToUpper();
            }
            gridWorkDate.DataSource = _DsWorkDate.Tables[0];
            gridWorkDate.RefreshDataSource();
        }
        /// <summary>
        /// 加载放假日
        /// </summary>
        private void LoadUnWorksDate(int userID)
        {
            if (_DsUnWorkDate != null)
                _DsUnWorkDate.Dispose();
            string errInfo = string.Empty;
            // Type 1 requests days off.
            _DsUnWorkDate = ModelBuilder.GetSpecialWorkingDay(userID, 1,ref errInfo);
            if (_DsUnWorkDate == null)
            {
                SystemInfo.ShowMessageInfo("获取放假时间失败！原因：" + errInfo);
                return;
            }
            InitWeekDate(ref _DsUnWorkDate);
            foreach (DataColumn Column in this._DsUnWorkDate.Tables[0].Columns)
            {
                Column.ColumnName = Column.ColumnName.ToUpper();
            }
            gridUnWorkDate.DataSource = _DsUnWorkDate.Tables[0];
            gridUnWorkDate.RefreshDataSource();
        }
        /// <summary>
        /// 保存工作日
        /// </summary>
        private void Save(DataSet dsData, bool IsWorkDay,bool Initing)
        {
            // Sorts by WD_DATE and copies the result into a new table through DefaultView.ToTable,
            // so the rows are sent in date order.
            DataSet _UpgradeDataSource = new DataSet();
            dsData.Tables[0].DefaultView.Sort = "WD_DATE";
            _UpgradeDataSource.Tables.Add(dsData.Tables[0].DefaultView.ToTable());
            string errInfo = string.Empty;
            bool suc = true;
            // An empty batch skips the server call and still counts as success, which shows the
            // success message and reloads.
            if(_UpgradeDataSource.Tables[0].Rows.Count>0)
                suc = ModelBuilder.IntiWorkingDay(_CurrUserID, _UpgradeDataSource, ref errInfo);
            if (suc)
            {
                if(!Initing)
                    SystemInfo.ShowMessageInfo("添加成功！");
                else
                    SystemInfo.ShowMessageInfo("初始化成功！");
                // IsWorkDay chooses which DataSet and grid are reloaded; Initing only chooses the
                // message text.
                if (IsWorkDay)
                    LoadWorksDate(_CurrUserID);
                else
                    LoadUnWorksDate(_CurrUserID);
            }
            else
            {
                if (!Initing)
                    SystemInfo.ShowMessageInfo("添加失败！原因：" + errInfo);
                else
                    SystemInfo.ShowMessageInfo("初始化失败！原因：" + errInfo);
            }

        }

        private void itemDeleteWorkDate_Click(object sender, EventArgs e)
        {
            // Because the grid groups rows, the selection can include group rows, which have
            // negative handles.
            int[] selectRows = gvWorkDate.GetSelectedRows();
            if (selectRows.Length == 0)
            {
                SystemInfo.ShowMessageInfo("请选择要删除的工作日！");
                return;
            }
            List<DataRow> deleteRows = new List<DataRow>();
            for (int i = 0; i < selectRows.Length; i++)
            {
                // Negative handles are group rows and have no DataRow, so they are skipped.
                if (selectRows[i] > -1)
                {
                    deleteRows.Add(gvWorkDate.GetDataRow(selectRows[i]));
                }
            }
            if (deleteRows.Count == 0)
            {   
                SystemInfo.ShowMessageInfo("请选择要删除的工作日！");
                return;
            }
            if (SystemInfo.ShowQuestionBox("确定要删除选中的工作日吗？", false) == DialogResult.Yes)
            {
                // Builds a comma-joined id list such as "12,15", using -1 for a row with no id.
                string ids = string.Empty;
                foreach (DataRow Dr in deleteRows)
                {
                    if (ids != string.Empty)
                        ids += ",";
                    ids += Convert.ToString(Dr["WD_ID"] == DBNull.Value ? "-1" : Dr["WD_ID"]);
                }
                string Info=string.Empty;
                bool suc= ModelBuilder.DeleteAllWorkDate(ids,ref Info);
                if (suc)
                {
                    // The grid is reloaded only after a successful delete.
                    LoadWorksDate(_CurrUserID);
                    SystemInfo.ShowMessageInfo("删除成功！");
                }
                else
                {
                    SystemInfo.ShowMessageInfo("删除失败！原因：" + Info);
                }
            }

        }
        private void itemDeleteUnWorkDate_Click(object sender, EventArgs e)
        {
            // Same steps as the working-day delete, applied to the day-off grid and sent through
            // the same delete call.
            int[] selectRows = gvUnWorkDate.GetSelectedRows();
            if (selectRows.Length == 0)
            {
                SystemInfo.ShowMessageInfo("请选择要删除的放假日！");
                return;
            }
            List<DataRow> deleteRows = new List<DataRow>();
            for (int i = 0; i < selectRows.Length; i++)
            {
                if (selectRows[i] > -1)
                {
                    deleteRows.Add(gvUnWorkDate.GetDataRow(selectRows[i]));
                }
            }
            if (deleteRows.Count == 0)
            {
                SystemInfo.ShowMessageInfo("请选择要删除的放假日！");
                return;
            }
            if (SystemInfo.ShowQuestionBox("确定要删除选中的放假日吗？", false) == DialogResult.Yes)
            {
                string ids = string.Empty;
                foreach (DataRow Dr in deleteRows)
                {
                    if (ids != string.Empty)
                        ids += ",";
                    ids += Convert.ToString(Dr["WD_ID"] == DBNull.Value ? "-1" : Dr["WD_ID"]);
                }
                string Info = string.Empty;
                bool suc = ModelBuilder.DeleteAllWorkDate(ids, ref Info); 
                if (suc)
                {
                    LoadUnWorksDate(_CurrUserID);
                    SystemInfo.ShowMessageInfo("删除成功！");
                }
                else
                {
                    SystemInfo.ShowMessageInfo("删除失败！原因：" + Info);
                }
            }

        }

        private void itemAddWorkDate_Click(object sender, EventArgs e)
        {
            // The dialog receives an empty schema copy of the working days, which it fills with
            // the chosen dates.
            frmAddDate frm = new frmAddDate();
                frm._CurrUserName = this._CurrUserName;
                frm._CurrUserID = this._CurrUserID;
                frm._WD_Type = 0;
                frm._dsDate = _DsWorkDate.Clone();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Dates already present as working days are skipped; ImportRow copies each
                // remaining row into the batch.
                DataSet dsData = frm._dsDate.Clone();
                DateTime tempDate;
                foreach (DataRow Dr in frm._dsDate.Tables[0].Rows)
                {
                    tempDate = Convert.ToDateTime(Dr["WD_DATE"]);
                    if (CheckExistInWorkDates(tempDate))
                        continue;
                    dsData.Tables[0].ImportRow(Dr);
                }
                Save(dsData, true,false);

                dsData.Dispose();
                frm._dsDate.Dispose();
            }
            frm.Dispose();
        }


        /// <summary>
        /// Same flow as adding working days, but with type 1 and duplicates checked against the
        /// days off.
        /// </summary>
        private void itemAddUnWorkDate_Click(object sender, EventArgs e)
        {
            frmAddDate frm = new frmAddDate();
            frm._CurrUserName = this._CurrUserName;
            frm._CurrUserID = this._CurrUserID;
            frm._WD_Type = 1;
            frm._dsDate = _DsUnWorkDate.Clone();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                DataSet dsData = frm._dsDate.Clone();
                DateTime tempDate;
                foreach (DataRow Dr in frm._dsDate.Tables[0].Rows)
                {
                    tempDate = Convert.ToDateTime(Dr["WD_DATE"]);
                    if (CheckExistInUnWorkDates(tempDate))
                        continue;
                    dsData.Tables[0].ImportRow(Dr);
                }
                Save(dsData,false,false);
                dsData.Dispose();
                frm._dsDate.Dispose();
            }
            frm.Dispose();
        }
        #region 系统公共 假期设置
        /// <summary>
        /// Overwrites WD_WEEKDATE on every row with the Chinese weekday name for its WD_DATE.
        /// </summary>
        private void InitWeekDate(ref DataSet dsData)
        {
            foreach (DataRow Dr in dsData.Tables[0].Rows)
            {
                DateTime dTime = Convert.ToDateTime(Dr["WD_DATE"]);
                Dr["WD_WEEKDATE"] = GetWeekDate(dTime);
            }
        }
        /// <summary>
        /// Maps DayOfWeek to the Chinese weekday name, with Sunday as 星期日. It is static and
        /// internal, so other code in the assembly can call it.
        /// </summary>
        internal static string GetWeekDate(DateTime dTime)
        {
            string weekDate = string.Empty;
            switch (dTime.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    weekDate = "星期一";
                    break;
                case DayOfWeek.Tuesday:
                    weekDate = "星期二";
                    break;
                case DayOfWeek.Wednesday:
                    weekDate = "星期三";
                    break;
                case DayOfWeek.Thursday:
                    weekDate = "星期四";
                    break;
                case DayOfWeek.Friday:
                    weekDate = "星期五";
                    break;
                case DayOfWeek.Saturday:
                    weekDate = "星期六";
                    break;
                case DayOfWeek.Sunday:
                    weekDate = "星期日";
                    break;
            }
            return weekDate;
        }
        #endregion

        #region  获取默认星期
        /// <summary>
        /// SetItemChecked raises ItemCheck, and this flag stops the loading loop from writing each
        /// check back to the server.
        /// </summary>
        private bool _IsLoading;
        /// <summary>
        /// 获取公共假日星期
        /// </summary>
        private void InitUnWorkDayWeekDay()
        {
            _IsLoading = true;
            string errInfo = string.Empty;
            DataSet dsData = ModelBuilder.GetSysWeekDay(ref errInfo);
            if (dsData != null)
            {
                foreach (DataColumn Column in dsData.Tables[0].Columns)
                {
                    Column.ColumnName = Column.ColumnName.ToUpper();
                }

                for (int i = 0; i < txtWeekDay.Items.Count; i++)
                {
                    // The weekday number is the index plus one; for example, index 5 looks for
                    // WD_Day=6, which is Saturday.
                    DataRow[] rows = dsData.Tables[0].Select(string.Format("WD_Day={0}", i + 1));
                    txtWeekDay.SetItemChecked(i, rows.Length > 0);
                }
            }
            else
            {
                // On failure the checks are left as they were.
                SystemInfo.ShowMessageInfo("获取公共假日失败！原因：" + errInfo);
            }
            _IsLoading = false;
        }
        /// <summary>
        /// 选择公共假日 (1: 星期一 ... 7: 星期日)
        /// </summary>
        private void txtWeekDay_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_IsLoading)
                return;
            string errInfo = string.Empty;
            // ItemCheck fires before the change is applied, so NewValue is the state being
            // requested.
            if (e.NewValue == CheckState.Checked)
                ModelBuilder.AddSysWeekDay(e.Index + 1,ref errInfo);
            else
                ModelBuilder.DeleteSysWeekDay(e.Index + 1, ref errInfo);
            // Any text in errInfo counts as failure. Setting NewValue back to CurrentValue cancels
            // the change, so the list keeps matching the server.
            if (errInfo.Trim() != string.Empty)
            {
                SystemInfo.ShowMessageInfo(errInfo);
                e.NewValue = e.CurrentValue;
            }
        }
        #endregion
    }
}
