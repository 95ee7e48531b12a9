/*
 * Returns an integrable editor tab for a given item type and context string.
 */
using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules
{
  public interface IIntegratedModule
  {
    IIntegrableEditControl getItemEditorTab(Type ItemType, string context);
  }
}
