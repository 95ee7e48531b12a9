// Namespaces the connector imports but whose types are not part of these fragments (lost sub-namespaces of the
// connector framework and of the suite); nothing of them is used, declaring them keeps those using lines valid.
namespace Quaretix.InShop.DataConnectors.XsltExtensions.XPath { }
namespace Quaretix.InShop.DataConnectors.Dictionary { }
namespace Quaretix.InShop.DataConnectors.Extension { }
namespace Quaretix.InShop.DataConnectors.LanguageResources { }
namespace Quaretix.InShop.DataConnectors.Connectors { }
namespace Quaretix.InShop.DataConnectors.Events { }
namespace Quaretix.InShop.DataConnectors.DataLayer { }
