/*
 * Plugs Money-specific parts into the generic connector. The factory overrides build a
 * MoneyDataProvider and a MoneyDataTransformator, both from the connector's Configuration and the
 * database returned by GetRelationDatabase. Before an import it empties the import source file
 * location and backs up the file named by the import binding's IniFile metadata. Before an export
 * it only backs up the export binding's ini file. The Conversion property holds a Mode value
 * marked for exchange entity mapping.
 */
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.Utils;

namespace Quaretix.InShop.MoneyConnectors
{
    public sealed class MoneyConnector : DataConnector
   {
      public MoneyConnector(string configurationPath, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
         : base(configurationPath, dataStore, relationDatabase)
      {

      }

      public MoneyConnector(Configuration configuration, IRelationDatabase relationDatabase, DataStoreInfo dataStore)
         : base(configuration, dataStore, relationDatabase)
      {

      }

      Mode _conversion;

      [ExchangeEntityMapper]
      public Mode Conversion
      {
         get => _conversion;
         set => _conversion = value;
      }
      protected override DataProvider GetDataProvider()
      {
         // A new provider is built on each call, and it takes its database from
         // GetRelationDatabase, so changing that override affects both factories.
         return new MoneyDataProvider(Configuration, GetRelationDatabase());
      }

      protected override IRelationDatabase GetRelationDatabase()
      {
         return relationDatabase;
      }

      protected override DataConnectorTransformator GetDataTransformator()
      {
         return new MoneyDataTransformator(Configuration, GetRelationDatabase());
      }

      /// <summary>
      /// The import binding is cast to BaseBinding, so a binding of another type throws
      /// InvalidCastException after the clear but before the backup.
      /// </summary>
      protected override void BeforeExecuteImport(IEnumerable<ExchangeEntity> items)
      {
         // Mažu svuj zdrojový adresář, protože v něm mohly zůstat předchozí soubory
         Configuration.Channels.Import.Locations.SourceFileLocation.TryClear();

         // Zazálohuji zdrojový soubor
         LogManager.BackupFile(BackupFolder.SourceFiles,
            ((BaseBinding)Configuration.Channels.Import.Binding).GetMetadata(MetadataTypes.IniFile).Value);
      }

      protected override void BeforeExecuteExport(IEnumerable<ExchangeEntity> items)
      {
         // Zazálohuji zdrojový soubor
         LogManager.BackupFile(BackupFolder.SourceFiles,
            ((BaseBinding)Configuration.Channels.Export.Binding).GetMetadata(MetadataTypes.IniFile).Value);
      }
   }
}
