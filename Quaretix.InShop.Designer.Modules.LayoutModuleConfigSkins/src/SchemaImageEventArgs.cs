using System;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// A picture of the colour schema was changed: the picture's identifier and the name of its new file.
    /// </summary>
    public class SchemaImageEventArgs : EventArgs
    {
        public SchemaImageEventArgs(ImageIdentifier imageIdentifier, string fileName)
        {
            ImageIdentifier = imageIdentifier;
            FileName = fileName;
        }

        public ImageIdentifier ImageIdentifier { get; private set; }

        public string FileName { get; private set; }
    }
}
