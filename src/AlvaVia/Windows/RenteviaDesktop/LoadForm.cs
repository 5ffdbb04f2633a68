/*
 * Implements ILoadForm by building a desktop form, initialising it with strParam, applying skins
 * to its controls and registering it as an MDI child; the other parameters are never read.
 */
namespace AlvaVia.Windows.RenteviaDesktop
{
    using AlvaVia.Windows.CoreRuntime;
    using AlvaVia.Windows.SkinsLib;

    public class LoadForm : ILoadForm
    {
        public void Load(int HasMDIForm, int ShowModel, int WindowState, string strBizType, string strParam)
        {
            AlvaVia.Windows.RenteviaDesktop.FrmDesktop formDesktopApplication = new FrmDesktop();
            formDesktopApplication.InitDesktop(strParam);
            SkinsCore.ReflashSkins(formDesktopApplication.Controls);
            AlvaVia.Windows.CoreRuntime.MdiContainer.SetMdiChildForm(formDesktopApplication);
        }
    }
}
