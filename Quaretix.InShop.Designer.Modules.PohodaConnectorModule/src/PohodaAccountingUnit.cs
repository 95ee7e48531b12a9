using System.Xml.Serialization;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    /// <summary>
    /// Ucetni jednotka Pohody: ICO, rok a jeji datovy soubor (StwPh_&lt;ICO&gt;_&lt;rok&gt;) v datovem adresari Pohody.
    /// </summary>
    public class PohodaAccountingUnit
    {
        [XmlAttribute]
        public string IC { get; set; }

        [XmlAttribute]
        public int Year { get; set; }

        [XmlAttribute]
        public string DataFile { get; set; }

        public override string ToString()
        {
            return string.Format("{0} ({1})", IC, Year);
        }
    }
}
