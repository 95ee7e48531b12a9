/*
 * Holds the fixed Czech progress and warning texts for data-exchange runs. EnumMainActions gives
 * each main action an explicit number, and MainActionLabels holds its display text at the same
 * position. SubActionLabels, OtherStrings and CANCEL_OPERATION are plain text tables and constants
 * with no enum of their own.
 */
using System;

namespace Quaretix.InShop.DataExchange
{
    public static class Texts
    {
        /// <summary>
        /// The values are explicit and run from 0 to 25 without gaps. A new member needs its label
        /// appended to MainActionLabels at the matching position, or every later label would shift.
        /// </summary>
        public enum EnumMainActions
        {
            DBFileExportAction = 0,
            DownloadDataAction = 1,
            DownloadFilesAction = 2,
            FinishDownloadAction = 3,
            FinishUploadAction = 4,
            LocalExportAction = 5,
            LocalImportAction = 6,
            RemoteExportAction = 7,
            RemoteImportAction = 8,
            TestConnectionAction = 9,
            UploadDataAction = 10,
            UploadDBFilesAction = 11,
            RemotePregenerateAction = 12,
            DBFileExportToDir = 13,
            FinishLocalExportAction = 14,
            ConvertToCSVAction = 15,
            CSVTransform = 16,
            XslTransformAction = 17,
            CopyDownloadedFilesAction = 18,
            ImportFromESToInshop = 19,
            ExportFromInshopToES = 20,
            DataCheckAction = 21,
            AuctionPublishAction = 22,
            CreateOrdersFromAuctions = 23,
            CHECKDOMAIN = 24,
            CHECKHTTPS = 25
        };

        /// <summary>
        /// Holds 26 entries at positions 0 to 25, one per enum value. For example,
        /// TestConnectionAction = 9 sits beside "Test spojení", the tenth entry. Positions 0
        /// (DBFileExportAction) and 13 (DBFileExportToDir) carry identical text, so the label alone
        /// does not tell the two actions apart.
        /// </summary>
        public static string[] MainActionLabels = {
            "Export souborů z databáze",
            "Stažení dat ze serveru",
            "Stažení souborů ze serveru",
            "Dokončení importu dat ze serveru",
            "Dokončení exportu dat",
            "Export dat",
            "Import dat",
            "Export dat ze serveru",
            "Import dat na serveru",
            "Test spojení",
            "Odeslání dat na server",
            "Ukládání souborů do databáze",
            "Optimalizace katalogu",
            "Export souborů z databáze",
            "Kopíruji soubory do cílového adresáře",
            "Konvertuji data do CSV formátu",
            "Konvertuji data z textového formátu do XML",
            "Transformace dat",
            "Kopírování XML do cílové složky",
            "Import dat z ES do inshopu",
            "Export dat z inShopu do ES",
            "Kontrola datového konektoru",
            "Vystavuji nové aukce",
            "Stahuji nové objednávky z Aukro.cz",
            "Test domény",
            "Test zabezpečené komunikace přes HTTPS"

        };

        /// <summary>
        /// Holds 46 entries, indexes 0 to 45, with an empty entry at index 0. Several texts repeat,
        /// such as data compression at 2 and 18 and unpacking at 8 and 13, so a text cannot be
        /// mapped back to a single index.
        /// </summary>
        public static string[] SubActionLabels = {
            "",
            "Export dat  z databáze",
            "Komprimace dat",
            "Odesílání dat na server",
            "Aktualizace dat",
            "Zapsání výsledků aktualizace",
            "Dokončení aktualizace",
            "Stažení dat",
            "Rozbalení dat",
            "Dokončení importu",
            "Export souborů z databáze",
            "Přihlášení k aktualizaci",
            "Příprava aktualizace",
            "Rozbalení dat",
            "Dokončení aktualizace",
            "Odstranění dočasných soborů",
            "Odstranění dočasných soborů na serveru",
            "Vytvoření adresáře pro data",
            "Komprimace dat",
            "Přečtení neaktualizovaných dat",
            "Dokončení exportu",
            "Import souborů do DB",
            "Ověření přístupu k Ftp",
            "Ověření přístupu k datům",
            "Zapisuji odeslané změny",
            "Optimalizuji řazení výrobků do kategorií",
            "Optimalizuji řazení podle ceny",
            "Odstraňuji neplatnou cache",
            "Předkompilovávám šablony",
            "Odesílám emaily o změnách stavu objednávky",
            "Generuji krásná URL",
            "Zobrazení náhledu mailingu",
            "Odeslání mailingu",
            "Dokončení mailingu",
            "Zkopírování stažených souborů",
            "Mazání nepotřebných souborů z databáze",
            "Transformace dat",
            "Načítání data z ekonomického systému",
            "Ukládám data do ekonomického systému",
            "Kontrola datového kolektoru",
            "Vystavuji aukce na Aukro.cz",
            "Stahuji objednávky z Aukro.cz",
            "Ověřuji stav aukce",
            "Test mailingu",
            "Test domény",
            "Test zabezpečené komunikace přes HTTPS"
        };

        /// <summary>
        /// Entries 2 and 3 contain a {0} placeholder and need one format argument, while entries 0
        /// and 1 have none. Entry 3 is phrased as a yes/no question rather than a plain refusal.
        /// </summary>
        public static String[] OtherStrings = 
        {
            "Datovou výměnu nelze nyní spustit, protože je právě spuštěna z jiného počítače!",
            "Nelze spustit více datových výměn současně",
            "Datovou výměnu nelze nyní spustit, protože je právě spuštěna z jiného počítače! Je spuštěna na počítačích {0}",
            "Datová výměna je právě spuštěna z jiného počítače! Přejete si opravdu pokračovat?\n\n Je spuštěna na počítačích {0}",
        };

        /// <summary>
        /// As a const, its value is compiled into each assembly that reads it, so a change takes
        /// effect there only after that assembly is rebuilt.
        /// </summary>
        public const string CANCEL_OPERATION = "Opravdu chcete ukončit výměnu dat?";
    }

    }
