namespace Ufida
{
    partial class MainForm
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
            this.tvModules = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelModule = new System.Windows.Forms.Panel();
            this.Domain.SuspendLayout();
            this.PanelTitileICO.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelFooter
            // 
            this.PanelFooter.Size = new System.Drawing.Size(597, 0);
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.panelModule);
            this.Domain.Controls.Add(this.splitter1);
            this.Domain.Controls.Add(this.tvModules);
            this.Domain.Size = new System.Drawing.Size(771, 526);
            // 
            // labelText
            // 
            this.labelText.Size = new System.Drawing.Size(733, 24);
            this.labelText.Text = "MainForm";
            // 
            // tvModules
            // 
            this.tvModules.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvModules.HideSelection = false;
            this.tvModules.Location = new System.Drawing.Point(0, 0);
            this.tvModules.Name = "tvModules";
            this.tvModules.Size = new System.Drawing.Size(177, 526);
            this.tvModules.TabIndex = 0;
            this.tvModules.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvModules_AfterSelect);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(177, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 526);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // panelModule
            // 
            this.panelModule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelModule.Location = new System.Drawing.Point(180, 0);
            this.panelModule.Name = "panelModule";
            this.panelModule.Size = new System.Drawing.Size(591, 526);
            this.panelModule.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(781, 555);
            this.Name = "MainForm";
            this.Text = "MainForm";
            this.Domain.ResumeLayout(false);
            this.PanelTitileICO.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TreeView tvModules;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panelModule;
    }
}
