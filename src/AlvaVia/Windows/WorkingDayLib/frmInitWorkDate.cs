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
        public DateTimePicker txtMinDate;
        public DateTimePicker txtMaxDate;
        protected Button btnOK;
        protected Button btnCancel;

        public frmInitWorkDate()
        {
            txtMinDate = new DateTimePicker { Name = "txtMinDate", Location = new Point(90, 14), Width = 150, Value = DateTime.Today };
            txtMaxDate = new DateTimePicker { Name = "txtMaxDate", Location = new Point(90, 44), Width = 150, Value = DateTime.Today };
            btnOK = new Button { Name = "btnOK", Text = "确定", Location = new Point(84, 80) };
            btnCancel = new Button { Name = "btnCancel", Text = "取消", Location = new Point(165, 80), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            Domain.Controls.AddRange(new Control[] {
                new Label { Text = "开始日期：", Location = new Point(12, 18), AutoSize = true }, txtMinDate,
                new Label { Text = "结束日期：", Location = new Point(12, 48), AutoSize = true }, txtMaxDate, btnOK, btnCancel });
            labelText.Text = Text = "初始化工作日";
            ClientSize = new Size(270, 145);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        protected virtual void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
