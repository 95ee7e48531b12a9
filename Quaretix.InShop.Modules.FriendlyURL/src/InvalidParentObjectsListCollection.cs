/*
 * A plain list of objects, adding nothing to List<object>.
 */
using System.Collections.Generic;
using Quaretix.Debug;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  public class InvalidParentObjectsListCollection : List<object>
  {
  }
}
