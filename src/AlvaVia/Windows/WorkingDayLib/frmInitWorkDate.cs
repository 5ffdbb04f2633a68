/*
 * Asks for the date range over which working days are generated. Both pickers start at today, and
 * OK and Cancel close the dialog through their DialogResult. The caller then reads
 * txtMinDate.Value and txtMaxDate.Value. Nothing checks that the start comes before the end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.Windows.WorkingDayLib
{
    /// <summary>
    /// 初始化工作日：选择要生成工作日的日期范围。
    /// </summary>
    public class frmInitWorkDate : EcaForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        /// <summary>
        /// Public so the caller can read, or preset, both ends of the range.
        /// </summary>
        public DateTimePicker txtMinDate;
        public DateTimePicker txtMaxDate;
        private Button btnOK;
        private Button btnCancel;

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
            this.txtMinDate = new DateTimePicker();
            this.txtMaxDate = new DateTimePicker();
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
            this.Domain.Controls.Add(this.btnOK);
            this.Domain.Controls.Add(this.btnCancel);
            // 
            // labelText
            // 
            this.labelText.Text = "初始化工作日";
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
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(84, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(165, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            // 
            // frmInitWorkDate
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(270, 145);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInitWorkDate";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "初始化工作日";
            this.Domain.ResumeLayout(false);
            this.Domain.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        public frmInitWorkDate()
        {
            InitializeComponent();
        }
    }
}
