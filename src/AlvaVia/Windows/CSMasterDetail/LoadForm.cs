/*
 * Opens a master-detail form for the business type in strBizType. It passes strParam to the form
 * as its function parameter and shows it maximized as an MDI child.
 */
using System.Windows.Forms;
using AlvaVia.Framework;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;


namespace AlvaVia.Windows.CSMasterDetail
{
    public class LoadForm : ILoadForm
    {
        public void Load(int HasMDIForm, int ShowModel, int WindowState, string strBizType, string strParam)
        {
            frmMasterDetail frm = new frmMasterDetail(strBizType);
            // Both Name and Tag are set to the business type.
            frm.Name = strBizType;
            frm.WindowState = FormWindowState.Maximized;
            frm.Tag = strBizType;
            frm.MasterDetail.FunctionParam = strParam;
            MdiContainer.SetMdiChildForm(frm);
        }
        public LoadForm()
        {
        }
    }
}
