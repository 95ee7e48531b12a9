using System.Drawing;
using System.Resources;

namespace Quaretix.InShop.Designer.Properties
{
    /// <summary>
    /// Pictures of the user-filter editors (Resources.resx beside this file).
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("Quaretix.InShop.Designer.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap btn_and
        {
            get { return (Bitmap)resourceManager.GetObject("btn_and"); }
        }

        internal static Bitmap btn_constraint
        {
            get { return (Bitmap)resourceManager.GetObject("btn_constraint"); }
        }

        internal static Bitmap btn_equal
        {
            get { return (Bitmap)resourceManager.GetObject("btn_equal"); }
        }

        internal static Bitmap btn_higher
        {
            get { return (Bitmap)resourceManager.GetObject("btn_higher"); }
        }

        internal static Bitmap btn_higher_equal
        {
            get { return (Bitmap)resourceManager.GetObject("btn_higher_equal"); }
        }

        internal static Bitmap btn_less_equal
        {
            get { return (Bitmap)resourceManager.GetObject("btn_less_equal"); }
        }

        internal static Bitmap btn_lessthan
        {
            get { return (Bitmap)resourceManager.GetObject("btn_lessthan"); }
        }

        internal static Bitmap btn_like
        {
            get { return (Bitmap)resourceManager.GetObject("btn_like"); }
        }

        internal static Bitmap btn_nand
        {
            get { return (Bitmap)resourceManager.GetObject("btn_nand"); }
        }

        internal static Bitmap btn_nonequal
        {
            get { return (Bitmap)resourceManager.GetObject("btn_nonequal"); }
        }

        internal static Bitmap btn_nor
        {
            get { return (Bitmap)resourceManager.GetObject("btn_nor"); }
        }

        internal static Bitmap btn_or
        {
            get { return (Bitmap)resourceManager.GetObject("btn_or"); }
        }

        internal static Bitmap Delete
        {
            get { return (Bitmap)resourceManager.GetObject("Delete"); }
        }

        internal static Bitmap zobacek_down
        {
            get { return (Bitmap)resourceManager.GetObject("zobacek_down"); }
        }
    }
}
