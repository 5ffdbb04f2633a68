/*
 * Modal find dialog that returns the search text and the match mode through public fields after
 * OK.
 */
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
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txtCondition;
        private RadioButton rbWhole;
        private RadioButton rbContains;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>0 = 全文匹配, 1 = 包含</summary>
        public int iFindType = 0;
        public string sCondition = string.Empty;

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
            this.txtCondition = new TextBox();
            this.rbWhole = new RadioButton();
            this.rbContains = new RadioButton();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.Domain.SuspendLayout();
            this.SuspendLayout();
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.label1);
            this.Domain.Controls.Add(this.txtCondition);
            this.Domain.Controls.Add(this.rbWhole);
            this.Domain.Controls.Add(this.rbContains);
            this.Domain.Controls.Add(this.btnOK);
            this.Domain.Controls.Add(this.btnCancel);
            // 
            // labelText
            // 
            this.labelText.Text = "查找";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "查找内容：";
            // 
            // txtCondition
            // 
            this.txtCondition.Location = new Point(90, 14);
            this.txtCondition.Name = "txtCondition";
            this.txtCondition.Size = new Size(200, 21);
            this.txtCondition.TabIndex = 1;
            // 
            // rbWhole
            // 
            this.rbWhole.AutoSize = true;
            this.rbWhole.Location = new Point(90, 44);
            this.rbWhole.Name = "rbWhole";
            this.rbWhole.Size = new Size(71, 16);
            this.rbWhole.TabIndex = 2;
            this.rbWhole.Text = "全文匹配";
            // 
            // rbContains
            // 
            this.rbContains.AutoSize = true;
            this.rbContains.Checked = true;
            this.rbContains.Location = new Point(190, 44);
            this.rbContains.Name = "rbContains";
            this.rbContains.Size = new Size(47, 16);
            this.rbContains.TabIndex = 3;
            this.rbContains.TabStop = true;
            this.rbContains.Text = "包含";
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(134, 78);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(215, 78);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            // 
            // frmFind
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(320, 145);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFind";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "查找";
            this.Domain.ResumeLayout(false);
            this.Domain.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        public frmFind()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Contains is checked at start, so OK yields 1 unless whole-text matching was chosen;
            // after Cancel both fields keep their initial values, 0 and empty.
            iFindType = rbWhole.Checked ? 0 : 1;
            // Trimmed but not checked, so an empty condition can be returned.
            sCondition = txtCondition.Text.Trim();
            DialogResult = DialogResult.OK;
        }
    }
}
