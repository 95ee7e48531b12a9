// Namespaces that the module's files import and whose types are not part of the suite's fragments; nothing of them is
// used, declaring them keeps the using lines valid.
namespace Quaretix.InShop.Designer.UserInterface { }
namespace Quaretix.Zalneno.Z3.Modules { }
namespace Quaretix.InShop.Designer.Modules.Catalogues { }
namespace Quaretix.InShop.Designer.Modules.DocumentPanel { }
