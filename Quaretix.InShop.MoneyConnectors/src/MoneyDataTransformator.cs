/*
 * Sets up XSL transformation for the Money connector. The constructor registers a
 * MoneyXslExtension built from the same configuration and database, and records the connector type
 * name as MoneyConnector. Source file lookup is widened so that a file name containing '*'
 * resolves to one matching file in the given folder.
 */
using System;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using System.IO;


namespace Quaretix.InShop.MoneyConnectors
{
   internal class MoneyDataTransformator : DataConnectorTransformator
   {
      public MoneyDataTransformator(Configuration configuration, IRelationDatabase relationDatabase)
         : base(configuration, relationDatabase)
      {
         this.XslExtensions.Add(new XslExtensionItem(new MoneyXslExtension(configuration, relationDatabase)));
         this.ConnectorTypeName = typeof(MoneyConnector).Name;
      }

      /// <summary>
      /// No match throws FileNotFoundException, and a single match is returned directly. With
      /// several matches the one with the latest LastWriteTime wins; because the comparison is
      /// strict, a tie keeps the file enumerated first.
      /// </summary>
      protected override String GetSourceDataFile(String path, String file)
      {
         if (file.Contains("*"))
         {
            FileInfo[] files = new DirectoryInfo(path).GetFiles(file);
            if (files.Length == 0)
               throw new FileNotFoundException(String.Format("Nebyl nalezen zdrojový soubor {0}.", file));
            else if (files.Length == 1)
               return files[0].FullName;
            else
            {
               DateTime lastTime = DateTime.MinValue;
               String foundFile = String.Empty;

               foreach (FileInfo fi in files)
               {
                  if (fi.LastWriteTime > lastTime)
                  {
                     lastTime = fi.LastWriteTime;
                     foundFile = fi.FullName;
                  }
               }

               return foundFile;
            }
         }
         else
         {
            return base.GetSourceDataFile(path, file);
         }
      }
   }
}
