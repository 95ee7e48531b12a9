/*
 * Loads and saves data connector scheme settings, one XML file per scheme key, named by inserting
 * "_" and the key before ".xml" in a base file name. LoadSchemas fills import drop-down trees from
 * their files and reports keys that fall back to defaults. SaveSchemas writes current values back
 * through SchemaSetuper. Trees are built recursively from SchemaSetuperItem objects, and
 * treeView_ValueChanged writes each choice back into the item behind the node and keeps parents
 * and children consistent.
 */
namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes;
    using Quaretix.InShop.DataExchange.DataConnectors;
    using static Quaretix.InShop.DataExchange.DataConnectors.UIMappingHelper;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.Languages;
    using Quaretix.InShop.Logging;
    using Quaretix.InShop.Misc.Configuration;

    /// <summary>
    /// Trida nacita kazde nastaveni z jednotlivych strom zvlast, takze pro import a export obsahuje setting jeden soubor
    /// Do jakeho souboru se nacita se urci podle dict pSchemas v metode LoadSchemas
    /// </summary>
    public class BackUpRestoreSetting
    {
        /// <summary>
        /// These values are stored in schema items and also serve as image keys for the tree nodes.
        /// </summary>
        public const string IS_ES_AlwaysValue = "Always";
        public const string IS_ES_NoneValue = "None";
        public const string IS_ES_OnlyNewValue = "OnlyNew";//
        public const string ES_OnlyUpdateValue = "OnlyUpdate";//

        LanguageManager languageManager;
        /// <summary>
        /// Keyed by file path, so each path is loaded into a tree only once per instance.
        /// </summary>
        private Dictionary<string, SchemaSetuperItem> importScheme = new Dictionary<string, SchemaSetuperItem>();
        private Dictionary<string, SchemaSetuperItem> exportSchema = new Dictionary<string, SchemaSetuperItem>();

        public BackUpRestoreSetting( LanguageManager pLanguageManager )
        {
            this.languageManager = pLanguageManager;
        }

        public DataConnectorSettings.BackUpSettingsState LoadSchemas( Dictionary<string, DropDownTreeView> pSchemas, string pSettingFileName, out List<string> pResults )
        {
            var states = DataConnectorSettings.BackUpSettingsState.Ok;
            pResults = new List<string>();
            //byly editovany
            foreach( var item in pSchemas )
            {
                // Replace changes every ".xml" in the path, so settings.xml with key IS becomes
                // settings_IS.xml.
                var esSettingFileName = pSettingFileName.Replace( ".xml", "_" + item.Key + ".xml" );
                // Keys containing IS with an existing file are loaded into their tree, and keys
                // containing ES with an existing file are left as they are. A missing file, or a
                // key containing neither, sets DefaultUsed and adds a localized message with the
                // key and path.
                if( File.Exists( esSettingFileName ) && item.Key.Contains( "IS" ) )
                {
                    FillDropDownTreeViewWithExternalValue( item, esSettingFileName, esSettingFileName, "import" );
                }
                //pokud nejsou nastaveny ES shcemata je jedno, to se nastavi jako vse noveho na always
                else if( File.Exists( esSettingFileName ) && item.Key.Contains( "ES" ) )
                {
                }
                else
                {
                    states = DataConnectorSettings.BackUpSettingsState.DefaultUsed;
                    pResults.Add( string.Format( this.languageManager.GetString( "ESTextTable", "DCMLBackUpRestoreSetting.ResultString" ), item.Key, esSettingFileName ) );
                }
            }

            return states;
        }

        public void SaveSchemas( Dictionary<string, string> pSchemas, string pSettingFileName, SchemaSetuper pSchemaSetuper )
        {
            foreach( var item in pSchemas )
            {
                var esSettingFileName = pSettingFileName.Replace( ".xml", "_" + item.Key + ".xml" );
                // Each value is turned into XML by GetXmlSchemaWithDBValues and saved over the
                // per-key file.
                pSchemaSetuper.GetXmlSchemaWithDBValues( item.Value ).Save( esSettingFileName );
            }
        }

        private void FillDropDownTreeViewWithExternalValue( KeyValuePair<string, DropDownTreeView> pItem, string schemaPath, string pXmlSchemaPath, string pTag )
        {
            // nastaveni externich hodnot z xml v suroveni tabulky
            XmlDocument xmlToImportSchema = new XmlDocument();
            // The file is read here as an XmlDocument and also passed by path to
            // GeSchemaWithExternalValues; LoadSchemas passes the same path for both arguments.
            xmlToImportSchema.Load( pXmlSchemaPath );
            var tempScheme = SchemaSetuper.GeSchemaWithExternalValues( schemaPath, xmlToImportSchema );
            // A repeated path is parsed again, but it neither rebuilds the tree nor adds a second
            // ValueChanged handler.
            if( !importScheme.ContainsKey( schemaPath ) )
            {
                importScheme.Add( schemaPath, tempScheme );
                // Images are keyed by the stored values, so setting ImageKey in
                // treeView_ValueChanged picks the matching icon.
                pItem.Value.ImageList = new ImageList();
                pItem.Value.ImageList.Images.Add( IS_ES_AlwaysValue, Properties.Resources.Always );
                pItem.Value.ImageList.Images.Add( IS_ES_NoneValue, Properties.Resources.None );
                pItem.Value.ImageList.Images.Add( IS_ES_OnlyNewValue, Properties.Resources.OnlyNew );
                pItem.Value.ValueChanged += treeView_ValueChanged;

                pItem.Value.CreateTreeNodes( this.GetPatternNode( tempScheme, pTag ) );
            }
        }

        /// <summary>
        /// Recursively mirrors the schema item tree, and each node's Tag keeps its
        /// SchemaSetuperItem so value changes can be written back. Always and OnlyNew get their own
        /// captions, and every other value is shown with the "never" caption.
        /// </summary>
        internal DropDownTreeViewPatternNode GetPatternNode( SchemaSetuperItem schemaSetuperItem, string pTag )
        {
            DropDownTreeViewPatternNode patternNode = new DropDownTreeViewPatternNode();
            patternNode.Tag = schemaSetuperItem;
            foreach( var item in schemaSetuperItem.AvailableValues )
            {
                var value = item.ToString();
                var v = new ItemObject( item );
                if( value == IS_ES_AlwaysValue )
                    v.Text = languageManager.GetString( "ESTextTable", "DCMLBackUpRestoreSetting.Allways" );
                else if( value == IS_ES_OnlyNewValue )
                    v.Text = languageManager.GetString( "ESTextTable", "DCMLBackUpRestoreSetting.OnlyOnFirstInser" );
                else
                    v.Text = languageManager.GetString( "ESTextTable", "DCMLBackUpRestoreSetting.Never" );

                patternNode.AvailableValues.Add( v );
            }
            patternNode.DisplayText = schemaSetuperItem.DisplayText;
            patternNode.SetValue = new ItemObject( schemaSetuperItem.DisplayValue );
            // A node is hidden when its path equals pTag, such as "import", or when the item
            // itself is not visible.
            patternNode.Visible = schemaSetuperItem.Path != pTag && schemaSetuperItem.Visible;
            foreach( var subItems in schemaSetuperItem.Items )
            {
                patternNode.Items.Add( this.GetPatternNode( subItems, pTag ) );
            }

            return patternNode;
        }

        internal void treeView_ValueChanged( object sender, ValueChangedEventArgs e )
        {
            if( e.NewValue != null )
            {
                ItemObject item = (ItemObject)e.NewValue;
                // A selected entry with no underlying value counts as Always.
                string value = item.Item != null ? item.Item.ToString() : IS_ES_AlwaysValue;
                ( (SchemaSetuperItem)e.DropDownTreeNode.PatternNode.Tag ).DisplayValue = value;
                // Choosing None greys the node and sets the same value on each direct child node.
                if( value == IS_ES_NoneValue )
                {
                    e.DropDownTreeNode.ForeColor = System.Drawing.Color.Gray;
                    foreach( TreeNode item2 in e.DropDownTreeNode.Nodes )
                    {
                        ( (DropDownTreeView)sender ).SetupNodeValue( item2, e.NewValue );
                    }
                }
                else
                {
                    e.DropDownTreeNode.ForeColor = System.Drawing.Color.Black;
                    DropDownTreeNode parent = e.DropDownTreeNode.Parent as DropDownTreeNode;
                    // Any other choice turns the node black. If the parent has no value or is set
                    // to None, the parent gets the same value, so an active child never stays
                    // under an inactive parent.
                    if( parent != null && ( parent.PatternNode.SetValue == null || ( ( (ItemObject)parent.PatternNode.SetValue ).Item != null && ( (ItemObject)parent.PatternNode.SetValue ).Item.ToString() == IS_ES_NoneValue ) ) )
                        ( (DropDownTreeView)sender ).SetupNodeValue( parent, e.NewValue );
                }
                e.DropDownTreeNode.ImageKey = value;
                e.DropDownTreeNode.SelectedImageKey = value;
            }
        }
    }
}
