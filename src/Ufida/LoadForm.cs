/*
 * Ignores every argument to Load and builds and initialises a MainForm, then places it as an MDI
 * child.
 */
using AlvaVia.Windows.CoreRuntime;

namespace Ufida
{
    public  class LoadForm : ILoadForm
    {

        public void Load(int HasMDIForm, int ShowModel, int WindowState, string strBizType, string strParam)
        {
            MainForm frmForm = new MainForm();
            frmForm.InitMainForm();
            MdiContainer.SetMdiChildForm(frmForm);
        }
    }
}
