/*
 * Reorders the property kinds in the checked list clPropertyKinds with the up and down toolbar
 * buttons. Each move swaps the selected item with its neighbour, restores both check marks and
 * re-selects the moved item, then refreshes which buttons are enabled. The buttons are enabled
 * only for a checked selected item that has a neighbour in that direction. The file also passes on
 * change notices from the save-rules control and releases designer components.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using DbEngine;
using SharedUtils;
using System.Resources;

using Quaretix.InShop.Codebooks;
using Quaretix.Shared.ImageViewer;

using Quaretix.InShop.Designer.Interfaces;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.DynSqlLib;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Configuration;
using Quaretix.Shared.LogicLayer;
using Quaretix.InShop.Designer.Caching;
using Quaretix.InShop.Designer.SharedUtils;
using Quaretix.InShop.Designer.Modules.Common;

using Accounts;



namespace Quaretix.InShop.Designer.Modules
{
    public partial class CategoriesCodebookEdit : UserControl, IMasterEditControl
    {
        /// <summary>
        /// With nothing selected both buttons are off, and an unchecked selection cannot be moved
        /// either. For three items with the checked item at index 2, only Up is enabled.
        /// </summary>
        private void UpdatePropertyKindsUpDownButtons()
        {
            if (clPropertyKinds.SelectedIndex == -1)
            {
                tsParamKindDown.Enabled = false;
                tsParamKindUp.Enabled = false;
            }
            else
            {
                bool isChecked = clPropertyKinds.GetItemChecked(clPropertyKinds.SelectedIndex);

                if (isChecked)
                {
                    tsParamKindDown.Enabled = (clPropertyKinds.SelectedIndex < (clPropertyKinds.Items.Count - 1));
                    tsParamKindUp.Enabled = (clPropertyKinds.SelectedIndex > 0);
                }
                else
                {
                    tsParamKindDown.Enabled = false;
                    tsParamKindUp.Enabled = false;
                }
            }
        }

        private void tsParamKindUp_Click(object sender, EventArgs e)
        {
            int i = clPropertyKinds.SelectedIndex;

            // With no selection the first click only selects item 0 and moves nothing.
            if (i == -1)
            {
                if (clPropertyKinds.Items.Count == 0)
                    return;

                clPropertyKinds.SelectedIndex = 0;
                i = 0;
            }
            else
            {
                Object o = clPropertyKinds.Items[i];
                bool st = clPropertyKinds.GetItemChecked(i);
                bool stp = clPropertyKinds.GetItemChecked(i - 1);

                Object op = clPropertyKinds.Items[i - 1];

                // Removing the upper item and inserting it one place lower swaps the pair: for i =
                // 3, item 2 is removed, item 3 becomes index 2 and the old item 2 goes to index 3.
                clPropertyKinds.Items.RemoveAt(i - 1);
                clPropertyKinds.Items.Insert(i, op);

                clPropertyKinds.SelectedIndex = (i - 1);

                // Re-inserting an item does not keep its check mark, so both states read earlier
                // are put back by index.
                clPropertyKinds.SetItemChecked(clPropertyKinds.SelectedIndex, st);
                clPropertyKinds.SetItemChecked(i, stp);

                UpdatePropertyKindsUpDownButtons();
            }
        }

        private void tsParamKindDown_Click(object sender, EventArgs e)
        {
            int i = clPropertyKinds.SelectedIndex;

            // Unlike Up, Down goes on after selecting item 0 and moves it to index 1 in the same
            // click.
            if (i == -1)
            {
                if (clPropertyKinds.Items.Count == 0)
                    return;

                clPropertyKinds.SelectedIndex = 0;
                i = 0;
            }

            Object o = clPropertyKinds.Items[i];
            bool st = clPropertyKinds.GetItemChecked(i);
            bool stp = clPropertyKinds.GetItemChecked(i + 1);

            Object op = clPropertyKinds.Items[i + 1];

            clPropertyKinds.Items.RemoveAt(i);
            clPropertyKinds.Items.Insert(i + 1, o);

            clPropertyKinds.SelectedIndex = (i + 1);

            clPropertyKinds.SetItemChecked(clPropertyKinds.SelectedIndex, st);
            clPropertyKinds.SetItemChecked(i, stp);

            UpdatePropertyKindsUpDownButtons();
        }

        private void clPropertyKinds_Enter(object sender, EventArgs e)
        {
            // Turning CheckOnClick off means a click first selects an item and does not toggle its
            // check.
            clPropertyKinds.CheckOnClick = false;
        }

        private void productSaveRulesControl1_DataChanged(object sender, EventArgs e)
        {
            // disableEvents stops programmatic updates from being reported as user edits.
            if(!disableEvents) 
                DataChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
