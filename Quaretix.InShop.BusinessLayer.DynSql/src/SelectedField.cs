/*
 * Holds the fields chosen for a dynamic SELECT and renders them as "expression AS name" lists.
 * Each SelectedField finds its entry by constraint name in a list of available fields and copies
 * that entry's expression and field name onto itself. It may also record the entry's join in the
 * FilterRoot, once per constraint. AdvancedSelectedField fills @-parameters in the expression and
 * join from extra filter values through QueryBuilder, and it adds those values to its hash key.
 * SelectedFields keeps the ordered collection, merges duplicates on Add, forwards each member's
 * OnChangedAttrs through ServeChanges and builds the comma-joined SQL, text and hash key.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quaretix.InShop.Misc.General;
using Quaretix.InShop.BusinessLayer.BusinessConfig;


namespace Quaretix.InShop.BusinessLayer.DynSql
{
    [Serializable]
    public class SelectedField : SelectField
    {
        public delegate void ChangeAttrs(EventArgs Args);
        public event ChangeAttrs OnChangedAttrs;

        private ConstraintDef _ConstraintDef;

        public ConstraintDef ConstraintDef
        {
            get { return _ConstraintDef; }
        }

        public SelectedField(ConstraintDef constr)
        {
            _ConstraintDef = constr;
        }

        /// <summary>
        /// Finds the available field whose constraint name equals this field's, ignoring case; null
        /// means the field is not offered.
        /// </summary>
        public AvalaibleSelectField CompareToAvailSelectedFields(List<AvalaibleSelectField> availSelectedFields)
        {
            foreach(AvalaibleSelectField selectField in availSelectedFields)
                if (selectField.ConstraintName.ToLower().CompareTo(_ConstraintDef.Name.ToLower()) == 0)
                    return selectField;

            return null;
        }

        /// <summary>
        /// Every element must be an AvalaibleSelectField, because foreach casts each one and throws
        /// InvalidCastException otherwise.
        /// </summary>
        public AvalaibleSelectField CompareToAvailSelectedFields(List<SelectField> availSelectedFields)
        {
            foreach (AvalaibleSelectField selectField in availSelectedFields)
                if (selectField.ConstraintName.ToLower().CompareTo(_ConstraintDef.Name.ToLower()) == 0)
                    return selectField;

            return null;
        }

        /// <summary>
        /// Unlike the lookup methods, this compares names with case. As a side effect, this field's
        /// SqlExpression (after the getSqlExpression hook) and SqlFieldName are overwritten with
        /// the matched entry's values. No match returns an empty string and leaves them unchanged.
        /// </summary>
        public string ToDynSql(List<AvalaibleSelectField> avaiFields, FilterRoot filterRoot)
        {
            StringBuilder result = new StringBuilder();

            foreach (AvalaibleSelectField avaiSelectField in avaiFields)
            {
                if (avaiSelectField.ConstraintName == _ConstraintDef.Name)
                {
                    this.SqlExpression = getSqlExpression(avaiSelectField.SqlExpression);
                    this.SqlFieldName = avaiSelectField.SqlFieldName;

                    if (result.Length > 0) result.Append(",");

                    result.Append(this.SqlExpression);
                    result.Append(" AS " + avaiSelectField.SqlFieldName);
                    
                    if (!String.IsNullOrEmpty(avaiSelectField.SqlJoin) && filterRoot != null)
                    {
                        // Only WhereJoins is tested, so the list and its case-insensitive index
                        // are expected to exist together; both are created on first use.
                        if (filterRoot.WhereJoins == null)
                        {
                            filterRoot.WhereJoins = new List<string>();
                            filterRoot.WhereJoinsTable = new Dictionary<string, int>(StringComparer.CurrentCultureIgnoreCase);
                        }
                        // The index records which constraint names have already added a join, so a
                        // later field with the same name adds nothing.
                        if (!filterRoot.WhereJoinsTable.ContainsKey(avaiSelectField.ConstraintName))
                        {
                            string value = getSqlJoin(avaiSelectField.SqlJoin);
                            filterRoot.WhereJoins.Add(value);
                            filterRoot.WhereJoinsTable.Add(avaiSelectField.ConstraintName, 1);
                        }
                    }
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Hooks applied to the raw join and expression before use; the base returns them
        /// unchanged, and AdvancedSelectedField substitutes its parameters.
        /// </summary>
        protected virtual string getSqlJoin(string sqlJoin) 
        {
            return sqlJoin;
        }

        protected virtual string getSqlExpression(string sqlExpression) 
        {
            return sqlExpression;
        }

        /// <summary>
        /// Same case-sensitive rendering, but without hooks or join handling; elements must be
        /// AvalaibleSelectField, since foreach casts each one.
        /// </summary>
        public string ToDynSql(List<SelectField> avaiFields)
        {
            StringBuilder result = new StringBuilder();

            foreach (AvalaibleSelectField avaiSelectField in avaiFields)
            {
                if (avaiSelectField.ConstraintName == _ConstraintDef.Name)
                {
                    this.SqlExpression = avaiSelectField.SqlExpression;
                    this.SqlFieldName = avaiSelectField.SqlFieldName;

                    if (result.Length > 0) result.Append(",");
                    result.Append(avaiSelectField.SqlExpression);
                    result.Append(" AS " + avaiSelectField.SqlFieldName);
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// The key is the constraint name alone, so two plain fields on one constraint share a key.
        /// </summary>
        public virtual string GetHashKey()
        {
            return this.ConstraintDef.Name;
        }
    }

    [Serializable]
    public class AdvancedSelectedField : SelectedField
    {
        /// <summary>
        /// Values substituted into the expression and join; the list reference is kept as given.
        /// </summary>
        public List<WhereFilterValue> AdditionalConditions { get; private set; }

        public AdvancedSelectedField(ConstraintDef constr, 
                                     List<WhereFilterValue> addConditions):base(constr)
        {
            this.AdditionalConditions = addConditions;
        }

        protected override string getSqlJoin(string sqlJoin)
        {
            return replaceAdditionalParameters(sqlJoin);
        }

        protected override string getSqlExpression(string sqlExpression)
        {
            return replaceAdditionalParameters(sqlExpression);
        }

        private string replaceAdditionalParameters(string query)
        {
            QueryBuilder queryBuilder = new QueryBuilder(query, base.ConstraintName);
            string dynSql = String.Empty;

            foreach (WhereFilterValue whereFilterValue in this.AdditionalConditions)
            {
                string sqlValue = WhereFilterValue.ToSqlValue(whereFilterValue.Value, whereFilterValue.ConstraintConfig.ConstraintType, false);
                string parMsk = "@" + whereFilterValue.ConstraintConfig.Name;

                queryBuilder.Replace(parMsk, sqlValue);
            }

            dynSql = queryBuilder.ToString();

            return dynSql;
        }

        /// <summary>
        /// Appends the conditions' keys in list order inside brackets, e.g. "Price[a,b]" for
        /// condition keys a and b, or "Price[]" with none, so fields that differ only in their
        /// conditions get different keys.
        /// </summary>
        public override string GetHashKey()
        {
            string hashKey = base.GetHashKey();
            string additionalConditionsHashKey = string.Empty;

            foreach (WhereFilterValue whereFilterValue in AdditionalConditions)
            {
                if (!string.IsNullOrEmpty(additionalConditionsHashKey))
                    additionalConditionsHashKey = additionalConditionsHashKey + ",";

                additionalConditionsHashKey = additionalConditionsHashKey + whereFilterValue.GetHashKey();
            }

            hashKey = hashKey + "[";
            hashKey = hashKey + additionalConditionsHashKey;
            hashKey = hashKey + "]";

            return hashKey;
        }
    }

    /// <summary>
    /// Urcuje poradi a obsah fieldu ve vracene tabulce
    /// </summary>
    [Serializable]
    public class SelectedFields
    {
        public SelectedField this[int index]
        {
            get { return _SelectedFields[index]; }
        }

        public bool UseInCountQuery { get; set; }

        /// <summary>
        /// Each copy is rebuilt from its ConstraintDef. An advanced copy shares the same
        /// AdditionalConditions list object, so changing that list affects both collections.
        /// Subscribers of this collection's OnChangedAttrs are not carried over.
        /// </summary>
        public SelectedFields Copy() 
        { 
            SelectedFields result = new SelectedFields();

            // Each copy keeps its field's kind and extra conditions and reports changes to the new
            // collection.
            foreach (SelectedField field in this._SelectedFields)
            {
                SelectedField copy = field is AdvancedSelectedField
                    ? new AdvancedSelectedField(field.ConstraintDef, ((AdvancedSelectedField)field).AdditionalConditions)
                    : new SelectedField(field.ConstraintDef);
                copy.OnChangedAttrs += new SelectedField.ChangeAttrs(result.ServeChanges);
                result._SelectedFields.Add(copy);
            }

            result.UseInCountQuery = this.UseInCountQuery;

            return result;
        }

        /// <summary>
        /// Joins each field's SQL in collection order; the same filterRoot is handed to every
        /// field, so joins accumulate there.
        /// </summary>
        public string ToDynSql(List<AvalaibleSelectField> availConstrs, FilterRoot filterRoot)
        {
            StringBuilder result = new StringBuilder();

            foreach (SelectedField selectedField in _SelectedFields)
            {
                if (result.Length > 0) result.Append(",");
                result.Append(selectedField.ToDynSql(availConstrs, filterRoot)); 
            }

            return result.ToString();
        }

        public string ToDynSql(List<SelectField> availConstrs)
        {
            StringBuilder result = new StringBuilder();

            foreach (SelectedField selectedField in _SelectedFields)
            {
                if (result.Length > 0) result.Append(",");
                result.Append(selectedField.ToDynSql(availConstrs));
            }

            return result.ToString();
        }
      
        private List<SelectedField> _SelectedFields = new List<SelectedField>();
        public delegate void ChangeAttrs(EventArgs Args);

        public SelectedFields() { }

        public string ToText()
        {
            StringBuilder result = new StringBuilder();

            foreach (SelectedField selectedField in _SelectedFields)
            {
                if (result.Length > 0) result.Append(",");
                result.Append(selectedField.ConstraintDef.Name);
            }

            return result.ToString();
        }

        /// <summary>
        /// A field whose constraint name matches, ignoring case, is returned instead of adding a
        /// duplicate, and then no change event is raised; the match may be an
        /// AdvancedSelectedField.
        /// </summary>
        public SelectedField Add(ConstraintDef Constr)
        {
            SelectedField res = new SelectedField(Constr);

            for (int i = 0; i < this.Count ; i++)
            {
                if(this[i].ConstraintDef.Name.Equals(Constr.Name, StringComparison.OrdinalIgnoreCase))
                    return this[i];
            }

            _SelectedFields.Add(res);
            res.OnChangedAttrs += new SelectedField.ChangeAttrs(ServeChanges);
            
            if (OnChangedAttrs != null)
                OnChangedAttrs(new EventArgs());

            return res;
        }

        /// <summary>
        /// Only an existing AdvancedSelectedField with the same name is reused, and it keeps its
        /// own conditions, so addConditions is then ignored. A plain field of that name does not
        /// block adding an advanced one beside it.
        /// </summary>
        public AdvancedSelectedField Add(ConstraintDef Constr, List<WhereFilterValue> addConditions)
        {
            AdvancedSelectedField res = new AdvancedSelectedField(Constr, addConditions);

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].ConstraintDef.Name.Equals(Constr.Name, StringComparison.OrdinalIgnoreCase) && this[i] is AdvancedSelectedField)
                    return this[i] as AdvancedSelectedField;
            }

            _SelectedFields.Add(res);
            res.OnChangedAttrs += new SelectedField.ChangeAttrs(ServeChanges);

            if (OnChangedAttrs != null)
                OnChangedAttrs(new EventArgs());

            return res;
        }

        public int Count 
        {
            get { return _SelectedFields.Count; }
        }

        /// <summary>
        /// Raises the change event even when the collection was already empty.
        /// </summary>
        public void Clear()
        {
            _SelectedFields.Clear();
            if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());           
        }

        public event ChangeAttrs OnChangedAttrs;
        /// <summary>
        /// Forwards any member's change as a collection change with fresh EventArgs.
        /// </summary>
        public void ServeChanges(EventArgs Args)
        {
            if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());  
        }

        // overuje zda polozky SelectuField obsahuje konstraint z available constraintu
        public bool CompareToAvailableSelectFields(List<AvalaibleSelectField> availSelectedFields)
        {
            // Returns false at the first field with no available entry; an empty collection yields
            // true.
            foreach (SelectedField selecteField in _SelectedFields)
                if (selecteField.CompareToAvailSelectedFields(availSelectedFields) == null)
                    return false;

            return true;
        }

        public bool CompareToAvailableSelectFields(List<SelectField> availSelectedFields)
        {
            foreach (SelectedField selectField in _SelectedFields)
                if (selectField.CompareToAvailSelectedFields(availSelectedFields) == null)
                    return false;

            return true;
        }

        /// <summary>
        /// Comma-joins member keys in collection order, so the same fields in another order give a
        /// different key; an empty collection gives an empty string.
        /// </summary>
        public virtual string GetHashKey()
        {
            if (_SelectedFields == null || _SelectedFields.Count == 0)
                return string.Empty;

            System.Text.StringBuilder hashKey = new StringBuilder();

            for (int i = 0; i < _SelectedFields.Count; i++)
            {
                SelectedField selectField = _SelectedFields[i];
                hashKey.Append(selectField.GetHashKey());
                if (i < _SelectedFields.Count - 1)
                    hashKey.Append(",");
            }
            return hashKey.ToString();
        }
    }
}
