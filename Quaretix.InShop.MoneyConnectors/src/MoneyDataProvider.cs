/*
 * Drives the Money application through the channel binding and turns its output into transfer
 * states. Select empties the source data folder, then either copies prepared XML files into it or
 * calls the application and, with the zip preference on, unpacks its archives; it then requires
 * the expected files to exist and backs up AgendaInfo.txt. Update can zip the target XML files,
 * then calls the application and reads Money's newest log and its eShop_Report XML files to set
 * each matching TransferRecord's state and message. Target files still present afterwards count as
 * not imported. Results go out only through the completed and failed events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Provider;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.Utils;
using _States = Quaretix.InShop.DataConnectors.States;
using System.IO.Compression;
using System.Xml.XPath;

namespace Quaretix.InShop.MoneyConnectors
{
   internal class MoneyDataProvider : ProcessDataProvider
   {
      /// <summary>
      /// Called by both AnalyzeSelectResult and AnalyzeUpdateResult; a missing AgendaInfo.txt is
      /// skipped rather than treated as an error.
      /// </summary>
      private void BackUpAgendaInfo()
      {
         if (File.Exists(agendaInfoTxtPath))
         {
            LogManager.BackupFile(BackupFolder.SourceFiles, agendaInfoTxtPath);
         }
      }

      /// <summary>
      /// The constructor replaces this with the full path of AgendaInfo.txt, so the empty start
      /// value is never used by the backup.
      /// </summary>
      private String agendaInfoTxtPath = "";
      public MoneyDataProvider(Configuration configuration, IRelationDatabase relationDatabase) : base(configuration, relationDatabase)
      {
         // The path is fixed per instance as the InShop4 subfolder of the machine-wide common
         // documents folder.
         String pfCommonDocuments = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "InShop4");
         agendaInfoTxtPath = Path.Combine(pfCommonDocuments, "AgendaInfo.txt");
      }
      /// <summary>
      /// Exceptions from the steps do not leave Select, so callers learn the outcome only from the
      /// events.
      /// </summary>
      public override void Select(Channel channel)
      {
         // Stays Uknow when any step throws, because the catch only raises the failure event.
         _States states = _States.Uknow;

         try
         {
            // Nejdříve smažu všechny svoje zdrojové data
            channel.Locations.SourceDataLocation.TryClear();

            //otestuj preference pro nacitani dat z predgenerovaneho datasouboru
            if (Configuration.PreferenceWraper.ImportDataFromFiles)
            {
               //provede se kopie predem pripravenych xml souboru do zdrojoveho adresare
               CopyFiles(channel.Locations);
            }
            else
            {
               //zavola se aplikace pro datovy export
               CallApplication(channel.Binding, channel.Entites);

               //pokud se pouziva Zip komprimace
               if (Configuration.PreferenceWraper.MoneyUsingZip)
               {
                  // Archives are unpacked only on the application path; files copied by CopyFiles
                  // are used as they are.
                  UnZipFiles(channel.Locations.SourceDataLocation);
               }
            }

            // Zkontroluji zda existují exportované soubory
            if (!CheckFiles(DataProvider.CheckFilesMethod.Exists, GetSourceDataFiles(channel, channel.Entites)))
               throw new DataProviderException("Aplikace Money nevyexportovala požadované datové soubory.");

            // Reached only after the existence check passes, so the AgendaInfo backup happens only
            // on a successful export.
            states = AnalyzeSelectResult(channel);
         }
         catch (Exception ex)
         {
            OnSelectFailed(new EventArgs<Exception>(ex));
         }

         // Runs after the catch as well, so a failed select raises OnSelectFailed followed by
         // OnSelectCompleted with Uknow.
         OnSelectCompleted(new EventArgs<_States>(states));
      }

      //metoda pro kopirovani souboru
      protected void CopyFiles(Locations loc)
      {
         //test zda je zdany soubor pro Zakaznika
         if (!String.IsNullOrEmpty(loc.SourceFileCustomerData))
         {
            //kopie souboru
            File.Copy(loc.SourceFileCustomerData, Path.Combine(loc.SourceDataLocation.Trim(), "Adresar.xml"), true);


         }
         //test zda je zdany soubor pro Objednavky
         if (!String.IsNullOrEmpty(loc.SourceFileOrderData))
         {
            //kopie souboru
            File.Copy(loc.SourceFileOrderData, Path.Combine(loc.SourceDataLocation.Trim(), "Objednavky.xml"), true);
         }
         // Each configured file is copied into the trimmed source folder under a fixed name,
         // overwriting any file already there. An empty setting skips that file, and the later
         // existence check decides whether it was needed.
         if (!String.IsNullOrEmpty(loc.SourceFileProductData))
         {
            //kopie souboru
            File.Copy(loc.SourceFileProductData, Path.Combine(loc.SourceDataLocation.Trim(), "Zasoby.xml"), true);
         }
      }

      /// <summary>
      /// Unlike Select, the completed event is raised only when no step throws; on an exception
      /// only OnUpdateFailed is raised.
      /// </summary>
      public override void Update(Channel channel)
      {
         _States states = _States.Uknow;

         try
         {
            if (Configuration.PreferenceWraper.MoneyUsingZip)
            {
               // Zipping runs before the application call, so Money is given the archives that
               // ZipFiles leaves in place of the XML files.
               ZipFiles(channel.Locations.TargetDataLocation);
            }
            // Spustím import
            CallApplication(channel.Binding, channel.Entites);

            // Analyzuji výsledku
            states = AnalyzeUpdateResult(channel);

            // Zkontroluji zda jsou importovány všechny data
            if (!CheckFiles(DataProvider.CheckFilesMethod.NotExists, GetTargetDataFiles(channel, channel.Entites)))
            {
               // Reached when a target file is still present after the run, which the NotExists
               // check treats as data Money did not import.
               states = _States.Failed;
               throw new DataProviderException("Aplikace Money nenaimportovala požadované datové soubory.");
            }

            OnUpdateCompleted(new EventArgs<_States>(states));
         }
         catch (Exception ex)
         {
            OnUpdateFailed(new EventArgs<Exception>(ex));
         }
      }

      /// <summary>
      /// Select has no report to read, so after the AgendaInfo backup it always returns Success.
      /// </summary>
      protected override _States AnalyzeSelectResult(Channel channel)
      {
         //Zálohu agenda info
         BackUpAgendaInfo();

         return _States.Success;
      }

      /// <summary>
      /// Works in two passes over a report folder derived from the binding. First the newest
      /// MoneyLog file is backed up, scanned for store lines and deleted. Then each
      /// eShop_Report_*.xml is backed up and parsed to update matching transfer records, and the
      /// folder is cleared at the end.
      /// </summary>
      protected override _States AnalyzeUpdateResult(Channel channel)
      {
         //Import do Money, maximální výsledek je zpracovaný.
         _States status = _States.Uknow;

         List<String> lStoreIds = new List<string>();

         //Zálohu agenda info
         BackUpAgendaInfo();

         string fileName = string.Empty;
         // storeNumber comes from the binding parameter named /a and selects the
         // Agenda.<storeNumber> folder. For fi, the parameter with identifier fi, all leading 'i'
         // and '0' characters are stripped, so i007 becomes 7 and i000 becomes an empty string.
         string storeNumber = ((BaseBinding)channel.Binding).GetParameterByName("/a").Value;
         string fi = ((BaseBinding)channel.Binding).GetParameterByIdentifier("fi").Value.TrimStart('i', '0');

         //nalezeni slozky s reporty importu do Money
         string MoneyReport = Path.Combine(channel.Locations.DataLocation, @"eShops", string.Format(@"Agenda.{0}", storeNumber), @"Documents\Report");

         // The folder is DataLocation\eShops\Agenda.<storeNumber>\Documents\Report. If it is
         // missing, GetFiles below throws, which ends the analysis and reaches Update's catch.
         LogManager.LogMessage(MessageType.Info, MoneyReport);
         var reportfolder = new DirectoryInfo(MoneyReport);
         var logFiles = reportfolder.GetFiles("MoneyLog*", SearchOption.TopDirectoryOnly);
         if (logFiles.Count() != 0)
         {
            LogManager.LogMessage(MessageType.Info, "Pocet MoneyLog.txt ve report slozce: " + logFiles.Count().ToString());

            //nejnovejsi log importu
            FileInfo lastLog = logFiles.OrderByDescending(x => x.CreationTime).First();
            // Only the log with the latest creation time is read; older MoneyLog files are left
            // untouched here.
            fileName = lastLog.FullName;
            if (File.Exists(fileName))
            {
               LogManager.BackupFile(BackupFolder.SourceFiles, fileName);

               using (StreamReader reader = new StreamReader(fileName))
               {
                  while (!reader.EndOfStream)
                  {
                     string line = reader.ReadLine();
                     if (line.Contains("Soubor reportu importu"))
                     {
                        // A line such as Soubor reportu importu obchodu: 12 becomes Soubor reportu
                        // importu ; 12, splits into two parts and adds ' 12', leading space
                        // included. A line without the marker, or with another ';', gives a
                        // different part count and is skipped.
                        line = line.Replace("obchodu:", ";");
                        string[] parts = line.Split(';');
                        if (parts.Count() == 2)
                           lStoreIds.Add(parts[1]);
                     }
                  }
               }

               fileName.TryDelete();
            }
         }

         else
         {
            // A missing log is only a warning; the XML reports below still decide the state.
            LogManager.LogMessage(MessageType.Warning, "Nebyly nalezeny soubory s reportem importu do Money!");
         }



         if (Directory.Exists(MoneyReport))
         {
            // Success is the best case; a FatalError report or a failed read lowers it.
            status = _States.Success;

            String[] reports = Directory.GetFiles(MoneyReport, @"eShop_Report_*.xml");


            // When the folder holds no reports, they are extracted from backup zips found through
            // the store folder named by fi, and the folder is listed again.
            if (reports.Count() == 0)
            {
               GetXmlFileFromBackUopZip(MoneyReport, MoneyReport, fi);
               reports = System.IO.Directory.GetFiles(MoneyReport, @"eShop_Report_*.xml");
               LogManager.LogMessage(MessageType.Info, "Pocet xml eShop_Report: " + reports.Count().ToString());
            }
            //Backup reportu
            foreach (String report in reports)
            {
               //backup xml eShop_Report_*
               LogManager.BackupFile(BackupFolder.SourceFiles, report);

               try
               {
                  XPathDocument xpd = new XPathDocument(report);
                  XPathNavigator xpn = xpd.CreateNavigator();

                  // Once Failed is set it is kept for the rest of the reports.
                  if (status != _States.Failed && xpn.SelectSingleNode(@"/MoneyReport/Status").Value == "FatalError")
                     status = _States.Failed;

                  // Volím zda aktualizuji objednávky nebo zákazníky.
                  var nav = xpn.SelectSingleNode(@"/MoneyReport/*[last()]");
                  // A report with no element under /MoneyReport returns at once, so later reports
                  // are neither backed up nor read and the folder is not cleared.
                  if (nav == null)
                     return status;
                  // Only the last child element decides the table: SeznamObjPrij means Orders, and
                  // any other name means Customers.
                  String transferTable = nav.Name == "SeznamObjPrij" ? "Orders"
                     : "Customers";
                  _States transferState = _States.Uknow;
                  TransferRecord transRecord = null;

                  // Projdu jednotlivé záznamy v daném typu reportu.
                  var iter = xpn.Select(@"/MoneyReport/*[last()]/*");
                  if (iter == null)
                     return status;
                  foreach (XPathNavigator day in iter)
                  {
                     XPathNavigator subnav = day.SelectSingleNode(@"Status");
                     if (subnav == null)
                        continue;
                     // Any status text containing Error, FatalError included, marks the entry
                     // Failed; every other text marks it Success.
                     transferState = subnav.Value.Contains(@"Error") ? _States.Failed : _States.Success;
                     transRecord = null;

                     // Identifikátor záznamu je na pozici druhého <ID> v Reference.
                     subnav = day.SelectSingleNode(@"Reference/ID[2]");
                     if (subnav == null)
                        continue;
                     String name = subnav.Value;

                     //Hledám záznam přenosu podle identifikátoru
                     foreach (ExchangeEntity entity in channel.Entites)
                     {
                        foreach (Transfer trans in entity.Transfers)
                        {
                           // Orders are matched by record name and customers by external ID. The
                           // search stops at the first hit across all entities and transfers; an
                           // entry with no hit is ignored.
                           if (transferTable == "Orders")
                              transRecord = trans.GetTransferRecordByName(name, transferTable);
                           else
                              transRecord = trans.GetTransferRecordByExternalID(name, transferTable);

                           if (transRecord != null)
                              break;
                        }

                        if (transRecord != null)
                           break;
                     }

                     if (transRecord != null)
                     {
                        // On failure the message comes from ErrorInfo or the Osoba fallback and
                        // stays unchanged if neither exists. On success the relation database gets
                        // the local current time as the last transfer time.
                        transRecord.TransferState = transferState;

                        // Pokud je importu chybný, uložím text chyby
                        if (transferState == _States.Failed)
                        {
                           XPathNavigator error = day.SelectSingleNode(@"ErrorInfo/ErrorDescription");
                           if (error != null)
                              transRecord.Message = error.Value;
                           else
                           {
                              // Z nějakého důvodu v objednávkovém reportu i chybné záznamy mají ErrorDescription texty pod /Osoba/ErrorDescription
                              error = day.SelectSingleNode(@"Osoba/ErrorInfo/ErrorDescription");
                              if (error != null)
                                 transRecord.Message = error.Value;
                           }
                        }
                        else
                        {
                           // Pokud aktualizace proběhla bez chyby, updatuji čas posledního přenosu
                           RelationDatabase.UpdateLastTransferTime(transRecord.InShopID, transRecord.ExternalID,
                              transRecord.Table, DateTime.Now);
                        }
                     }
                  }
               }
               catch (Exception ex)
               {
                  // A report that cannot be read resets the state to Uknow, even after an
                  // earlier report set Error.
                  status = _States.Uknow;
                  LogManager.LogMessage(MessageType.Error, @"Analýza výsledku: " + ex.Message, ex);
               }
            }

            //Smaže reporty
            MoneyReport.TryClear();
         }

         return status;
      }
      /// <summary>
      /// With an empty pEshopNo, every zip in pSource\Backup is opened and each entry whose name
      /// contains .xml is extracted into pDestination under its bare name. With a store number, it
      /// calls itself once with that number inserted before \Report, so the zips come from the
      /// store-specific Backup folder. GetFiles runs before the branch, so both Backup folders must
      /// exist or DirectoryNotFoundException is thrown.
      /// </summary>
      void GetXmlFileFromBackUopZip(string pSource, string pDestination, string pEshopNo = "")
      {
         var pSource2 = pSource + @"\Backup";
         var zips = System.IO.Directory.GetFiles(pSource2, "*.zip");
         if (zips.Count() > 0 && pEshopNo == "")
         {

            foreach (var zip in zips)
            {
               foreach (var entry in System.IO.Compression.ZipFile.OpenRead(zip).Entries.Where(x => x.Name.Contains(".xml")))
               {
                  if (entry.FullName.Contains(".xml"))
                     entry.ExtractToFile(pDestination + "\\" + entry.Name);
               }

            }
         }
         else if (pEshopNo != "")
         {
            // For example, ...\Documents\Report with store number 7 becomes
            // ...\Documents\7\Report, and the zips are then read from
            // ...\Documents\7\Report\Backup.
            pSource2 = pSource.Replace("\\Report", "\\" + pEshopNo + "\\Report");
            GetXmlFileFromBackUopZip(pSource2, pDestination);
         }
      }
      /// <summary>
      /// metoda přetížena pro tvarovou podporu "*"
      /// </summary>
      protected override bool CheckFiles(DataProvider.CheckFilesMethod method, IEnumerable<String> files)
      {
         // Wildcard entries are replaced by a concrete file before the base check; plain paths
         // pass through unchanged.
         List<String> noWildFiles = new List<string>();

         foreach (String file in files)
         {
            //test na prítomnost hvezdicky
            if (file.Contains("*"))
            {
               //nejdrive odecteme cestu
               int sepPos = file.LastIndexOf('\\');
               // A pattern with no backslash, or with one only at position 0, has no usable
               // folder; it is logged and left out, so it takes no part in the check.
               if (sepPos > 0)
               {
                  //z cesty vytvorime adresar
                  string path = file.Substring(0, sepPos);
                  //z nazvu vytvorime filtr
                  string fileName = file.Substring(sepPos + 1);

                  //list souboru z adresare podle filtru
                  FileInfo[] foundFiles = new DirectoryInfo(path).GetFiles(fileName);
                  //pokud neni nalezen zadny soubor, vratime vysledek podle metody
                  if (foundFiles.Length == 0)
                  {
                     // No match fails an Exists check but passes a NotExists check, since an import
                     // may already have consumed its files.
                     return method == CheckFilesMethod.Exists ? false : true;
                  }


                  // Only the first file matching the pattern is handed to the base check, while a
                  // pattern with no match returns before the remaining entries are examined.
                  noWildFiles.Add(foundFiles[0].FullName);
               }
               else
               {
                  LogManager.LogMessage(MessageType.Error, string.Format("Není platná cesta.({0}). Index {1} je příliš malý", file, sepPos));
               }
            }
            else
            {
               noWildFiles.Add(file);
            }
         }

         return base.CheckFiles(method, noWildFiles);
      }
      /// <summary>
      /// Each zip in the folder is extracted in place and then deleted. Afterwards every XML file
      /// there is renamed to drop the part of its name from the first underscore on.
      /// </summary>
      private void UnZipFiles(string pSourceDataLocation)
      {
         var files = Directory.GetFiles(pSourceDataLocation, "*.zip");
         foreach (var fileToDel in files)
         {
            if (File.Exists(fileToDel))
            {
               ZipFile.ExtractToDirectory(fileToDel, pSourceDataLocation);
               File.Delete(fileToDel);
            }
         }
         var xmlFiles = Directory.GetFiles(pSourceDataLocation, "*.xml");

         foreach (var fileToDel in xmlFiles)
         {
            if (File.Exists(fileToDel))
            {
               // For example, Objednavky_123.xml is moved to Objednavky.xml, while a name with no
               // underscore keeps its path.
               File.Move(fileToDel, RemoveBatchNumberFromFilaName(fileToDel));
            }
         }
      }
      /// <summary>
      /// For each XML file, a folder named after the file without .xml is created and the file is
      /// copied into it. The folder is then zipped to a .zip of the same name beside it, so
      /// Adresar.xml ends up as Adresar.zip holding Adresar.xml at its root. The original and the
      /// folder are removed only once the zip exists.
      /// </summary>
      private void ZipFiles(string pTargetDataLocation)
      {
         var xmlFiles = System.IO.Directory.GetFiles(pTargetDataLocation, "*.xml");
         foreach (var xmlFile in xmlFiles)
         {
            var strXAdr = xmlFile.Replace(".xml", "");
            if (Directory.Exists(strXAdr))
            {
               Directory.Delete(strXAdr);
            }

            DirectoryInfo dic = System.IO.Directory.CreateDirectory(strXAdr);
            FileInfo fileOrigin = new FileInfo(xmlFile);
            fileOrigin.CopyTo(Path.Combine(strXAdr, fileOrigin.Name));
            var strXZip = Path.Combine(pTargetDataLocation, fileOrigin.Name.Replace(".xml", ".zip"));
            ZipFile.CreateFromDirectory(dic.FullName, strXZip);
            if (File.Exists(strXZip))
            {
               fileOrigin.Delete();
               dic.Delete(true);
            }
         }
      }
      /// <summary>
      /// For C:\a_b\Zasoby_15.xml the underscore search starts after the last separator, giving
      /// C:\a_b\Zasoby.xml rather than a cut inside the folder name.
      /// </summary>
      private String RemoveBatchNumberFromFilaName(String pOldFullPath)
      {
         String newFilePath = pOldFullPath;
         // The first underscore in the file name part of the path is used, so folder names are
         // left intact.
         var indexOf = pOldFullPath.IndexOf('_', pOldFullPath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
         if (indexOf == -1)
            return pOldFullPath;

         newFilePath = pOldFullPath.Substring(0, indexOf);
         // The cut removes the extension along with the batch part, so .xml is put back. A name
         // like x.xml_1.xml already ends in .xml after the cut and keeps it.
         if (!newFilePath.EndsWith(".xml"))
            newFilePath += ".xml";

         return newFilePath;
      }
   }
}
