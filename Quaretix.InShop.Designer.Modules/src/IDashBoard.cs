namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Dashboard si woverall service pro indikaci zavazn ych stavu poskytuje svym widgetum
  /// </summary>
  public interface IDashBoard
  {
    /// <summary>
    /// Zobrazit varovanou zpravu
    /// </summary>
    /// <param name="message"></param>
    /// <param name="strong">zvyrazni preddit to zobrazi jako modalne</param>
    /// <param name="key">Klic podle ktereho se pozna podruhe druha stejna zprava, a aktualizuje se i stav warningu na parentovi</param>
    /// <param name="buttonText">Jestli se bude zobrazovat button pro acknowladgments. Pokud je null, neuzive se</param>
    /// <param name="category">Kategorie zpravy</param>
    void ShowWarning(string message, bool strong, string key, string buttonText, string category);
    /// <summary>
    /// Zastavit vsechny bliknuti
    /// </summary>
    void HideWarnings();
    /// <summary>
    /// Zastavit vsechny bliknuti pro danou kategorii
    /// </summary>
    /// <param name="category"></param>
    void HideWarnings(string category);
  }
}
