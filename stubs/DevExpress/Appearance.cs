// Stand-in for DevExpress appearance settings and enums: the designers' settings are stored, not drawn.
using System.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
    }

    public class AppearanceObject
    {
        public AppearanceObject() { Options = new AppearanceOptions(); }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public AppearanceOptions Options { get; private set; }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Office2003 }
}

namespace DevExpress.Data
{
    /// <summary>
    /// DevExpress also defines Descending; this stub has only None and Ascending.
    /// </summary>
    public enum ColumnSortOrder { None, Ascending }
    public enum SummaryItemType { Count, None }
}
