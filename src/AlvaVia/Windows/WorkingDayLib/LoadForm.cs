/*
 * Opens a new MainForm maximized as a child of the MDI container, ignoring all five Load
 * parameters, whatever the caller passes.
 */
using System.Windows.Forms;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.Windows.WorkingDayLib
{
    public class LoadForm : ILoadForm
    {
        #region ILoadForm 成员
        public void Load(int HasMDIForm, int ShowModel, int WindowState, string strBizType, string strParam)
        {
            MainForm frmNew = new MainForm();
            frmNew.WindowState = FormWindowState.Maximized;
            MdiContainer.SetMdiChildForm(frmNew);
        }
        #endregion
    }
}
