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
		NoLayout
  }
}
