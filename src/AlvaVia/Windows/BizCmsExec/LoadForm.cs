using System.Windows.Forms;
using AlvaVia.Windows.CoreRuntime;

namespace AlvaVia.Windows.BizCmsExec
{
    public class LoadForm : ILoadForm
    {
        #region ILoadForm 成员
        /// <summary>
        /// Opens the content publishing screen of the biz type maximized as an MDI child; strParam
        /// carries "CmsConfig=<guid>;ShowContent=0|1".
        /// </summary>
        public void Load(int HasMDIForm, int ShowModel, int WindowState, string strBizType, string strParam)
        {
            frmCmsMain frm = new frmCmsMain(strBizType, strParam);
            frm.WindowState = FormWindowState.Maximized;
            frm.Tag = strBizType;
            MdiContainer.SetMdiChildForm(frm);
        }
        #endregion
    }
}
