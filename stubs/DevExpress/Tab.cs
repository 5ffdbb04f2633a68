// Stand-in for the DevExpress tab control on a plain TabControl: a page is the direct parent of its controls.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl
    {
    }

    public class XtraTabPage : TabPage
    {
    }
}
