using System.Windows.Forms;
using AlvaVia.Windows.CoreRuntime;

namespace AlvaVia.Windows.BomBizExec
{
    public class LoadForm : ILoadForm
    {
        #region ILoadForm 成员
        /// <summary>
        /// Opens the BOM screen of the biz type maximized as an MDI child; strParam becomes its
        /// FunctionParam.
        /// </summary>
        public void Load(int HasMDIForm, int ShowModel, int WindowState, string strBizType, string strParam)
        {
            FrmBomBiz frm = new FrmBomBiz(strBizType);
            frm.Name = strBizType;
            frm.Tag = strBizType;
            frm.WindowState = FormWindowState.Maximized;
            frm.FunctionParam = strParam;
            MdiContainer.SetMdiChildForm(frm);
        }
        #endregion
    }
}
