// Stand-in for the framework's skin engine (AlvaVia.Windows.SkinsLib.SkinsCore and the shared
// icon store): one fixed look, nothing is re-skinned.
using System.Drawing;
using System.Windows.Forms;

namespace AlvaVia.Windows.SkinsLib
{
    public enum EcaFormType { EcaForm }

    public class SkinColor { public Color Color { get; set; } }
    public class SkinFont { public Font Font { get; set; } }

    public class SkinFormStyle
    {
        public SkinColor NavigationTreeForeColor = new SkinColor { Color = SystemColors.WindowText };
        public SkinFont NavigationTreeFont = new SkinFont { Font = SystemFonts.DefaultFont };
    }

    public class SkinInfo { public SkinFormStyle FormStyle = new SkinFormStyle(); }

    public static class SkinsCore
    {
        public static readonly SkinInfo CurrentSkinInfo = new SkinInfo();

        /// <summary>True only inside a forms designer, never at run time.</summary>
        public static bool IsDesignMode { get { return false; } }

        private static ImageList _IcoImageList;

        /// <summary>The shared icons by key: a blank placeholder for each navigation icon (SYS_BIZNAV.imgid).</summary>
        public static ImageList IcoImageList
        {
            get
            {
                if (_IcoImageList == null)
                {
                    _IcoImageList = new ImageList();
                    string err = null;
                    System.Data.DataSet keys = AlvaVia.Framework.Db.Query("Icons", "select distinct imgid from SYS_BIZNAV where imgid is not null", ref err);
                    foreach (System.Data.DataRow key in keys.Tables[0].Rows)
                    {
                        _IcoImageList.Images.Add((string)key[0], new Bitmap(16, 16));
                    }
                }
                return _IcoImageList;
            }
        }

        public static void ReflashSkins(Control.ControlCollection controls)
        {
        }

        public static void SetToolStripStyle(EcaFormType formType, ToolStrip toolStrip)
        {
        }
    }
}

namespace AlvaVia.Windows.SkinsLib.ImageStoreUI
{
    public static class UIComPublicImage
    {
        public static void IocImageListSetting(TreeView tree)
        {
            tree.ImageList = SkinsCore.IcoImageList;
        }
    }
}
