/*
 * Models one node of a nested filter: the level joins its own SelectConditions and its child
 * levels under one logical operator, and children nest to any depth. Changes to the operator, or
 * to either BindingList, raise PropertyChanged with an empty property name. A child's
 * PropertyChanged is relayed by the parent's BindingList as ListChanged, so it reaches the root.
 * SetValueInConditions pushes one user value into the tree, split into bounds when the level holds
 * an empty lower/upper pair on one constraint. The query methods walk the same tree depth-first
 * and return on the first match, and ToXml and LoadFromXml write and read it as nested Level
 * elements.
 */
using Quaretix.InShop.Misc.General;
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;

namespace Quaretix.InShop.UserFilters
{
    public enum EnumLogicalOperator
    {
        /// <summary>
        /// Each alias shares its value with an upper-case member, so Enum.TryParse of either
        /// spelling gives the same operator. ToXml may write either name for a value, because
        /// Enum.ToString does not say which of several equal names it returns.
        /// </summary>
        AND, OR, NAND, NOR,

        // names the filter editors use for the operators above
        And = AND, Or = OR, Nand = NAND, Nor = NOR, opOR = OR
    }

    public class FilterLevel : INotifyPropertyChanged
    {
        private int id;
        /// <summary>
        /// Unlike LogicalOperator, setting ID raises no PropertyChanged; CopyTo and LoadFromXml set
        /// it as is.
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// An empty property name tells INotifyPropertyChanged listeners that every property of the
        /// level may have changed, so bound views refresh the whole node.
        /// </summary>
        private void SetAsChanged()
        {
            NotifyPropertyChanged(string.Empty);
        }

        private EnumLogicalOperator logicalOperator;
        /// <summary>
        /// Both lists are created with the object and have no setter, so callers add and remove
        /// items in place and the ListChanged handlers hooked in the constructor stay attached.
        /// </summary>
        private
            BindingList
                <FilterLevel>
            childLevels =
                new BindingList
                    <FilterLevel>();
        private
            BindingList
                <SelectCondition>
            selectConditions =
                new BindingList
                    <SelectCondition>();

        /// <summary>
        /// BindingList relays the PropertyChanged of its items as ListChanged ItemChanged. Through
        /// this handler, a changed condition or grandchild therefore raises PropertyChanged on
        /// every level above it.
        /// </summary>
        public FilterLevel()
        {
            childLevels.ListChanged += new ListChangedEventHandler(childListChanged);
            selectConditions.ListChanged += new ListChangedEventHandler(childListChanged);
        }

        void childListChanged(object sender, ListChangedEventArgs e)
        {
            SetAsChanged();
        }
      
        /// <summary>
        /// The setter notifies even when the new operator equals the old one.
        /// </summary>
        public EnumLogicalOperator LogicalOperator
        {
            get { return logicalOperator; }
            set
            {
                logicalOperator = value;
                SetAsChanged();
            }
        }
        public
            BindingList
                <FilterLevel>
            ChildLevels
        {
            get { return childLevels; }
        }
        public
            BindingList
                <SelectCondition>
            SelectConditions
        {
            get { return selectConditions; }
        }

        /// <summary>
        /// Returns true only when exactly two conditions are empty, one HIGHER/HIGHEREQUAL and one
        /// LESS/LESSEQUAL, both on the same constraint name. Filled conditions are not counted, so
        /// a third filled condition does not block the range. Example: Price &gt;= 0 and Price
        /// &lt;= null gives count 2 and equal names, so the result is true. An empty ISEQUAL raises
        /// count without setting either flag, which makes the result false.
        /// </summary>
        private bool hasEmptyRange()
        {
            if (selectConditions != null)
            {
                bool hasMax = false;
                bool hasMin = false;
                int count = 0;
                string minPropName = string.Empty, maxPropName = string.Empty;

                foreach (SelectCondition sc in SelectConditions)
                {
                    // Empty means null, "", or a zero value whose constraint is typed double
                    // (boxed int or double) or int (boxed int).
                    if ((sc.Value == null) ||
                        ((sc.Value is string) && ((string)sc.Value == string.Empty)) ||
                        ((sc.Constraint.DataType == typeof(double)) && ((sc.Value is double) || (sc.Value is int)) && (Convert.ToDouble(sc.Value) == 0)) ||
                        ((sc.Constraint.DataType == typeof(int)) && (sc.Value is int) && ((int)sc.Value == 0)))
                    {
                        if ((sc.SearchOperator == EnumSearchOperator.HIGHER) ||
                            (sc.SearchOperator == EnumSearchOperator.HIGHEREQUAL))
                        {
                            hasMax = true;
                            maxPropName = sc.Constraint.ConstraintName;
                        }
                        else
                            if ((sc.SearchOperator == EnumSearchOperator.LESS) ||
                            (sc.SearchOperator == EnumSearchOperator.LESSEQUAL))
                        {
                            hasMin = true;
                            minPropName = sc.Constraint.ConstraintName;
                        }
                        count++;
                    }
                }
                return (count == 2) && hasMax && hasMin && (maxPropName == minPropName);
            }
            else
                return false;
        }

        /// <summary>
        /// Same emptiness idea as the inline tests, but string and double/float are judged by the
        /// passed type (from getCountOfType, the operator's type), while the int case uses the
        /// constraint's DataType. Example: a float 0 with type float counts as empty.
        /// </summary>
        private bool isValueEmpty(SelectCondition cond, Type type)
        {
            if (cond.Value == null)
                return true;
            else
            if ((type == typeof(string)) && (cond.Value is string) && ((string)cond.Value == string.Empty))
                return true;
            else
            if ((type == typeof(double) || type == typeof(float)) && ((cond.Value is double) || (cond.Value is int) || (cond.Value is float)) && (Convert.ToDouble(cond.Value) == 0))
                return true;
            else
            if ((cond.Constraint.DataType == typeof(int)) && (cond.Value is int) && ((int)cond.Value == 0))
                return true;
            else
                return false;
        }


        /// <summary>
        /// With onlyWhenEmpty false, every condition in the tree is overwritten; with true, only
        /// empty ones are filled. Only a string value feeds the range path; any other value leaves
        /// valueToSet empty.
        /// </summary>
        public void SetValueInConditions(object value, bool onlyWhenEmpty)
        {
            string valueToSet = string.Empty;
            string rangeValue1 = valueToSet;
            string rangeValue2 = string.Empty;
            if (value is string)
                valueToSet = (string)value;

            bool rangeToSet = false;

            // The range path fills only this level's pair: it does not recurse into children and
            // does not call SetAsChanged. The conditions' own PropertyChanged still reaches
            // listeners through the BindingList.
            if (hasEmptyRange())
            {
                splitRange(valueToSet, ref rangeValue1, ref rangeValue2);
                setRangeValues(rangeValue1, rangeValue2);
            }
            else
            {
                if (selectConditions != null)
                {
                    bool first = true;
                    foreach (SelectCondition sc in SelectConditions)
                    {
                        // The emptiness test matches hasEmptyRange and setRangeValues, so all
                        // three agree on which conditions are open.
                        if ((onlyWhenEmpty == false) ||
                                    (sc.Value == null) ||
                                    ((sc.Value is string) && ((string)sc.Value == string.Empty)) ||
                                    ((sc.Constraint.DataType == typeof(double)) && ((sc.Value is double) || (sc.Value is int)) && (Convert.ToDouble(sc.Value) == 0)) ||
                                    ((sc.Constraint.DataType == typeof(int)) && (sc.Value is int) && ((int)sc.Value == 0)))
                        {
                            if (!rangeToSet)
                                sc.Value = Convert.ChangeType(value, sc.Constraint.DataType, System.Globalization.CultureInfo.CurrentCulture);
                            else
                            {
                                if (first)
                                    sc.Value = Convert.ChangeType(rangeValue1, sc.Constraint.DataType, System.Globalization.CultureInfo.CurrentCulture);
                                else
                                    sc.Value = Convert.ChangeType(rangeValue2, sc.Constraint.DataType, System.Globalization.CultureInfo.CurrentCulture);

                            }
                            first = false;
                        }
                    }
                }
                if (ChildLevels != null)
                {
                    // Each child decides on its own whether it takes the value as a range or as a
                    // plain value.
                    foreach (FilterLevel fl in ChildLevels)
                    {
                        fl.SetValueInConditions(value, onlyWhenEmpty);
                    }
                }
                SetAsChanged();
            }
        }

        /// <summary>
        /// Splits range text into bounds. "10-20" gives 10 and 20. "-5-10" drops the leading sign
        /// before splitting, giving -5 and 10. "10-" gives 10 and int.MaxValue. "&lt;=30" or "- 30"
        /// gives -999999999 and 30. "&gt;=5" or "5" gives 5 and int.MaxValue. With more than two
        /// parts, as in "1-2-3", only the first two are used.
        /// </summary>
        private static void splitRange(string strValue, ref string firstValue, ref string secondValue)
        {
            // A lone leading minus, as in "-5", is a negative number rather than a range, so it
            // falls through to the single-value branch and becomes -5 to int.MaxValue.
            if ((!strValue.StartsWith("-") || strValue.IndexOf('-', 1) > 0) && strValue.Contains("-"))
            {

                string[] vals = strValue.Substring(strValue.StartsWith("-") ? 1 : 0).Split('-');

                firstValue = vals[0];
                secondValue = vals[1];
                if (strValue.StartsWith("-"))
                    firstValue = "-" + firstValue;
                if (string.IsNullOrEmpty(secondValue))
                    secondValue = int.MaxValue.ToString();
            }
            else
                if ((strValue.StartsWith("<")) || (strValue.StartsWith("- ")))
                {
                    secondValue = strValue.Substring(strValue.StartsWith("<=") ? 2 : 1).Trim();
                    firstValue = "-999999999";
                }
                else
                {
                    firstValue = strValue;
                    if (firstValue.StartsWith(">"))
                        firstValue = firstValue.Substring(firstValue.StartsWith(">=") ? 2 : 1).Trim();
                    secondValue = int.MaxValue.ToString();
                }
        }

        /// <summary>
        /// value1 goes to empty HIGHER/HIGHEREQUAL conditions and value2 to every other empty one.
        /// Because hasEmptyRange allowed exactly two, that is the LESS/LESSEQUAL partner. Example:
        /// "10-20" sets Price &gt;= 10 and Price &lt;= 20.
        /// </summary>
        private void setRangeValues(object value1, object value2)
        {
            if (selectConditions != null)
            {
                foreach (SelectCondition sc in SelectConditions)
                {
                    if ((sc.Value == null) ||
                                ((sc.Value is string) && ((string)sc.Value == string.Empty)) ||
                                ((sc.Constraint.DataType == typeof(double)) && ((sc.Value is double) || (sc.Value is int)) && (Convert.ToDouble(sc.Value) == 0)) ||
                                ((sc.Constraint.DataType == typeof(int)) && (sc.Value is int) && ((int)sc.Value == 0)))
                    {
                        bool isMaxCond = (sc.SearchOperator == EnumSearchOperator.HIGHER) || (sc.SearchOperator == EnumSearchOperator.HIGHEREQUAL);
                        if (isMaxCond)
                            sc.Value = Convert.ChangeType(value1, sc.Constraint.DataType, System.Globalization.CultureInfo.CurrentCulture);
                        else
                            sc.Value = Convert.ChangeType(value2, sc.Constraint.DataType, System.Globalization.CultureInfo.CurrentCulture);
                    }
                }
            }
        }

        /// <summary>
        /// Deep copy: conditions are copied by SelectCondition.CopyTo, and child levels by
        /// recursion into fresh FilterLevel objects. The target keeps its own list instances and
        /// their subscriptions, so each Clear and Add raises ListChanged on the target.
        /// </summary>
        public void CopyTo(FilterLevel target)
        {
            // Copying onto itself would clear the source's own lists before they are read, leaving
            // an empty level.
            if (target == this)
            {
                throw new ArgumentException("Target FilterLevel can't be the same as source");
            }

            target.logicalOperator = logicalOperator;
            target.id = id;
            
            target.SelectConditions.Clear();
            for (int i = 0; i < SelectConditions.Count; i++)
            {
                SelectCondition current = SelectConditions[i];
                SelectCondition newCond = new SelectCondition();
                current.CopyTo(newCond);
                target.SelectConditions.Add(newCond);
            }
            target.ChildLevels.Clear();
            foreach (FilterLevel child in ChildLevels)
            {
                FilterLevel newLvl = new FilterLevel();
                child.CopyTo(newLvl);
                target.ChildLevels.Add(newLvl);
            }
        }

        /// <summary>
        /// Names are compared after ToLower, so "Price" matches "price"; the search covers this
        /// level first, then children depth-first.
        /// </summary>
        internal bool ContainsConstraint(string constraintName)
        {
            foreach (SelectCondition sc in SelectConditions)
            {
                if (sc.Constraint.ConstraintName.ToLower() == constraintName.ToLower())
                    return true;
            }
            foreach (FilterLevel fl in ChildLevels)
            {
                if (fl.ContainsConstraint(constraintName))
                    return true;
            }
            return false;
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
 
        /// <summary>
        /// Unlike the other emptiness tests, numeric zero does not count here; only null, "" or the
        /// literal string "?" on any condition in the tree does.
        /// </summary>
        internal bool getNeedValue()
        {
            if (selectConditions != null)
            {
                foreach (SelectCondition sc in SelectConditions)
                {
                    if ((sc.Value == null) ||
                        ((sc.Value is string) && ((string)sc.Value == string.Empty)) ||
                        ((sc.Value is string) && ((string)sc.Value == "?")))
                    {
                        return true;
                    }
                }
            }
            if (ChildLevels != null)
            {
                foreach (FilterLevel fl in ChildLevels)
                {
                    bool needValue = fl.getNeedValue();
                    if (needValue)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts conditions in the whole tree whose constraint reports checkType for their
        /// operator. With onlyEmpty, only those isValueEmpty accepts are counted. Example: two
        /// double conditions holding 0 and 3.5 count 1 with onlyEmpty and 2 without.
        /// </summary>
        internal int getCountOfType(Type checkType, bool onlyEmpty)
        {
            int result  = 0;
            foreach (SelectCondition sc in SelectConditions)
            {
                if (sc.Constraint.getTypeForOperator(sc.SearchOperator) == checkType)
                {
                    if (!onlyEmpty || isValueEmpty(sc, checkType))
                        result += 1;
                }
            }
            if (ChildLevels != null)
            {
                foreach (FilterLevel fl in ChildLevels)
                {
                    result += fl.getCountOfType(checkType, onlyEmpty);
                }
            }
            return result;
        }

        public bool IsParamSearch()
        {
            foreach (SelectCondition sc in SelectConditions)
            {
                if (sc.Constraint.IsParamSearch())
                    return true; 
            }
            if (ChildLevels != null)
            {
                foreach (FilterLevel fl in ChildLevels)
                {
                    if (fl.IsParamSearch())
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any condition whose constraint is a parameter search has no PropertyUID,
        /// anywhere in the tree.
        /// </summary>
        internal bool IsInvalidParamSearch()
        {
            foreach (SelectCondition sc in SelectConditions)
            {
                if (sc.Constraint.IsParamSearch())
                {
                    if (string.IsNullOrEmpty(sc.PropertyUID))
                        return true;
                }

            }
            if (ChildLevels != null)
            {
                foreach (FilterLevel fl in ChildLevels)
                {
                    if (fl.IsInvalidParamSearch())
                        return true;
                }
            }
            return false;
        }

        internal bool IsMissingAdditionalConditions()
        {
            foreach (SelectCondition sc in SelectConditions)
            {
                if (sc.IsMissingAdditionalCondition())
                {
                    return true;
                }
            }
            if (ChildLevels != null)
            {
                foreach (FilterLevel fl in ChildLevels)
                {
                    if (fl.IsMissingAdditionalConditions())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes a Level element with ID and the operator name. The SelectConditions and
        /// ChildLevels wrappers are omitted when their lists are empty, and each item appends
        /// itself inside its wrapper.
        /// </summary>
        internal XmlNode ToXml(XmlNode parentNode)
        {
            XmlNode node = parentNode.OwnerDocument.CreateElement("Level");
            parentNode.AppendChild(node);

            AppendNode(node, "ID", id);
            AppendNode(node, "LogicalOperator", logicalOperator);
            if ((SelectConditions != null) && (SelectConditions.Count > 0))
            {
                XmlNode scondsNode = parentNode.OwnerDocument.CreateElement("SelectConditions");
                node.AppendChild(scondsNode);
                foreach (SelectCondition f in SelectConditions)
                {
                    f.ToXml(scondsNode);
                }
            }
            if ((ChildLevels != null) && (ChildLevels.Count > 0))
            {
                XmlNode childNode = parentNode.OwnerDocument.CreateElement("ChildLevels");
                node.AppendChild(childNode);
                foreach (FilterLevel l in ChildLevels)
                {
                    l.ToXml(childNode);
                }
            }
            return node;
        }

        /// <summary>
        /// A missing SelectConditions or ChildLevels element leaves that list as it is rather than
        /// clearing it. Each Clear and Add raises ListChanged, and so PropertyChanged.
        /// </summary>
        internal void LoadFromXml(XmlNode node)
        {
            string value = StaticFunctions.GetNodeValue(node, "ID");
            // ID text that is not an integer throws FormatException here, before the operator and
            // lists are read.
            ID = Convert.ToInt32(value);
            string strValue = StaticFunctions.GetNodeValue(node, "LogicalOperator");
            // On a failed parse, TryParse sets the operator to its default, AND. Names are matched
            // case-sensitively, and numeric text is accepted.
            Enum.TryParse< EnumLogicalOperator>(strValue, out logicalOperator);
           
            XmlNode conds = StaticFunctions.GetNode(node, "SelectConditions");
            if (conds != null)
            {
                selectConditions.Clear();
                foreach (XmlNode cond in conds.ChildNodes)
                {
                    if (cond.NodeType == XmlNodeType.Element)
                    {
                        SelectCondition sc = new SelectCondition();
                        sc.LoadFromXml(cond);
                        selectConditions.Add(sc);
                    }
                }
            }
            XmlNode childNode = StaticFunctions.GetNode(node, "ChildLevels");
            if (childNode != null)
            {
                childLevels.Clear();
                foreach (XmlNode child in childNode.ChildNodes)
                {
                    FilterLevel fl = new FilterLevel();
                    fl.LoadFromXml(child);
                    childLevels.Add(fl);
                }
            }
        }

        /// <summary>
        /// A null value yields an element with no text.
        /// </summary>
        private void AppendNode(XmlNode rootNode, string nodeName, object value)
        {
            XmlNode node = rootNode.OwnerDocument.CreateElement(nodeName);
            if (value != null)
                node.InnerText = value.ToString();
            else
                node.InnerText = null;

            rootNode.AppendChild(node);
        }
    }
}
