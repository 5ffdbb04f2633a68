using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.Windows.BomBizExec
{
    /// <summary>
    /// 查找：输入查找内容，选择全文匹配或包含。
    /// </summary>
    public class frmFind : EcaForm
    {
        private TextBox txtCondition;
        private RadioButton rbWhole;
        private RadioButton rbContains;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>0 = 全文匹配, 1 = 包含</summary>
        public int iFindType = 0;
        public string sCondition = string.Empty;

        public frmFind()
        {
            txtCondition = new TextBox { Name = "txtCondition", Location = new Point(90, 14), Width = 200 };
            rbWhole = new RadioButton { Name = "rbWhole", Text = "全文匹配", Location = new Point(90, 44), AutoSize = true };
            rbContains = new RadioButton { Name = "rbContains", Text = "包含", Location = new Point(190, 44), AutoSize = true, Checked = true };
            btnOK = new Button { Name = "btnOK", Text = "确定", Location = new Point(134, 78) };
            btnCancel = new Button { Name = "btnCancel", Text = "取消", Location = new Point(215, 78), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            Domain.Controls.AddRange(new Control[] {
                new Label { Text = "查找内容：", Location = new Point(12, 18), AutoSize = true }, txtCondition, rbWhole, rbContains, btnOK, btnCancel });
            labelText.Text = Text = "查找";
            ClientSize = new Size(320, 145);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            iFindType = rbWhole.Checked ? 0 : 1;
            sCondition = txtCondition.Text.Trim();
            DialogResult = DialogResult.OK;
        }
    }
}
