using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.Windows.RenteviaDesktop
{
    /// <summary>
    /// 输入：一行文字，Text为标题；IsRequired时不接受空值。
    /// </summary>
    public class FrmInput : EcaForm
    {
        public TextBox Input = new TextBox { Name = "Input", Location = new Point(12, 14), Width = 280 };
        private Button btnOK = new Button { Name = "btnOK", Text = "确定", Location = new Point(136, 48) };
        private Button btnCancel = new Button { Name = "btnCancel", Text = "取消", Location = new Point(217, 48), DialogResult = DialogResult.Cancel };

        public bool IsRequired { get; set; }

        public FrmInput()
        {
            btnOK.Click += new EventHandler(btnOK_Click);
            Domain.Controls.AddRange(new Control[] { Input, btnOK, btnCancel });
            ClientSize = new Size(310, 115);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += delegate { labelText.Text = Text; };
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (IsRequired && Input.Text.Trim() == string.Empty)
            {
                SystemInfo.ShowMessageInfo(string.Format("请输入{0}！", Text));
                Input.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
