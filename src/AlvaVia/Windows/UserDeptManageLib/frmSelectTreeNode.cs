/*
 * Asks for the text of a tree node to search for. OK and Cancel close it through their
 * DialogResult, and the caller reads NodeText afterwards. Nothing is checked here, so NodeText may
 * be empty.
 */
using System.Windows.Forms;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.Windows.UserDeptManageLib
{
    /// <summary>
    /// 查找节点：输入要查找的节点文字。
    /// </summary>
    public class frmSelectTreeNode : EcaForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txtNodeText;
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
            this.txtNodeText = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.Domain.SuspendLayout();
            this.SuspendLayout();
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.label1);
            this.Domain.Controls.Add(this.txtNodeText);
            this.Domain.Controls.Add(this.btnOK);
            this.Domain.Controls.Add(this.btnCancel);
            // 
            // labelText
            // 
            this.labelText.Text = "查找节点";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "节点名称：";
            // 
            // txtNodeText
            // 
            this.txtNodeText.Location = new System.Drawing.Point(80, 14);
            this.txtNodeText.Name = "txtNodeText";
            this.txtNodeText.Size = new System.Drawing.Size(200, 21);
            this.txtNodeText.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(124, 50);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 50);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            // 
            // frmSelectTreeNode
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(310, 115);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectTreeNode";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "查找节点";
            this.Domain.ResumeLayout(false);
            this.Domain.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        public frmSelectTreeNode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the box's text exactly as typed, untrimmed.
        /// </summary>
        public string NodeText
        {
            get { return txtNodeText.Text; }
        }
    }
}
