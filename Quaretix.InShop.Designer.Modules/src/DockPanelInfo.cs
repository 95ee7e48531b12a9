using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules
{
	#region DockPanelInfo - uschovava informace o jednom konkretnim dock panelu

	/// <summary>
	/// Ties one dock panel to its toolbar button, its optional caption buttons and its owning
	/// module; both the panel and the button carry this object in Tag so handlers can find it.
	/// </summary>
	public class DockPanelInfo
	{
		private AVDockPanel dockPanelInstance;
		private string panelCaption;
		private string description;
		private PKToolStripButton toolStripButtonInstance;
    private List<ToolStripButton> toolStripButtons;
		private string panelID;
		private ModuleInfo ownerModuleInfo;
		private Image panelImage;
		private DesignerModuleLayoutType layoutType;
    private bool focused;
    private bool toolStripButtonVisible;
		private MenuItemInfo menuItemInfo;

		private ToolStripMenuItem tsButtonShowMenuItem;

    /// <param name="panelID">Musi byt v lowercase</param>
		public DockPanelInfo(string panelCaption, string description, Image panelImage, string panelID,
      DesignerModuleLayoutType layoutType, ModuleInfo ownerModuleInfo, LanguageManager languageManager)
		{
			this.panelCaption = panelCaption;
			this.panelImage = panelImage;
			// The constructor stores panelID unchanged, so callers must pass it already in
			// lowercase; only the setter lowercases.
			this.panelID = panelID;
			this.ownerModuleInfo = ownerModuleInfo;
			this.layoutType = layoutType;
			this.description = description;

			dockPanelInstance = new AVDockPanel();
			dockPanelInstance.Text = panelCaption;
			// Tag points back here so event senders can be mapped to this info.
			dockPanelInstance.Tag = this;

			dockPanelInstance.PinButtonCheckedToolTip = languageManager.GetString("DockPanelInfo.PinButton.Checked.ToolTip");
			dockPanelInstance.PinButtonUnCheckedToolTip = languageManager.GetString("DockPanelInfo.PinButton.UnChecked.ToolTip");
			dockPanelInstance.CloseButtonToolTip = languageManager.GetString("DockPanelInfo.CloseButton.ToolTip");

			toolStripButtonInstance = new PKToolStripButton(panelCaption, panelImage);
			toolStripButtonInstance.Tag = this;
      // The button starts hidden; whoever manages the bar decides when to show it.
      toolStripButtonInstance.Visible = false;
			toolStripButtonInstance.ToolTipText = description;
			toolStripButtonInstance.ContextMenuStrip = new ContextMenuStrip();
			tsButtonShowMenuItem = new ToolStripMenuItem();
			tsButtonShowMenuItem.Text = languageManager.GetString("DockPanelinfo.tsButtonShowMenuItem");
			tsButtonShowMenuItem.Name = "tsShowMenuItem";
			tsButtonShowMenuItem.Click += new EventHandler(tsShowMenuItem_Click);
			// Ctrl+F6 is only displayed on the context menu item; it fires only while that menu is
			// active.
			tsButtonShowMenuItem.ShortcutKeys = Keys.Control | Keys.F6;
			tsButtonShowMenuItem.ShowShortcutKeys = true;
			toolStripButtonInstance.ContextMenuStrip.Items.Add(tsButtonShowMenuItem);

			dockPanelInstance.VisibleChanged += new EventHandler(dockPanelInstance_VisibleChanged);

      // This goes through the property, so ownerModuleInfo must be assigned above first and must
      // not be null.
      if (OwnerModuleInfo.ModuleInstance is IDesignerModuleEx)
      {
        toolStripButtons = (OwnerModuleInfo.ModuleInstance as IDesignerModuleEx).CreateUnDockedButtons();
        // The module may return null, meaning no extra caption buttons; every later loop checks
        // for that.
        if (toolStripButtons != null)
        {
          foreach (ToolStripButton tsb in toolStripButtons)
            tsb.Tag = this;
        }
      }

      // Side docks get vertical text with the image above; all other layouts get horizontal text
      // with the image before it.
      if (layoutType == DesignerModuleLayoutType.DockPanelLeft || layoutType == DesignerModuleLayoutType.DockPanelRight)
			{
				toolStripButtonInstance.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				toolStripButtonInstance.TextDirection = ToolStripTextDirection.Vertical90;
				toolStripButtonInstance.TextImageRelation = TextImageRelation.ImageAboveText;
        if (toolStripButtons != null)
        {
          foreach (ToolStripButton tsb in toolStripButtons)
          {
            tsb.TextDirection = ToolStripTextDirection.Vertical90;
            tsb.TextImageRelation = TextImageRelation.ImageAboveText;
          }
        }
      }
			else
			{
				toolStripButtonInstance.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				toolStripButtonInstance.TextDirection = ToolStripTextDirection.Horizontal;
				toolStripButtonInstance.TextImageRelation = TextImageRelation.ImageBeforeText;
        if (toolStripButtons != null)
        {
          foreach (ToolStripButton tsb in toolStripButtons)
          {
            tsb.TextDirection = ToolStripTextDirection.Horizontal;
            tsb.TextImageRelation = TextImageRelation.ImageBeforeText;
          }
        }

      }
		}

		private void dockPanelInstance_VisibleChanged(object sender, EventArgs e)
		{
			// The "show" menu item is enabled only while the panel is hidden, since showing a
			// visible panel does nothing.
			tsButtonShowMenuItem.Enabled = !dockPanelInstance.Visible;
		}

		private void tsShowMenuItem_Click(object sender, EventArgs e)
		{
			// Raised with this DockPanelInfo as sender, not the menu item.
			if(MenuShowClick!=null)MenuShowClick(this,e);
		}

		/// <summary>
		/// Jednoznacna identifikace panelu. Zarovjen musi jednou panel v ramci celeho FW
		/// </summary>
		public string PanelID
		{
			get { return panelID; }
			// Lowercased so IDs compare case-insensitively; a null value throws.
			set { panelID = value.ToLower(); }
		}
		/// <summary>
		/// Instance AVDockPanelu
		/// </summary>
		public AVDockPanel DockPanelInstance
		{
			get { return dockPanelInstance; }
		}
		/// <summary>
		/// Popisek AVDockPanelu
		/// </summary>
		public string PanelCaption
		{
			get { return panelCaption; }
			set
			{
				panelCaption = value;
				// Keeps the dock panel caption in step with the stored caption.
				if (dockPanelInstance != null)
					dockPanelInstance.Text = value;
			}
		}
		/// <summary>
		/// Instance tlacitka ve spodnim tlacitkovem menu
		/// </summary>
		public ToolStripButton ToolStripButtonInstance
		{
			get { return toolStripButtonInstance; }
		}
    /// <summary>
    /// Instances of tool strip buttons to be shown in dock panel caption when the panel is floating
    /// </summary>
    public List<ToolStripButton> ToolStripButtons
    {
      get { return toolStripButtons; }
    }
    /// <summary>
    /// Udalost je vyvolana, pokud uzivatel vybere tuto polozku z kontextoveho menu. Parametr sender je DockPanelInfo, ktery uzivatel vybral
    /// </summary>
		public event EventHandler MenuShowClick;

		/// <summary>
		/// Informace o modulu, do ktereho panel nalezi
		/// </summary>
		public ModuleInfo OwnerModuleInfo
		{
			get { return ownerModuleInfo; }
			set { ownerModuleInfo = value; }
		}

		/// <summary>
		/// Ikona panelu
		/// </summary>
		public Image PanelImage
		{
			get { return panelImage; }
			set { panelImage = value; }
		}

		/// <summary>
		/// Indikuje, jestli je panel ukotven na levou casc, pravou cast, nebo do klientske casti aplikace
		/// </summary>
		public DesignerModuleLayoutType LayoutType
		{
			get { return layoutType; }
			set { layoutType = value; }
		} 

    /// <summary>
    /// Pokud je panel otevreny a je viditelny (uzivatel ho tedy uvidel) pak by mel byt metodou modulu Focused pozadan o zaostreni
    /// </summary>
    public bool Focused
    {
      get { return focused; }
      set { focused = value; }
    }
    /// <summary>
    /// Indikuje, ze je toolstripbutton pro panel na vrchu aplikace viditelny. Priklad pouziti je
    /// ze nema dom smyl duplikovat tlacitko editeru v dockovanem i dialogovem rezimu
    /// </summary>
    public bool ToolStripButtonVisible
    {
      get { return toolStripButtonVisible; }
      set { toolStripButtonVisible = value; }
    }

    public string Description
    {
      get { return description; }
      set { description = value; }
    }

		/// <summary>
		/// Menu item info spojene s timto dock panelem
		/// </summary>
		public MenuItemInfo MenuItemInfo
		{
			get { return menuItemInfo; }
			set { menuItemInfo = value; }
		}
	}

	#endregion
}
