using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaVia.Windows.WorkingDayLib
{
    /// <summary>
    /// 新增日期：选择日期范围和描述，每天一行加入_dsDate的第一个表。
    /// </summary>
    public class frmAddDate : frmInitWorkDate
    {
        public string _CurrUserName = string.Empty;
        public int _CurrUserID = -1;
        /// <summary>0 = 工作日/加班, 1 = 假日/放假</summary>
        public int _WD_Type = 0;
        public DataSet _dsDate;

        private TextBox txtDesc;

        public frmAddDate()
        {
            txtDesc = new TextBox { Name = "txtDesc", Location = new Point(90, 74), Width = 150 };
            Domain.Controls.AddRange(new Control[] { new Label { Text = "描述：", Location = new Point(12, 78), AutoSize = true }, txtDesc });
            btnOK.Top = btnCancel.Top = 110;
            ClientSize = new Size(270, 175);
            Load += delegate { labelText.Text = Text = (_WD_Type == 0 ? "新增工作日 - " : "新增假日 - ") + _CurrUserName; };
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            base.btnOK_Click(sender, e);
            for (DateTime day = txtMinDate.Value; day <= txtMaxDate.Value; day = day.AddDays(1))
            {
                DataRow row = _dsDate.Tables[0].NewRow();
                row["WD_DATE"] = day;
                row["WD_YEAR"] = day.Year;
                row["WD_MONTH"] = day.Month;
                row["WD_WEEKDATE"] = MainForm.GetWeekDate(day);
                row["WD_DESC"] = txtDesc.Text;
                row["ST_ID"] = _CurrUserID;
                row["WD_TYPE"] = _WD_Type;
                _dsDate.Tables[0].Rows.Add(row);
            }
        }
    }
}
