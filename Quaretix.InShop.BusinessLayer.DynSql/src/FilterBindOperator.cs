using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Collections;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using System.Data;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
  /// <summary>
  /// Uzel pro kterou může obsahovat více potomků připojených s pravidly definovanými v Operátoru
  /// </summary>
  public class FilterBindOperator
        : BindOperator , IFilter
  {
        /// <summary>
        /// Child nodes are either WhereFilterValue leaves or nested FilterBindOperator nodes;
        /// several methods cast every non-WhereFilterValue child to FilterBindOperator, so no other
        /// IFilter type may be added here.
        /// </summary>
        private List<IFilter> _ChildItems = new List<IFilter>();

        #region Properties

        /// <summary>
        /// Returns the live list, so callers that add to it directly bypass the OnChangedAttrs
        /// subscription that the Add methods set up.
        /// </summary>
        public List<IFilter> ChildItems
        {
            get
            {
                return _ChildItems;
            }
        }
       
        #endregion        
        
        /// <summary>
        /// Defead operator of node
        /// </summary>
        private BindOperator _BindOperator;

        public BindOperator Bindoperator
        {
            get { return _BindOperator; }
            set { _BindOperator = value; }
        }

        /// <summary>
        /// Defaults to AND; ToDynSql writes this value between sibling conditions.
        /// </summary>
        private EnumBindOperator _EnumOperator = EnumBindOperator.AND;

        public EnumBindOperator EnumOperator
        {
            get
            {
                return _EnumOperator;
            }
            set
            {
                _EnumOperator = value;
                // Any change raises OnChangedAttrs, and ServeChildChanges on the parent passes it
                // on up to the root.
                if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
            }
        }


        /// <summary>
        /// Sequence of parameter which are using whithin filter
        /// </summary>
        public ArrayList Parametres = null;

        /// <summary>
        /// WhereJoins and Parametres are reset to null by FilterRoot before every full SQL build.
        /// </summary>
        public System.Data.SqlClient.SqlParameter DefaultParameter = null;
        public List<string> WhereJoins = null;
        public Dictionary<string, int> WhereJoinsTable = null;

        private bool _fullTextSearchInGroup = true;
        /// <summary>
        /// Constructor FilterBindOperator
        /// </summary>
        /// <param name="Parent">Root of FilterBindOperator</param>
        internal FilterBindOperator(FilterBindOperator Parent)
        {
            // The parent link is what FindRoot climbs and what the Parent property casts back to
            // FilterBindOperator.
            _Parent = Parent;
        }

        /// <summary>
        /// Walks Parent links until it reaches a node without a parent; a FilterRoot always has a
        /// null parent.
        /// </summary>
        internal FilterBindOperator FindRoot()
        {
            if (Parent == null)
                return this;
            return Parent.FindRoot();
        }

        /// <summary>
        /// Find specific parameter in the FilterBindOperator
        /// </summary>
        /// <param name="paramName">Specific parameter</param>
        /// <returns>Nullable DictionaryEntry</returns>
        public DictionaryEntry? FindParameter(string paramName)
        {
            // Parametres may be null when nothing has filled it yet, and then the lookup returns
            // null.
            if (Parametres != null)
            {
                for (int i = 0; i < Parametres.Count; i++)
                {
                    // Entries that are not DictionaryEntry are skipped rather than cast.
                    if (Parametres[i] is DictionaryEntry)
                    {
                        DictionaryEntry de = (DictionaryEntry)Parametres[i];
                        // The match ignores case and accepts the name with or without a leading
                        // "@", so "Price" also finds "@price".
                        if (de.Key.ToString().ToLower() == paramName.ToLower() ||
                            de.Key.ToString().ToLower() == "@" + paramName.ToLower()) return de;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Root node, because uzel FilterBindOperator vytvari strukturu stromu to aby se urcilo v jake urovni je FilterBindOperator tak
        /// jeden uzel se ukladal do _Parent
        /// </summary>
        public FilterBindOperator Parent
        {
            get { return (FilterBindOperator)this._Parent; }
        }

        protected FilterBindOperator() 
        {
            // Parent reads _Parent itself, so this line leaves the parent link as it was;
            // FilterRoot sets it to null explicitly.
            _Parent = Parent;
        }

        /// <summary>
        /// Creates new filters with comparission values - FilterValue  
        /// </summary>
        /// <returns>New FilterValue</returns>
        public WhereFilterValue AddFilterValue(ConstraintDef constraintConfig)
        {
            if (constraintConfig == null)
                throw new ArgumentNullException("constraintConfig");
            // A new leaf starts with ISEQUAL, and the parent subscribes to its changes before
            // raising its own change event.
            WhereFilterValue fv = new WhereFilterValue(constraintConfig,this);
            fv.CompareOperator = EnumCompareOperator.ISEQUAL;
            _ChildItems.Add(fv);
            fv.OnChangedAttrs += new WhereFilterValue.ChangeAttrs(ServeChildChanges);
            if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
            return fv;
        }

        /// <summary>
        /// Builds an AdvancedWhereFilterValue that carries the extra conditions in
        /// AdditionalConditions. anotherConditions must not be null, because AddRange throws on
        /// null.
        /// </summary>
        public WhereFilterValue AddFilterValueWithAnotherConditions(ConstraintDef constraintConfig, List<WhereFilterValue> anotherConditions)
        {
            if (constraintConfig == null)
                throw new ArgumentNullException("constraintConfig");
            AdvancedWhereFilterValue fv = new AdvancedWhereFilterValue(constraintConfig, this);
            fv.CompareOperator = EnumCompareOperator.ISEQUAL;
            _ChildItems.Add(fv);
            fv.OnChangedAttrs += new WhereFilterValue.ChangeAttrs(ServeChildChanges);
            // The extra conditions are added after the parent has subscribed, so the leaf is
            // already in the tree when they arrive.
            fv.AdditionalConditions.AddRange(anotherConditions);
            if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
            return fv;
        }
        
        /// <summary>
        /// Creates new filters with comparission values - FilterValue
        /// </summary>
        /// <returns>New FilterValue</returns>
        public WhereFilterValue AddFilterValue(ConstraintDef[] constraintConfigs)
        {
            // An empty array is rejected in the same way as null, and the exception names the
            // parameter in the singular.
            if (constraintConfigs == null || constraintConfigs.Length == 0)
                throw new ArgumentNullException("constraintConfig");
            WhereFilterValue fv = new ConcatWhereFilterValue(constraintConfigs, this);
            fv.CompareOperator = EnumCompareOperator.ISEQUAL;
            _ChildItems.Add(fv);
            fv.OnChangedAttrs += new WhereFilterValue.ChangeAttrs(ServeChildChanges);
            if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
            return fv;
        }

        /// <summary>
        /// Creates new filters with operator values - FilterOperator
        /// </summary>
        /// <param name="bindOperator">What logic operator will be used</param>
        /// <returns>New FilterOperator</returns>
        public FilterBindOperator AddFilterOperator(EnumBindOperator bindOperator)
        {
            FilterBindOperator fo;

            // CONTAINSOPERATOR creates the specialised FilterContainsBindOperator; every other
            // operator creates a plain node. The copy methods in FilterRoot keep this same
            // distinction.
            if (bindOperator == EnumBindOperator.CONTAINSOPERATOR)
                fo = new FilterContainsBindOperator(this);
            else
                fo = new FilterBindOperator(this);
            
            fo.EnumOperator = bindOperator;
            fo.OnChangedAttrs += new ChangeAttrs(ServeChildChanges);
            _ChildItems.Add(fo);
            if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
            return fo;
        }

        /// <summary>
        /// Find specifically whereConstraint in FilterBindOperator
        /// </summary>
        /// <param name="WhereConstr">What constraints want to find</param>
        /// <returns>Found WhereFilterValue</returns>
        public WhereFilterValue FindWhereValue(WhereConstraint WhereConstr)
        {
            return FindWhereValue(WhereConstr, false);
        }
        
        /// <summary>
        /// Find specifically whereConstraint in FilterBindOperator
        /// </summary>
        /// <param name="WhereConstr">What constraints want to find</param>
        /// <param name="WithAssign">
        /// Will be switched on WhereConstraint in param:WhereConstr
        /// </param>
        /// <returns>Found WhereFilterValue</returns>
        public WhereFilterValue FindWhereValue(WhereConstraint WhereConstr, bool WithAssign)
        {
            // Returns the first direct child that matches and does not descend into nested
            // operators. The matched leaf is rebound to WhereConstr whatever the value of
            // WithAssign.
            foreach (IFilter cItm in ChildItems)
            {
                if(cItm is WhereFilterValue)
                    if (((WhereFilterValue)cItm).CompareToWhereConstraint(WhereConstr))
                    {
                        ((WhereFilterValue)cItm).WhereConstraint = WhereConstr;
                        return (WhereFilterValue)cItm;
                    }
            }
            return null;
        }

        /// <summary>
        /// Find exactly whereConstraint in FilterBindOperator
        /// </summary>
        /// <param name="WhereConstr">What constraints want to find</param>
        /// <param name="value">
        /// Specific value you want to find
        /// </param>
        /// <returns>Found WhereFilterValue</returns>
        public WhereFilterValue FindExactWhereValue(WhereConstraint WhereConstr, object value)
        {
            foreach (IFilter cItm in ChildItems)
            {
                if (cItm is WhereFilterValue)
                {
                    if (((WhereFilterValue)cItm).CompareToWhereConstraint(WhereConstr))
                    {
                        // Value must not be null on a matching leaf, because Equals is called on
                        // it.
                        if (((WhereFilterValue)cItm).Value.Equals(value))
                            return (WhereFilterValue)cItm;
                    }
                }
            }
            return null;
        }

        

        /// <summary>
        /// Search for BindOperator object.
        /// </summary>
        /// <param name="inpBindOperator">BiOperator for search.</param>
        /// <returns>BindOperator</returns>
        private FilterBindOperator FindOperator(BindOperator inpBindOperator, bool WithAssign)
        {
            // Like FindWhereValue, this rebinds the matched child's Bindoperator even when
            // WithAssign is false.
            foreach (IFilter cItm in ChildItems)
            {
                if (cItm is FilterBindOperator)
                    if (((FilterBindOperator)cItm).CompareFilterOperator(inpBindOperator))
                    {
                        ((FilterBindOperator)cItm).Bindoperator = inpBindOperator;
                        return (FilterBindOperator)cItm;
                    }
            }
            return null;
        }

        /// <summary>
        /// Compare FilterBindOperatorList with availible constraints. Searching if Constraint has inside list of ChildItems 
        /// contains some constrain which is not in AvailibleConstraints list. If so returns false
        /// </summary>
        /// <param name="availConstraints">AvailableWhereConstraints of current node</param>
        /// <returns>True if all constraints is in AvailabletConstraints. False if not.</returns>
        public bool CompareToAvalaibleConstraints(List<AvailableWhereConstraint> availConstraints)
        {
            // Validates the whole subtree recursively; the first leaf that does not match the
            // allowed constraints makes the result false.
            foreach (IFilter cItm in ChildItems)
            {
                if (cItm is WhereFilterValue)
                {
                    if (!((WhereFilterValue)cItm).MatchesAvailConstraints(availConstraints))
                        return false;    
                }
                else
                {
                    // Every child that is not a leaf is cast to FilterBindOperator here.
                    if (!((FilterBindOperator)cItm).CompareToAvalaibleConstraints(availConstraints))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Comparation of two root nodes. BindOperator and FilterBindOperator.
        /// </summary>
        /// <param name="inpBindOperator">BindOperator object from configuration file</param>
        /// <returns>Returns True if match else false.</returns>
        public bool CompareFilterOperator(Quaretix.InShop.BusinessLayer.BusinessConfig.BindOperator inpBindOperator)
        {
            return CompareFilterOperator(inpBindOperator, false);
        }

        /// <summary>
        /// Comparation of two root nodes. BindOperator and FilterBindOperator.
        /// </summary>
        /// <param name="inpBindOperator">BindOperator object from configuration file</param>
        /// <param name="WithAssign">True if it is obligatory assign WhereConstrain in inpBindOperator into
        /// current FilterBindOperator. </param>
        /// <returns>Returns True if match else false.</returns>
        public bool CompareFilterOperator(Quaretix.InShop.BusinessLayer.BusinessConfig.BindOperator inpBindOperator, bool WithAssign)
        {
            bool Result;
            // The operators must be equal, and the node must have either as many children as the
            // config, or at least its unconditional count but fewer than its full count. Example:
            // config with 5 children, 3 unconditional, matches 3 or 4 children here, or exactly 5.
            if(Result = (inpBindOperator.Operator.CompareTo(Operator) == 0) &&  (
                inpBindOperator.ChildItems.Count == this.ChildItems.Count || (
                	inpBindOperator.UnconditionalChildItemsCount <= this.ChildItems.Count && this.ChildItems.Count < inpBindOperator.ChildItems.Count  
                )))
            {
                foreach (ITreeNode cItm in inpBindOperator.ChildItems)
                {
                    // A constraint missing from this node fails the match only when it is an
                    // AvailableWhereConstraint with no UsageCondition; conditional constraints may
                    // be absent.
                    if (cItm is WhereConstraint)
                    {
                        // pokud je filtr FW nebo INDESC s Undersore, ktery nemohl byt pridan do nabidky dostupnych
                        // omezeni, protoze v te dobe jeste plny nazev kolekce neexistoval, pak povoluju kompatibilitu
                        if (FindWhereValue((WhereConstraint)cItm, WithAssign) == null
                        && cItm is AvailableWhereConstraint
                        && string.IsNullOrEmpty(((AvailableWhereConstraint)cItm).UsageCondition))
                        	return false; // pokud omezeni jeste nebylo v tomto filtru pouzito, *nebude* vyhodnoceno jako kompatibilni
                    }
                    else
                    {
                        // Nested operators must always be found among the direct children.
                        if (FindOperator((BindOperator)cItm, WithAssign) == null)
                            return false;
                    }
                }                
            }
            // The matching children also had their constraint or operator reassigned during this
            // check.
            return Result;
        }

        /// <summary>
        /// Creates the sequence of SqlParams over values of Where constraints
        /// </summary>
        /// <param name="Params">Sequence of parameters</param>
        /// <param name="bindOperator">Current node</param>
        public void CreateParams(List<System.Data.SqlClient.SqlParameter> Params, BindOperator bindOperator)
        {
            System.Data.SqlClient.SqlParameter p = null;
            bool constraintExists;
            // Walks the tree depth-first. A parameter name already in Params is never added again,
            // so the first leaf that uses a given SqlExpression sets its value.
            foreach (IFilter cItm in ChildItems)
            {
                if (cItm is WhereFilterValue)
                {
                    constraintExists = false;
                    WhereFilterValue cWFV = (WhereFilterValue)cItm;
                    foreach (SqlParameter actParam in Params)
                    {
                        if (actParam.ParameterName == cWFV.WhereConstraint.SqlExpression)
                        {
                            constraintExists = true;
                            break;
                        }
                    }

                    if (!constraintExists)
                    {
                        bool showParamInCollection = true;
                        // The cast requires every leaf's WhereConstraint to be an
                        // AvailableWhereConstraint. A leaf with a UsageCondition gets a parameter
                        // only when IsConditionMatch is true.
                        if (!String.IsNullOrEmpty(((AvailableWhereConstraint)cWFV.WhereConstraint).UsageCondition))
                        {

                            if (!cWFV.IsConditionMatch())
                                showParamInCollection = false;
                        }
                        if (showParamInCollection)
                        {
                            // The SqlExpression of the constraint is used as the parameter name.
                            p = new System.Data.SqlClient.SqlParameter(cWFV.WhereConstraint.SqlExpression, ((WhereFilterValue)cItm).Value);
                            Params.Add(p);
                        }
                    }
                }
                else
                {
                    ((FilterBindOperator)cItm).CreateParams(Params, ((FilterBindOperator)cItm).Bindoperator);
                }
            }
        }

        /// <summary>
        /// Transform all nodes into SqlText. Top node of tree.
        /// </summary>
        /// <param name="availConstrs">Available constraints for node.</param>
        /// <param name="useEncryption">This parametr is not in use.</param>
        /// <param name="withFullText">Constraints can be use FreeWord</param>
        /// <returns>Return result SqlText in form of string.</returns>
        public virtual string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool useEncryption, bool withFullText)
        {
            StringBuilder sbText = new StringBuilder();
            if (this.EnumOperator == EnumBindOperator.NotOR)
            {
                // NotOR negates the OR of its children: "(NOT (a OR b))".
                foreach (IFilter cItm in ChildItems)
                {
                    string nestedChild = cItm.ToDynSql(availConstrs, useEncryption, withFullText);
                    if (!String.IsNullOrEmpty(nestedChild))
                    {
                        if (sbText.Length > 0)
                            sbText.Append(" OR ");
                        sbText.Append(nestedChild);
                    }
                }
                return sbText.Length > 0 ? "(NOT (" + sbText.ToString() + "))" : string.Empty;
            }
            if (ChildItems.Count > 0)
            {
                // Children that produce empty text are skipped, so an empty subtree adds neither
                // an operator nor parentheses.
                foreach (IFilter cItm in ChildItems)
                {
                    string nestedChild = cItm.ToDynSql(availConstrs, useEncryption, withFullText);
                    if (!String.IsNullOrEmpty(nestedChild))
                    {
                        // Once the opening "(" is written the length is 1, so the operator is only
                        // put between children. The exception is NOT, which is also written before
                        // the first child, giving for example "( NOT a)".
                        if (sbText.Length == 0)
                            sbText.Append("(");//If it is first Child starts with "("
                        if (
                        (sbText.Length > 1 && nestedChild.Length > 0)
                        || this.EnumOperator == EnumBindOperator.NOT)
                            sbText.Append(" " + EnumOperator + " ");
                        sbText.Append(nestedChild);
                    }
                }
                // A node whose children are all empty returns an empty string, not "()".
                if (sbText.Length > 0)
                    sbText.Append(")");
            }

            return sbText.ToString();
        }

        /// <summary>
        /// Transform all nodes into SqlText. Top node of tree.
        /// </summary>
        /// <param name="availConstrs">Available constraints for node.</param>
        /// <param name="useEncryption">This parametr is not in use.</param>
        /// <returns>Return result SqlText in form of string.</returns>
        public virtual string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool useEncryption)
        {
            return ToDynSql(availConstrs, useEncryption, true);
        }

        /// <summary>
        /// NOT branches add no joins. Each child advances resIndex by the joins it produced (a nested
        /// operator by all of its own), so each later join gets its own index.
        /// </summary>
        public virtual string ToDynSqlJoin(List<AvailableWhereConstraint> availConstrs, bool useEncryption, bool rankNeeded, bool defLangNeeded, ref int resIndex, FulltextOptions options, string searchPhrase)
        {
            if (this.Operator == "NOT")
                return String.Empty;
            StringBuilder sbText = new StringBuilder();
            if (ChildItems.Count > 0)
            {
                foreach (IFilter cItm in ChildItems)
                {
                    string join = cItm.ToDynSqlJoin(availConstrs, useEncryption, rankNeeded, defLangNeeded, ref resIndex, options, searchPhrase);
                    if (!String.IsNullOrEmpty(join))
                    {
                        sbText.Append(join);
                    }
                }
            }
            return sbText.ToString();
        }

        /// <summary>
        /// Transform only specific nodes into SqlText.
        /// </summary>
        /// <param name="availConstrs">Available constraints for node.</param>
        /// <param name="useEncryption">This parametr is not in use.</param>
        /// <param name="indexFrom">Selected index from</param>
        /// <param name="indexTo">Selected index to</param>
        /// <returns>Return result SqlText in form of string.</returns>
        public virtual string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool useEncryption, int indexFrom, int indexTo)
        {
            StringBuilder sbText = new StringBuilder();
            // An invalid or out-of-range index range returns an empty string. A valid range always
            // writes parentheses, even if every child in it is empty.
            if (indexFrom <= indexTo && indexFrom >= 0 && indexTo < ChildItems.Count)
            {
                sbText.Append("(");
                for (int i = indexFrom; i <= indexTo; i++)
                {
                    IFilter cItm = ChildItems[i];
                    string nestedChild = cItm.ToDynSql(availConstrs, useEncryption);
                    if (sbText.Length > 1 && nestedChild.Length > 0)
                        sbText.Append(" " + EnumOperator + " ");
                    sbText.Append(nestedChild);
                }
                sbText.Append(")");
            }
            return sbText.ToString();
        }

        /// <summary>
        /// Build jednoduchy free text param search dotaz tzn. zakladni constrainty pro listy lze sloucit vice polozek najednou
        /// -> vyhodnocoval se bude zrjemne jedim q.indexer. primo na ROW_NUMBER
        /// </summary>
        /// <param name="availConstrs">Dostupne contsraints</param>
        /// <param name="inAllGroup"></param>
        /// <returns></returns>
        public string ParamSearchToDynSql(List<AvailableWhereConstraint> availConstrs, bool inAllGroup)
        {
            bool useEncryption = false;
            AvailableWhereConstraint awc = null;
            // The in-group constraint is preferred when inAllGroup is set; otherwise, or if it is
            // missing, the plain one is used. Without either, no text is built.
            if (inAllGroup)
                awc = availConstrs.Find(IsParamSearchExistsInGroup);
            if (!inAllGroup || awc == null)
                awc = availConstrs.Find(IsParamSearchExists);

            if (awc == null)
                return string.Empty;

            string paramSearchConstraint = awc.SqlExpression;
            // This placeholder in the configured SqlExpression is replaced by each pair condition
            // built below.
            string paramCondConstraintPattern = "{PARAMCOND}";

            StringBuilder sbText = new StringBuilder();
            if (ChildItems.Count > 0)
            {
                //if count of child items is odd number - can be speeded up
                if (ChildItems.Count % 2 == 1)
                {
                    // A single nested operator is unwrapped, and the method recurses into it.
                    if (ChildItems.Count == 1 && ChildItems[0] is FilterBindOperator)
                    {
                        return (ChildItems[0] as FilterBindOperator).ParamSearchToDynSql(availConstrs, inAllGroup);
                    }
                }
                //wrapping the entire where clause by parenthesises
                sbText.Append("(");
                WhereFilterValue cItm1stField;
                WhereFilterValue cItmRestFields;
                string constraintCond;
                string constRow;
                //concatenation of neighbour child items - 2 neighbour items has to be always used together
                for (int i = 0; i < ChildItems.Count - 1; i += 2)
                {
                    //if there is no child item (item 1), it is dummy constraint
                    if ((ChildItems[i] as FilterBindOperator).ChildItems.Count == 0)
                        continue;
                    cItm1stField = (ChildItems[i] as FilterBindOperator).ChildItems[0] as WhereFilterValue;
                    // The second child of the pair is indexed before its count is checked.
                    cItmRestFields = (ChildItems[i + 1] as FilterBindOperator).ChildItems[0] as WhereFilterValue;
                    if (cItm1stField != null && cItmRestFields != null)
                    {
                        //if there is no other field -> it is simple
                        if ((ChildItems[i + 1] as FilterBindOperator).ChildItems.Count == 0)
                            constraintCond = string.Format("{0} AND {1}", cItm1stField.ToDynSql(availConstrs, useEncryption), cItmRestFields.ToDynSql(availConstrs, useEncryption));
                        //otherwise other fields are attached alike other fields are attached in sql with parenthesis ( {0} AND ({0}) OR ({0} OR ({0} OR ... ) )
                        else
                        {
                            // Example: a pair with alternatives b, c gives "a AND (b OR c)", which
                            // is then put into {PARAMCOND}.
                            constraintCond = string.Format("{0} AND ({1}", cItm1stField.ToDynSql(availConstrs, useEncryption), cItmRestFields.ToDynSql(availConstrs, useEncryption));
                            for (int j = 1; j < (ChildItems[i + 1] as FilterBindOperator).ChildItems.Count; j++)
                            {
                                constraintCond += " OR ";
                                constraintCond += ((ChildItems[i + 1] as FilterBindOperator).ChildItems[j]).ToDynSql(availConstrs, useEncryption);
                            }
                            constraintCond += ")";
                        }
                        //adding binded pair of cosntraints ( FW1 AND FW2 ) or ( FW1 AND ( FW2 OR FW3 OR ...) )
                        constRow = paramSearchConstraint.Replace(paramCondConstraintPattern, constraintCond);
                        // sbText already holds "(", so the operator is written only before the
                        // second and later pairs.
                        if (sbText.Length > 1)
                            sbText.Append(" " + EnumOperator + " ");
                        sbText.Append(constRow);
                    }
                }
                sbText.Append(")");
            }
            return sbText.ToString();
        }

        private static bool IsParamSearchExists(AvailableWhereConstraint constraint)
        {
            return constraint.Constraint.ToLower() == "paramsearchexists";
        }

        private static bool IsParamSearchExistsInGroup(AvailableWhereConstraint constraint)
        {
            return constraint.Constraint.ToLower() == "paramsearchexistsingroup";
        }

        /// <summary>
        /// The base node only gathers results from nested operators; it never adds its own leaves,
        /// so leaves are reported only where a subclass overrides this.
        /// </summary>
        internal virtual List<WhereFilterValue> getAllContainsFilters()
        {
            List<WhereFilterValue> allContainsFilters = new List<WhereFilterValue>();
            if (ChildItems.Count > 0)
            {
                foreach (IFilter cItm in ChildItems)
                {
                    if (cItm is FilterBindOperator)
                    {
                        List<WhereFilterValue> contatinsFilters = (cItm as FilterBindOperator).getAllContainsFilters();
                        if (contatinsFilters.Count > 0)
                            allContainsFilters.AddRange(contatinsFilters);
                    }
                }
            }
            return allContainsFilters;
        }

        public virtual string ToText()
        {
            StringBuilder ts = new StringBuilder();
            // Plain text form used for display or comparison, for example "AND(...)"; each child
            // writes its own text.
            ts.Append(Operator + "(");

            foreach (IFilter f in _ChildItems)
            {
                ts.Append(f.ToText());
            }

            ts.Append(")");

            return ts.ToString();
        }

        /// <summary>
        /// Vyhleda aplikaci URL jako podminky filtru
        /// </summary>
        /// <param name="Constraint">Hleda aplikaci URLs.</param>
        /// <returns>Vrati hledanou WhereFilterValue, pokud nenajde, vrati NULL</returns>
        public WhereFilterValue IsAppliedConstr(string Constraint)
        {
            for (int i = 0; i < ChildItems.Count; i++)
            {
                if (ChildItems[i] is WhereFilterValue)
                {
                    // Matches by configured constraint name, ignoring case, and searches the whole
                    // subtree depth-first.
                    if (((WhereFilterValue)ChildItems[i]).ConstraintConfig.Name.ToLower().CompareTo(Constraint.ToLower()) == 0)
                        return ((WhereFilterValue)ChildItems[i]);
                }
                else
                {
                    if (ChildItems[i] is FilterBindOperator)
                    {
                        FilterBindOperator f = ChildItems[i] as FilterBindOperator;
                        WhereFilterValue wfv = f.IsAppliedConstr(Constraint);
                        if (wfv != null)
                            return wfv;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looking for ANY mentioned constraint in all subtree
        /// </summary>
        /// <param name="Constraints">Array of constraint names to look for</param>
        /// <returns>result constraint or null</returns>
        public WhereFilterValue IsAppliedAnyConstrLowercase(string[] Constraints)
        {
            // The names in Constraints must already be lowercase, because only the leaf name is
            // lowered before IndexOf.
            for (int i = 0; i < ChildItems.Count; i++)
            {
                if (ChildItems[i] is WhereFilterValue)
                {
                    WhereFilterValue fv = (WhereFilterValue)ChildItems[i];
                    if (Array.IndexOf(Constraints, fv.ConstraintConfig.Name.ToLower()) != -1)
                        return fv;
                }
                else
                {
                    if (ChildItems[i] is FilterBindOperator)
                    {
                        FilterBindOperator f = ChildItems[i] as FilterBindOperator;
                        WhereFilterValue wfv = f.IsAppliedAnyConstrLowercase(Constraints);
                        if (wfv != null)
                            return wfv;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Vyhleda aplikaci URL jako podminky filtru a porovna ho s predanym operatorem.
        /// </summary>
        /// <param name="Constraint">Hleda aplikaci URLs.</param>
        /// <param name="Operator">Hleda aplikaci zadaneho operatoru.</param>
        /// <returns>Vrati hledanou Constraints, pokud nenajde, vrati NULL</returns>
        public WhereFilterValue IsAppliedConstr(string Constraint, EnumCompareOperator Operator)
        {
            return IsAppliedConstr(Constraint, Operator, false);
        }

        /// <summary>
        /// Vyhleda aplikaci URL jako podminky filtru a porovna ho s predanym operatorem.
        /// </summary>
        /// <param name="Constraint">Hleda aplikaci URLs.</param>
        /// <param name="Operator">Hleda aplikaci zadaneho operatoru.</param>
        ///<param name="inDeep">check in deep to Child items of operatorContains</param>
        /// <returns>Vrati hledanou Constraints, pokud nenajde, vrati NULL</returns>
        public WhereFilterValue IsAppliedConstr(string Constraint, EnumCompareOperator Operator, bool inDeep)
        {
            for (int i = 0; i < ChildItems.Count; i++)
            {
                if (ChildItems[i] is WhereFilterValue)
                {
                    if (((WhereFilterValue)ChildItems[i]).CompareOperator == Operator && 
                        ((WhereFilterValue)ChildItems[i]).ConstraintConfig.Name.ToLower().CompareTo(Constraint.ToLower()) == 0)
                        return ((WhereFilterValue)ChildItems[i]);
                }
                else
                {
                    // Nested operators are searched only when inDeep is true.
                    if (ChildItems[i] is FilterBindOperator & inDeep)
                    {
                        FilterBindOperator f = ChildItems[i] as FilterBindOperator;
                        WhereFilterValue wfv = f.IsAppliedConstr(Constraint, Operator, true);
                        if (wfv != null)
                            return wfv;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Odstraní specifický WhereFilterValue
        /// </summary>
        /// <param name="filterValue">Odstraňovaný WhereFilterValue</param>
        public void RemoveFilterValue(WhereFilterValue filterValue)
        {
            RemoveFilterValue(filterValue, false);
        }

        /// <summary>
        /// Odstraní specifický WhereFilterValue
        /// </summary>
        /// <param name="filterValue">Odstraňovaný WhereFilterValue</param>
        /// <param name="inDeep">True - pokud budou prohledávány i underlayer podřízené indeterminate operator.</param>
        public void RemoveFilterValue(WhereFilterValue filterValue, bool inDeep)
        {
            // Removes the leaf by reference.
            for (int i = 0; i < ChildItems.Count; i++)
            {
                if (ChildItems[i] is WhereFilterValue)
                {
                    if ((WhereFilterValue)ChildItems[i] == filterValue)
                        _ChildItems.Remove(filterValue);
                }
                else if (ChildItems[i] is FilterBindOperator & inDeep)
                {
                    (ChildItems[i] as FilterBindOperator).RemoveFilterValue(filterValue, true);
                }
            }
        }

        /// <summary>
        /// Remove FilterOperator from ChildItems.
        /// </summary>
        /// <param name="op"></param>
        public void RemoveFilterOperator(FilterBindOperator op)
        {
            // Removes only a direct child. The loop stops right after Remove, because continuing
            // to enumerate a list that has been changed would throw.
            foreach (var childItem in _ChildItems)
            {
                if (childItem is FilterBindOperator && childItem == op)
                {
                    _ChildItems.Remove(childItem);
                    break;
                }
            }
        }

        /// <summary>
        /// Příznak, že má Where vyhodnocovat v POC režimu, kdy nemá indexované jen 
        /// jedno pole, ale všechna pole v každém seznamu
        /// </summary>
        public virtual Boolean FullTextSearchInGroup
        {
            get { return _fullTextSearchInGroup; }
            set { _fullTextSearchInGroup = value; }
        }

        internal void RemoveParameter(string paramName)
        {
            if (Parametres != null)
            {
                // Rebuilds the list without the matching entries, using the same name matching as
                // FindParameter. Every entry must be a DictionaryEntry or the cast throws.
                ArrayList tmpAL = new ArrayList();
                for (int i = 0; i < Parametres.Count; i++)
                {
                    DictionaryEntry de = (DictionaryEntry)Parametres[i];
                    if (de.Key.ToString().ToLower() == paramName.ToLower() ||
                        de.Key.ToString().ToLower() == "@" + paramName.ToLower()) continue;
                    tmpAL.Add(de);
                }
                Parametres = tmpAL;
            }
        }

        public delegate void ChangeAttrs(EventArgs Args);
        public event ChangeAttrs OnChangedAttrs;
        public void ServeChildChanges(EventArgs Args)
        {
            if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
        }
    }
}
