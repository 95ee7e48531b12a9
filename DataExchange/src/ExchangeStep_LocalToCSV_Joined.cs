/*
 * Prepares an XSLT transformation of previously downloaded XML data into text files, as a Preview
 * run. Customers and orders each get one transformation when selected. The input folder comes from
 * the data the executors manager shares between steps, and it must be set before this step runs.
 * The result updates only the customer and order download statuses.
 */
using System;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.DataExchanger.Client;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeStep_LocalToCSV_Joined: ExchangeStep_Base
    {
        public ExchangeStep_LocalToCSV_Joined(int ID,
            int ActionID,
            ProcessingDataType DataType,
            DataExchangeSettings Settings,
            ExchangeParams Params,
            ExchangeFileNames FileNames,
            ExecutorsManager ExecutorsManager)
            : base(ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
        { }

        protected override void EvaluateResults()
        {
            // The catalogue flag is not evaluated, because this step transforms only customers and
            // orders.
            EvaluateExchangeStatusFromResult(Result, _DataType.Customers, ref _ExchangeStatusResults.CustomersDownload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Orders, ref _ExchangeStatusResults.OrdersDownload);
        }

        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            ExecutorRunParams RunParams = base.PrepareExecutorRunParams(SubStep);

            RunParams.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_Export());

            RunParams.ExchangeMethod = EnumExchangeMethod.Preview;

            RunParams.ProgressHandler = Handle_Progress;
            RunParams.ProgressUpdateInterval = 250;

            // An empty or missing input path fails preparation with an exception instead of
            // running a transformation with no source.
            if (string.IsNullOrEmpty(_ExecutorsManager.InterchangeData.PathWithDownloadedData))
                throw new Exception("Nebyla předána cesta se vstupními daty pro transformaci.");

            RunParams.XslInputDir = _ExecutorsManager.InterchangeData.PathWithDownloadedData;
            // The ExportDir parameter overrides the default export catalogue directory.
            if (string.IsNullOrEmpty(_Params.ExportDir))
                RunParams.XslOutputDir = _FileNames.ExportCatalogueDir;
            else
                RunParams.XslOutputDir = _Params.ExportDir;
            // Stylesheet names below are looked up in the exchange client folder.
            RunParams.XslTransformationTemplateDir = _FileNames.ExchangeClientPath;
            RunParams.XslTransformations = new XslTransformationList();

            // The arguments pair the source file CUSTOMER.xml with the stylesheet
            // customers_to_es.xslt and the output customers.txt. When neither customers nor orders
            // is selected, the list stays empty.
            if (_DataType.Customers) RunParams.XslTransformations.Add(new XslTransformationData("Zákazníci", "Transformace souboru zákazníků",
                                                                                                  "CUSTOMER.xml", "customers_to_es.xslt", "customers.txt"));
            // ExportXmlSchemaForOrders, when set, replaces only the orders stylesheet name; the
            // source and output file names stay the same.
            if (_DataType.Orders)
                if(string.IsNullOrEmpty(_Params.ExportXmlSchemaForOrders))
                    RunParams.XslTransformations.Add(new XslTransformationData("Objednávky", "Transformace souboru objednávek",
                                                                               "ORDER.xml", "orders_to_es.xslt", "orders.txt"));
                else
                    RunParams.XslTransformations.Add(new XslTransformationData("Objednávky", "Transformace souboru objednávek",
                                                                               "ORDER.xml", _Params.ExportXmlSchemaForOrders , "orders.txt"));
            return RunParams;
        }
    }
}
