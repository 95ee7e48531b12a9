/*
 * Opens a non-modal ImageViewerForm for an already loaded image, passing the display name, size
 * text and infrastructure. UpdateGUI runs before Show so the form is filled in when it appears,
 * and Show returns without waiting for the form to close.
 */
using System.Windows.Forms;
using System.Drawing;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Designer.BusinessLayer;
using System.Resources;
using System.ComponentModel;

namespace Quaretix.InShop.Designer.ImageViewer
{
    public static class ImageViewerHelper
    {
        public static void ShowImage(Image image, string imageName, string imageSize,  DesignerInfrastructure infrastructure)
        {
            ImageViewerForm frmImage = new ImageViewerForm();
            frmImage.Image = image;
            frmImage.ImageName = imageName;
            frmImage.ImageSize = imageSize;
            frmImage.Infrastructure = infrastructure;
            frmImage.UpdateGUI();
            frmImage.Show();
        }
    }
}
