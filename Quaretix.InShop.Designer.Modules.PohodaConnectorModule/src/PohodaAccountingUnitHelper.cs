using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Quaretix.InShop.PohodaConnectors;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    /// <summary>
    /// Seznam ucetnich jednotek Pohody: najde je v datovem adresari Pohody (PhDir.ini vedle programu, datove soubory
    /// StwPh_&lt;ICO&gt;_&lt;rok&gt;) a uklada je do souboru seznamu v dokumentech konektoru.
    /// </summary>
    public static class PohodaAccountingUnitHelper
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<PohodaAccountingUnit>), new XmlRootAttribute("ListAccountingUnit"));
        private static readonly Regex dataFile = new Regex(@"^StwPh_(\d+)_(\d{4})\.", RegexOptions.IgnoreCase);

        /// <summary>
        /// Ucetni jednotky v datovem adresari Pohody na dane ceste k programu.
        /// </summary>
        public static List<PohodaAccountingUnit> Find(string appPath)
        {
            List<PohodaAccountingUnit> units = new List<PohodaAccountingUnit>();
            foreach (string file in Directory.GetFiles(PohodaSetuper.GetDataPath(appPath)))
            {
                Match match = dataFile.Match(Path.GetFileName(file));
                if (match.Success)
                    units.Add(new PohodaAccountingUnit { IC = match.Groups[1].Value, Year = int.Parse(match.Groups[2].Value), DataFile = Path.GetFileName(file) });
            }
            units.Sort((a, b) => a.IC != b.IC ? string.CompareOrdinal(a.IC, b.IC) : b.Year.CompareTo(a.Year));
            return units;
        }

        public static void Serialize(List<PohodaAccountingUnit> units, string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
                serializer.Serialize(writer, units);
        }

        /// <summary>
        /// Ulozeny seznam; null, neda-li se soubor precist.
        /// </summary>
        public static List<PohodaAccountingUnit> Deserialize(string fileName)
        {
            try
            {
                using (StreamReader reader = new StreamReader(fileName))
                    return (List<PohodaAccountingUnit>)serializer.Deserialize(reader);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
