// A namespace of this connector that the provider imports but whose types are not part of this fragment.
namespace Quaretix.InShop.UniversalXMLConnectors.ConfigurationSection { }
