/*
 * Shows portal widgets in a DevExpress grid, with a toolbar to add, delete, edit, reorder and
 * reset the state of widgets. When the control loads outside design mode, ReflashData fetches a
 * DataSet through RenteviaPortal and binds the grid to its first table. The add and reorder
 * dialogs trigger a full reload when they return OK, while a delete removes the rows locally once
 * the server call succeeds. The shared state is _WidgetData, which each reload disposes and
 * replaces, and which reordering needs to be loaded.
 */
namespace AlvaVia.PortalManageLib {
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using AlvaVia.Framework;
    using AlvaVia.Windows.CoreRuntime;
    using AlvaVia.Windows.SkinsLib;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class UCWidgets : UserControl {
        private IContainer components;
        private ToolStrip toolStrip1;
        private DevExpress.XtraGrid.GridControl gridControlWidget;
        private GridView gridViewWidget;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private GridColumn gridColumn4;
        private GridColumn gridColumn3;
        private ToolStripButton btnAdd;
        private ToolStripButton btnDelete;
        private ToolStripButton itemModify;
        private ToolStripButton btnReflash;
        private ToolStripButton itemSetOrderNo;
        private ToolStripButton itemResetStatus;
        /// <summary>
        /// Holds the loaded widget set, whose first table backs the grid; it is null before any
        /// load and after a failed one.
        /// </summary>
        private DataSet _WidgetData;

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Builds the toolbar and grid; because btnReflash is hidden here, reloads come only from
		/// Load and from the dialogs that return OK.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlvaVia.PortalManageLib.UCWidgets));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnReflash = new System.Windows.Forms.ToolStripButton();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.itemModify = new System.Windows.Forms.ToolStripButton();
            this.itemSetOrderNo = new System.Windows.Forms.ToolStripButton();
            this.gridControlWidget = new DevExpress.XtraGrid.GridControl();
            this.gridViewWidget = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.itemResetStatus = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWidget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWidget)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnReflash,
            this.btnAdd,
            this.btnDelete,
            this.itemModify,
            this.itemSetOrderNo,
            this.itemResetStatus});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(424, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnReflash
            // 
            this.btnReflash.Image = ((System.Drawing.Image)(resources.GetObject("btnReflash.Image")));
            this.btnReflash.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnReflash.Name = "btnReflash";
            this.btnReflash.Size = new System.Drawing.Size(49, 22);
            this.btnReflash.Text = "刷新";
            this.btnReflash.Visible = false;
            this.btnReflash.Click += new System.EventHandler(this.btnReflash_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(49, 22);
            this.btnAdd.Text = "添加";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(49, 22);
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // itemModify
            // 
            this.itemModify.Image = ((System.Drawing.Image)(resources.GetObject("itemModify.Image")));
            this.itemModify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemModify.Name = "itemModify";
            this.itemModify.Size = new System.Drawing.Size(49, 22);
            this.itemModify.Text = "修改";
            this.itemModify.Click += new System.EventHandler(this.itemModify_Click);
            // 
            // itemSetOrderNo
            // 
            this.itemSetOrderNo.Image = ((System.Drawing.Image)(resources.GetObject("itemSetOrderNo.Image")));
            this.itemSetOrderNo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemSetOrderNo.Name = "itemSetOrderNo";
            this.itemSetOrderNo.Size = new System.Drawing.Size(49, 22);
            this.itemSetOrderNo.Text = "排序";
            this.itemSetOrderNo.Click += new System.EventHandler(this.itemSetOrderNo_Click);
            // 
            // gridControlWidget
            // 
            this.gridControlWidget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlWidget.EmbeddedNavigator.Name = "";
            this.gridControlWidget.Location = new System.Drawing.Point(0, 25);
            this.gridControlWidget.MainView = this.gridViewWidget;
            this.gridControlWidget.Name = "gridControlWidget";
            this.gridControlWidget.Size = new System.Drawing.Size(424, 353);
            this.gridControlWidget.TabIndex = 1;
            this.gridControlWidget.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewWidget});
            // 
            // gridViewWidget
            // 
            this.gridViewWidget.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn4,
            this.gridColumn3});
            this.gridViewWidget.GridControl = this.gridControlWidget;
            this.gridViewWidget.Name = "gridViewWidget";
            this.gridViewWidget.OptionsSelection.MultiSelect = true;
            this.gridViewWidget.OptionsView.ShowGroupPanel = false;
            this.gridViewWidget.DoubleClick += new System.EventHandler(this.gridViewWidget_DoubleClick);
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "名称";
            this.gridColumn1.FieldName = "Name";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowFocus = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "页面";
            this.gridColumn2.FieldName = "Url";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowFocus = false;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "图标";
            this.gridColumn4.FieldName = "Icon";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.AllowFocus = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 3;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "初始状态";
            this.gridColumn3.FieldName = "DefaultState";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowFocus = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 2;
            // 
            // itemResetStatus
            // 
            this.itemResetStatus.Image = ((System.Drawing.Image)(resources.GetObject("itemResetStatus.Image")));
            this.itemResetStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemResetStatus.Name = "itemResetStatus";
            this.itemResetStatus.Size = new System.Drawing.Size(73, 22);
            this.itemResetStatus.Text = "状态重置";
            this.itemResetStatus.Click += new System.EventHandler(this.itemResetStatus_Click);
            // 
            // UCWidgets
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControlWidget);
            this.Controls.Add(this.toolStrip1);
            this.Name = "UCWidgets";
            this.Size = new System.Drawing.Size(424, 378);
            this.Load += new System.EventHandler(this.UCWidgets_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWidget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWidget)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		public UCWidgets() {
            this.InitializeComponent();
            // Delete is enabled only when the setting is exactly "1"; a missing or empty value
            // counts as "0", and any other text such as "true" also leaves it disabled.
            string enableDelete = RenteviaConfig.GetClientValue("RenteviaPortalEnableDeleteWidget");
            enableDelete = string.IsNullOrEmpty(enableDelete) ? "0" : enableDelete;
            this.btnDelete.Enabled = enableDelete == "1";
        }

        /// <summary>
        /// Disposes the previous set before fetching, so on failure _WidgetData stays null and the
        /// reorder button does nothing until a later load succeeds.
        /// </summary>
        internal void ReflashData() {
            if (this._WidgetData != null) {
                this._WidgetData.Dispose();
                this._WidgetData = null;
            }
            string errMessage = string.Empty;
            this._WidgetData = RenteviaPortal.GetRenteviaPortalWidgets(MainForm.RenteviaPortalDataSourceGuid, ref errMessage);
            if (this._WidgetData == null) {
                SystemInfo.ShowMessageInfo("加载栏目信息失败！" + errMessage);
            } else {
                // Both the grid fields and the data columns are lowercased so that they match
                // whatever casing the server returns; for example "DefaultState" binds to
                // "defaultstate", and repeating this on later reloads changes nothing.
                foreach (GridColumn column in this.gridViewWidget.Columns) {
                    column.FieldName = column.FieldName.ToLower();
                }
                foreach (DataColumn dataColumn in this._WidgetData.Tables[0].Columns) {
                    dataColumn.ColumnName = dataColumn.ColumnName.ToLower();
                }
                this.gridControlWidget.DataSource = this._WidgetData.Tables[0].DefaultView;
                this.gridControlWidget.RefreshDataSource();
            }
        }

        private void btnAdd_Click(object sender, EventArgs e) {
            using (FrmWidgetEdit edit = new FrmWidgetEdit()) {
                edit.IsAdd = true;
                if (edit.ShowDialog() == DialogResult.OK) {
                    this.ReflashData();
                }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e) {
            string errMessage = null;
            // Seeding the list with "-1" makes each ID append with a leading comma; for example,
            // IDs 5 and 9 give "-1,5,9".
            string widgetIDs = "-1";
            List<DataRow> deleteRows = new List<DataRow>();
            int[] selectedRows = this.gridViewWidget.GetSelectedRows();
            if (selectedRows.Length == 0) {
                SystemInfo.ShowMessageInfo("请选择要删除的栏目！");
            } else if (SystemInfo.ShowQuestionBox("确定要删除吗?", false) == DialogResult.Yes) {
                // Rows are gathered first and removed only after the server reports success, so a
                // failed delete leaves the grid unchanged. Looking up "ID" still works after
                // lowercasing because DataRow name lookup falls back to a case-insensitive match.
                foreach (int handle in selectedRows) {
                    DataRow dataRow = this.gridViewWidget.GetDataRow(handle);
                    widgetIDs = widgetIDs + "," + dataRow["ID"].ToString();
                    deleteRows.Add(dataRow);
                }
                if (!RenteviaPortal.DeleteRenteviaPortalWidget(MainForm.RenteviaPortalDataSourceGuid, widgetIDs, ref errMessage)) {
                    SystemInfo.ShowMessageInfo("删除栏目失败！" + errMessage);
                } else {
                    foreach (DataRow row in deleteRows) {
                        row.Table.Rows.Remove(row);
                    }
                }
            }
        }

        private void itemModify_Click(object sender, EventArgs e) {
            // Acts on the focused row only and ignores any multi-selection; a negative handle,
            // meaning no data row is focused, does nothing, and no reload follows the dialog.
            int focusedRowHandle = this.gridViewWidget.FocusedRowHandle;
            if (focusedRowHandle >= 0) {
                using (FrmWidgetEdit edit = new FrmWidgetEdit()) {
                    edit.IsAdd = false;
                    edit.EditDataRow = this.gridViewWidget.GetDataRow(focusedRowHandle);
                    edit.ShowDialog();
                }
            }
        }

        private void UCWidgets_Load(object sender, EventArgs e) {
            // Skips the server call while the control is hosted in the designer.
            if (!SkinsCore.IsDesignMode) {
                this.ReflashData();
            }
        }

        private void btnReflash_Click(object sender, EventArgs e) {
            this.ReflashData();
        }

        private void itemSetOrderNo_Click(object sender, EventArgs e) {
            // Reordering needs a loaded table; after a failed load the click is ignored.
            if (this._WidgetData == null) {
                return;
            }
            using (FrmSetWidgetOrderNo frmOrder = new FrmSetWidgetOrderNo()) {
                frmOrder.SetWidgets(this._WidgetData.Tables[0]);
                if (frmOrder.ShowDialog() == DialogResult.OK) {
                    this.ReflashData();
                }
            }
        }

        private void gridViewWidget_DoubleClick(object sender, EventArgs e) {
            // Reuses the edit path; that handler never reads its arguments, so passing nulls is
            // fine.
            this.itemModify_Click(null, null);
        }

        private void itemResetStatus_Click(object sender, EventArgs e) {
            int[] selectedRows = this.gridViewWidget.GetSelectedRows();
            if (selectedRows.Length == 0) {
                SystemInfo.ShowMessageInfo("请选择要重置状态的栏目！");
            } else if (SystemInfo.ShowQuestionBox("确定要重置状态吗?", false) == DialogResult.Yes) {
                string msg = null;
                List<int> widgetIDs = new List<int>();
                foreach (int row in selectedRows) {
                    DataRow dataRow = this.gridViewWidget.GetDataRow(row);
                    // Unlike delete, reset sends the IDs as integers, so an ID that cannot convert
                    // throws here before any server call is made.
                    widgetIDs.Add(Convert.ToInt32(dataRow["ID"]));
                }
                if (RenteviaPortal.ResetRenteviaPortalWidgetInstanceState(MainForm.RenteviaPortalDataSourceGuid, widgetIDs, ref msg)) {
                    SystemInfo.ShowMessageInfo("重置状态成功！");
                } else {
                    SystemInfo.ShowMessageInfo("重置状态失败！" + msg);
                }
            }
        }
    }
}
