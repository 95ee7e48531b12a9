/*
 * Holds the entries of a select list. InshopSelectTable is an ArrayList whose Add and Insert
 * overloads wrap the given name and value in an InshopSelectTableItem, so its typed indexer can
 * cast elements back. GetIndex finds the first entry by name or by value, ignoring case, and
 * returns -1 when nothing matches. SelIndex, Mode and ListStyle are stored beside the list and are
 * not updated by any list method.
 */
using System;
using System.Collections;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Trida reprezentujici jednu polozku v tabulce pro <select>
	/// </summary>
	public class InshopSelectTableItem
	{
		/// <summary>
		/// Name has a setter, but value can only be set through a constructor.
		/// </summary>
		private object name;
		private object value;

        public object Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public object Value
        {
            get
            {
                return value;
            }
        }

        private bool isselected = false;
        public bool IsSelected
        {
            get
            {
                return isselected;
            }

            set
            {
                isselected = value;
            }
        }

        /// <summary>
        /// Stays int.MinValue unless the four-argument constructor or the setter supplies a count.
        /// </summary>
        private int itemsCount = int.MinValue;
        public int ItemsCount
        {
            get
            {
                return itemsCount;
            }

            set
            {
                itemsCount = value;
            }
        }

        public InshopSelectTableItem(object objName, object objValue)
        {
            name = objName;
            value = objValue;
            isselected = false;
        }

        public InshopSelectTableItem(object objName, object objValue, bool bitSelected)
        {
            name = objName;
            value = objValue;            
            isselected = bitSelected;
        }

        public InshopSelectTableItem(object objName, object objValue, int itemsCount, bool bitSelected)
        {
            name = objName;
            value = objValue;
            isselected = bitSelected;
            this.itemsCount = itemsCount;
        }

    }	

	/// <summary>
	/// Trida reprezentujici tabulku pro <select> - vlastne je to ArrayList s overloadovanymi funkcemi.
	/// V podstate se chova stejne jako klasicky ArrayList.
	/// </summary>
	public class InshopSelectTable:ArrayList
	{
		private int _SelIndex;

        /// <summary>
        /// The single object is used as both name and value, so Add("x") stores an item whose Name
        /// and Value are both "x".
        /// </summary>
        public override int Add(object value)
        {
            return base.Add((object)new InshopSelectTableItem(value, value));
        }

        public int Add(object name, object value)
        {
            return base.Add((object)new InshopSelectTableItem(name, value));
        }

        public int Add(object value, bool selected)
        {
            return base.Add((object)new InshopSelectTableItem(value, value, selected));
        }

        public int Add(object name, object value, bool selected)
        {
            return base.Add((object)new InshopSelectTableItem(name, value, selected));
        }

        public int Add(object name, object value, int itemsCount, bool selected)
        {
            return base.Add((object)new InshopSelectTableItem(name, value, itemsCount, selected));
        }

        /// <summary>
        /// Wraps the object like the one-argument Add, with the same object as name and value.
        /// </summary>
        public override void Insert(int index, object value)
        {
            base.Insert(index, (object)new InshopSelectTableItem(value, value));
        }

        public void Insert(int index, object name, object value)
        {
            base.Insert(index, (object)new InshopSelectTableItem(name, value));
        }

        /// <summary>
        /// Hides ArrayList's indexer. The cast fails for any element that is not an
        /// InshopSelectTableItem, such as one added through AddRange.
        /// </summary>
        public InshopSelectTableItem this[int index] 
        {
            get
            {
                return (InshopSelectTableItem)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// A string argument binds to this overload, so it searches names, not values. A null or
        /// empty name returns -1 without scanning. Otherwise each Name.ToString() is lowercased and
        /// compared, and the first match wins.
        /// </summary>
        public int GetIndex(string name)
        {
            int index = -1;
            if (name != null)
            {
                if (name.ToString() != string.Empty)
                {
                    for (int i = 0; i < Count; i++)
                    {
                        if (name.ToLower().CompareTo(this[i].Name.ToString().ToLower()) == 0)
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Called only when the argument's static type is not string. It compares ToString() forms
        /// case-insensitively, so the int 5 matches an item whose Value is "5".
        /// </summary>
        public int GetIndex(object value)
        {
            int index = -1;
            if (value != null)
            {
                for (int i = 0; i < Count; i++)
                {
                    if (value.ToString().ToLower().CompareTo(this[i].Value.ToString().ToLower()) == 0)
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }

		private short _Mode;
        private EnumListStyle _ListStyle;

		/// <summary>
		/// Not linked to IsSelected or to Add and Insert. It keeps the value last set, and 0 if it
		/// was never set.
		/// </summary>
		public int SelIndex
		{
			get{return _SelIndex; }
			set{_SelIndex = value;}
		}

		public short Mode
		{
			get{return _Mode;}
			set{_Mode = value;}
		}

        public EnumListStyle ListStyle
        {
            get { return _ListStyle; }
            set { _ListStyle = value; }
        }
	}
}
