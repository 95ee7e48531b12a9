using System.Xml.Serialization;

namespace Quaretix.InShop.Designer.Modules.AboutBox.cz.inshop.www
{
    /// <summary>
    /// Soubor aktualizace, jak jej vraci ProductsUpdatingService.
    /// </summary>
    [XmlType(Namespace = ProductsUpdatingService.ServiceNamespace)]
    public class FileObject
    {
        /// <summary>
        /// Adresa, odkud se soubor stahne.
        /// </summary>
        public string URL { get; set; }
    }
}
