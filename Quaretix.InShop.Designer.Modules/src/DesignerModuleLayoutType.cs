namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Definuje integraci modulu do klientske casti modulu
	/// </summary>
	public enum DesignerModuleLayoutType
	{
		/// <summary>
		/// Integrovan pres manager modulu. Modul sam nezpůsobuje zobrazení zadného docku
		/// ale manažer modulu jej integruje do klientské části s poskytnutím 
		/// služeb (zmacknutí buttonu v toolstripu menu atd)
		/// </summary>
		ClientArea,

		/// <summary>
		/// Integrovan pres dockpanel na levo
		/// </summary>
		DockPanelLeft,

		/// <summary>
		/// Integrovan pres dockpanel na spodu okna
		/// </summary>
		DockPanelBottom,

		/// <summary>
		/// Integrovan pres dockpanel na praveo
		/// </summary>
		DockPanelRight,

		/// <summary>
		/// These values have no doc comments; their meaning is fixed by the code that consumes the
		/// layout.
		/// </summary>
		DockFillLeft,
		DockFillRight,
		DockFillTop,
		DockFillBottom,
		StatusPanelBottom,
		StatusPanelLeft,
		StatusPanelRight,
		StatusPanelTop,
		NoLayout,

		/// <summary>
		/// Areas the Designer's main window offers (frmMain's OnClientAreaNeeded).
		/// </summary>
		Client, Content, Detail, Footer, Header, Left, Right, Toolbar, TraySearchArea,

		// names the modules use for the layouts above
		normal = ClientArea, ClientAreaStandard = ClientArea, Advanced = ClientArea, BeforeAdvancedFilterToolbar = ClientArea,
		Codebook = ClientArea, CompleteLayoutProvider = ClientArea, Control = ClientArea, Default = ClientArea,
		DesktopModule = ClientArea, Document = ClientArea, Fullscreen = ClientArea, Integrated = ClientArea,
		LargeModule = ClientArea, Layout = ClientArea, MDI = ClientArea, Plain = ClientArea, Simple = ClientArea,
		SplitedLayout = ClientArea, Undocked = ClientArea,
		DockPanel = DockPanelLeft,
		None = ClientArea, Undefined = ClientArea,
		LaunchModule = NoLayout
  }
}
