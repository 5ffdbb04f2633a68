/*
 * Adds one row per calendar day to the first table of a DataSet the caller supplies. Before
 * showing the dialog the caller sets _dsDate, _CurrUserID, _CurrUserName and _WD_Type. On an OK
 * result the caller finds the new rows in _dsDate.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.Windows.WorkingDayLib
{
    /// <summary>
    /// 新增日期：选择日期范围和描述，每天一行加入_dsDate的第一个表。
    /// </summary>
    public class frmAddDate : EcaForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        public DateTimePicker txtMinDate;
        public DateTimePicker txtMaxDate;
        private TextBox txtDesc;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Used only in the heading built by frmAddDate_Load.
        /// </summary>
        public string _CurrUserName = string.Empty;
        /// <summary>
        /// Written into each row's ST_ID; it stays -1 if the caller never sets it.
        /// </summary>
        public int _CurrUserID = -1;
        /// <summary>0 = 工作日/加班, 1 = 假日/放假</summary>
        public int _WD_Type = 0;
        /// <summary>
        /// Must be set, with a first table holding every column written in btnOK_Click, or OK
        /// throws.
        /// </summary>
        public DataSet _dsDate;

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
            this.txtMinDate = new DateTimePicker();
            this.txtMaxDate = new DateTimePicker();
            this.txtDesc = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.Domain.SuspendLayout();
            this.SuspendLayout();
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.label1);
            this.Domain.Controls.Add(this.txtMinDate);
            this.Domain.Controls.Add(this.label2);
            this.Domain.Controls.Add(this.txtMaxDate);
            this.Domain.Controls.Add(this.label3);
            this.Domain.Controls.Add(this.txtDesc);
            this.Domain.Controls.Add(this.btnOK);
            this.Domain.Controls.Add(this.btnCancel);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "开始日期：";
            // 
            // txtMinDate
            // 
            this.txtMinDate.Location = new Point(90, 14);
            this.txtMinDate.Name = "txtMinDate";
            this.txtMinDate.Size = new Size(150, 21);
            this.txtMinDate.TabIndex = 1;
            this.txtMinDate.Value = DateTime.Today;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "结束日期：";
            // 
            // txtMaxDate
            // 
            this.txtMaxDate.Location = new Point(90, 44);
            this.txtMaxDate.Name = "txtMaxDate";
            this.txtMaxDate.Size = new Size(150, 21);
            this.txtMaxDate.TabIndex = 3;
            this.txtMaxDate.Value = DateTime.Today;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 78);
            this.label3.Name = "label3";
            this.label3.Size = new Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "描述：";
            // 
            // txtDesc
            // 
            this.txtDesc.Location = new Point(90, 74);
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new Size(150, 21);
            this.txtDesc.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(84, 110);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(165, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            // 
            // frmAddDate
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(270, 175);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddDate";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.frmAddDate_Load);
            this.Domain.ResumeLayout(false);
            this.Domain.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        public frmAddDate()
        {
            InitializeComponent();
        }

        /// <summary>The title names the kind of day and the calendar's owner, set after the form is created.</summary>
        private void frmAddDate_Load(object sender, EventArgs e)
        {
            labelText.Text = Text = (_WD_Type == 0 ? "新增工作日 - " : "新增假日 - ") + _CurrUserName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Both ends are included: 3 to 5 January gives three rows. An end before the start
            // adds no rows, yet the dialog still returns OK. Nothing here checks for days already
            // present in the table.
            for (DateTime day = txtMinDate.Value; day <= txtMaxDate.Value; day = day.AddDays(1))
            {
                DataRow row = _dsDate.Tables[0].NewRow();
                row["WD_DATE"] = day;
                row["WD_YEAR"] = day.Year;
                row["WD_MONTH"] = day.Month;
                // The weekday value comes from MainForm.GetWeekDate, so the row matches whatever
                // form that method produces.
                row["WD_WEEKDATE"] = MainForm.GetWeekDate(day);
                row["WD_DESC"] = txtDesc.Text;
                row["ST_ID"] = _CurrUserID;
                row["WD_TYPE"] = _WD_Type;
                _dsDate.Tables[0].Rows.Add(row);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
