/*
 * Keeps an ordered list of Ordering items, at most one per constraint name, and renders them as
 * SQL ordering text, joins or a short text form. Add and Insert subscribe each accepted item, so
 * its changes bubble up through ServeChanges as this set's OnChangedAttrs; Add, Insert and Clear
 * also raise that event directly. ToDynSql and GetJoin pass each item to Ordering and join the
 * results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
    public class OrderingSet
    {
        public OrderingSet Copy()
        {
            // Rebuilding through Add subscribes each new Ordering to the copy's ServeChanges. The
            // copy's own OnChangedAttrs starts with no subscribers, and the new items share
            // Constraint objects with the originals.
            OrderingSet copy = new OrderingSet();
            Ordering order;
            foreach (Ordering curr in _Orderings)
            {
                order = new Ordering(curr.Constraint);
                order.IsDesc = curr.IsDesc;
                copy.Add(order);
            }
            return copy;
        }

        private List<Ordering> _Orderings = new List<Ordering>();

        public Ordering this[int index]
        {
            get
            {
                return _Orderings[index];
            }
        }

        public void Add(Ordering newOrdering)
        {
            if (newOrdering != null)
            {
                for (int i = 0; i < _Orderings.Count; i++)
                {
                    // Duplicates are matched by Constraint.Name, so a second ordering on the same
                    // constraint is ignored even if its IsDesc differs; existing entries with a
                    // null Constraint are skipped in this check.
                    if (_Orderings[i].Constraint != null && _Orderings[i].Constraint.Name == newOrdering.Constraint.Name)
                        return;
                }
                _Orderings.Add(newOrdering);
                newOrdering.OnChangedAttrs += new Ordering.ChangeAttrs(ServeChanges);
                if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
            }
        }


        public void Insert(Ordering newOrdering, int index)
        {
            if (newOrdering != null)
            {
                for (int i = 0; i < _Orderings.Count; i++)
                {
                    if (_Orderings[i].Constraint != null && _Orderings[i].Constraint.Name == newOrdering.Constraint.Name)
                        return;
                }
                
                // List.Insert throws ArgumentOutOfRangeException for an index below zero or above
                // Count. A duplicate found by the check above returns first, leaving the list
                // unchanged and raising no event.
                _Orderings.Insert(index, newOrdering);
                newOrdering.OnChangedAttrs += new Ordering.ChangeAttrs(ServeChanges);
                if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
            }
        }


        public int Count
        {
            get
            {
                return _Orderings.Count;
            }
        }
        #region Events

        public void Clear()
        {
            _Orderings.Clear();
            if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
        }

        /// <summary>
        /// Zkontroluje řazení na shodu s makimální nastavením.
        /// </summary>
        /// <param name="availConstrs">Nejvetsi nastavení.</param>
        /// <returns>Vrati True pokud je to v poradku.</returns>
        public bool CompareToAvalaibleOrdering(List<AvalaibleOrderByConstraint> availConstrs)
        {
            foreach (Ordering order in _Orderings)
            {
                // A single ordering with no matching available constraint fails the whole set; an
                // empty set passes.
                if (order.CompareToAvailOrdering(availConstrs) == null)
                    return false;
            }
            return true;
        }

        public string ToDynSql(List<AvalaibleOrderByConstraint> availConstrs)
        {
            return ToDynSql(availConstrs, true, false);
        }

        public string ToDynSql(List<AvalaibleOrderByConstraint> availConstrs, bool searchRankEnabled, bool useEncryption)
        {
            StringBuilder sbText = new StringBuilder();
            foreach(Ordering order in _Orderings)
            {
                // With searchRankEnabled false, an ordering named SEARCHRANK in any letter case is
                // left out, so Price followed by SearchRank renders only Price's fragment. Commas
                // go only between fragments that are actually emitted.
                if ( searchRankEnabled || order.Constraint.Name.ToUpper() != "SEARCHRANK")
                {
                    if (sbText.Length > 0)
                        sbText.Append(",");
                    sbText.Append(order.ToDynSql(availConstrs, useEncryption));
                }
            }
            return sbText.ToString();
        }

        public string ToText()
        {
            StringBuilder sbText = new StringBuilder();
            foreach (Ordering order in _Orderings)
            {
                if (sbText.Length > 0)
                    sbText.Append(",");
                sbText.Append(order.Constraint.Name);

                // DESC follows the name with no separator, so Price descending followed by Name
                // gives "PriceDESC,Name".
                if (order.IsDesc)
                    sbText.Append("DESC");
            }
            return sbText.ToString();
        }

        #endregion

        public delegate void ChangeAttrs(EventArgs Args);
        public event ChangeAttrs OnChangedAttrs;

        public void ServeChanges(EventArgs Args)
        {
            if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
        }

        internal string GetJoin(List<AvalaibleOrderByConstraint> list)
        {
            bool isSomeJoin = false;
            StringBuilder sbJoins = new StringBuilder();
            foreach (Ordering ordering in _Orderings)
            {
                string aOrderJoin = ordering.GetJoin(list);
                if (!String.IsNullOrEmpty(aOrderJoin))
                {
                    if (sbJoins.Length > 0)
                        sbJoins.Append("\n");
                    sbJoins.Append(aOrderJoin);
                    isSomeJoin = true;
                }
            }
            // isSomeJoin is true exactly when sbJoins has text, so the result is either the
            // non-empty joins separated by newlines or an empty string.
            return isSomeJoin ? sbJoins.ToString() : String.Empty;
        }
    }
}
