/*
 * Decides, per object and property, whether a value may be transferred. Rules are grouped in
 * Objects by object id, and lookup finds the object first, then the property. The rule's
 * UseableRules value is matched against the TransferMode. IsEnableIfRuleNotFound is the answer
 * when no rule exists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
namespace Quaretix.InShop.DataConnectors.Configurations
{
    public class TransferRulesSetting
    {
        List<ObjectOfTransferPropertyRules> _objects;
        /// <summary>
        /// Defaults to true, so properties without a rule are transferred unless the XML sets this
        /// attribute to false.
        /// </summary>
        bool _isEnableIfRuleNotFound = true;
        public TransferRulesSetting()
        {
            this.Objects = new List<ObjectOfTransferPropertyRules>();
        }
        [XmlAttribute]
        public bool IsEnableIfRuleNotFound
        {
            get { return _isEnableIfRuleNotFound; }
            set { _isEnableIfRuleNotFound = value; }
        }
         [XmlArray]
        public List<ObjectOfTransferPropertyRules> Objects
        {
            get { return _objects; }
            set { _objects = value; }
        }
        
        public bool IsPropertyTransferEnable(string objectId, string propertyId, TransferMode transferMode)
        {
            return IsPropertyTransferEnable(objectId, propertyId, transferMode, IsEnableIfRuleNotFound);
        }

        /// <summary>
        /// None always blocks and Always always allows; OnlyNew allows only Insert and OnlyUpdate
        /// only Update, so an OnlyNew rule asked with TransferMode.Update returns false, as does
        /// any other rule value.
        /// </summary>
        public bool IsPropertyTransferEnable(string objectId, string propertyId, TransferMode transferMode, bool isEnableIfRuleNotFound)
        {
            TransferPropertyRule rule = GetByIDs(objectId, propertyId);
            if (rule == null) return isEnableIfRuleNotFound;
            if (rule.Rule == UseableRules.None) return false;
            if (rule.Rule == UseableRules.Always) return true;
            if (rule.Rule == UseableRules.OnlyNew && transferMode == TransferMode.Insert) return true;
            if (rule.Rule == UseableRules.OnlyUpdate && transferMode == TransferMode.Update) return true;
            return false;
        }
        /// <summary>
        /// Linear scan with case-sensitive string equality; with duplicate object ids the first in
        /// the list wins, and no match gives null.
        /// </summary>
        public ObjectOfTransferPropertyRules GetObjectByID(string objectId)
        {
            foreach (var obj in Objects)
            {
                if (obj.ObjectID == objectId) return obj;
            }
            return null;
        }
        public TransferPropertyRule GetByIDs(string objectId, string propertyId)
        {
            ObjectOfTransferPropertyRules obj = GetObjectByID(objectId);
            if (obj == null) return null;
            return obj.GetByID(propertyId);
        }
    }
}
