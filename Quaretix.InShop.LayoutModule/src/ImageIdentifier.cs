using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Misto pro obrazek vzhledu (tabulka ImageIdentifier, napr. "logo" nebo "Slider1"): jmeno, popis a skupina
    /// (Priority). Obrazkem identifikatoru je obrazek (Image), jehoz ExternalID je jmeno identifikatoru, ve schematu
    /// aktivniho vzhledu, nebo zdedeny ze schematu, ze ktereho schema vzniklo, ci spolecny vsem schematum.
    /// </summary>
    public class ImageIdentifier : BaseBusinessObject
    {
        private ImageIdentifierAttributes _Attributes = new ImageIdentifierAttributes();
        private Image _SelectedImage = null;
        private bool _SelectedImageLoaded = false;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ImageIdentifierAttributes(); }

        public int IDImageIdentifier
        {
            get { CheckAttributes("IDImageIdentifier"); return _Attributes.IDImageIdentifier; }
            set { _Attributes.IDImageIdentifier = SetAttrribute(ref _Attributes.IDImageIdentifier, value); }
        }

        public string Name
        {
            get { CheckAttributes("Name"); return _Attributes.Name; }
            set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
        }

        public string Description
        {
            get { CheckAttributes("Description"); return _Attributes.Description; }
            set { _Attributes.Description = SetAttrribute(ref _Attributes.Description, value); }
        }

        /// <summary>
        /// Skupina obrazku, ve ktere Designer identifikator ukazuje (1 pozadi, 5 obrazky slideru, ...).
        /// </summary>
        public int Priority
        {
            get { CheckAttributes("Priority"); return _Attributes.Priority; }
            set { _Attributes.Priority = SetAttrribute(ref _Attributes.Priority, value); }
        }

        /// <summary>
        /// Obrazek identifikatoru v aktivnim vzhledu (BusinessCore.ActiveSkin), nebo null.
        /// </summary>
        public Image SelectedImage
        {
            get
            {
                if (!_SelectedImageLoaded)
                {
                    _SelectedImage = LayoutModule.GetImageFromDB(_BusinessCore, Name,
                        LayoutModule.EnumImageInheritance.AllUsageDescendants | LayoutModule.EnumImageInheritance.Specials);
                    _SelectedImageLoaded = true;
                }
                return _SelectedImage;
            }
        }

        /// <summary>
        /// Novy (neulozeny) obrazek identifikatoru ve schematu aktivniho vzhledu; volajici doplni soubor a ulozi ho.
        /// </summary>
        public void CreateImage()
        {
            Image image = new Image(_BusinessCore);
            image.ISObject.ExternalID = Name;
            Schema schema = LayoutModule.GetActiveSchema(_BusinessCore);
            image.IDSchema = schema != null ? schema.IDSchema : int.MinValue;
            _SelectedImage = image;
            _SelectedImageLoaded = true;
        }

        /// <summary>
        /// Obrazkem identifikatoru v aktivnim vzhledu bude kopie odkazu na soubor jineho obrazku (obrazek z
        /// databaze obrazku); volajici ho ulozi.
        /// </summary>
        public void UpdateImage(Image image)
        {
            CreateImage();
            _SelectedImage.Guid = image.Guid;
            _SelectedImage.Path = image.Path;
            _SelectedImage.Width = image.Width;
            _SelectedImage.Height = image.Height;
        }

        /// <summary>
        /// Zrusi obrazek identifikatoru: obrazek schematu aktivniho vzhledu (ne vestaveny) se smaze, zdedeny obrazek
        /// zustane svemu schematu. Soubor obrazku se nemaze.
        /// </summary>
        public void DeleteImage()
        {
            Image image = SelectedImage;
            if (image != null && !image.IsNew && !image.ISObject.BuiltIn)
            {
                Schema schema = LayoutModule.GetActiveSchema(_BusinessCore);
                if (schema == null || image.IDSchema == schema.IDSchema)
                {
                    image.SignedAsDeleted(false);
                    image.Save();
                }
            }
            _SelectedImage = null;
            _SelectedImageLoaded = true;
        }

        public override string ToString()
        {
            return Name;
        }

        public ImageIdentifier(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public ImageIdentifier(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public ImageIdentifier(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
