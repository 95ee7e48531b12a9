using System;
using System.Windows.Forms;
using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.Menu
{
	/// <summary>
	/// Uschovava informace o jednotlivych toolbarech
	/// </summary>
	public class ToolBarInfo
	{
		private int toolBarID;
		private string toolBarName;
    private string toolBarDescription;

		/// <summary>
		/// Identifies the module the toolbar comes from, used with Visibility to decide when it is
		/// shown.
		/// </summary>
		private Guid moduleID;

    private object tag;

		private Image image;
    private ToolBarItems toolBarItems;

    //indikuje, jestli je toolbar videt vzdy, vubec nebo jen kdyz je viditelny modul ze ktereho toolbar pochazi
    private ToolBarVisibility toolBarVisibility;

    #region posledni  zobrazeni
    //pomocne hodnoty po poslednim zobrazni
    private ToolStrip instance;
    //pozice po posledni
    private Point locationBeforeHide = new Point(-1, -1);
    //predchozi parent
    private Control parentControlBeforeHide;
    /// <summary>
    /// 0-hide 1-zda se je visible
    /// </summary>
    private int visible = 0;
    #endregion

    #region properties

    /// <summary>
		/// Unikatni cislo toolbaru.
		/// </summary>
		public int ToolBarID
		{
			get { return toolBarID; }
			set { toolBarID = value; }
		}

		/// <summary>
		/// text toolbaru, ktery se bude zobrazovat. V dokovaci casti aplikace to je titulek
    /// v toolbaru to je text tlacitka
		/// </summary>
		public string ToolBarName
		{
			get { return toolBarName; }
			set { toolBarName = value; }
		}

    /// <summary>
    /// system popisku panelu, ktery se zobrzi v tooltipu pripadne v DNET okne optionu
    /// </summary>
    public string ToolBarDescription
    {
      get { return toolBarDescription; }
      set { toolBarDescription = value; }
    }

		/// <summary>
		/// GUID 
		/// </summary>
		public Guid ModuleID
		{
			get { return moduleID; }
			set { moduleID = value; }
		}

		/// <summary>
		/// Ikona v TAB strance
		/// </summary>
		public Image Image
		{
			get { return image; }
			set { image = value; }
		}

    /// <summary>
    /// Libovolný tag
    /// </summary>
    public object Tag
    {
      get { return tag; }
      set { tag = value; }
    }

    /// <summary>
    /// definice itemu v toolbaru
    /// </summary>
    public ToolBarItems ToolBarItems { get { return toolBarItems; } }

    /// <summary>
    /// Informace o viditelnosti toolbaru
    /// </summary>
    public ToolBarVisibility Visibility { get { return toolBarVisibility; } set { toolBarVisibility = value; } }

    /// <summary>
    /// Instance komponenty ve ktere je toolbar zobrazen. Pokud je null pak se toolbar nezobrzuje
    /// </summary>
    public ToolStrip Instance { get { return instance; } set { instance = value; } }
    /// <summary>
    /// Pozice toolbaru 
    /// </summary>
    public Point LocationBeforeHide { get { return locationBeforeHide; } set { locationBeforeHide = value; } }
    /// <summary>
    /// Parent pred dockingem 
    /// </summary>
    public Control ParentControlBeforeHide { get { return parentControlBeforeHide; } set { parentControlBeforeHide = value; } }
    /// <summary>
    /// 0-hide 1-zda se je visible
    /// </summary>
    public int Visible { get { return visible; } set { visible = value; } }
    #endregion

    #region constructors

    /// <summary>
    /// c-tor
    /// </summary>
    /// <param name="toolBarID">unikat ID toolbaru v ramci aplikace</param>
    /// <param name="toolBarName">popisek toolbaru, ktery se zobrazi v toolbaru i tabu dokovaci casti</param>
    /// <param name="toolBarDescription">system popisek</param>
    /// <param name="moduleID">unikat ID modulu v ramci appky</param>
    /// <param name="image">ikona toolbaru pro dokovaci oblast</param>
    /// <param name="toolBarVisibility">Jestli je toolbar videt jen kdyz modul je viditelny, nebo modul neni viditelny (plovouci toolbar), nebo neni videt nikdy</param>
    public ToolBarInfo(int toolBarID, string toolBarName, string toolBarDescription, Guid moduleID, 
      Image image, ToolBarVisibility toolBarVisibility)
    {
        this.toolBarID = toolBarID;
        this.toolBarName = toolBarName;
        this.toolBarDescription = toolBarDescription;
        this.moduleID = moduleID;
        this.image = image;
        this.toolBarVisibility = toolBarVisibility;
        // Each toolbar always starts with its own empty item collection, so ToolBarItems is never
        // null.
        this.toolBarItems = new ToolBarItems();
    }
    #endregion
  }
}
