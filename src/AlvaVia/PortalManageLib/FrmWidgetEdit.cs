/*
 * Dialog that adds a portal widget or edits an existing one. The four text boxes map by index to
 * the column names in c_Fields. In edit mode, Load copies the row's values into the boxes. OK
 * checks the name, trims all four values and calls RenteviaPortal's add or update with MainForm's
 * data source. In edit mode it then writes the saved values back into EditDataRow, so the caller's
 * table shows them without a reload. The caller sets IsAdd, and EditDataRow when editing, before
 * showing the dialog.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlvaVia.Framework;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.PortalManageLib
{
    /// <summary>
    /// 栏目编辑：添加栏目，或修改EditDataRow的栏目并把保存的值写回该行。
    /// </summary>
    public class FrmWidgetEdit : RenteviaForm
    {
        /// <summary>
        /// Column names read and written by index: entry i pairs with _Inputs[i] and values[i], and
        /// this order is also the argument order of the add and update calls.
        /// </summary>
        private static readonly string[] c_Fields = { "Name", "Url", "Icon", "DefaultState" };
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox txtName;
        private TextBox txtUrl;
        private TextBox txtIcon;
        private TextBox txtDefaultState;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>The inputs in the order of c_Fields.</summary>
        private readonly TextBox[] _Inputs;

        public bool IsAdd { get; set; }
        /// <summary>The widget's row; its columns are found by name in any case.</summary>
        public DataRow EditDataRow { get; set; }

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
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.txtName = new TextBox();
            this.txtUrl = new TextBox();
            this.txtIcon = new TextBox();
            this.txtDefaultState = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.Domain.SuspendLayout();
            this.SuspendLayout();
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.label1);
            this.Domain.Controls.Add(this.txtName);
            this.Domain.Controls.Add(this.label2);
            this.Domain.Controls.Add(this.txtUrl);
            this.Domain.Controls.Add(this.label3);
            this.Domain.Controls.Add(this.txtIcon);
            this.Domain.Controls.Add(this.label4);
            this.Domain.Controls.Add(this.txtDefaultState);
            this.Domain.Controls.Add(this.btnOK);
            this.Domain.Controls.Add(this.btnCancel);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "名称：";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(90, 14);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(260, 21);
            this.txtName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "页面：";
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new Point(90, 44);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new Size(260, 21);
            this.txtUrl.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 78);
            this.label3.Name = "label3";
            this.label3.Size = new Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "图标：";
            // 
            // txtIcon
            // 
            this.txtIcon.Location = new Point(90, 74);
            this.txtIcon.Name = "txtIcon";
            this.txtIcon.Size = new Size(260, 21);
            this.txtIcon.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 108);
            this.label4.Name = "label4";
            this.label4.Size = new Size(65, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "初始状态：";
            // 
            // txtDefaultState
            // 
            this.txtDefaultState.Location = new Point(90, 104);
            this.txtDefaultState.Name = "txtDefaultState";
            this.txtDefaultState.Size = new Size(260, 21);
            this.txtDefaultState.TabIndex = 7;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(194, 140);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(275, 140);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消";
            // 
            // FrmWidgetEdit
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(380, 205);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmWidgetEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.FrmWidgetEdit_Load);
            this.Domain.ResumeLayout(false);
            this.Domain.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        public FrmWidgetEdit()
        {
            InitializeComponent();
            // Built after InitializeComponent, because the text boxes are null until then.
            _Inputs = new TextBox[] { txtName, txtUrl, txtIcon, txtDefaultState };
        }

        private void FrmWidgetEdit_Load(object sender, EventArgs e)
        {
            labelText.Text = Text = IsAdd ? "添加栏目" : "修改栏目";
            // In add mode the loop body never runs and the boxes stay empty, so EditDataRow is
            // only read in edit mode.
            for (int i = 0; !IsAdd && i < c_Fields.Length; i++)
            {
                // A DBNull cell becomes an empty string through Convert.ToString.
                _Inputs[i].Text = Convert.ToString(EditDataRow[c_Fields[i]]);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the name is required, and a name made only of spaces counts as empty; url, icon
            // and default state may be blank.
            if (_Inputs[0].Text.Trim() == string.Empty)
            {
                SystemInfo.ShowMessageInfo("请输入栏目名称！");
                return;
            }
            string errMsg = null;
            // For example, " Home " is saved as "Home"; the same trimmed values are both sent and
            // written back to the row.
            string[] values = Array.ConvertAll(_Inputs, t => t.Text.Trim());
            // Edit mode identifies the widget by the row's ID column, converted to int.
            bool result = IsAdd
                ? RenteviaPortal.AddRenteviaPortalWidget(MainForm.RenteviaPortalDataSourceGuid, values[0], values[1], values[2], values[3], ref errMsg)
                : RenteviaPortal.UpdateRenteviaPortalWidget(MainForm.RenteviaPortalDataSourceGuid, Convert.ToInt32(EditDataRow["ID"]), values[0], values[1], values[2], values[3], ref errMsg);
            if (!result)
            {
                SystemInfo.ShowMessageInfo("保存栏目失败！" + errMsg);
                return;
            }
            // Reached only after a successful save, so the row changes only when the store did; in
            // add mode there is no row to update.
            for (int i = 0; !IsAdd && i < c_Fields.Length; i++)
            {
                EditDataRow[c_Fields[i]] = values[i];
            }
            // Setting DialogResult closes the modal dialog with OK; on both failure paths above
            // the dialog stays open for correction.
            DialogResult = DialogResult.OK;
        }
    }
}
