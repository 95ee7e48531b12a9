using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Stromy importnich schemat obchodu v nastaveni konektoru: ke kazde vlastnosti volba, zda ji import z ucetniho
    /// programu prepisuje vzdy, jen u novych zaznamu, nebo nikdy. Hodnoty se ctou a ukladaji v nastaveni Designeru
    /// (SchemaSetuper spravce konektoru) pod jmenem souboru schematu.
    /// </summary>
    public class ImportSchemaSetuperUIHelper
    {
        private readonly DataConnectorManager connectorManager;
        private readonly BackUpRestoreSetting trees;
        private readonly Dictionary<string, SchemaSetuperItem> schemas = new Dictionary<string, SchemaSetuperItem>();

        public ImportSchemaSetuperUIHelper(LanguageManager languageManager, DataConnectorManager connectorManager)
        {
            this.connectorManager = connectorManager;
            trees = new BackUpRestoreSetting(languageManager);
        }

        /// <summary>
        /// Korenovy prvek schematu, ktery se ve strome neukazuje.
        /// </summary>
        protected virtual string RootTag
        {
            get { return "import"; }
        }

        public void FillDropDownTreeView(DropDownTreeView treeView, string schemaPath)
        {
            SchemaSetuperItem schema = connectorManager.SchemaSetuper.GeSchemaWithDBValues(schemaPath);
            schemas[schemaPath] = schema;
            treeView.ValueChanged -= trees.treeView_ValueChanged;
            treeView.Nodes.Clear();
            treeView.ImageList = new ImageList();
            treeView.ImageList.Images.Add(BackUpRestoreSetting.IS_ES_AlwaysValue, Properties.Resources.Always);
            treeView.ImageList.Images.Add(BackUpRestoreSetting.IS_ES_NoneValue, Properties.Resources.None);
            treeView.ImageList.Images.Add(BackUpRestoreSetting.IS_ES_OnlyNewValue, Properties.Resources.OnlyNew);
            treeView.ValueChanged += trees.treeView_ValueChanged;
            treeView.CreateTreeNodes(trees.GetPatternNode(schema, RootTag));
        }

        /// <summary>
        /// Ulozi hodnoty stromu schematu (naplneneho FillDropDownTreeView) do nastaveni Designeru.
        /// </summary>
        public void SaveSchema(string schemaPath)
        {
            SchemaSetuperItem schema;
            if (schemas.TryGetValue(schemaPath, out schema))
                connectorManager.SchemaSetuper.SaveSchemaValuesToDb(schemaPath, schema);
        }
    }
}
