/*
 * Wraps a user Filter together with a display caption so it can serve as a quick filter.
 * getFilterForValue copies the wrapped filter into a new Filter and writes one value into the
 * copy's conditions. Name reads and writes through to the wrapped filter, while ToolTip, BuiltIn
 * and Filter only read it. AddFilterOptions holds three visibility and duplication flags, and its
 * second constructor copies them from another instance.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.UserFilters;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.BusinessLayer;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class FastFilter
    {
        private Filter filter;
        public string caption;

        public FastFilter(Filter filter, string caption)
        {
            this.filter = filter;
            this.caption = caption;
		}

		public Filter getFilterForValue(string value)
		{
			try
			{
				// Each call builds a fresh Filter and sets the value on it, not on the wrapped
				// filter.
				Filter tF = new Filter();
				filter.CopyTo(tF);
				tF.SetValueInConditions(value, true);
				return tF;
			}
			catch (Exception)
			{
				throw;
			}																	 
		}

        public string Name
        {
            get 
            {
                return filter.Name;
            }
            set
            {
                filter.Name = value;
            }
        }

        public string ToolTip
        {
            get 
            {
                return filter.ToolTip;
            }
        }

        public bool BuiltIn
        {
            get 
            {
                return filter.BuiltIn;
            }
        }

        public Filter Filter
        {
            get { return filter; }
        }
    }

    public class AddFilterOptions
    {
        public bool DefaultVisible { get; set; }
        public bool AlwaysVisible { get; set; }
        public bool Duplicable { get; set; }

        public AddFilterOptions()
        {
            this.Duplicable = false;
        }

        /// <summary>
        /// Copies all three flags from source, which must not be null.
        /// </summary>
        public AddFilterOptions(AddFilterOptions source)
        {
            this.DefaultVisible = source.DefaultVisible;
            this.AlwaysVisible = source.AlwaysVisible;
            this.Duplicable = source.Duplicable;
        }
    }
}
