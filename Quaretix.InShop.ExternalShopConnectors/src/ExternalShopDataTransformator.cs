/*
 * Runs the generic transformation for the external shop and makes ExternalShopXslExtension
 * available to its XSL templates. It also lets a source file name be a wildcard mask: the newest
 * matching file in the folder is used. Plain names go to the base lookup.
 */
using System;
using System.IO;
using System.Xml.XPath;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer.Filters;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.Utils;

namespace Quaretix.InShop.ExternalShopConnectors
{
    class ExternalShopDataTransformator : DataConnectorTransformator
    {
        public ExternalShopDataTransformator(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {
            // Registering the extension here is what lets templates call its helper methods during
            // transformation.
            XslExtensions.Add(new XslExtensionItem(new ExternalShopXslExtension(configuration, relationDatabase)));
        }

        protected override String GetSourceDataFile(string path, string file)
        {
            if (file.Contains("*"))
            {
                // The mask is matched in the given folder only, not in subfolders.
                System.IO.FileInfo[] fis = new DirectoryInfo(path).GetFiles(file);
                if (fis.Length == 0) throw new FileNotFoundException(string.Format("Nebyl nalezen zdrojový soubor {0}.", file));
                // A single match is returned directly; with several, the loop below picks the one
                // written last.
                if (fis.Length == 1) return fis[0].FullName;
                else
                {
                    DateTime maxDate = DateTime.MinValue;
                    string result = string.Empty;
                    foreach (System.IO.FileInfo fi in fis)
                    {
                        // The comparison is strict, so if two files share the latest write time,
                        // the first one GetFiles returned is kept.
                        if (fi.LastWriteTime > maxDate)
                        {
                            maxDate = fi.LastWriteTime;
                            result = fi.FullName;
                        }
                    }
                    return result;
                }
            }
            else
            {
                return base.GetSourceDataFile(path, file);
            }
        }
    }
}
