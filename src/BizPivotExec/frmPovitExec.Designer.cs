namespace BizPivotExec
{
    partial class frmPovitExec
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.ucPublicPivotList1 = new AlvaVia.Windows.WinControl.ucPublicPivotList();
            this.SuspendLayout();
            // 
            // ucPublicPivotList1
            // 
            this.ucPublicPivotList1.BizModel = null;
            this.ucPublicPivotList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucPublicPivotList1.Location = new System.Drawing.Point(0, 0);
            this.ucPublicPivotList1.Name = "ucPublicPivotList1";
            this.ucPublicPivotList1.Size = new System.Drawing.Size(607, 462);
            this.ucPublicPivotList1.TabIndex = 0;
            this.ucPublicPivotList1.ViewType = null;
            // 
            // frmPovitExec
            // 
            this.ClientSize = new System.Drawing.Size(607, 462);
            this.Domain.Controls.Add(this.ucPublicPivotList1);
            this.Name = "frmPovitExec";
            this.Text = "多维分析";
            this.Shown += new System.EventHandler(this.frmPovitExec_Shown);
            this.ResumeLayout(false);
        }

        #endregion

        private AlvaVia.Windows.WinControl.ucPublicPivotList ucPublicPivotList1;
    }
}
