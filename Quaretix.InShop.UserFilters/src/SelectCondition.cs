/*
 * Models one test of a filter: a Constraint, a search operator and a value, plus optional
 * additional conditions of the same type. Setting Value, Constraint, PropertyUID or
 * IntSearchOperator raises PropertyChanged with an empty name, which a FilterLevel's BindingList
 * relays upward. SearchOperator and ValueAsString set their fields silently. ToXml writes the
 * operator, the value's runtime type name and text, id, PropertyUID, the constraint and each
 * additional condition. LoadFromXml reads them back and rebuilds the value from the recorded type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.UserFilters
{
    public enum EnumSearchOperator
    {
        /// <summary>
        /// IntSearchOperator exposes these by position, ISEQUAL being 0 and NOTLIKE 12, so
        /// reordering them changes every stored integer; the XML stores names.
        /// </summary>
        ISEQUAL, LESS, LESSEQUAL, LIKE, HIGHER, HIGHEREQUAL, NONEQUAL, STARTSWITH, INLIST, OLDER, YOUNGER, NOTDEFINED, NOTLIKE,

        // the filter editors' own value: an operatorless constraint holds its whole test, its value is applied as it is
        Operatorless,

        // names the filter editors use for the operators above; each stands for the operator whose text the editor
        // shows for it (FilterManager: 1751 "=", 1752 ">=", 1753 ">", 1754 "<", 1755 "<=", 1756 contains, 1757 "<>")
        Equal = ISEQUAL, Empty = ISEQUAL, None = ISEQUAL, NotEmpty = NONEQUAL, Contains = LIKE, Starts = STARTSWITH,
        NotEqual = LESS, LessThan = LESSEQUAL, GreaterThan = HIGHER, LessThanOrEqual = HIGHEREQUAL,
        Older = OLDER, Younger = YOUNGER,
        GreatOrEqual = HIGHER, LessOrEqual = HIGHEREQUAL, Great = LESSEQUAL, StartsWith = STARTSWITH, EndsWith = NONEQUAL,
        equal = ISEQUAL, higherequal = HIGHEREQUAL, higher = HIGHER, less = LESS, lessequal = LESSEQUAL, like = LIKE,
        likeor = STARTSWITH, nonequal = NONEQUAL, lessequalrelative = OLDER, higherequalrelative = YOUNGER
    }

    public class SelectCondition : INotifyPropertyChanged
    {
        private EnumSearchOperator searchOperator;
        private Constraint constraint;
        private object value;

        private int id;
        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        private string propertyUID = string.Empty;
        /// <summary>
        /// An empty PropertyUID on a parameter-search constraint makes
        /// FilterLevel.IsInvalidParamSearch true.
        /// </summary>
        public string PropertyUID
        {
            get
            {
                return propertyUID;
            }
            set
            {
                propertyUID = value;
                setAsChange();
            }
        }

        public EnumSearchOperator SearchOperator
        {
            get { return searchOperator; }
            set { searchOperator = value; }
        }

        /// <summary>
        /// Any int is cast without a range check, and the setter notifies while SearchOperator's
        /// does not.
        /// </summary>
        public int IntSearchOperator
        {
            get { return (int)searchOperator; }
            set {searchOperator  =(EnumSearchOperator)value; setAsChange(); }    
        }


        public Constraint Constraint
        {
            get { return constraint; }
            set 
            { 
                constraint = value;
                setAsChange();
            }
        }

        private List<SelectCondition> _additionalConditions;
        /// <summary>
        /// The setter stores a new list holding the same SelectCondition objects, so later changes
        /// to the caller's list do not reach this one. The getter hands out the internal list
        /// itself, and neither raises PropertyChanged.
        /// </summary>
        public List<SelectCondition> AdditionalConditions
        {
            get
            {
                return _additionalConditions;
            }
            set
            {
                if (value != null)
                {
                    _additionalConditions = new List<SelectCondition>();
                    _additionalConditions.AddRange(value);
                }
                else
                    _additionalConditions = null;
            }
        }

        private void setAsChange()
        {
            NotifyPropertyChanged(string.Empty);
        }

        public object Value
        {
            get { return value; }
            set {
                // Only a double equal to int.MinValue (-2147483648.0) is stored as null; an int of
                // that value is kept.
                if ((value is double) && ((double)value == int.MinValue))
                    this.value = null;
                else
                    this.value = value;
                setAsChange();
            }
        }

        /// <summary>
        /// The setter stores the object as given, without the int.MinValue rule and without
        /// notifying.
        /// </summary>
        public object ValueAsString
        {
            get { return value == null? null: value.ToString(); }
            set { this.value = value; }
        }

        /// <summary>
        /// Fields are set directly, so the target raises no PropertyChanged and keeps its own
        /// subscribers. The value and Constraint are shared by reference, while additional
        /// conditions are copied recursively into new objects.
        /// </summary>
        public void CopyTo(SelectCondition target)
        {
            target.searchOperator = searchOperator;
            target.value = value;
            target.id= id;
            target.propertyUID = propertyUID;
            target.constraint = constraint;
            if (_additionalConditions != null)
            {
                target._additionalConditions = new List<SelectCondition>();
                foreach (SelectCondition sc in _additionalConditions)
                {
                    SelectCondition newSc = new SelectCondition();
                    sc.CopyTo(newSc);
                    target._additionalConditions.Add(newSc);
                }
            }
            else
                target._additionalConditions = null;
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        internal XmlNode ToXml(XmlNode parentNode)
        {
            XmlNode node = parentNode.OwnerDocument.CreateElement("SelectCondition");
            parentNode.AppendChild(node);

            ToXmlEx(node);

            return node;
        }

        /// <summary>
        /// Additional conditions reuse this writer inside an AdditionalCondition element, so their
        /// fields sit directly under it without a SelectCondition wrapper.
        /// </summary>
        private void ToXmlEx(XmlNode mainNode)
        {            
            AppendNode(mainNode, "searchOperator", searchOperator);
            // valueType is written only for a non-null value, and LoadFromXml reads a missing
            // valueType as a null value.
            if (value != null)
                AppendNode(mainNode, "valueType", value.GetType().FullName);

            AppendNode(mainNode, "value", value);
            AppendNode(mainNode, "id", id);
            AppendNode(mainNode, "propertyUID", propertyUID);

            if (constraint != null)
            {
                constraint.ToXml(mainNode);
            }
            if (_additionalConditions != null)
            {
                foreach (SelectCondition sc in _additionalConditions)
                {
                    XmlNode scNode = mainNode.OwnerDocument.CreateElement("AdditionalCondition");
                    mainNode.AppendChild(scNode);
                    sc.ToXmlEx(scNode);
                }
            }

        }

        /// <summary>
        /// A missing constraint element keeps the current constraint. Additional conditions are
        /// appended to any already held rather than replacing them.
        /// </summary>
        internal void LoadFromXml(XmlNode node)
        {
            searchOperator = ToSearchOperator(StaticFunctions.GetNodeValue(node, "searchOperator"), EnumSearchOperator.ISEQUAL);
            id = Convert.ToInt32(StaticFunctions.GetNodeValue(node, "id"));
            propertyUID = StaticFunctions.GetNodeValue(node, "propertyUID");

            XmlNode constrNode = StaticFunctions.GetNode(node, "constraint");
            if (constrNode != null)
            {
                constraint = new Constraint();
                constraint.LoadFromXml(constrNode);
            }

            string val = StaticFunctions.GetNodeValue(node, "value");
            string valType = StaticFunctions.GetNodeValue(node, "valueType");
            if (!string.IsNullOrEmpty(valType))
            {
                // Type.GetType gets a FullName without an assembly, so it resolves only types of
                // the core library or the calling assembly. Otherwise the raw text is kept as a
                // string.
                Type type = Type.GetType(valType);
                if (type != null)
                    value = StaticFunctions.ConvertToSystemType(val, type);
                else
                    value = val;
            }
            else
                value = null;

            XmlNodeList addConditions = node.SelectNodes("AdditionalCondition");
            foreach (XmlNode additional in addConditions)
            {
                if (_additionalConditions == null)
                    _additionalConditions = new List<SelectCondition>();

                SelectCondition sc = new SelectCondition();
                sc.LoadFromXml(additional);
                _additionalConditions.Add(sc);
            }
        }
     
        /// <summary>
        /// Enum.TryParse matches names case-sensitively and also accepts numeric text, so "4" gives
        /// HIGHER.
        /// </summary>
        private EnumSearchOperator ToSearchOperator(string p, EnumSearchOperator defValue)
        {
            EnumSearchOperator result = defValue;
            Enum.TryParse<EnumSearchOperator>(p, out result);
            return result;
        }

        private void AppendNode(XmlNode rootNode, string nodeName, object value)
        {
            XmlNode node = rootNode.OwnerDocument.CreateElement(nodeName);
            if (value != null)
                node.InnerText = value.ToString();
            else
                node.InnerText = null;

            rootNode.AppendChild(node);
        }

        /// <summary>
        /// When the constraint names additional constraints, each name needs an additional
        /// condition with that constraint name, compared ignoring case, whose Value is not null.
        /// Only null counts as missing, not "" or 0. Example: a required "Unit" whose condition
        /// holds null returns true.
        /// </summary>
        internal bool IsMissingAdditionalCondition()
        {
            if (constraint.AdditionalConstraints.Count > 0)
            {
                if ((AdditionalConditions == null) || (AdditionalConditions.Count == 0))
                    return true;

                foreach(string constraintName in constraint.AdditionalConstraints)
                {
                    SelectCondition foundAdditional = AdditionalConditions.Find(item => string.Compare(item.Constraint.ConstraintName, constraintName, true) == 0);
                    if ((foundAdditional == null) || foundAdditional.Value==null)
                        return true;
                }
            }

            return false;
        }
    }
}
