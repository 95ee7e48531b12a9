using Quaretix.InShop.BusinessLayer;
using System.Windows.Forms;
using System.Collections.Generic;


namespace Quaretix.InShop.Designer.Modules
{

  /// <summary>
  ///  Modul ktery umozni uzivateli vybrat z aktualniho kontextu sortimentu level, tedy
  ///  kategorii, znacku, vyrobce nebo množinu. Pokud se nacte tento modul, specializovane
  ///  komponenty, ktere  umoznuji vyber leveluvolani metody ICategorySelekro
  ///  pokud odmodul neni k dispozici, komponenta zobrazi contex menu s tim ze vyber leveluz nelze
  ///  provest ani se nezobrazi button pro zavolani vyberu
  /// </summary>
  public interface ICategorySelector
  {
    /// <summary>
    /// Zobrazi se dialog pro vyber levelu z aktualniho kontextu.
    /// </summary>
    /// <param name="initialLevel">pocchu zvoleny level</param>
    /// <param name="forbiddenLevels">levely, ktere nesmi byt vybrany</param>
    /// <param name="parent">Form, ze ktereho je dialog volany</param>
    /// <returns>Vybraný level. Null pokud uzivatel vyber level nedokoncil</returns>
    Level ShowDialog(Form parent, Level initialLevel, List<EnumLevelType> forbiddenLevels );
  }
}
