using System;
using System.Collections;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Trida pro logicky operator v Constraintech.
	/// </summary>
    public class InshopSearchTableOperator : InshopSearchTableItem
    {
        /// <summary>
        /// Operator AND nebo OR
        /// </summary>
        public string BindOperator { get; set; }

        /// <summary>
        /// Seznam InshopSearchTableItem, mohou to byt takez Operatory.
        /// </summary>
        public System.Collections.Generic.List<InshopSearchTableItem> Items { get; set; }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="bindOperator">Operator</param>
        public InshopSearchTableOperator(string bindOperator)
        {
            this.BindOperator = bindOperator;
            this.Items = new System.Collections.Generic.List<InshopSearchTableItem>();
        }

        /// <summary>
        /// Overeni, zda dany constraint existuje
        /// </summary>
        /// <param name="constraintName"></param>
        /// <returns></returns>
        public override bool HasConstraint(string constraintName)
        {
            // This checks the operator's own Constraints first, then searches its nested items
            // recursively.
            if (base.HasConstraint(constraintName))
                return true;

            if (this.Items != null)
            {
                foreach (InshopSearchTableItem isi in this.Items)
                {
                    if (isi.HasConstraint(constraintName))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Klonovani.
        /// </summary>
        /// <returns></returns>
        public override InshopSearchTableItem Clone()
        {
            InshopSearchTableOperator newOperator = new InshopSearchTableOperator(this.BindOperator);

            foreach (InshopSearchTableItem isti in this.Items)
            {
                InshopSearchTableItem newItem = isti.Clone();
                newOperator.Items.Add(newItem);
            }
            return newOperator;
        }

        public override InshopSearchTableItem CloneExcept(string constraint, object value)
        {
            InshopSearchTableOperator newOperator = new InshopSearchTableOperator(this.BindOperator);

            foreach (InshopSearchTableItem isti in this.Items)
            {
                InshopSearchTableItem newItem = isti.CloneExcept(constraint, value);
                if (newItem != null)
                    newOperator.Items.Add(newItem);
            }

            // An operator whose children were all removed becomes null, so the caller drops it
            // instead of keeping an empty group.
            if (newOperator.Items.Count > 0)
                return newOperator;
            else
                return null;
        }

        internal InshopSearchTableItem FindConstraint(string constraintName)
        {
            foreach (InshopSearchTableItem item in this.Items)
            {
                if (item.HasConstraint(constraintName))
                {
                    // This descends into nested operators and returns the deepest plain item that
                    // holds the constraint.
                    if (item is InshopSearchTableOperator)
                    {
                        return ((InshopSearchTableOperator)item).FindConstraint(constraintName);
                    }
                    else
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        internal InshopSearchTableItem FindConstraintParent(string constraintName)
        {
            foreach (InshopSearchTableItem item in this.Items)
            {
                if (item.HasConstraint(constraintName))
                {
                    if (item is InshopSearchTableOperator)
                    {
                        return ((InshopSearchTableOperator)item).FindConstraintParent(constraintName);
                    }
                    else
                    {
                        // The result is the innermost operator that directly contains the matching
                        // plain item.
                        return this;
                    }
                }
            }
            return null;
        }

        internal InshopSearchTableItem CloneExcept(string constraint)
        {
            InshopSearchTableOperator newOperator = new InshopSearchTableOperator(this.BindOperator);

            foreach (InshopSearchTableItem item in this.Items)
            {
                bool setClone = true;
                InshopSearchTableItem newItem = null;

                //pokud nemam vyhledati zadny specialni constraint, nebo pokud nemam hledat nejakou specialni
                //hodnotu v danem constraintu, tak klonu celou polozku. pokud hledam specialni constraint nebo
                // specialni hodnotu, tak budu stejne klonovat celou polozku, ale musim pak projit
                // vsechny jeji vkladane polozky, zda nemohu nektera nechat nakopirovat
                if (!string.IsNullOrEmpty(constraint))
                {
                    if (item.HasConstraint(constraint))
                    {
                        if (item is InshopSearchTableOperator)
                        {
                            newItem = ((InshopSearchTableOperator)item).CloneExcept(constraint);
                            // A nested operator is kept only if something remains in it after the
                            // constraint is removed.
                            if (newItem == null ||
                                ((InshopSearchTableOperator)newItem).Items.Count == 0)
                                setClone = false;
                        }
                        else
                            setClone = false;
                    }
                }

                if (setClone)
                {
                    if (newItem == null)
                        newItem = item.Clone();

                    newOperator.Items.Add(newItem);
                }
            }

            if (newOperator.Items.Count == 0)
                newOperator = null;

            return newOperator;
        }
    }

	/// <summary>
	/// Trida reprezentujici jeden zaznam constain - phr z Tabulky.
	/// </summary>
	public class InshopSearchTableItem
    {
        private System.Collections.ArrayList constraints;
        private System.Collections.ArrayList phrases;

        private int intOperator;

        /// <summary>
        /// Konstruktor aby kompilator nemusel automaticky generovat
        /// </summary>
        protected InshopSearchTableItem()
        {
        }

        public ArrayList Constraints
        {
            get
            {
                return constraints;
            }
        }

        public ArrayList Phrases
        {
            get
            {
                return phrases;
            }
        }

        /// <summary>
        /// Metoda AND - OR
        /// </summary>
        public int Operator
        {
            get
            {
                return intOperator;
            }
            set
            {
                intOperator = value;
            }
        }

        /// <summary>
        /// Konstruktor, kterymu podstrckujeme constrainty a podminky pro tento constraint.Jednotlive podminky jsou ORovany.
        /// </summary>
        /// <param name="arrConstr"></param>
        /// <param name="arrPhr"></param>
        /// <param name="intOprtr"></param>
        public InshopSearchTableItem(ArrayList arrConstr, ArrayList arrPhr, int intOprtr)
        {
            constraints = arrConstr;
            phrases = arrPhr;
            intOperator = intOprtr;
        }

        /// <summary>
        /// The comparison ignores case. A null constraintName throws.
        /// </summary>
        public virtual bool HasConstraint(string constraintName)
        {
            if (Constraints != null)
            {
                foreach (string constraint in Constraints)
                {
                    if (constraint.ToLower() == constraintName.ToLower())
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Naklonuje danou trideu jako novy objekt.
        /// </summary>
        /// <returns>novy InshopSearchTableItem</returns>
        public virtual InshopSearchTableItem Clone()
        {
            // This is a shallow clone: the Constraints and Phrases lists are shared with the
            // original.
            InshopSearchTableItem newItem = new InshopSearchTableItem(this.Constraints, this.Phrases, this.Operator);

            return newItem;
        }

        /// <summary>
        /// Overeni, zda se v tabulce nachazi zadana phr constraintu.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool HasValue(object value)
        {
            foreach (object phrase in Phrases)
            {
                if (value != null && phrase != null && (phrase.Equals(value) || phrase.ToString() == value.ToString()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Vraci Item, ktery obsahuje Constraint a Phrazi.
        /// </summary>
        /// <returns></returns>
        public virtual InshopSearchTableItem CloneExcept(string constraint, object value)
        {
            // The Phrases list is copied, so the Clear and AddRange below leave the original
            // item's phrases unchanged.
            InshopSearchTableItem newItem = new InshopSearchTableItem(this.Constraints, new ArrayList(this.Phrases), this.Operator);

            bool retNull = false;
            if (newItem.HasConstraint(constraint))
            {
                System.Collections.Generic.List<object> lst = new System.Collections.Generic.List<object>();
                foreach (object phrase in this.Phrases)
                {
                    // Phrases match by Equals or by equal text. A null value throws here.
                    if (phrase != null && (phrase.Equals(value) || phrase.ToString() == value.ToString()))
                    {
                        if (this.Phrases.Count == 1)
                            retNull = true;
                    }
                    else
                        lst.Add(phrase);
                }

                // When only a lone "OR" or "AND" connector remains, there is no real phrase left,
                // so the item is dropped.
                if (lst.Count > 1 || (lst.Count == 1 && lst[0].ToString() != "OR" && lst[0].ToString() != "AND"))
                {
                    newItem.Phrases.Clear();
                    newItem.Phrases.AddRange(lst);
                }
                else
                    retNull = true;
            }

            if (!retNull)
                return newItem;
            else
                return null;
        }
    }

	/// <summary>
	/// Trida reprezentujici celou tabulku - vlastne je to ArrayList s overloadem pro operator [] a dalsimi funkcemi navigujicimi mezi zaznamy v Tabulce constraintu.
	/// </summary>
	public class InshopSearchTable : IEnumerable
	{
        private ArrayList list = new ArrayList();

        /// <summary>
        /// Test na constrainty
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return (this.list.Count == 0);
            }
        }

        /// <summary>
        /// Pridani prvku do tabulcky
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int Add(InshopSearchTableItem item)
        {
            return list.Add(item);
        }

        public InshopSearchTableItem this[int index]
        {
            get
            {
                return (InshopSearchTableItem) list[index];
            }
            set
            {
                list[index] = value;
            }
        }

        /// <summary>
        /// clone == clonExcept(null)
        /// </summary>
        /// <returns></returns>
        public InshopSearchTable Clone()
        {
            return CloneExcept(null);
        }

        /// <summary>
        /// Metoda, ktera klonuje tabulku, ale bez zadaneho constrainu.
        /// </summary>
        /// <param name="constraint">Constrain, ktery hledal.</param>
        /// <returns></returns>
        public InshopSearchTable CloneExcept(string constraint)
        {
            InshopSearchTable table = new InshopSearchTable();

            // Plain items that hold the constraint are dropped whole. Operators are rebuilt
            // without it, and dropped if they end up empty.
            foreach (InshopSearchTableItem item in this)
            {
                bool setClone = true;
                InshopSearchTableItem newItem = null;

                //pokud nemam vyhledati zadny specialni constraint, nebo pokud nemam hledat nejakou specialni
                //hodnotu v danem constraintu, tak klonu celou polozku. pokud hledam specialni constraint nebo
                // specialni hodnotu, tak budu stejne klonovat celou polozku, ale musim pak projit
                // vsechny jeji vkladane polozky, zda nemohu nektera nechat nakopirovat
                if (!string.IsNullOrEmpty(constraint))
                {
                    if (item.HasConstraint(constraint))
                    {
                        if (item is InshopSearchTableOperator)
                        {
                            newItem = ((InshopSearchTableOperator)item).CloneExcept(constraint);
                            if (newItem == null)
                                setClone = false;
                        }
                        else
                            setClone = false;
                    }
                }

                if (setClone)
                {
                    if (newItem == null)
                        newItem = item.Clone();

                    table.Add(newItem);
                }
            }
            return table;
        }

        /// <summary>
        /// Metoda, ktera vraci klon pro danou new Constraint TAble, ktera nema v ce phr s hodnotou value pro constraint constraint
        /// </summary>
        /// <param name="constraint"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public InshopSearchTable CloneExcept(string constraint, object value)
        {
            InshopSearchTable table = new InshopSearchTable();

            foreach (InshopSearchTableItem item in this)
            {
                bool setClone = true;

                InshopSearchTableItem newItem = item.CloneExcept(constraint, value);

                setClone = (newItem!=null);

                if (setClone)
                {
                    table.Add(newItem);
                }
            }
            return table;
        }

        /// <summary>
        /// Implementace interfacu IEnumerable
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable) list).GetEnumerator();
        }

        /// <summary>
        /// Metoda na cteni tabulky constraintu, ktera - pokud existuje ve vyhledavaci tabulce constraint propertyid s value hodnotou - tuto hodnotu vynecha a nasklonuje zvysek
        /// pouzivame pri akt. kategorii, kdy jiz klicujeme danym propertyid, tak nepotrebujeme
        /// </summary>
        /// <param name="propertyid"></param>
        /// <param name="constraintValue"></param>
        /// <returns></returns>
        public InshopSearchTable CloneExceptParam(int propertyid, string constraintValue)
        {
            InshopSearchTable newConstrTable = new InshopSearchTable();

            // The table is read as pairs: a propertyid item, then its value item. A trailing odd
            // item is skipped, and pairs whose first item has no propertyid are dropped.
            for (int idx = 0; idx < list.Count - 1; idx += 2)
            {
                InshopSearchTableItem item1 = this[idx];
                InshopSearchTableItem item2 = this[idx + 1];

                if (item1.HasConstraint("propertyid"))
                {
                    InshopSearchTableItem newIsti1 = new InshopSearchTableItem(item1.Constraints, item1.Phrases, item1.Operator);
                    InshopSearchTableItem newIsti2 = null;

                    // HasValue compares by Equals or by text, so an int propertyid matches a
                    // phrase written as a string.
                    if (item1.HasValue(propertyid))
                    {
                        if (item2.HasValue(constraintValue))
                        {
                            System.Collections.ArrayList tmpList = new System.Collections.ArrayList();

                            foreach (object ph in item2.Phrases)
                            {
                                if (!ph.ToString().Equals(constraintValue))
                                    tmpList.Add(ph); 
                            }

                            // A value item reduced to a lone AND or OR connector is dropped, and
                            // its propertyid item is dropped with it.
                            if(tmpList.Count > 1 || (tmpList.Count == 1 && tmpList[0].ToString() != "AND" && tmpList[0].ToString() != "OR"))
                                newIsti2=new InshopSearchTableItem(item2.Constraints, tmpList, item2.Operator);
                        }
                        else
                            newIsti2 = new InshopSearchTableItem(item2.Constraints, item2.Phrases, item2.Operator);

                        if (newIsti2 != null)
                        {
                            newConstrTable.Add(newIsti1);
                            newConstrTable.Add(newIsti2);
                        }
                    }
                    else
                    {
                        newConstrTable.Add(newIsti1);
                        newIsti2 = new InshopSearchTableItem(item2.Constraints, item2.Phrases, item2.Operator);
                        newConstrTable.Add(newIsti2);
                    }
                }
            }

            return newConstrTable;
        }

        /// <summary>
        /// Overeni, zda dany constraint existuje
        /// </summary>
        /// <param name="constraintName"></param>
        /// <returns></returns>
        public bool HasConstraint(string constraintName)
        {
            foreach (InshopSearchTableItem item in this)
            {
                if (item.HasConstraint(constraintName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Metoda, ktera vraci Dany Prvek InshopSearchTableItem (ktery je hledany v jeho constraintech)
        /// </summary>
        /// <param name="constraintName">nazev constraintu</param>
        /// <returns></returns>
        public InshopSearchTableItem FindConstraint(string constraintName)
        {
            foreach (InshopSearchTableItem item in this)
            {
                if (item.HasConstraint(constraintName))
                {
                    if (item is InshopSearchTableOperator)
                    {
                        InshopSearchTableOperator operatorItem = ((InshopSearchTableOperator)item);
                        return operatorItem.FindConstraint(constraintName);
                    }
                    else
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// vraci rodice daneho constrainitu, ktery hledame
        /// </summary>
        /// <param name="constraintName"></param>
        /// <returns></returns>
        public InshopSearchTableItem FindConstraintParent(string constraintName)
        {
            foreach (InshopSearchTableItem item in this)
            {
                // Only top-level operators are searched. A matching plain item at the top level
                // gives null, because it has no parent.
                if (item is InshopSearchTableOperator)
                {
                    if (item.HasConstraint(constraintName))
                    {
                        InshopSearchTableOperator operatorItem = ((InshopSearchTableOperator)item);
                        return operatorItem.FindConstraintParent(constraintName);
                    }
                }
            }
            return null;
        }
	}
}
