/*
 * Builds the action that exports the whole catalogue. It runs through the exchange client control
 * executor and adds one export step to whatever steps the base creates. Perform adds nothing to
 * the base behaviour. A private helper copies top-level XML elements from a template into a
 * document that lacks them.
 */
using BaseExchanger;
using DataExchanger;
using Quaretix.InShop.WinApps.Business;
using ExchangeClientControl;
using System.Xml;
using Inshop3Utils;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Akce exportu celého katalogu z inshop4 Manageru.
    /// </summary>
    class ExchangeAction_ExportCatalogue : ExchangeAction_Base
    {

        protected override string _ActionExchangeTypeDescription
        {
            get
            {
                string ret = "Export celého";
                return ret;
            }
        }

        protected override string _SourceDestinationDescription
        {
            get
            {
                return "z inshop4 Manageru.";
            }
        }

        /// <summary>
        /// Vytvoří akci pro export katalogu.
        /// </summary>
        public ExchangeAction_ExportCatalogue(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager) :
            base(ID, DataType, FileNames, Settings, Params, ExecutorsManager, null)
        {
            // This overwrites any executor type the base constructor stored, because the base
            // constructor runs first.
            _ExecutorType = ExecutorTypes.EXCHANGE_CLIENT_CONTROL;
        }


        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            // The base list is built first, so the export step comes after the base steps and
            // GetNewID numbers it within that list.
            ProcessingEntitiesList<ExchangeStep_Base> list = base.CreateSteps();

            // The step gets its own data type, with only the first flag set and ExchMode.All,
            // whatever DataType the action was built with.
            ProcessingDataType dt = new ProcessingDataType(true, false, false, false, ExchMode.All, null);
            ProcessingEntity state;

            // Jen krok exportu
            state = new ExchangeStep_ExportCatalogue(list.GetNewID(), _ID, dt, _Settings, _Params, _FileNames, _ExecutorsManager, _OSF);
            list.AddEntity(state);

            return list;
        }

        protected override EntityProcessingResult Perform()
        {
            return base.Perform();
        }

        /// <summary>
        /// Only top-level children of Source's root whose name does not resolve under Destination's
        /// root are copied, so elements already in Destination keep their values.
        /// </summary>
        private void ReadFromTemplate(System.Xml.XmlDocument Source, System.Xml.XmlDocument Destination)
        {
            // Provede import z šablony
            foreach (XmlNode node in Source.DocumentElement)
            {
                if (Destination.DocumentElement.SelectSingleNode(node.Name) == null)
                {
                    // A node from Source cannot be appended to Destination directly, so its clone
                    // is imported into Destination's context first.
                    XmlNode n = node.CloneNode(true);
                    // Potřebuju to namapovat do cílového dokumentu
                    n = Destination.ImportNode(n, true);
                    // Vložím je do něj
                    Destination.DocumentElement.AppendChild(n);
                }
            }
        }
    }
}
