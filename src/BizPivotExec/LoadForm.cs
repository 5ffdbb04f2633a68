/*
 * Opens the pivot execution form maximized as an MDI child, passing the business type and
 * parameter; HasMDIForm, ShowModel and WindowState are not used.
 */
using System.Windows.Forms;
using AlvaVia.Windows.CoreRuntime;

namespace BizPivotExec
{
    public class LoadForm : ILoadForm
    {
        #region ILoadForm Members

        public void Load(int HasMDIForm, int ShowModel ,int WindowState, string strBizType, string strParam)
        {
                frmPovitExec aFrm = new frmPovitExec(strBizType, strParam); 
                aFrm.Name = "frmPovitExec";
                aFrm.WindowState = FormWindowState.Maximized;
                aFrm.Tag = strBizType;
                MdiContainer.SetMdiChildForm(aFrm);
        }

        #endregion
    }
}
