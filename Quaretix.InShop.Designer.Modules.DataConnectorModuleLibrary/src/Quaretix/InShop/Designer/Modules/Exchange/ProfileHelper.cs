using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Profily vymeny Designeru: konfigurace vymeny v adresari ExchangeClient korene aplikace.
    /// </summary>
    public static class ProfileHelper
    {
        /// <summary>
        /// Profily exportu objektu daneho druhu (napr. ORDER): konfigurace *_cfg.xml s korenem EXPORT, ktere ten
        /// objekt exportuji, serazene podle jmena.
        /// </summary>
        public static List<ExportProfile> LoadExportProfiles(DesignerInfrastructure infrastructure, string objectName)
        {
            List<ExportProfile> profiles = new List<ExportProfile>();
            string exchangeDir = Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
            if (!Directory.Exists(exchangeDir))
                return profiles;
            string[] files = Directory.GetFiles(exchangeDir, "*_cfg.xml");
            System.Array.Sort(files);
            foreach (string file in files)
            {
                XmlDocument config = new XmlDocument();
                config.Load(file);
                if (config.DocumentElement.Name == "EXPORT" && config.DocumentElement[objectName] != null)
                {
                    string name = Path.GetFileName(file);
                    profiles.Add(new ExportProfile { ProfileName = name.Substring(0, name.Length - "_cfg.xml".Length), FileName = file });
                }
            }
            return profiles;
        }
    }
}
