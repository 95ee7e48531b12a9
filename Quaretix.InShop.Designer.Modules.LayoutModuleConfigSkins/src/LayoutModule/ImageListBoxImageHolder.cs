/*
 * Pairs an ImageIdentifier with the SQLFile it belongs to. The parameterless constructor leaves
 * both null until the setters fill them in.
 */
using System.Windows.Forms;

using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.SQLFS;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public class ImageListBoxImageHolder
    {
        SQLFile sqlFile;
        ImageIdentifier imageIdentifier;
        

        public ImageListBoxImageHolder()
        {
        }

        public ImageListBoxImageHolder(ImageIdentifier ii, SQLFile file)
        {
            this.imageIdentifier = ii;
            this.sqlFile = file;
        }

        public SQLFile SqlFile
        {
            get { return sqlFile; }
            set { sqlFile = value; }
        }

        public ImageIdentifier ImageIdentifier
        {
            get { return imageIdentifier; }
            set { imageIdentifier = value; }
        }
    }
}
