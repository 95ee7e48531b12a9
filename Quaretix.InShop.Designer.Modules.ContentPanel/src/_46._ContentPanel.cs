/*
 * Builds the quick-access buttons for the undocked toolbar: three fixed module shortcuts by
 * default, or one button per favorite item on the content panel control. A button's Tag holds
 * either a tree item id or a module Guid, and btnFavoriteAgend_Click chooses its action by the
 * type of that Tag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Designer.Modules.Menu;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
  public partial class ContentPanel
  {
    /// <summary>
    /// Create the default unDocked buttons, mailny in case no favorites are set
    /// </summary>
    private void createDefaultUndockedButtons(List<ToolStripButton> list)
    {
      addFavoriteButton(list, new Guid("{1D518F87-CD77-405d-97EE-C0621487B75A}"), "ContentPanel.FastCatalogueItems");
      addFavoriteButton(list, new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9}"), "ContentPanel.FastOrders");
      addFavoriteButton(list, new Guid("{7B5C485D-35E2-437b-96D9-74874800D58E}"), "ContentPanel.FastAccounts");
    }

    private void addFavoriteButton(List<ToolStripButton> list, Guid moduleId, string textKey)
    {
      // When the module's tree item is found, the button copies its text, tooltip, image and item
      // id. Otherwise it takes its text and tooltip from language strings (the key, and the key
      // plus ".ToolTip") and is tagged with the module Guid.
      TreeItemInfo ti = InstanceInfo.Instance.getTreeItemInfo(moduleId);
      ToolStripButton btn = new ToolStripButton();
      if (ti != null)
      {
        btn.Text = ti.Text;
        btn.ToolTipText = ti.Tooltip;
        btn.Image = ti.Image;
        btn.Tag = ti.ItemID;
        btn.Click += new EventHandler(btnFavoriteAgend_Click);
      }
      else
      {
        btn.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(textKey);
        btn.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(textKey + ".ToolTip");
        btn.Tag = moduleId;
        btn.Click += new EventHandler(btnFavoriteAgend_Click);
      }
      list.Add(btn);
    }

    
    /// <summary>
    /// Remove all the existing undocked buttons and fill them according to the list of favorites
    /// </summary>
    public void RebuildUndockedButtons()
    {
      if (_undockedButtons == null)
        _undockedButtons = new List<ToolStripButton>();
      // Each old button is taken off the toolbar it sits on before it is disposed, since clearing
      // the list alone would leave it there.
      foreach (ToolStripButton btn in _undockedButtons)
      {
        ToolStrip parent = btn.GetCurrentParent();
        if (parent != null)
          parent.Items.Remove(btn);
        btn.Dispose();
      }
      _undockedButtons.Clear();
      // A missing or empty favorites collection gives the same three defaults as
      // CreateUnDockedButtons.
      if (InstanceInfo.Instance.FavoriteAgends == null || InstanceInfo.Instance.FavoriteAgends.Count == 0)
      {
        // jeste nejsou nactene oblibene polozky 
        createDefaultUndockedButtons(_undockedButtons);
      }
      else
      {
        foreach (ListViewItem favorite in InstanceInfo.Instance.FavoriteAgends.Values)
        {
          ToolStripButton button = new ToolStripButton();
          button.Text = favorite.Text;
          button.Name = "btnFavoriteAgend";
          button.Click += new EventHandler(btnFavoriteAgend_Click);
          button.Tag = favorite.Tag; // int - ItemId v treeview
          // The cast requires each favorite's Tag to be an int item id.
          TreeItemInfo ti = InstanceInfo.Instance.getTreeItemInfo((int)favorite.Tag);
          // As in addFavoriteButton, a missing tree item leaves the button without an image.
          if (ti != null)
            button.Image = ti.Image;
          _undockedButtons.Add(button);
        }
      }
    }

    private void btnCatalogItems_Click(object sender, EventArgs e)
    {
      // Uses the same module id as the first default button.
      InstanceInfo.Infrastructure.ModuleManager.ShowModule(new System.Guid("{1D518F87-CD77-405d-97EE-C0621487B75A}"));
    }

    private void btnFavoriteAgend_Click(object sender, EventArgs e)
    {
      ToolStripButton button = sender as ToolStripButton;
      // An int tag selects the tree item and has the core module activate its module; an unknown
      // id does nothing.
      if (button.Tag is int)
      {
        int itemid = (int)button.Tag;
        TreeItemInfo ti = InstanceInfo.Instance.getTreeItemInfo(itemid);
        if (ti != null)
        {
          InstanceInfo.Instance.SelectItem(ti.ModuleID, itemid);
          InstanceInfo.Invoker.InvokeModuleMethod("core", "ActivateModule", ti.ModuleID, ti);
        }
      }
      else if (button.Tag is Guid)
      {
        // A Guid tag comes from a default button that had no tree info, and selects that module's
        // first item.
        InstanceInfo.Instance.SelectFirstItem((Guid)button.Tag);
      }
    }

  }
}
