/*
 * Prompts for one line of text as a modal dialog. The caller sets Text, which becomes the heading
 * on load, and may set IsRequired before showing it. On an OK result the caller reads Input.Text.
 * Cancel closes through its designer-set DialogResult, while OK goes through btnOK_Click, which
 * can keep the dialog open.
 */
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
        private System.ComponentModel.IContainer components = null;
        public TextBox Input;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// When true, OK refuses empty or whitespace-only input.
        /// </summary>
        public bool IsRequired { get; set; }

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
            this.Input = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.Domain.SuspendLayout();
            this.SuspendLayout();
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.Input);
            this.Domain.Controls.Add(this.btnOK);
            this.Domain.Controls.Add(this.btnCancel);
            // 
            // Input
            // 
            this.Input.Location = new Point(12, 14);
            this.Input.Name = "Input";
            this.Input.Size = new Size(280, 21);
            this.Input.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(136, 48);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(217, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            // 
            // FrmInput
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(310, 115);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmInput";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.FrmInput_Load);
            this.Domain.ResumeLayout(false);
            this.Domain.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        public FrmInput()
        {
            InitializeComponent();
        }

        /// <summary>The caller sets Text, the title, after the form is created.</summary>
        private void FrmInput_Load(object sender, EventArgs e)
        {
            labelText.Text = Text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Trim makes whitespace-only input count as empty. The warning names the prompt
            // through Text, and the dialog stays open with focus back in the box.
            if (IsRequired && Input.Text.Trim() == string.Empty)
            {
                SystemInfo.ShowMessageInfo(string.Format("请输入{0}！", Text));
                Input.Focus();
                return;
            }
            // Setting DialogResult closes the modal form with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
