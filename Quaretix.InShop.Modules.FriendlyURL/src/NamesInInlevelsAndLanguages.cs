/*
 * Plain data for an item: its ID, catalogue number, the levels it sits in, and its names per
 * language.
 */
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  public class NamesInLanguage
  {
    private int LanguageID;
    public string AutoFriendlyName;
    public string FriendlyName;
  }
  internal class NamesInInlevelsAndLanguages
  {
    public int ID;
    public string CataloguNumber;
    public List<int> InLevels;
    public List<NamesInLanguage> Names;
  }
}
