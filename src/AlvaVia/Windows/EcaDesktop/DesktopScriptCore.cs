/*
 * Declares a COM-visible class whose only member is an empty parameterless constructor that calls
 * the base constructor.
 */
using System.Web;
using AlvaVia.Common;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AlvaVia.Framework;
using AlvaVia.Windows.CoreRuntime;

namespace AlvaVia.Windows.EcaDesktop
{
    [ComVisible(true)]
    public class DesktopScriptCore
    {
        public DesktopScriptCore()
            : base()
        {
        }
    }
}
