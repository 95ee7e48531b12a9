/*
 * Selector passed to getItemByType: an enum-like item type plus an optional name and id. The
 * constructors chain, so an unset name stays null and an unset id stays 0, which cannot be told
 * apart from an explicit 0.
 */
namespace Quaretix.InShop.DataConnectors.Configurations
{
    public class IConfigurationItemTypeParam
    {
        object _enumItemType;
        string _name;
        int _id;
        public IConfigurationItemTypeParam(object enumItemType) { _enumItemType = enumItemType; }
        public IConfigurationItemTypeParam(object enumItemType, string name) : this(enumItemType) { _name = name; }
        public IConfigurationItemTypeParam(object enumItemType, int id) : this(enumItemType) { _id = id; }
        public IConfigurationItemTypeParam(object enumItemType, string name, int id) : this(enumItemType, name) { _id = id; }
        public object EnumItemType { get { return _enumItemType; } }
        public string Name { get { return _name; } }
        public int Id { get { return _id; } }
    }
}
