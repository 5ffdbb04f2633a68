// Stand-in for the DevExpress tab control on a plain TabControl: a page is the direct parent of its controls.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage _Selected;

        public XtraTabControl()
        {
            SelectedIndexChanged += delegate
            {
                XtraTabPage prev = _Selected;
                _Selected = SelectedTabPage;
                if (SelectedPageChanged != null) SelectedPageChanged(this, new TabPageChangedEventArgs(prev, _Selected));
            };
        }

        public event TabPageChangedEventHandler SelectedPageChanged;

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
