// Namespaces the connector imports but whose types are not part of these fragments (lost sub-namespaces of the
// connector framework and of the suite); nothing of them is used, declaring them keeps those using lines valid.
namespace Quaretix.InShop.DataConnectors.Configurations.Links { }
namespace Quaretix.InShop.DataConnectors.DocumentConnector { }
