/*
 * Models a tree of transfer rules, one node per property: each node has an ID, a name, a rule from
 * UseableRules, an optional list of allowed rules and child nodes. The allowed rules are kept as
 * one string of enum names separated by ';', converted by the two GetAvailableRules overloads, and
 * the Rule setter rejects any value outside that list. GetByID searches the whole subtree.
 */
using System.Collections;
namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;


    public class TransferPropertyRule
    {
        public const char AvailableRulesSeparator = ';';

        private string _propertyID;
        private string _name;
        private UseableRules _rule;
        private string _availableRules;
        private List<TransferPropertyRule> _properties;

        public TransferPropertyRule()
        {
            // Set while AvailableRules is still null, which allows every UseableRules value, so
            // this default cannot fail.
            Rule = UseableRules.Always;
            Properties = new List<TransferPropertyRule>();
        }

        [XmlAttribute]
        public string PropertyID
        {
            get { return _propertyID; }
            set { _propertyID = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Pravidlo, podle ktereho se urci, zda se ma uzel stromu odeslat
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        [XmlAttribute]
        public UseableRules Rule
        {
            get { return _rule; }
            set
            {
                // The check uses AvailableRules as it stands at assignment, so AvailableRules must
                // be set before Rule. An empty list allows all values, and a list that cannot be
                // parsed makes the setter throw from Enum.Parse.
                if (!GetAvailableRules(AvailableRules).Contains(value))
                    throw new ArgumentException(String.Format("Value {0} is not in available rules.", value));

                _rule = value;
            }
        }

        /// <summary>
        /// Seznam povolenych hodnot pravidel - mel by byt podmnozinou UseableRules
        /// </summary>
        [XmlAttribute]
        public string AvailableRules
        {
            get { return _availableRules; }
            set { _availableRules = value; }
        }

        [XmlArray]
        public List<TransferPropertyRule> Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }



        /// <summary>
        /// Rekurzivně si proledá podřízené prvky a pokouší se najít vlastnost podle zadaného ID
        /// </summary>
        /// <param name="propertyId"></param>
        /// <returns></returns>
        public TransferPropertyRule GetByID(string propertyId)
        {
            // Searches depth-first, in pre-order: this node is checked first, then each child's
            // subtree in list order, and the first match wins. Null means no node in the subtree
            // has that ID.
            if (PropertyID == propertyId)
                return this;

            TransferPropertyRule property = null;
            foreach (TransferPropertyRule item in Properties)
            {
                if ((property = item.GetByID(propertyId)) != null)
                    return property;
            }

            return property;
        }

        /// <summary>
        /// Joins enum names with ';', so a list holding only Always gives "Always". An empty
        /// sequence gives an empty string, which the string overload reads as all rules allowed.
        /// </summary>
        public static string GetAvailableRules(IEnumerable<UseableRules> availableRules)
        {
            System.Text.StringBuilder strBld = new System.Text.StringBuilder();

            foreach (UseableRules item in availableRules)
            {
                if (strBld.Length > 0)
                    strBld.Append(AvailableRulesSeparator.ToString());

                strBld.Append(item.ToString());
            }

            return strBld.ToString();
        }

        /// <summary>
        /// Null or empty input yields every UseableRules value. Otherwise each ';'-separated token
        /// is parsed case-sensitively by name or number, and an unknown or empty token, such as one
        /// left by a trailing ';', throws ArgumentException.
        /// </summary>
        public static List<UseableRules> GetAvailableRules(string availableRules)
        {
            List<UseableRules> lstRules = new List<UseableRules>();
            if (string.IsNullOrEmpty(availableRules))
            {
                foreach (UseableRules item in Enum.GetValues(typeof(UseableRules)))
                {
                    lstRules.Add(item);
                }
            }
            else
            {
                foreach (string item in availableRules.Split(new char[] { AvailableRulesSeparator }))
                {
                    lstRules.Add((UseableRules)Enum.Parse(typeof(UseableRules), item));
                }
            }

            return lstRules;
        }
    }


}
