using System.Drawing;
using System.Resources;

namespace Quaretix.InShop.Designer.ImageViewer.Properties
{
    /// <summary>
    /// Pictures of the picture list boxes (Resources.resx beside this file).
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("Quaretix.InShop.Designer.ImageViewer.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap globe48
        {
            get { return (Bitmap)resourceManager.GetObject("globe48"); }
        }

        internal static Bitmap none48
        {
            get { return (Bitmap)resourceManager.GetObject("none48"); }
        }
    }
}
