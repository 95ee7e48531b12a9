/*
 * Base settings shared by object configurations: item type, assembly and name, each an empty
 * string by default, plus the layer configuration that subclasses store in their constructors.
 */
namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class ObjectBaseConfig
    {
        protected BusinessLayerConfig _Config;
        private string _ItemType = string.Empty;
        private string _Assembly = string.Empty;
        private string _Name = string.Empty;

        public string ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }

        public string Assembly
        {
            get { return _Assembly; }
            set { _Assembly = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
    }
}
