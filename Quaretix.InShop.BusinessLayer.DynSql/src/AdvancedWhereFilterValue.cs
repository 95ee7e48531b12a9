using System;
using System.Collections.Generic;
using System.Text;

using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
    /// <summary>
    /// Used for advanced search, additional scalar values support
    /// </summary>
    public  class AdvancedWhereFilterValue : WhereFilterValue
    {
        /// <summary>
        /// Additional cosntraints bounded with this one
        /// </summary>
        public List<WhereFilterValue> AdditionalConditions { get; private set; }

        /// <summary>
        /// Constructor for advanced search
        /// </summary>
        /// <param name="constraintDef"></param>
        /// <param name="parent"></param>
        public AdvancedWhereFilterValue(ConstraintDef constraintDef, FilterBindOperator parent)
            :base(constraintDef,parent)
        {
            AdditionalConditions = new List<WhereFilterValue>();
        }

        /// <summary>
        /// Returns a build-in like ToDynSQL function but first replaces @&lt;additional constraint name&gt;
        /// with SQL-safe value
        /// </summary>
        /// <param name="availConstr">Available constraints for given fulltext search operation</param>
        /// <param name="useEncryption">Indicates whether to use encryption</param>
        /// <returns></returns>
        protected override string ToDynSql(AvailableWhereConstraint availConstr, bool useEncryption, bool withFullText)
        {
            string result = base.ToDynSql(availConstr, useEncryption, withFullText);
            // Parameters are replaced after the base SQL is built, so the base output must still
            // hold the @name markers.
            result = this.replaceAdditionalParameters(result);

            return result;
        }

        private string replaceAdditionalParameters(string query) 
        {
            // The query is expected to already contain @ markers for the additional conditions.
            QueryBuilder builder = new QueryBuilder(query, this.ConstraintConfig.Name); // It is assumed that the query already contains '@' char
            foreach (WhereFilterValue condition in AdditionalConditions)
            {
                // Values are written straight into the SQL text without encryption; each condition
                // needs a ConstraintConfig.
                string val = ToSqlValue(condition.Value, condition.ConstraintConfig.ConstraintType, false); // Let's not enable encryption for columns without selected whereAvailableconstraint
                string param = "@" + condition.ConstraintConfig.Name;
                // Each condition replaces its own @name marker; a name that appears nowhere in the
                // query changes nothing.
                builder.Replace(param, val);
            }

            string result = builder.ToString();
            return result;
        }

        protected override string getSqlJoin(AvailableWhereConstraint availConstr)
        {
            string query = base.getSqlJoin(availConstr);
            // Join text gets the same substitution as the WHERE text, so markers can appear in
            // either one.
            query = this.replaceAdditionalParameters(query);
            return query;
        }

        public override string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool useEncryption, bool withFullText) 
        {
            return base.ToDynSql(availConstrs, useEncryption, withFullText);
        }

        /// <summary>
        /// Returns text representation of this filter
        /// </summary>
        /// <returns></returns>
        public override string ToText()
        {
            string retVal = base.ToText();

            StringBuilder strAux = new StringBuilder(retVal);
            
            // The brackets are always added, so a filter with no additional conditions ends in
            // "[]".
            strAux.Append("[");
            foreach (WhereFilterValue additionalCondition in this.AdditionalConditions)
            {
                string addCondAux = additionalCondition.ToText();
                // Conditions are appended one after another with no separator between them.
                strAux.Append(addCondAux);
            }
            strAux.Append("]");

            retVal = strAux.ToString();
            return retVal;
        }

    }

}
