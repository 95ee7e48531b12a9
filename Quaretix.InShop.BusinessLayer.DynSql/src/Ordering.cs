/*
 * Turns a chosen sort constraint into ORDER BY SQL. It looks the constraint's name up, ignoring
 * case, in a list of available orderings and emits the matching entries' expressions,
 * comma-separated, with DESC where needed. The same name lookup also serves GetJoin and
 * CompareToAvailOrdering, which return the first match's join text or the entry itself. Setting
 * IsDesc after construction raises OnChangedAttrs so a listener can react, while the constructors
 * set the direction without raising it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using System.Data;

using Quaretix.InShop.Misc.General;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
    public class Ordering
    {
        private ConstraintDef _ConstraintConfig;
        private bool _IsDesc;
        public ConstraintDef Constraint 
        {
            get { return _ConstraintConfig; }
        }

        /// <summary>
        /// A null constraint is rejected at once because every method reads its Name.
        /// </summary>
        public Ordering(ConstraintDef constrConfig)
        {
            if (constrConfig == null) 
                throw new NullReferenceException("Neexistující constraint řazení");

            _ConstraintConfig = constrConfig;
        }

        public Ordering(ConstraintDef constrConfig, bool desc)
        {
            if (constrConfig == null)
                throw new NullReferenceException("Neexistující constraint řazení");

            _ConstraintConfig = constrConfig;
            _IsDesc = desc;
        }

        public bool IsDesc 
        {
            // Only this setter notifies subscribers; assignments to the field inside the class,
            // including in the constructor, stay silent.
            set { _IsDesc = value; if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs()); }
            get { return _IsDesc; }
        }

        public bool CompareToOrdering(OrderByConstraint orderByConstraint)
        {
            // Names match ignoring case but the direction must be equal, so "Price" ascending and
            // "price" descending do not match.
            return orderByConstraint.Constraint.ToLower() == Constraint.Name.ToLower() && orderByConstraint.IsDesc == IsDesc;
        }

        public string ToDynSql(List<AvalaibleOrderByConstraint> availOrdering, bool useEncryption)
        {
            StringBuilder result = new StringBuilder();
            
            // Every matching entry is emitted, not just the first, so duplicate names in
            // availOrdering yield several comma-separated terms.
            foreach (AvalaibleOrderByConstraint avalOrdCons in availOrdering)
            {
                if (avalOrdCons.Constraint.ToLower() == _ConstraintConfig.Name.ToLower())
                {
                    if (result.Length > 0) result.Append(",");

                    bool descPlaced = false;

                    // The encrypted expression may hold a {DESC} marker where the direction
                    // belongs: with IsDesc true, "x{DESC}" becomes "x DESC" and descPlaced stops
                    // the suffix below, while with IsDesc false the marker is simply removed.
                    if (useEncryption && !String.IsNullOrEmpty(avalOrdCons.SqlExpressionEncrypted))
                    {
                        string value = avalOrdCons.SqlExpressionEncrypted;

                        string DESCriptor = string.Empty;
                        if (IsDesc)
                            DESCriptor = " DESC";

                        descPlaced = value.Contains("{DESC}");
                        value = value.Replace("{DESC}", DESCriptor);

                        result.Append(value);
                    }
                    else
                    {
                        // A custom entry with no expression is filled from the app setting
                        // "<Constraint>.SqlExpression" and stored back on the shared entry, so
                        // later calls skip the lookup; a missing setting leaves it empty.
                        if (avalOrdCons.Constraint.ToLower().StartsWith("custom") && String.IsNullOrEmpty(avalOrdCons.SqlExpression))
                            avalOrdCons.SqlExpression = getWebConfigValue(avalOrdCons.Constraint + ".SqlExpression", String.Empty);

                        result.Append(avalOrdCons.SqlExpression);
                    }

                    // This suffix is skipped when the encrypted branch has already replaced
                    // {DESC}.
                    if (IsDesc && !descPlaced) 
                        result.Append(" DESC");
                }
            }

            return result.ToString();
        }

        public static string getWebConfigValue(string name, string defValue)
        {
            object s = System.Web.Configuration.WebConfigurationManager.AppSettings[name];
            if (s != null)
            {
                return s.ToString();
            }
            return defValue;
        }
        
        public string GetJoin(List<AvalaibleOrderByConstraint> availOrdering)
        {
            foreach (AvalaibleOrderByConstraint avalOrdCons in availOrdering)
            {
                if (avalOrdCons.Constraint.ToLower() == _ConstraintConfig.Name.ToLower())
                {
                    // Only the first matching entry's join is returned; no match gives an empty
                    // string.
                    return avalOrdCons.Join;
                }
            }

            return String.Empty;
        }

        public AvalaibleOrderByConstraint CompareToAvailOrdering(List<AvalaibleOrderByConstraint> availOrdering)
        {
            foreach (AvalaibleOrderByConstraint avalOrdCons in availOrdering)
            {
                if (avalOrdCons.Constraint.ToLower() == _ConstraintConfig.Name.ToLower())
                    return avalOrdCons; 
            }

            return null;
        }

        public delegate void ChangeAttrs(EventArgs Args);
        public event ChangeAttrs OnChangedAttrs;       
    }
}
