using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Adds to a record editor the tabs that other modules offer for the item type
  /// (IIntegratedModule.getItemEditorTab) and joins them to the editor: a change in a tab marks the
  /// editor changed, and each new item of the editor is handed on to the tabs, which show or hide their
  /// page by IsTabVisible.
  /// </summary>
  public class ModulesIntegrator
  {
    private readonly IAcceptIntegratedModuleEditor _owner;
    private readonly DesignerInfrastructure _infrastructure;
    private readonly List<KeyValuePair<IIntegrableEditControl, TabPage>> _tabs = new List<KeyValuePair<IIntegrableEditControl, TabPage>>();

    public ModulesIntegrator(IAcceptIntegratedModuleEditor owner, DesignerInfrastructure infrastructure)
    {
      _owner = owner;
      _infrastructure = infrastructure;
      _owner.OnItemChanged += owner_OnItemChanged;
    }

    /// <summary>
    /// The tabs added so far.
    /// </summary>
    public List<IIntegrableEditControl> Tabs
    {
      get { return _tabs.ConvertAll(pair => pair.Key); }
    }

    /// <summary>
    /// Appends a page to tabControl for each tab the modules offer for itemType in context.
    /// </summary>
    public void AddEditorTabs(TabControl tabControl, Type itemType, string context)
    {
      foreach (IIntegrableEditControl control in _infrastructure.InterModuleMethodInvoker.getIntegratedItemEditorTabs(itemType, context))
      {
        control.Infrastructure = _infrastructure;
        control.Owner = _owner;
        control.ParentTabControl = tabControl;
        control.EditorMode = _owner.EditorMode;
        control.MasterEditForm = _owner.MasterEditForm;
        control.OnDataChanged += (sender, e) => _owner.DataChanged();
        control.UpdateGUI();

        UserControl client = control.ClientUserControl;
        TabPage page = new TabPage(control.CurrentWindowText ?? client.Name);
        page.Name = "tp" + client.GetType().Name;
        client.Dock = DockStyle.Fill;
        page.Controls.Add(client);
        _tabs.Add(new KeyValuePair<IIntegrableEditControl, TabPage>(control, page));
        if (_owner.ActualItem != null)
          showItem(control, page);
      }
    }

    private void owner_OnItemChanged(object sender, EventArgs e)
    {
      foreach (KeyValuePair<IIntegrableEditControl, TabPage> tab in _tabs)
        showItem(tab.Key, tab.Value);
    }

    private void showItem(IIntegrableEditControl control, TabPage page)
    {
      control.ActualItem = _owner.ActualItem;
      control.IndexChanged();
      TabControl tabControl = control.ParentTabControl;
      bool shown = tabControl.TabPages.Contains(page);
      if (control.IsTabVisible && !shown)
        tabControl.TabPages.Add(page);
      else if (!control.IsTabVisible && shown)
        tabControl.TabPages.Remove(page);
    }
  }
}
