using System;
using System.IO;
using Microsoft.Win32;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
    /// <summary>
    /// Umisteni dat datovych konektoru: dokumenty konektoru (konfigurace, sablony, pozadavky, data a logy) ve
    /// spolecnych dokumentech (InShop4\Datové konektory\&lt;konektor&gt;[\&lt;sklad&gt;]; spolecne dokumenty podle registru
    /// "Common Documents", kde chybi, spolecna data aplikaci, pod Monem /usr/share), kde je ctou i transformator (vychozi
    /// sablony) a ulohy planovace (logy), starsi logy v dokumentech uzivatele a vychozi sablony konektoru dodane
    /// s aplikaci (DataConnectors\&lt;konektor&gt; v koreni aplikace), ktere se do dokumentu konektoru rozmisti.
    /// </summary>
    public static class DataConnectorDeployer
    {
        private const string DataConnectorsFolder = "DataConnectors";
        private static readonly string DocumentsFolder = Path.Combine("InShop4", "Datové konektory");
        private const string LogFolder = "Logovací služba";
        public static readonly string StylesheetsFolder = Path.Combine("Šablony", "Výchozí šablony");
        private const string RegShellPath = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";

        /// <summary>
        /// Jmeno konektoru podle jeho tridy (PohodaConnector, MoneyConnector...).
        /// </summary>
        public static string GetConnectorName(Type connectorType)
        {
            return connectorType.Name;
        }

        private static string DocumentsRoot
        {
            get
            {
                string common = null;
                try
                {
                    common = Registry.LocalMachine.OpenSubKey(RegShellPath).GetValue("Common Documents") as string;
                }
                catch (Exception)
                {
                }
                if (string.IsNullOrEmpty(common))
                    common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                return Path.Combine(common, DocumentsFolder);
            }
        }

        /// <summary>
        /// Adresar dokumentu konektoru; pro ulohy planovace (warehouseSubdir = index skladu) vlastni podadresar skladu.
        /// Adresar se zalozi, neexistuje-li.
        /// </summary>
        public static string GetDocumentRootFolder(Type connectorType, string warehouseSubdir)
        {
            string folder = Path.Combine(DocumentsRoot, GetConnectorName(connectorType));
            if (!string.IsNullOrEmpty(warehouseSubdir))
                folder = Path.Combine(folder, warehouseSubdir);
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Konfigurace konektoru (&lt;konektor&gt;[identita].config.xml) v jeho dokumentech.
        /// </summary>
        public static string GetConfigPath(Type connectorType, string identity, string warehouseSubdir)
        {
            string name = string.IsNullOrEmpty(identity)
                ? string.Format(Configuration.NamePattern, GetConnectorName(connectorType))
                : string.Format(Configuration.NameIdentityPattern, GetConnectorName(connectorType), identity);
            return Path.Combine(GetDocumentRootFolder(connectorType, warehouseSubdir), name);
        }

        /// <summary>
        /// Koren logu konektoru (kazdy beh ma v nem svuj adresar).
        /// </summary>
        public static string GetRootLogFolder(Type connectorType)
        {
            return Path.Combine(Path.Combine(DocumentsRoot, GetConnectorName(connectorType)), LogFolder);
        }

        /// <summary>
        /// Koren logu konektoru v dokumentech uzivatele, kam je psaly starsi verze.
        /// </summary>
        public static string GetOldRootLogFolder(Type connectorType)
        {
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return Path.Combine(Path.Combine(Path.Combine(personal, DocumentsFolder), GetConnectorName(connectorType)), LogFolder);
        }

        /// <summary>
        /// Vychozi soubory konektoru dodane s aplikaci: DataConnectors\&lt;konektor&gt; v koreni aplikace (nad adresarem
        /// modulu, kde je tato knihovna).
        /// </summary>
        public static string GetDefaultAppFolder(Type connectorType)
        {
            return GetDefaultAppFolder(connectorType, null);
        }

        public static string GetDefaultAppFolder(Type connectorType, string subfolder)
        {
            string modules = Path.GetDirectoryName(typeof(DataConnectorDeployer).Assembly.Location);
            string folder = Path.Combine(Path.Combine(Path.GetDirectoryName(modules), DataConnectorsFolder), GetConnectorName(connectorType));
            return string.IsNullOrEmpty(subfolder) ? folder : Path.Combine(folder, subfolder);
        }

        /// <summary>
        /// Vychozi adresar sablon konektoru v jeho dokumentech; pri prvnim pouziti se do nej rozmisti sablony dodane
        /// s aplikaci.
        /// </summary>
        public static string DeployStylesheets(Type connectorType, string warehouseSubdir)
        {
            string target = Path.Combine(GetDocumentRootFolder(connectorType, warehouseSubdir), StylesheetsFolder);
            if (!Directory.Exists(target) || Directory.GetFiles(target).Length == 0)
            {
                Directory.CreateDirectory(target);
                string source = GetDefaultAppFolder(connectorType);
                if (Directory.Exists(source))
                    foreach (string file in Directory.GetFiles(source, "*.xsl*"))
                        File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            return target;
        }

        /// <summary>
        /// Jde o tentyz adresar sablon (cesty se porovnavaji uplne, bez koncoveho oddelovace a bez ohledu na velikost
        /// pismen)?
        /// </summary>
        public static bool IsStylesheetFolderEqual(string folder1, string folder2)
        {
            if (string.IsNullOrEmpty(folder1) || string.IsNullOrEmpty(folder2))
                return string.IsNullOrEmpty(folder1) && string.IsNullOrEmpty(folder2);
            return string.Equals(Normalize(folder1), Normalize(folder2), StringComparison.OrdinalIgnoreCase);
        }

        private static string Normalize(string folder)
        {
            return Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }
    }
}
