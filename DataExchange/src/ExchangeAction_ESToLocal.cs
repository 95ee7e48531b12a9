/*
 * Action that imports data locally through the EXCHANGE_CLIENT_CONTROL executor, along one of two
 * paths chosen by _Params.ImportFromInShop3, each with its own joined step type and custom-schema
 * setting. CreateSteps picks the types to import, and Perform, before the steps run, joins the
 * matching import configuration fragments into a single IMPORT file unless the active path uses a
 * custom transformation schema. Only this action passes the OSF batch on, and only to the
 * non-inShop3 step.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeAction_ESToLocal : ExchangeAction_Base
    {
        protected override string _ActionExchangeTypeDescription
        {
            get
            {
                string sResult = "Import";
                // Appends " změn" for Changes and " všech" for All; any other upload mode leaves
                // plain "Import".
                if (_DataType.UploadMode == ExchMode.Changes)
                    sResult += " změn";
                if (_DataType.UploadMode == ExchMode.All)
                    sResult += " všech";

                return sResult;
            }
        }

        protected override string _SourceDestinationDescription
        {
            get
            {
                return "do inshop4 Manageru.";
            }
        }

        public ExchangeAction_ESToLocal(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager, OsfBatch OSF)
            : base(ID, DataType, FileNames, Settings, Params, ExecutorsManager, OSF)
        {
            _ExecutorType = ExecutorTypes.EXCHANGE_CLIENT_CONTROL;
        }

        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            ProcessingEntitiesList<ExchangeStep_Base> nResult = base.CreateSteps();

            // On the inShop3 path the types come from the import settings rather than from the
            // requested data type; on both paths each type is masked by its CSV-to-local disabled
            // setting, and the fourth constructor argument carries that path's custom-schema
            // setting.
            if (_Params.ImportFromInShop3)
            {
                ProcessingDataType DataType = new ProcessingDataType(false, false, false, _Settings.INSHOP3_TO_LOCAL_UseCustomTransformationSchema);
                DataType.Catalogue = (!_Settings.Step_CSVToLocal_Catalogue_Disabled && _Settings.ImportCatalogue);
                DataType.Customers = (!_Settings.Step_CSVToLocal_Customers_Disabled && _Settings.ImportCustomers);
                DataType.Orders = (!_Settings.Step_CSVToLocal_Orders_Disabled && _Settings.ImportOrders);
                // When every type ends up false no step is added and the list stays empty.
                if (DataType.Catalogue || DataType.Customers || DataType.Orders)
                {
                    ProcessingEntity nStep = new ExchangeStep_Inshop3ToLocal_Joined(nResult.GetNewID(), _ID, DataType, _Settings, _Params, _FileNames, _ExecutorsManager);
                    nResult.AddEntity(nStep);
                }
            }
            else
            {
                ProcessingDataType DataType = new ProcessingDataType(false, false, false, _Settings.ES_TO_LOCAL_UseCustomTransformationSchema);
                DataType.Catalogue = (!_Settings.Step_CSVToLocal_Catalogue_Disabled && _DataType.Catalogue);
                DataType.Customers = (!_Settings.Step_CSVToLocal_Customers_Disabled && _DataType.Customers);
                DataType.Orders = (!_Settings.Step_CSVToLocal_Orders_Disabled && _DataType.Orders);
                if (DataType.Catalogue || DataType.Customers || DataType.Orders)
                {
                    ProcessingEntity nStep = new ExchangeStep_ESToLocal_Joined(nResult.GetNewID(), _ID, DataType, _Settings, _Params, _FileNames, _ExecutorsManager, _OSF);
                    nResult.AddEntity(nStep);
                }
            }

            return nResult;
        }

        protected override EntityProcessingResult Perform()
        {
            // The joined configuration is built only when the active path does not use a custom
            // transformation schema; it is written before base.Perform runs the steps.
            if ((_Params.ImportFromInShop3 && !_Settings.INSHOP3_TO_LOCAL_UseCustomTransformationSchema) || (!_Params.ImportFromInShop3 && !_Settings.ES_TO_LOCAL_UseCustomTransformationSchema))
            {
                XMLJoiner XmlJoiner = new XMLJoiner("IMPORT");

                // The selection here follows _DataType, except on the inShop3 path, where it takes
                // the types from the settings like the step above.
                try
                {
                    if (_Params.ImportFromInShop3 ? (!_Settings.Step_CSVToLocal_Catalogue_Disabled && _Settings.ImportCatalogue) : _DataType.Catalogue)
                        XmlJoiner.AddXML(_FileNames.Import_Catalogue_Inshop3_Cfg);

                    if (_Params.ImportFromInShop3 ? (!_Settings.Step_CSVToLocal_Customers_Disabled && _Settings.ImportCustomers) : _DataType.Customers)
                        XmlJoiner.AddXML(_FileNames.Import_Customers_Inshop3_Cfg);

                    if (_Params.ImportFromInShop3 ? (!_Settings.Step_CSVToLocal_Orders_Disabled && _Settings.ImportOrders) : _DataType.Orders)
                    {
                        // Orders bring two fragments, the order and the order item configurations.
                        XmlJoiner.AddXML(_FileNames.Import_Orders_Inshop3_Cfg);
                        XmlJoiner.AddXML(_FileNames.Import_OrderItems_Inshop3_Cfg);
                    }
                }
                catch (Exception e)
                {
                    // Any failure while adding fragments is rethrown as a CustomException naming
                    // the target file, the exception type and its message.
                    throw new CustomException("Nepodařilo se sestavit soubor " + Path.GetFileName(_FileNames.Import_Inshop3_Cfg) + " z následujícího důvodu: " + e.GetType().Name + " - " + e.Message);
                }

                // Called with an empty value here, while the sync and download actions pass "all".
                XmlJoiner.ReplaceRewriteOnServer("");
                if (!XmlJoiner.Save(_FileNames.Import_Inshop3_Cfg))
                {
                    throw new CustomException("Nepodařilo se zapsat do souboru " + _FileNames.Import_Inshop3_Cfg);
                }
            }

            return base.Perform();
        }

        /// <summary>
        /// Appends a deep copy of every top-level child of Source whose name has no match under
        /// Destination's root; ImportNode makes the copy belong to Destination, which AppendChild
        /// requires. With Source children A and B and Destination already holding B, only A is
        /// added.
        /// </summary>
        private void ReadFromTemplate(XmlDocument Source, XmlDocument Destination)
        {
            foreach (XmlNode x in Source.DocumentElement)
            {
                if (Destination.DocumentElement.SelectSingleNode(x.Name) == null)
                {
                    XmlNode nNode = x.CloneNode(true);
                    nNode = Destination.ImportNode(nNode, true);
                    Destination.DocumentElement.AppendChild(nNode);
                }
            }
        }
    }
}
