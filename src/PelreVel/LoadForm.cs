/*
 * Starts the application by opening a new MainForm maximized as an MDI child. There is one entry
 * point for each runtime interface.
 */
using System.Windows.Forms;
using AlvaVia.PortalManageLib;
using AlvaVia.Windows.Model.CoreRuntime;

namespace PelreVel
{
    public class LoadForm : AlvaVia.Windows.CoreRuntime.ILoadForm, AlvaVia.Windows.Model.CoreRuntime.ILoadForm
    {
        #region ILoadForm 成员

        /// <summary>
        /// No parameters are read. Each call creates a new MainForm and gives it to the CoreRuntime
        /// MDI container.
        /// </summary>
        public void Load(int HasMDIForm, int ShowModel, int WindowState, string strBizType, string strParam)
        {
            MainForm form = new MainForm();
            form.WindowState = FormWindowState.Maximized;
            AlvaVia.Windows.CoreRuntime.MdiContainer.SetMdiChildForm(form);
        }

        #endregion
        #region ILoadFormModel 成员
        
        /// <summary>
        /// 基于Model运行
        /// </summary>
        public void Load(ModelInfo objModelInfo)
        {
            // Same as the other Load, but the form goes to the Model runtime's container and
            // objModelInfo is not read.
            MainForm form = new MainForm();
            form.WindowState = FormWindowState.Maximized;
            AlvaVia.Windows.Model.CoreRuntime.MdiContainer.SetMdiChildForm(form);
        }
        #endregion

    }
}
