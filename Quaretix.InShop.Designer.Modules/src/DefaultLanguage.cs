/// <summary>
/// Built-in Czech texts, presumably used before or without a loaded language file. The {0}
/// placeholders are filled with string.Format.
/// </summary>
public static class DefaultLanguage
{
  public const string ApplicationAlreadyRunning = "Aplikace je již jednou spuštěná. Najednou můžete provozovat pouze jednu instanci aplikace.";
  public const string ApplicationAlreadyRunningCaption = "Aplikace již běží";
  public const string ConfigFileNotExists = "Konfigurační soubor '{0}' neexistuje!\r\nAplikace jej ovšem vyžaduje ke svému běhu.";
  public const string FatalErrorDialogCaption = "Nastala závažná chyba";
	public const string FatalErrorDialogMessage = "Nastala závažná chyba:\r\n\r\n{0}\r\n\r\nAplikace dále nemůže pokračovat a proto se ukončí.";
  public const string FatalErrorLoadingLanguage = "Nelze načíst jazykovou mutaci označenou kódem '{0}'. Aplikace dále nemůže pokračovat.";
  public const string FatalErrorNoModulesFound = "Nejsou k dispozici žádné moduly. Spusťte znovu instalátor aplikace.";


	/// <summary>
	/// Na zacatku splashe -- FadeIn
	/// </summary>
	public const string SplashFadeIn = "Quaretix InShop Manager, verze {0}";
  public const string SplashCreatingInfrastructure = "Vytvářím infrastrukturu...";
  public const string SplashLoadingLanguages = "Zjišťuji dostupné jazykové mutace...";
  
  public const string SplashLoadingLanguage = "Načítám jazykovou mutaci...";
  /// <summary>
  /// Vyvolava se pokud aplikace pri startu zjisti, ze ji uzivatel spusti s raised rights, muze to byt v rozporu s funkcemi a pravy
  /// </summary>
  public const string RightsElevationException = "Není dovoleno spouštět s právy administrátora";
}
