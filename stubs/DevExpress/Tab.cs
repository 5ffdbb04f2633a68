// Stand-in for the DevExpress tab control on a plain TabControl: a page is the direct parent of its controls.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage page) { Page = page; }
        public XtraTabPage Page { get; private set; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabControl()
        {
            SelectedIndexChanged += delegate
            {
                if (SelectedPageChanged != null) SelectedPageChanged(this, new TabPageChangedEventArgs(SelectedTabPage));
            };
        }

        public event TabPageChangedEventHandler SelectedPageChanged;

        /// <summary>
        /// Read-only in this stub, whereas the DevExpress SelectedTabPage can also be set to switch
        /// pages.
        /// </summary>
        public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } }

        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XtraTabPage : TabPage
    {
    }
}
