// Stand-in for the framework's skinned base forms (AlvaVia.Windows.SkinsLib): a title bar with
// icon and caption, the content panel Domain and a footer panel, as the modules' designers use them.
using System.Drawing;
using System.Windows.Forms;

namespace AlvaVia.Windows.SkinsLib
{
    public class RenteviaForm : Form
    {
        protected Panel PanelTitileICO;
        protected PictureBox FormIco;
        protected Label labelText;
        protected Panel Domain;
        protected Panel PanelFooter;

        public RenteviaForm()
        {
            PanelTitileICO = new Panel { Dock = DockStyle.Top, Height = 24 };
            FormIco = new PictureBox { Dock = DockStyle.Left, Width = 24 };
            labelText = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            PanelTitileICO.Controls.Add(labelText);
            PanelTitileICO.Controls.Add(FormIco);
            Domain = new Panel { Dock = DockStyle.Fill };
            PanelFooter = new Panel { Dock = DockStyle.Bottom, Height = 0 };
            Controls.Add(Domain);
            Controls.Add(PanelFooter);
            Controls.Add(PanelTitileICO);
        }
    }

    public class EcaForm : RenteviaForm
    {
    }
}
