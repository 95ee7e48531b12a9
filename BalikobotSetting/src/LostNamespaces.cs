// Namespaces that the module's files import and whose types are not part of the suite's fragments; nothing of them is
// used, declaring them keeps the using lines valid.
namespace Designer.Utilities { }
namespace Quaretix.InShop.Designer.Misc.FormActions { }
namespace Quaretix.InShop.Misc.General.FileHelpers { }
namespace Quaretix.InShop.BusinessLayer.BusinessLayerInterface { }
