using System.Windows.Forms;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.Windows.UserDeptManageLib
{
    /// <summary>
    /// 查找节点：输入要查找的节点文字。
    /// </summary>
    public class frmSelecTreeNode : EcaForm
    {
        private TextBox txtNodeText;
        private Button btnOK;
        private Button btnCancel;

        public frmSelecTreeNode()
        {
            Label label1 = new Label { Text = "节点名称：", Location = new System.Drawing.Point(12, 18), AutoSize = true };
            txtNodeText = new TextBox { Name = "txtNodeText", Location = new System.Drawing.Point(80, 14), Width = 200 };
            btnOK = new Button { Name = "btnOK", Text = "确定", Location = new System.Drawing.Point(124, 50), DialogResult = DialogResult.OK };
            btnCancel = new Button { Name = "btnCancel", Text = "取消", Location = new System.Drawing.Point(205, 50), DialogResult = DialogResult.Cancel };
            Domain.Controls.AddRange(new Control[] { label1, txtNodeText, btnOK, btnCancel });
            labelText.Text = "查找节点";
            Text = "查找节点";
            ClientSize = new System.Drawing.Size(310, 115);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public string NodeText
        {
            get { return txtNodeText.Text; }
        }
    }
}
