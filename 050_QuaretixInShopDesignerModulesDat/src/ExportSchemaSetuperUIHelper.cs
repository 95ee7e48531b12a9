using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Stromy exportnich schemat (co se z obchodu do ucetniho programu prenasi), stejne jako importni.
    /// </summary>
    public class ExportSchemaSetuperUIHelper : ImportSchemaSetuperUIHelper
    {
        public ExportSchemaSetuperUIHelper(LanguageManager languageManager, DataConnectorManager connectorManager)
            : base(languageManager, connectorManager)
        {
        }

        protected override string RootTag
        {
            get { return "export"; }
        }
    }
}
