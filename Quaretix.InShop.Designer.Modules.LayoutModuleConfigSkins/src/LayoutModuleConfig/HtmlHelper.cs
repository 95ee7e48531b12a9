using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.LayoutModuleConfig
{   
}
