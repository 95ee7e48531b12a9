// Names that FunctionCollection.cs only imports (using, using static) and that no part of the suite declares; nothing
// of them is used, declaring them keeps the using lines valid.
namespace Quaretix.InShop.Designer.Localization { }

namespace Quaretix.InShop.Modules
{
  internal static class InShopControl
  {
    internal static class EditorConstants { }
  }
}
