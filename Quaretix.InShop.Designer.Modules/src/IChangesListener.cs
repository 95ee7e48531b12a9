using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Moduly, ktere si action nebo descriptor nastavi jako volbu a indikuji, ze je tato volba pozadovana pro side-effect
  /// controlu mohou vyuzit tohoto rozraani pro jeho aplikaci. 
  /// </summary>
  public interface IChangesListener
  {
    /// <returns>Typy action a descriptoru, ktere si modul eviduje ve ve svych optionech. Pakliže má takový option 
    /// nastavenu hodnotu ActionIsDatabaseSideEfect, je modul vyovlan s metodou ApplyChanges, pokud se hodnota je v  kolekci parametru.Items "ActionOrDescriptorType"</returns>
    List<System.Type> GetDependTypes();

    /// <summary>
    /// Called with the changes that match the types returned by GetDependTypes.
    /// </summary>
    void ApplyChanges(List<ChangeItem> items);
  }
}
