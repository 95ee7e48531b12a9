// Namespaces the files import but whose types are not part of this fragment (lost sub-namespaces of this assembly
// and of the suite); nothing of them is used, declaring them keeps those using lines valid.
namespace Quaretix.InShop.DataConnectors.Common { }
namespace Quaretix.InShop.DataConnectors.Attributes { }
namespace Quaretix.InShop.DataConnectors.DataAccessLayer { }
namespace Quaretix.InShop.DataConnectors.Relations.SchemaNavigator { }
namespace Quaretix.InShop.DataConnectors.DataTransformLayer.Extensions { }
namespace Quaretix.InShop.SharedUtils.Serialization { }
namespace Quaretix.InShop.GlobalResources.Messages.Loc { }
namespace Quaretix.InShop.BusinessLayer.Common { }
namespace Quaretix.InShop.BusinessLogic { }
namespace Quaretix.InShop.Modules.PriceModule { }
namespace Quaretix.InShop.Misc.XML.XPathFastReader { }
namespace Quaretix.Common { }
