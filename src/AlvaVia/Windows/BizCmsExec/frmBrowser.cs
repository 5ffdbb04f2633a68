/*
 * Skinned window that hosts the ActiveX web browser and opens a URL given to the constructor.
 * Requests to open a new browser window are cancelled and the URL is shown in another modal
 * frmBrowser instead, and a page closing its window closes this form.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlvaVia.Windows.SkinsLib;


namespace AlvaVia.Windows.BizCmsExec
{
    public class frmBrowser : RenteviaForm
    {
        private System.ComponentModel.IContainer components;
        private AxSHDocVw.AxWebBrowser axWebBrowser1;

        public string sUrl = string.Empty;


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBrowser));
            this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
            this.Domain.SuspendLayout();
            this.PanelTitileICO.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelFooter
            // 
            this.PanelFooter.Size = new System.Drawing.Size(597, 0);
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.axWebBrowser1);
            this.Domain.Size = new System.Drawing.Size(606, 423);
            // 
            // labelText
            // 
            this.labelText.Size = new System.Drawing.Size(568, 24);
            this.labelText.Text = "Form2浏览           ";
            // 
            // axWebBrowser1
            // 
            this.axWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWebBrowser1.Enabled = true;
            this.axWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.axWebBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
            this.axWebBrowser1.Size = new System.Drawing.Size(606, 423);
            this.axWebBrowser1.TabIndex = 0;
            this.axWebBrowser1.NewWindow3 += new AxSHDocVw.DWebBrowserEvents2_NewWindow3EventHandler(this.axWebBrowser1_NewWindow3);
            this.axWebBrowser1.WindowClosing += new AxSHDocVw.DWebBrowserEvents2_WindowClosingEventHandler(this.axWebBrowser1_WindowClosing);
            // 
            // frmBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(616, 452);
            this.Name = "frmBrowser";
            this.Text = "Form2浏览           ";
            this.Domain.ResumeLayout(false);
            this.PanelTitileICO.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
            this.ResumeLayout(false);

        }


        public frmBrowser()
        {
            InitializeComponent();
        }

        public frmBrowser(string Url)
        {
            InitializeComponent();
            axWebBrowser1.Navigate(Url);
        }

        private void axWebBrowser1_NewWindow3(object sender, AxSHDocVw.DWebBrowserEvents2_NewWindow3Event e)
        {
            // Cancelling stops the control from opening its own window; the nested form is
            // disposed once its dialog closes.
            e.cancel = true;
            using (frmBrowser frm = new frmBrowser(e.bstrUrl))
            {
                frm.ShowDialog();
            }
        }

        private void axWebBrowser1_WindowClosing(object sender, AxSHDocVw.DWebBrowserEvents2_WindowClosingEvent e)
        {
            // The control's close is cancelled and this form closes instead.
            e.cancel = true;
            this.Close();
        }
    }
}
