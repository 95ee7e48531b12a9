/*
 * Shows an export schema's transfer property rules in a drop-down tree and writes the user's
 * choices straight back into the rule objects. FillDropDownTreeView builds pattern nodes
 * recursively and keeps each rule in its node's Tag. The ValueChanged handler uses that Tag to
 * change the rule in place, and SaveSchema then only asks the connector manager to persist its
 * setting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Strom pravidel prenosu vlastnosti objektu exportu do ucetniho programu (TransferRulesSetting konfigurace
    /// konektoru): ke kazde vlastnosti volba, zda se prenasi vzdy, jen u novych, jen u zmenenych zaznamu, nebo
    /// nikdy. Zmeny jdou primo do pravidel, SaveSchema je ulozi do konfigurace konektoru.
    /// </summary>
    public class ExportSchemaSetuperUIHelper
    {
        private readonly LanguageManager languageManager;
        private readonly DataConnectorManager connectorManager;

        public ExportSchemaSetuperUIHelper(LanguageManager languageManager, DataConnectorManager connectorManager)
        {
            this.languageManager = languageManager;
            this.connectorManager = connectorManager;
        }

        public void FillDropDownTreeView(DropDownTreeView treeView, ObjectOfTransferPropertyRules rules)
        {
            // The handler is detached before clearing and attached again just before
            // CreateTreeNodes, so exactly one handler remains however often the tree is refilled;
            // with null rules the tree is left empty and detached.
            treeView.ValueChanged -= treeView_ValueChanged;
            treeView.Nodes.Clear();
            if (rules == null)
                return;
            treeView.ImageList = new ImageList();
            // Image keys are the UseableRules names, the same strings the handler later assigns as
            // ImageKey.
            treeView.ImageList.Images.Add(UseableRules.Always.ToString(), Properties.Resources.Always);
            treeView.ImageList.Images.Add(UseableRules.None.ToString(), Properties.Resources.None);
            treeView.ImageList.Images.Add(UseableRules.OnlyNew.ToString(), Properties.Resources.OnlyNew);
            // A hidden root collects one pattern node per top-level rule.
            DropDownTreeViewPatternNode root = new DropDownTreeViewPatternNode { Visible = false };
            foreach (TransferPropertyRule rule in rules.Properties)
                root.Items.Add(GetPatternNode(rule));
            treeView.ValueChanged += treeView_ValueChanged;
            treeView.CreateTreeNodes(root);
        }

        private DropDownTreeViewPatternNode GetPatternNode(TransferPropertyRule rule)
        {
            DropDownTreeViewPatternNode node = new DropDownTreeViewPatternNode();
            node.Tag = rule;
            // A rule without a Name is shown by its PropertyID.
            node.DisplayText = string.IsNullOrEmpty(rule.Name) ? rule.PropertyID : rule.Name;
            node.Visible = true;
            List<UseableRules> available = TransferPropertyRule.GetAvailableRules(rule.AvailableRules);
            foreach (UseableRules value in available)
                node.AvailableValues.Add(new UIMappingHelper.ItemObject(value, languageManager.GetString("ESTextTable", "DCMLTransferRule." + value)));
            node.SetValue = new UIMappingHelper.ItemObject(rule.Rule);
            // Child rules become child nodes, so the tree mirrors the rule hierarchy to any depth.
            foreach (TransferPropertyRule child in rule.Properties)
                node.Items.Add(GetPatternNode(child));
            return node;
        }

        private void treeView_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Values that are not ItemObject are ignored and change nothing.
            UIMappingHelper.ItemObject item = e.NewValue as UIMappingHelper.ItemObject;
            if (item == null)
                return;
            ((TransferPropertyRule)e.DropDownTreeNode.PatternNode.Tag).Rule = (UseableRules)item.Item;
            // Both image keys follow the new value, so the icon shows the chosen rule whether or
            // not the node is selected.
            e.DropDownTreeNode.ImageKey = item.Item.ToString();
            e.DropDownTreeNode.SelectedImageKey = item.Item.ToString();
        }

        /// <summary>
        /// Ulozi pravidla (upravena stromem) do konfigurace konektoru.
        /// </summary>
        public void SaveSchema(ObjectOfTransferPropertyRules rules)
        {
            // SaveTransferRulesSetting takes no argument, so the tree's edits are saved only if
            // rules is the object the manager holds; null rules save nothing.
            if (rules != null)
                connectorManager.SaveTransferRulesSetting();
        }
    }
}
