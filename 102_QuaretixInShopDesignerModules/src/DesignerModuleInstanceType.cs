namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// definuje typ instance modulu
	/// </summary>
	public enum DesignerModuleInstanceType
	{
		/// <summary>
		/// Trvala instance. Modul je automaticky nainicializovan a je skyty do tray. Modul je trvale v pameti.
		/// </summary>
		PermanentModeAutoLoad,

		/// <summary>
		/// Trvala instance. Modul je vytvoren, ale neni zobrazen. Na modul je treba pohlizeto pouze jako
		/// na systemovy modul
		/// </summary>
		PermanentMode,

		/// <summary>
		/// Aplikace ve standardni instanci. Modul je nainicializovan a zobrazen.
		/// </summary>
		StandardMode,

		/// <summary>
		/// Oproti StandardMode povoluje mit instanci modulu jen 1. Takze pokud uzivatel zaktivni
		/// modul jednou a pak znovu, modul se vyuzije a nevolá se jeho nová instance
		/// </summary>
		SingleMode
	}
}
