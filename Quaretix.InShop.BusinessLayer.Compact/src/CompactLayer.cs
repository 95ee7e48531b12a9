/*
 * Static factory with a private constructor, so it cannot be instantiated; each method returns a
 * new, empty compact object of its kind.
 */
using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.BusinessLayer.Compact
{
    public class CompactLayer
    {
      public static BaseCompactObject CreateBaseCompactObject()
      {
        BaseCompactObject _result;
        _result = new BaseCompactObject();
        return _result;
      }

      public static ISObjectBaseCompactObject CreateISobjectBaseCompactObject()
      {
        ISObjectBaseCompactObject _result;
        _result = new ISObjectBaseCompactObject();
        return _result;
      }

      private CompactLayer()
      {
      }
    }
}
