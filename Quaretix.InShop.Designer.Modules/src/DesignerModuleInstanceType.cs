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
		SingleMode,

		// names the modules use for the modes above
		SingleApplication = PermanentModeAutoLoad, MainTab = PermanentModeAutoLoad,
		Static = PermanentMode,
		ClassicModule = StandardMode, NonSingleInstance = StandardMode, TargetModule = StandardMode, WholeForm = StandardMode,
		WholeDesigner = StandardMode, LeftPanelModule = StandardMode,
		Single = SingleMode, Singleton = SingleMode, SingletonInstance = SingleMode, SingletonBound = SingleMode,
		SingleInstance = SingleMode, SingleInstanceModule = SingleMode, SingleInstanceNotPersistent = SingleMode,
		SingleDynamicWithBlackBox = SingleMode, UniqueInstance = SingleMode, OnlyOneSupported = SingleMode,
		SelfInstance = SingleMode, Dialog = SingleMode
	}
}
