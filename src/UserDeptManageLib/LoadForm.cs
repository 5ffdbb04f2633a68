using System.Windows.Forms;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;

namespace UserDeptManageLib
{
    public class LoadForm : ILoadForm
    {
        #region ILoadForm 成员
        /// <summary>
        /// All arguments are ignored. The form always opens maximized inside the MDI container.
        /// </summary>
        public void Load(int HasMDIForm, int ShowModel, int WindowState, string strBizType, string strParam)
        {
            // The full name is needed because this class sits in UserDeptManageLib, not
            // AlvaVia.Windows.UserDeptManageLib.
            AlvaVia.Windows.UserDeptManageLib.MainForm frmNew = new AlvaVia.Windows.UserDeptManageLib.MainForm();
            frmNew.WindowState = FormWindowState.Maximized;
            MdiContainer.SetMdiChildForm(frmNew);
        }
        #endregion
    }
}
