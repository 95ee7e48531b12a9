/*
 * Builds and applies the filter and ordering state that narrows the shop's product collections.
 * Filters come from three places: full-time filters loaded from profiles and configuration,
 * applied filters, and ad hoc search filters, which hold both ordinary constraints and paired
 * parameter (property) constraints. The Set* methods fill the LayoutFilters trees, and the Apply*
 * methods later copy those trees into a collection's ViewFilter roots through SetViewFilter. Other
 * methods search, read or remove individual constraints in those trees. ActualOrdering and
 * ActualOrderingType resolve the ordering in effect: search ordering first, then applied ordering,
 * then configuration defaults.
 */
using System;
using System.Web;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.LayoutModule;
using Quaretix;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using System.Collections.Generic;

namespace Quaretix.InShop.ShopManager
{
	public partial class ShopManager: System.IDisposable, IBaseShopManager
	{
        /// <summary>
        /// Returns FullTimeFilter as a String, where single constraints are separated by comma
        /// </summary>
        public string CfgFullTimeFilters
        {
            // Reads the setting lazily and keeps it in _cfgFullTimeFilters. Because the default is
            // String.Empty rather than null, a missing key is cached too, so configuration is read
            // at most once per instance.
            get
            {
                if  (this._cfgFullTimeFilters == null)
                    this._cfgFullTimeFilters = GetWebConfigValue("Catalogue.FullTimeFilters", String.Empty);
                return this._cfgFullTimeFilters;
            }
        }

        #region Methods

        #region Constraints and filters

        /// <summary>
        /// Applies FilterConstraints for the current Layout instance - Akce 1, Akce 2, ...
        /// Used for AppliedFilters and FullTimeFilters
        /// </summary>
        /// <param name="collection">Collection to apply these Constraints on</param>
        public void ApplyAllFilters(BasicCollection collection, bool SetDefaultOrdering, bool applyFullTime, bool applyApplied, bool applySearch, bool applyOrdering)
        {
            // The steps always run in the order full-time, applied, search, ordering, so later
            // filters are added on top of earlier ones. Ordering is chosen last, after every
            // constraint is in place.
            if (applyFullTime)
                ApplyFullTimeFilters(collection);

            if (applyApplied)
                ApplyAppliedFilters(collection);
            if (applySearch)
                ApplySearchFilters(collection);
            if (applyOrdering)
                ApplyAllOrdering(collection, SetDefaultOrdering);
        }

        /// <summary>
        /// Picks exactly one ordering source. Search ordering wins over applied ordering. The
        /// configured default is used only when neither filter set has ordering, the collection has
        /// no ordering yet, and SetDefaultOrdering is true.
        /// </summary>
        private void ApplyAllOrdering(BasicCollection collection, bool SetDefaultOrdering)
        { 
            if (SearchFilters.HasOrdering)
                SetViewFilterOrdering(collection, SearchFilters.Ordering);
            else if (AppliedFilters.HasOrdering)
                SetViewFilterOrdering(collection, AppliedFilters.Ordering);
            else if (collection.ViewFilter.Ordering.Count == 0 & SetDefaultOrdering)
                ApplyDefaultOrdering(collection);
        }


        /// <summary>
        /// The match is case-insensitive on the constraint name, so "ProductName" and "productname"
        /// count as the same ordering. An empty Ordering list returns false.
        /// </summary>
        public static bool IsViewFilterOrdering(BasicCollection collection, string constraintName)
        {
            for (int i = 0; i < collection.ViewFilter.Ordering.Count; i++)
            {
                Ordering order = collection.ViewFilter.Ordering[i];
                if (String.Compare(order.Constraint.Name, constraintName, true) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A constraint that is already ordered is skipped, so calling this twice never adds two
        /// orderings for the same name. The name must exist in the business configuration, or
        /// EConstraintMissing is thrown before anything is added.
        /// </summary>
        public static void AddViewFilterOrdering(BasicCollection collection, string constraintName, bool desc)
        {
            if (IsViewFilterOrdering(collection, constraintName))
                return;
            ConstraintDef constraintDef = collection.BusinessCore.Config.GetConstraint(constraintName);
            if (constraintDef == null) throw new EConstraintMissing();
            Ordering order = new Ordering(constraintDef);
            order.IsDesc = desc;
            collection.ViewFilter.Ordering.Add(order);

        }

        private void ApplyDefaultOrdering(BasicCollection collection)
        {
            ArrayList orderConditions = new ArrayList();

            // Falls back to "ProductName" when Basic1/ImplicitOrdering is not configured.
            string constraintName = (string)GetConfigValue("Basic1", "ImplicitOrdering");
            if (constraintName == null) 
                constraintName = "ProductName";
            
            OrderCondition order = new OrderCondition(constraintName, 1);
            // call and cast isdesc value
            object isDesc = GetConfigValue("Basic1", "IsDescOrdering");
            // The direct cast requires the stored value to be a boxed bool; any other non-null
            // type throws InvalidCastException. A missing value means ascending (false).
            if (isDesc != null)
                order.OrderType = (bool)isDesc;
            else
                order.OrderType = false;

            orderConditions.Add(order);
            SetViewFilterOrdering(collection, orderConditions);
        }

        /// <summary>
        /// Test if a certain constraint is among contraints of applied filters
        /// </summary>
        /// <param name="Constraint">A name of a constraint to test</param>
        /// <param name="valueCheck">If you want to check the value too, turn this to true</param>
        /// <param name="Value">Value to check, only used when valueCheck = true</param>
        /// <returns>Returns true if a constraint with 'constraint' is among applied filter constraints
        /// If valueCheck is set to true, we also check a value of the conditions (AND)</returns>
        private bool FindConstraint(InshopTreeNode root, string constraint, object Value, bool valueCheck)
        {
            // Depth-first search over the constraint tree. A node whose Data is a SelectCondition
            // is tested as a leaf, and its children are not searched. Any other node, such as a
            // grouping node, is searched recursively, and the first hit anywhere returns true.
            SelectCondition condition = null;
            
            for (int i = 0; i< root.Nodes.Count; i++)
            {
                if (root.Nodes[i].Data is SelectCondition)
                {
                    condition = root.Nodes[i].Data as SelectCondition;
                    // Constraint names compare case-insensitively. Values compare as exact
                    // strings, so an int Value of 5 matches PossibleValues "5" but not "05". A
                    // null Value becomes an empty string through Convert.ToString.
                    if (condition.Constraint.ToLower() == constraint.ToLower())
                    {
                        if (valueCheck)
                        {
                            if (condition.PossibleValues == Convert.ToString(Value))
                                return true;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (FindConstraint(root.Nodes[i], constraint, Value, valueCheck))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the tree the same way FindConstraint does but removes the node it matches. Only
        /// the first match is removed, and the method returns at once, so duplicate constraints
        /// need repeated calls.
        /// </summary>
        public bool RemoveConstraint(InshopTreeNode root, string constraint, object Value, bool valueCheck)
        {
            SelectCondition condition = null;

            for (int i = 0; i < root.Nodes.Count; i++)
            {
                if (root.Nodes[i].Data is SelectCondition)
                {
                    condition = root.Nodes[i].Data as SelectCondition;
                    if (condition.Constraint.ToLower() == constraint.ToLower())
                    {
                        if (valueCheck)
                        {
                            if (condition.PossibleValues == Convert.ToString(Value))
                            {
                                // Returning right after RemoveAt matters: the loop index would
                                // otherwise point past the shifted node.
                                root.Nodes.RemoveAt(i);
                                return true;
                            }
                        }
                        else
                        {
                            root.Nodes.RemoveAt(i);
                            return true;
                        }
                    }
                }
                else
                {
                    if (RemoveConstraint(root.Nodes[i], constraint, Value, valueCheck))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes parameter constraints for one property from SearchFilters.ParamsConstraints. The
        /// result is true if at least one condition was removed.
        /// </summary>
        public bool RemoveParamConstraint(int idproperty, object Value, bool valueCheck)
        {
            KeyValuePair<int, string> keyValue;
            bool found = false;
            //Nodes are added in pairs - first adds unionnode, second one the actual node, therefore indexing by 2

            for (int i = 0; i <= (SearchFilters.ParamsConstraints.Nodes.Count - 2); i += 2)
            {
                // treeNode1 carries the property id in its first child, and treeNode2 carries the
                // value condition or a group of value conditions. For example, with 4 top-level
                // nodes the loop visits the pairs (0,1) and (2,3). A trailing unpaired node is
                // never read.
                InshopTreeNode treeNode1 = SearchFilters.ParamsConstraints.Nodes[i];
                InshopTreeNode treeNode2 = SearchFilters.ParamsConstraints.Nodes[i + 1];

                // A group of several values is pruned child by child. Only when the group becomes
                // empty is the whole pair removed; otherwise the loop goes on to later pairs, so
                // matches in several groups can all be removed.
                if (treeNode2.Nodes.Count > 1)
                {
                    //descending order for count-decreasing operation (deleting of paramconstraint)
                    for (int j = treeNode2.Nodes.Count - 1; j >= 0; j--)
                    {
                        InshopTreeNode treeNode3 = treeNode2.Nodes[j];
                        // GetParamItem reads treeNode3 as a leaf condition, so this yields the id
                        // from treeNode1 and the value of this one child with '%' stripped.
                        keyValue = GetParamItem(treeNode1, treeNode3);

                        if (keyValue.Key == idproperty)
                        {
                            if (valueCheck)
                            {
                                // string.CompareTo(object) needs Value to be a string or null. A
                                // null Value never compares equal, and a non-string Value throws
                                // ArgumentException.
                                if (keyValue.Value.CompareTo(Value) == 0)
                                {
                                    treeNode2.Nodes.RemoveAt(j);
                                    found = true;
                                }
                            }
                            else
                            {
                                treeNode2.Nodes.RemoveAt(j);
                                found = true;
                            }
                        }
                    }

                    if (treeNode2.Nodes.Count == 0)
                    {
                        // The value node at i+1 is removed before the id node at i so that index i
                        // still points at the right node. The loop stops because the pair indexes
                        // have shifted.
                        SearchFilters.ParamsConstraints.Nodes.RemoveAt(i + 1);
                        SearchFilters.ParamsConstraints.Nodes.RemoveAt(i);
                        break;
                    }
                }
                else
                {
                    // A single-value pair is removed as a unit on its first match, and the loop
                    // stops there, so at most one single-value pair is removed per call.
                    keyValue = GetParamItem(treeNode1, treeNode2);

                    if (keyValue.Key == idproperty)
                    {
                        if (valueCheck)
                        {
                            if (keyValue.Value.CompareTo(Value) == 0)
                            {
                                SearchFilters.ParamsConstraints.Nodes.RemoveAt(i + 1);
                                SearchFilters.ParamsConstraints.Nodes.RemoveAt(i);
                                found = true;
                                break;
                            }
                        }
                        else 
                        {
                            SearchFilters.ParamsConstraints.Nodes.RemoveAt(i + 1);
                            SearchFilters.ParamsConstraints.Nodes.RemoveAt(i);
                            found = true;
                            break;
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Looks only in SearchFilters.Constraints, not in applied or full-time filters. The result
        /// is false when SearchFilters is null or holds no constraints.
        /// </summary>
        public bool IsAppledConstraint(string constraint, object Value, bool valueCheck)
        {
            bool result = false;

            if ((SearchFilters != null) && (SearchFilters.HasConstraints))
            {
                result = FindConstraint(SearchFilters.Constraints.Root, constraint, Value, valueCheck);

            }

            return result;
        }

        /// <summary>
        /// Returns the paramsearch value for the parameter
        /// Only supports simple param searches (without grouping)
        /// </summary>
        /// <param name="idproperty"></param>
        /// <returns></returns>
        public string GetParamSearchValue(int idproperty)
        {
            // Passing null for the operator accepts a match with any operator.
            return GetParamSearchValue(idproperty, null);
        }

        /// <summary>
        /// Returns the "simple" paramsearch value for a parameter according to a specific operator
        /// Only supports simple param searches (without grouping)
        /// </summary>
        /// <param name="idproperty"></param>
        /// <param name="searchOperator"></param>
        /// <returns></returns>
        public string GetParamSearchValue(int idproperty, EnumSearchOperator? searchOperator)
        {
            // A null result means either no search filters or fewer than two parameter nodes,
            // which is less than one id/value pair. A result that is not null can still be null
            // later if no pair matches the property.
            if ((SearchFilters != null) && (SearchFilters.ParamsConstraints.Nodes.Count >= 2))
            {
                return GetParamSearchValue(SearchFilters, idproperty, searchOperator);
            }
            return null;
        }

        /// <summary>
        /// Returns the values of a "simple" paramsearches for the parameter.
        /// If more paramsearches are set for the property (e.g. param search for the property and its parent property), a list of these values is returned.
        /// All these values are search for (i.e. they are added with AND operator).
        /// </summary>
        /// <param name="idproperty"></param>
        /// <param name="searchOperator"></param>
        /// <returns></returns>
        public List<string> GetAllParamSearchValues(int idproperty, EnumSearchOperator? searchOperator)
        {
            // Returns null when no pair exists at all, but an empty list when pairs exist and none
            // match.
            if ((SearchFilters != null) && (SearchFilters.ParamsConstraints.Nodes.Count >= 2))
            {
                return GetAllParamSearchValues(SearchFilters, idproperty, searchOperator);
            }
            return null;
        }

        /// <summary>
        /// The key is the integer parsed from the first child of node1, and Int32.Parse throws
        /// FormatException on non-numeric text. The value comes from node2 itself when it is a leaf
        /// condition, otherwise from its first child only, so grouped values after the first are
        /// ignored here.
        /// </summary>
        private KeyValuePair<int, string> GetParamItem(InshopTreeNode node1, InshopTreeNode node2)
        {
            int key = Int32.Parse(((SelectCondition)node1.Nodes[0].Data).PossibleValues);
            string value = string.Empty;


            if (node2.Nodes.Count == 0 && node2.Data is SelectCondition)
            {
                value = ((SelectCondition)node2.Data).PossibleValues;
            }
            else
                value = ((SelectCondition)node2.Nodes[0].Data).PossibleValues;

            // Strips LIKE wildcards so that callers see the bare search text, for example "%red%"
            // becomes "red".
            value = value.Replace("%", string.Empty);

            KeyValuePair<int, string> keyValue = new KeyValuePair<int, string>(key, value);

            return keyValue;
        }
        /// <summary>
        /// Works like GetParamItem but collects the value of every child of a grouped node2, each
        /// with '%' removed. A leaf node2 gives a one-element list.
        /// </summary>
        private KeyValuePair<int, List<string>> GetParamItems(InshopTreeNode node1, InshopTreeNode node2)
        {
            int key = Int32.Parse(((SelectCondition)node1.Nodes[0].Data).PossibleValues);
            string value = string.Empty;
            List<string> values = new List<string>();


            if (node2.Nodes.Count == 0 && node2.Data is SelectCondition)
            {
                value = ((SelectCondition)node2.Data).PossibleValues;
                value = value.Replace("%", string.Empty);
                values.Add(value);
            }
            else
                foreach (InshopTreeNode node in node2.Nodes)
                {
                    value = ((SelectCondition)node.Data).PossibleValues;
                    value = value.Replace("%", string.Empty);
                    values.Add(value);
                }
            KeyValuePair<int, List<string>> keyValues = new KeyValuePair<int, List<string>>(key, values);

            return keyValues;
        }

        /// <summary>
        /// Returns the search value for a paramsearch for the parameter
        /// Only supports simple paramsearches (without grouping)
        /// </summary>
        /// <param name="idproperty"></param>
        /// <returns></returns>
        private string GetParamSearchValue(LayoutFilters SearchFilters, int idproperty)
        {
            return GetParamSearchValue(SearchFilters, idproperty, null);
        }

        /// <summary>
        /// Returns the search value for a paramsearch for the parameter. 
        /// Only supports simple paramsearches (without grouping)
        /// </summary>
        /// <param name="searchFilters">search filters to look in</param>
        /// <param name="idproperty">id of the property to search for</param>
        /// <param name="searchOperator">match for this operator only</param>
        /// <returns></returns>
        private string GetParamSearchValue(LayoutFilters SearchFilters, int idproperty, EnumSearchOperator? searchOperator)
        {
            // Returns the value of the first pair whose property id matches and whose operator
            // matches, if one was requested. For example, with pairs (12, Ge, "10") and (12, Le,
            // "50"), asking for 12 with Le skips the first pair and returns "50".
            if (SearchFilters.ParamsConstraints.Nodes.Count >= 2)
            {
                KeyValuePair<int, string> keyValue;

                for (int i = 0; i <= (SearchFilters.ParamsConstraints.Nodes.Count - 2); i += 2)
                {
                    InshopTreeNode treeNode1 = SearchFilters.ParamsConstraints.Nodes[i];
                    InshopTreeNode treeNode2 = SearchFilters.ParamsConstraints.Nodes[i + 1];

                    keyValue = GetParamItem(treeNode1, treeNode2);

                    if (keyValue.Key == idproperty)
                    {
                        bool matchOperator = true;
                        if(searchOperator.HasValue)
                        {
                            EnumSearchOperator enumOperator = EnumSearchOperator.Eq;
                            // The operator is read from the same node that GetParamItem took the
                            // value from: the leaf itself, or the first child of a group.
                            if (treeNode2.Nodes.Count == 0 && treeNode2.Data is SelectCondition)
                            {
                                enumOperator = (EnumSearchOperator)((SelectCondition)treeNode2.Data).SearchOperator;
                            }
                            else
                                enumOperator = (EnumSearchOperator)((SelectCondition)treeNode2.Nodes[0].Data).SearchOperator;
                            matchOperator = (searchOperator.Value == enumOperator);
                        }
                        if (matchOperator)
                            return keyValue.Value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike GetParamSearchValue, this keeps scanning after a match and adds all values of
        /// every matching pair. A property searched both directly and through another pair yields
        /// all of those values.
        /// </summary>
        private List<string> GetAllParamSearchValues(LayoutFilters SearchFilters, int idproperty, EnumSearchOperator? searchOperator)
        {
            List<string> values = new List<string>();
            if (SearchFilters.ParamsConstraints.Nodes.Count >= 2)
            {
                KeyValuePair<int, List<string>> keyValue;

                for (int i = 0; i <= (SearchFilters.ParamsConstraints.Nodes.Count - 2); i += 2)
                {
                    InshopTreeNode treeNode1 = SearchFilters.ParamsConstraints.Nodes[i];
                    InshopTreeNode treeNode2 = SearchFilters.ParamsConstraints.Nodes[i + 1];

                    keyValue = GetParamItems(treeNode1, treeNode2);

                    if (keyValue.Key == idproperty)
                    {
                        bool matchOperator = true;
                        if (searchOperator.HasValue)
                        {
                            EnumSearchOperator enumOperator = EnumSearchOperator.Eq;
                            if (treeNode2.Nodes.Count == 0 && treeNode2.Data is SelectCondition)
                            {
                                enumOperator = (EnumSearchOperator)((SelectCondition)treeNode2.Data).SearchOperator;
                            }
                            else
                                enumOperator = (EnumSearchOperator)((SelectCondition)treeNode2.Nodes[0].Data).SearchOperator;
                            matchOperator = (searchOperator.Value == enumOperator);
                        }
                        if (matchOperator)
                            values.AddRange(keyValue.Value);
                    }
                }
            }
            return values;
        }

        
        /// <summary>
        /// Loads the defined full time FilterConstraints
        /// </summary>
        /// <param name="objProfile">Profile whose filters are loaded</param>
        public void SetFullTimeFilters(object objProfile)
        {
            // TimeLogStop sits in finally so that the timing entry is closed even when the cast or
            // a database load throws.
            TimeLogStart("SetFullTimeFilters");

            try
            {
                // objProfile must be a Profile, or InvalidCastException is thrown. Nothing is
                // loaded when FullTimeFilters is null.
                Profile profile = (Profile)objProfile;
                ProfileFilter profFilter = null;

                if (FullTimeFilters != null)
                {
                    InshopTreeNode treeNode = FullTimeFilters.Constraints.Root;
                    for (int i = 0; i < profile.Filters.Count; i++)
                    {
                        profFilter = (ProfileFilter)profile.Filters[i];

                        // Each profile filter's stored condition tree is merged under the single
                        // FullTimeFilters root, and its order conditions are appended without
                        // duplicates. The filters of one profile therefore add up.
                        SetDbConstraints(profFilter.Filter.SelectConditionNode, treeNode);

                        SetDbOrdering(profFilter.Filter.OrderConditions, FullTimeFilters.Ordering);
                    }

                }
            }
            finally
            {
                TimeLogStop("SetFullTimeFilters");
            }
        }

        /// <summary>
        /// Maps textual operator names case-insensitively to EnumSearchOperator. For example,
        /// "From" becomes "from" and maps to Ge. Null or empty text defaults to Eq, and
        /// unrecognised text maps to Unknown rather than throwing.
        /// </summary>
        private EnumSearchOperator strToSearchOperator(string value)
        {
            if (string.IsNullOrEmpty(value))
                return EnumSearchOperator.Eq;
            switch (value.ToLower())
            {
                case "eq":
                case "equal":
                case "isequal":
                    return EnumSearchOperator.Eq;

                case "empty":
                    return EnumSearchOperator.IsNull;

                case "gt":
                    return EnumSearchOperator.Gt;
                case "from":
                case "ge":
                    return EnumSearchOperator.Ge;
                case "lt":
                    return EnumSearchOperator.Lt;
                case "to":
                case "le":
                    return EnumSearchOperator.Le;
                case "contains":
                    return EnumSearchOperator.Contains;
                case "like":
                    return EnumSearchOperator.Like;
                default:
                    return EnumSearchOperator.Unknown;
            }
        }

        /// <summary>
        /// Applies the defined full time FilterConstraints
        /// </summary>
        /// <param name="collection">Collection to apply these Constraints on</param>
        public void ApplyFullTimeFilters(BasicCollection collection)
        {
            // Aplikuju FullTimeFilters
            if ((FullTimeFilters != null) && (FullTimeFilters.HasConstraints))
                SetViewFilter(collection, ((FilterBindOperator)collection.ViewFilter.FilterRoot).Parent, FullTimeFilters.Constraints.Root);

            // The configured comma-separated restrictions are parsed and joined to the collection
            // with "and". They are applied after the profile full-time tree and before the account
            // filter.
            if (!String.IsNullOrEmpty(CfgFullTimeFilters))
            {
                ConditionParser.ApplyRestrictions(businessCore,
                    collection, (string)CfgFullTimeFilters, "and");
            }

            // Like the full-time tree, the account filter is attached under the parent of the
            // collection's FilterRoot.
            if ((AccountFilter != null) && (AccountFilter.HasConstraints))
            {
                SetViewFilter(collection, ((FilterBindOperator)collection.ViewFilter.FilterRoot).Parent, AccountFilter.Constraints.Root);
            }
        }

        /// <summary>
        /// Loads the applied FilterConstraints
        /// </summary>
        public void SetAppliedFilters(InshopSearchTable searchTable, ArrayList orderingList)
        {
            // Every overload fills AppliedFilters through the shared SetAdHocFilters logic. Only
            // the arguments given are replaced.
            SetAdHocFilters(AppliedFilters, searchTable, orderingList);
        }
        public void SetAppliedFilters(InshopSearchTable searchTable)
        {
            SetAdHocFilters(AppliedFilters, searchTable);
        }
        public void SetAppliedFilters(ArrayList orderingList)
        {
            SetAdHocFilters(AppliedFilters, orderingList);
        }

        /// <summary>
        /// Applies the applied FilterConstraints
        /// </summary>
        /// <param name="collection">Collection to apply these Constraints on</param>
        public void ApplyAppliedFilters(BasicCollection collection)
        {
            // Only ordinary constraints are applied here. Ordering is chosen separately in
            // ApplyAllOrdering, and applied parameter constraints are not used.
            if (this.AppliedFilters.HasConstraints)
                SetViewFilter(collection, ((FilterBindOperator)collection.ViewFilter.FilterRoot).Parent,
                    AppliedFilters.Constraints.Root);
        }

        public string ActualOrdering
        {
            // Once resolved, the name is cached in _ActualOrdering and returned unchanged on later
            // calls while that field stays non-empty, even if the filters change afterwards.
            get 
            {
                if (!string.IsNullOrEmpty(_ActualOrdering))
                    return _ActualOrdering;
                string view = string.Empty;
                if(SearchFilters != null && SearchFilters.HasOrdering)
                {
                    // The first search ordering with a name that is not a pre-ordering is returned
                    // and cached. Pre-orderings are skipped because they do not describe the
                    // ordering the user chose.
                    for(int i=0; i<SearchFilters.Ordering.Count; i++)
                    {
                        OrderCondition c =  SearchFilters.Ordering[i] as OrderCondition;
                        view = c.Constraint;
                        if (!string.IsNullOrEmpty(view) && !c.IsPreOrdering)
                        {
                            _ActualOrdering = view;
                            return view;
                        }
                    }
                }
                // From applied filters, the first non-empty constraint name is taken, and
                // pre-orderings are not excluded here.
                if (AppliedFilters != null && AppliedFilters.HasOrdering)
                { 
                    for(int i=0; i<AppliedFilters.Ordering.Count; i++)
                    {
                        view = (AppliedFilters.Ordering[i] as OrderCondition).Constraint;
                        if (!string.IsNullOrEmpty(view))
                        {
                            break;
                        }
                    }
                }
                // Configuration fallback: the section named by ActualProductListDisplayType
                // supplies "Ordering". The value "inherited" (in any case) defers to
                // Basic1/ImplicitOrdering, and "ProductName" is the last resort.
                if (string.IsNullOrEmpty(view))
                {
                    string defaultOrdering = (string)GetConfigValue("Basic1", "ImplicitOrdering", typeof(string), string.Empty);
                    string sectionName = ActualProductListDisplayType;
                    string ordering = (string)GetConfigValue(sectionName, "Ordering", typeof(string), string.Empty);
                    if (ordering.ToLower() != "inherited")
                        view = ordering;
                    else
                        view = defaultOrdering;
                    if (view == null)
                        view = "ProductName";
                }
                _ActualOrdering = view;
                return view;
            }
        }

        /// <summary>
        /// Returns "ASC" or "DESC" and is never cached. For filter orderings only the first entry
        /// is checked, and a null OrderType counts as "ASC".
        /// </summary>
        public string ActualOrderingType
        {
            get
            {
                if (SearchFilters != null && SearchFilters.HasOrdering)
                {
                    if ((SearchFilters.Ordering[0] as OrderCondition).OrderType.HasValue)
                        return (SearchFilters.Ordering[0] as OrderCondition).OrderType.Value == true ? "DESC" : "ASC";
                    else
                        return "ASC";
                }
                else
                {
                    string view;
                    if (AppliedFilters != null && AppliedFilters.HasOrdering)
                    {
                        if ((AppliedFilters.Ordering[0] as OrderCondition).OrderType.HasValue)
                            view = (AppliedFilters.Ordering[0] as OrderCondition).OrderType.Value == true ? "DESC" : "ASC";
                        else
                            view = "ASC";
                    }
                    else
                    {
                        string defaultOrdering = Convert.ToBoolean(GetConfigValue("Basic1", "IsDescOrdering")) ? "DESC" : "ASC";
                        string constraintName = (string)GetConfigValue("Basic1", "ImplicitOrdering");
                        bool isDesc = (defaultOrdering == "DESC");
                        string sectionName = (string)ActualProductListDisplayType;
                        // A missing Ordering entry in the section reads as an empty string.
                        string ordering = (string)GetConfigValue(sectionName, "Ordering", typeof(string), string.Empty);
                        // The section's own IsDescOrdering applies when the section names its own
                        // ordering; "inherited" takes the Basic1 direction instead.
                        string optionalOrdering = Convert.ToBoolean(GetConfigValue(sectionName, "IsDescOrdering", typeof(bool), false)) ? "DESC" : "ASC";
                        if (ordering.ToLower() != "inherited")
                        {
                            view = optionalOrdering;
                        }
                        else
                        {
                            view = defaultOrdering;
                        }
                        // These index orderings have their configured direction inverted. For
                        // example, section Ordering "ProductSaleIndex" with IsDescOrdering false
                        // gives "ASC", which becomes "DESC". When the section is "inherited" no
                        // inversion happens, because the comparison sees "inherited".
                        if (ordering.ToLower() == "productpopularityindex" ||
                            ordering.ToLower() == "productsaleindex" ||
                            ordering.ToLower() == "productvisitsindex" ||
                            ordering.ToLower() == "productballotindex"
                            )
                        {
                            if (view == "ASC") view = "DESC";
                            else view = "ASC";
                        }
                    }
                    return view;
                }
            }
        }

        public void SetSearchFilters(InshopSearchTable searchTable)
        {
            // The cast makes the null bind to the ordering-list parameter, so this call chooses
            // the overload that takes a search table and an ordering list.
            SetAdHocFilters(SearchFilters, searchTable, (ArrayList)null);
        }
        public void SetSearchFilters(InshopSearchTable searchTable, ArrayList orderingList)
        {
            SetAdHocFilters(SearchFilters, searchTable, orderingList);
        }
        public void SetSearchFilters(ArrayList orderingList)
        {
            SetAdHocFilters(SearchFilters, orderingList);
        }
        /// <summary>
        /// This is the only overload that also sets parameter search items. See the four-argument
        /// SetAdHocFilters.
        /// </summary>
        public void SetSearchFilters(InshopSearchTable searchTable, InshopSearchTable paramSearchTable, ArrayList orderingList)
        {
            SetAdHocFilters(SearchFilters, searchTable, paramSearchTable, orderingList);
        }
        
        /// <summary>
        /// Test if the search filters with a parameter are set.
        /// </summary>
        /// <returns></returns>
        public bool IsParamSearch()
        {
            return (this.SearchFilters != null && this.SearchFilters.HasParamsConstraints);
        }

        /// <summary>
        /// Test if there is any param search beside the parameter "exceptProperty", which must be set.
        /// </summary>
        /// <param name="exceptProperty"></param>
        /// <returns></returns>
        public bool IsParamSearch(Property exceptProperty)
        {
            // A null exceptProperty behaves like IsParamSearch().
            return (this.SearchFilters != null && hasParamsConstraintsExcept(this.SearchFilters, exceptProperty));
        }

        /// <summary>
        /// Returns property key if single property is searched for.
        /// If searching for more, it returns an empty string.
        /// </summary>
        public string CombinedPropertyKey { get; set; }

        public int CombinedPropertyCount { get; set; }

        /// <summary>
        /// Returns true if any PropertyID condition in the parameter tree names a property other
        /// than the given one. An empty or null ParamsConstraints gives false.
        /// </summary>
        private bool hasParamsConstraintsExcept(LayoutFilters SearchFilters, Property property)
        {
            if (property == null)
                return SearchFilters.HasParamsConstraints;
            if ((SearchFilters.ParamsConstraints != null) && (SearchFilters.ParamsConstraints.Nodes.Count > 0))
            {
                foreach (InshopTreeNode node in SearchFilters.ParamsConstraints.Nodes)
                {
                    if (hasPropertyExcept(node, property))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike FindConstraint, this also descends into SelectCondition nodes. The name
        /// "PropertyID" compares case-sensitively. For example, with the excluded property id 7, a
        /// tree holding PropertyID conditions 7 and 9 returns true because of 9.
        /// </summary>
        private bool hasPropertyExcept(InshopTreeNode node, Property property)
        {
            if (node.Data is SelectCondition)
            {
                SelectCondition condition = (node.Data as SelectCondition);
                if ((condition.Constraint == "PropertyID") && (condition.PossibleValues != property.IDProperty.ToString()))
                    return true;
            }
            if(node.Nodes != null)
            {
                foreach(InshopTreeNode childNode in node.Nodes)
                {
                    if(hasPropertyExcept(childNode, property))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the applied FilterConstraints
        /// </summary>
        /// <param name="collection">Collection to apply these Constraints on</param>
        public void ApplyParamSearch(BasicCollection collection)
        {
            ApplyParamSearch(this.SearchFilters, collection);
        }

        /// <summary>
        /// Applies the given search filter
        /// </summary>
        /// <param name="collection">Collection to apply these Constraints on</param>
        public void ApplyParamSearch(LayoutFilters searchFilters, BasicCollection collection)
        {
            
            if (searchFilters.HasParamsConstraints)
            {
                // The parameter tree is attached at the collection's ParamFilterRoot. The combined
                // property key is copied only for collections that enable it.
                SetViewFilter(collection, collection.ViewFilter.ParamFilterRoot, ((FilterBindOperator)collection.ViewFilter.ParamFilterRoot).Parent, searchFilters.ParamsConstraints.Root);
                if (collection.IsCombinedPropertyKeyQueryEnabled)
                {
                    collection.CombinedPropertyKey = this.CombinedPropertyKey;
                }
            }
        }

        /// <summary>
        /// Applies the given search filter
        /// </summary>
        /// <param name="collection">Collection to apply these Constraints on</param>
        public void ApplyParamSearch(LayoutFilters searchFilters, SubQueryCollection collection)
        {

            // For a sub-query collection the tree goes into its dynamic SQL parameter root, and no
            // combined property key is copied.
            if (searchFilters.HasParamsConstraints)
            {
                SetViewFilter(collection, collection.DynamicSql.ParamsFilterRoot, ((FilterBindOperator)collection.DynamicSql.ParamsFilterRoot).Parent, searchFilters.ParamsConstraints.Root);
            }
        }


        /// <summary>
        /// Applies the applied FilterConstraints
        /// </summary>
        /// <param name="collection">Collection to apply these Constraints on</param>
        public void ApplyParamSearch(BasicCollection collection, Property exceptProperty)
        {
            // SearchFilters is dereferenced without a null check, so it must be set before this
            // overload is called. exceptProperty is passed on to SetViewFilter.
            if (this.SearchFilters.HasParamsConstraints)
            {
                SetViewFilter(collection, collection.ViewFilter.ParamFilterRoot, ((FilterBindOperator)collection.ViewFilter.ParamFilterRoot).Parent, this.SearchFilters.ParamsConstraints.Root, exceptProperty);
                if (collection.IsCombinedPropertyKeyQueryEnabled)
                {
                    collection.CombinedPropertyKey = this.CombinedPropertyKey;
                }
            }
        }

        private string getCombinedPropertyKey(InshopTreeNode inshopTreeNode)
        {
            string result = string.Empty;

            return result;
        }

        public void ApplySearchFilters(BasicCollection collection)
        {
            // The default applies both ordinary and parameter constraints, with no include or
            // exclude lists.
            ApplySearchFilters(collection, true, true, null, null);
        }

        public void ApplySearchFilters(BasicCollection collection, bool withConstraints, bool withParamConstraints, string[] onlyConstraints, string[] omitConstraints)
        {
            ApplyFilters(collection, SearchFilters, withConstraints, withParamConstraints, onlyConstraints, omitConstraints);
        }

        /// <summary>
        /// Ordinary constraints go to FilterRoot and are limited by onlyConstraints and
        /// omitConstraints, while parameter constraints go to ParamFilterRoot. Either part can be
        /// turned off by its flag.
        /// </summary>
        public void ApplyFilters(BasicCollection collection, LayoutFilters filters, bool withConstraints, bool withParamConstraints, string[] onlyConstraints, string[] omitConstraints)
        {
            if (filters.HasConstraints || filters.HasParamsConstraints)
            {
                if (withConstraints && filters.HasConstraints)
                    SetViewFilter(collection, collection.ViewFilter.FilterRoot, ((FilterBindOperator)collection.ViewFilter.FilterRoot).Parent, filters.Constraints.Root, onlyConstraints, omitConstraints);
                if (withParamConstraints && filters.HasParamsConstraints)
                    //zatim proste nelze predavat onlyConstraints a omitConstraints v ParamConstraints
                    SetViewFilter(collection, collection.ViewFilter.ParamFilterRoot, ((FilterBindOperator)collection.ViewFilter.ParamFilterRoot).Parent, filters.ParamsConstraints.Root);
            }
        }

        /// <summary>
        /// Only ordinary constraints are applied, into the inner filter root. Parameter constraints
        /// are ignored here even when present.
        /// </summary>
        public void ApplyInnerFilters(BasicCollection collection, LayoutFilters filters, bool withConstraints, string[] onlyConstraints, string[] omitConstraints)
        {
            if (filters.HasConstraints || filters.HasParamsConstraints)
            {
                if (withConstraints && filters.HasConstraints) 
                {
                    // Ensures the inner root exists before it is cast and its Parent is read on
                    // the next line.
                    collection.ViewFilter.EnsureInnerFilterRoot();
                    SetViewFilter(collection, collection.ViewFilter.InnerFilterRoot, ((FilterBindOperator)collection.ViewFilter.InnerFilterRoot).Parent, filters.Constraints.Root, onlyConstraints, omitConstraints);
                }
                
            }
        }
        #endregion
        #region Settings
        /// <summary>
        /// Copies a stored condition node into the tree recursively. Its plain conditions become
        /// leaf children, and its child condition nodes become nested subtrees. The finished
        /// subtree is added to rootNode last.
        /// </summary>
        private void SetDbConstraints(SelectConditionNode selectParentCondNode, InshopTreeNode rootNode)
        {
            if (selectParentCondNode != null)
            {
                // The node's id is its key, so a node that the tree container already holds is
                // skipped along with its whole subtree. This stops repeated loads, or profiles
                // that share a node, from adding it twice.
                if (rootNode.TreeContainer.FindNode(selectParentCondNode.IDSelectConditionNode.ToString()) == null)
                {
                    InshopTreeNode treeNode = new InshopTreeNode(selectParentCondNode, selectParentCondNode.IDSelectConditionNode.ToString());

                    SelectConditionForParentCollection condForParentColl = new SelectConditionForParentCollection(businessCore, "SelectConditionForParentCollection", selectParentCondNode);

                    for (int i = 0; i < condForParentColl.Count; i++)
                    {
                        InshopTreeNode subTreeNode = new InshopTreeNode(condForParentColl[i]);
                        treeNode.Nodes.Add(subTreeNode);
                    }

                    SelectConditionNodeForParentCollection condNodeForParentColl = new SelectConditionNodeForParentCollection(businessCore, "SelectConditionNodeForParentCollection", selectParentCondNode);

                    for (int i = 0; i < condNodeForParentColl.Count; i++)
                    {
                        SetDbConstraints(condNodeForParentColl[i], treeNode);
                    }

                    rootNode.Nodes.Add(treeNode);
                }
            }
        }

        /// <summary>
        /// Appends order conditions that are not yet in the list, judged by ArrayList.Contains
        /// equality. Existing entries keep their position, and a null collection changes nothing.
        /// </summary>
        private void SetDbOrdering(OrderConditionForFilterCollection orderCondColl, ArrayList list)
        {
            if (orderCondColl != null)
            {
                for (int i = 0; i < orderCondColl.Count; i++)
                {
                    if (!list.Contains(orderCondColl[i]))
                        list.Add(orderCondColl[i]);
                }
            }
        }
        #endregion
        /// <summary>
        /// Replaces the ad hoc search and parameter tables of layoutFilter. The constraints come
        /// from searchTable, or are cleared when it is null, and the parameter items are added
        /// afterwards.
        /// </summary>
        public void SetAdHocFilters(LayoutFilters layoutFilter, InshopSearchTable searchTable, InshopSearchTable paramSearchTable, ArrayList orderingList)
        {
            // The previous ordering is saved so that it survives both Clear and the three-argument
            // SetAdHocFilters when no new ordering list is given.
            ArrayList orderingBefore = layoutFilter.Ordering;

            layoutFilter.SearchTable = searchTable;
            layoutFilter.ParamSearchTable = paramSearchTable;

            if (searchTable != null)
                SetAdHocFilters(layoutFilter, searchTable, orderingList);
            else
            {
                layoutFilter.Clear();
            }

            if (orderingList == null)
                layoutFilter.Ordering = orderingBefore;

            InshopTreeNode paramsConstraints = layoutFilter.ParamsConstraints.Root;

            if (paramSearchTable != null)
            {
                // Each parameter item is added under the ParamsConstraints root, which builds the
                // id/value node pairs that the parameter lookups above read.
                foreach (InshopSearchTableItem listItem in paramSearchTable)
                {
                    SetAdHocConstraints(listItem, paramsConstraints);
                }
            }
        }
        #endregion
    }
}
