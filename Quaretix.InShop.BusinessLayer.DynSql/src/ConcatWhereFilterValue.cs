/*
 * Builds a WHERE condition that searches several text columns as if they were one string. The
 * constructor keeps the column definitions and rejects any column that is not text. ToDynSql pairs
 * each definition with its available constraint and wraps each column's SQL expression in ISNULL.
 * It joins the expressions with a space and passes the result to ToDynSqlEx, using the first
 * column's constraint and type. MatchesAvailConstraints tells whether every column in the
 * concatenation has an available constraint.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.BusinessLayer.BusinessConfig;
using System.Text;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
    /// <summary>
    /// Used for concatenation of more fields options
    /// </summary>
    public class ConcatWhereFilterValue : WhereFilterValue
    {
        private ConstraintDef[] _ConcatConstraintConfigs;
        /// <summary>
        /// array of constraints for search of concatenated fields
        /// </summary>
        public ConstraintDef[] ConcatConstraintConfigs { get { return _ConcatConstraintConfigs; } }

        /// <summary>
        /// Constructor for advanced search
        /// </summary>
        /// <param name="constraints"></param>
        /// <param name="Parent"></param>
        public ConcatWhereFilterValue(ConstraintDef[] constraints, FilterBindOperator Parent)
            :base(null, Parent)
        {

            // The array is stored before validation, and the base gets a null definition, so the
            // concatenated columns exist only here.
            _ConcatConstraintConfigs = constraints;

            // support concatenation of text fields only
            foreach (ConstraintDef aConstrDef in constraints)
            {
                // Validation stops at the first non-text definition and throws, so the object is
                // never constructed.
                if (!aConstrDef.IsTextConstraint())
                {
                    throw new NotSupportedException("Only text fields concatenation enabled!");
                }
            }
        }

        /// <summary>
        /// Returns string representation of this filter
        /// </summary>
        /// <returns></returns>
        public override string ToText()
        {
            StringBuilder str = new StringBuilder();
            str.Append("(");
            // Names are joined with "+" but no leading one; for columns Name and Code this gives
            // "(Name+Code <Operator> <Value>)".
            bool first = true;
            foreach (ConstraintDef aConstrDef in _ConcatConstraintConfigs)
            {
                if(!first)
                    str.Append("+");
                str.Append(aConstrDef.Name);
                first = false;

            }
            str.Append(" " + Operator + " ");
            str.Append(Value + ")");
            return str.ToString();
        }

        /// <summary>
        /// enables searching on constrained fields
        /// </summary>
        /// <param name="availConstrs"></param>
        /// <param name="useEncryption"></param>
        /// <returns></returns>
        public override string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool useEncryption, bool withFullText) 
        {
            List<Tuple<AvailableWhereConstraint, ConstraintDef>> availConstrsForConcatenation = selectAvailableWhereConstraints(availConstrs);

            string fields = "";
            bool wasEncrypted = false;
            // The whole expression uses the first column's type; an empty array throws
            // IndexOutOfRangeException here.
            string concatStrType = _ConcatConstraintConfigs[0].ConstraintType;
            string format = String.Empty;
            bool ranknotneeded = false;


            foreach (Tuple<AvailableWhereConstraint, ConstraintDef> availConstrPair in availConstrsForConcatenation)
            {
                // wasEncrypted is set again for each column through the out parameter, so the
                // check below sees only the current column.
                string sqlExpr = getSqlExpression(availConstrPair.Item1, useEncryption, out wasEncrypted);
                if (availConstrPair.Item2.IsLongText())
                {
                    // Long text is converted to nvarchar(4000) before being joined, so longer
                    // values are cut at 4000 characters.
                    sqlExpr = "convert(nvarchar(4000), " + sqlExpr + ")";
                }
                if (wasEncrypted) throw new NotImplementedException("Concatenation of encrypted fields not supported");

                // No separator goes before the first column; columns A and B become "ISNULL(A,
                // '')+' '+ISNULL(B, '')". Without ISNULL, one NULL column would make the whole sum
                // NULL.
                if (!String.IsNullOrEmpty(fields)) fields += "+' '+";
                fields += "ISNULL(" + sqlExpr + ", '')";
            }

            bool LangNeeded = true;

            // The first pair's available constraint stands for the whole concatenation.
            return ToDynSqlEx(availConstrsForConcatenation[0].Item1, fields, concatStrType, format, useEncryption, false, withFullText, ranknotneeded, LangNeeded);
        }

        private List<Tuple<AvailableWhereConstraint, ConstraintDef>> selectAvailableWhereConstraints(List<AvailableWhereConstraint> availConstrs) 
        {
            List<Tuple<AvailableWhereConstraint, ConstraintDef>> availConstrsForConcatenation = new List<Tuple<AvailableWhereConstraint, ConstraintDef>>();

            foreach (ConstraintDef aConstr in _ConcatConstraintConfigs)
            {
                // GetAvailConstraint can return null, as the check in MatchesAvailConstraints
                // shows. The pair is still added, in the same order as the definitions.
                AvailableWhereConstraint availConstr = GetAvailConstraint(availConstrs, aConstr);
                availConstrsForConcatenation.Add(new Tuple<AvailableWhereConstraint, ConstraintDef>(availConstr, aConstr));
            }

            return availConstrsForConcatenation;
        }


        /// <summary>
        /// Returns wheter current filter matches given list of available where constraints
        /// </summary>
        /// <param name="availConstrs"></param>
        /// <returns></returns>
        public override bool MatchesAvailConstraints(List<AvailableWhereConstraint> availConstrs)
        {
            foreach (ConstraintDef aConstr in _ConcatConstraintConfigs)
            {
                AvailableWhereConstraint availConstr = GetAvailConstraint(availConstrs, aConstr);
                // The search stops at the first column that has no available constraint.
                if (availConstr == null) return false; // At least one constraint in concatenation field not found - not match
            }

            return true;
        }
    }

}
