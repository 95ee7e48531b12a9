/*
 * Defines PropertyPath and File as XML attributes of a standalone entry, plus
 * StandaloneDisableAttribute, a marker with no data that can be put once on a property.
 */
using System;
using System.Xml.Serialization;
namespace Quaretix.InShop.DataConnectors.Configurations
{
    public class StandaloneConfiguration
    {
        string _propertyPath;
        [XmlAttribute]
        public string PropertyPath
        {
            get { return _propertyPath; }
            set { _propertyPath = value; }
        }
        string _file;
        [XmlAttribute]
        public string File
        {
            get { return _file; }
            set { _file = value; }
        }
    }
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class StandaloneDisableAttribute : System.Attribute
    {

    }
}
