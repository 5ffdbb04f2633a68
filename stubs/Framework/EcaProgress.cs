// Stand-in for the framework's wait window (AlvaVia.Windows.Reports.EcaProgress): shown while it lives.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaVia.Windows.Reports
{
    public class EcaProgress : IDisposable
    {
        private readonly Form _Form;

        public EcaProgress() : this("正在处理，请稍候...")
        {
        }

        public EcaProgress(string caption)
        {
            _Form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedToolWindow, ShowInTaskbar = false,
                StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(240, 50), ControlBox = false };
            _Form.Controls.Add(new Label { Text = caption, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            _Form.Show();
            _Form.Refresh();
        }

        public void Dispose()
        {
            _Form.Dispose();
        }
    }
}
