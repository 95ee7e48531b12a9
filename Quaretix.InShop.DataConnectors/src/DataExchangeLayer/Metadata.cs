/*
 * Holds one typed name/value pair, serialized as three XML attributes on top of the GUIAttribute
 * base. Clone copies the base part first and then its own fields, so a copy carries both.
 */
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Configurations.Designer;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    using System;
    using System.Xml.Serialization;
    using Quaretix.InShop.DataConnectors.Configurations.Designer;

    public class Metadata : GUIAttribute
    {
        private MetadataTypes _type;
        private string _name;
        private string _value;

        public Metadata()
        {
        }

        public Metadata(MetadataTypes type, string name, string value)
        {
            Type = type;
            Name = name;
            Value = value;
        }

        [XmlAttribute]
        public MetadataTypes Type
        {
            get { return _type; }
            set { _type = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public Metadata Clone()
        {
            Metadata metadata = new Metadata();
            metadata = Clone(metadata);
            return metadata;
        }

        /// <summary>
        /// Fills mTarget and returns that same object. Type is always overwritten, but Name and
        /// Value only when this instance's value is non-empty, so cloning a pair whose Value is ""
        /// onto a target whose Value is "5" leaves "5" in place.
        /// </summary>
        public Metadata Clone(Metadata mTarget)
        {
            base.Clone(mTarget);

            mTarget.Type = this.Type;
            if (!String.IsNullOrEmpty(this.Name)) mTarget.Name = this.Name;
            if (!String.IsNullOrEmpty(this.Value)) mTarget.Value = this.Value;

            return mTarget;
        }
    }
}
