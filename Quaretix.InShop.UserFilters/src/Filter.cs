/*
 * Holds a user filter: identity fields, and a tree of FilterLevel objects that each hold
 * SelectConditions. The filter is written to and read from XML and turned into the DynamicSql
 * filter tree of a BasicCollection. The public ApplyFilter walks the levels recursively. Each
 * level becomes an AND or OR bind node, wrapped in NOT for NAND and NOR, and each ordinary
 * condition becomes a WhereFilterValue. Property-value conditions are skipped in that pass and
 * added by ApplyParamSearch under ParamsFilterRoot. Changes to Name, ModuleID or the Levels list
 * raise OnChanged and recompute IsSimpleFilter, unless Loading is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.General;
using System.Xml;

namespace Quaretix.InShop.UserFilters
{
	public class Filter
	{
		/// <summary>
		/// While true, NotifyChange does nothing at all: OnChanged is not raised and IsSimpleFilter
		/// is not recomputed.
		/// </summary>
		public bool Loading { get; set; }

		/// <summary>
		/// Raises OnChanged first, then recomputes the simple-filter state, which can in turn raise
		/// onFilterStateChanged.
		/// </summary>
		private void NotifyChange()
		{
			if (!Loading)
			{
				if (OnChanged != null)
					OnChanged(this, EventArgs.Empty);

				SetIsSimpleFilter();
			}
		}

		#region Variables

		/// <summary>
		/// ID and AccountID default to Int32.MinValue rather than 0, and ToXml writes that number
		/// until they are assigned.
		/// </summary>
		int id = Int32.MinValue;
		int accountID = Int32.MinValue;
		string name = string.Empty;
		Guid moduleID = Guid.Empty;
		/// <summary>
		/// A BindingList is used so that adding, removing or clearing levels raises ListChanged,
		/// which is routed to NotifyChange.
		/// </summary>
		BindingList<FilterLevel> levels = new BindingList<FilterLevel>();

		#endregion

		#region Constructors

		public Filter()
		{
			// LoadFromXml replaces this list with a new one and subscribes again, so the handler
			// stays attached to the current list.
			this.levels.ListChanged += new ListChangedEventHandler(levels_ListChanged);
			BuiltIn = false;
		}

		#endregion

		#region Event Handlers

		void levels_ListChanged(object sender, ListChangedEventArgs e)
		{
			NotifyChange();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Unique ID of a filter record.
		/// </summary>
		public int ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		/// <summary>
		/// Reference to specific account to for which is this filter defined.
		/// </summary>
		public int AccountID
		{
			get
			{
				return accountID;
			}
			set
			{
				accountID = value;
			}
		}
		/// <summary>
		/// Custom name of the filter. The name has to has unique name according to the account and module.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
				NotifyChange();
			}
		}
		/// <summary>
		/// User defined ToolTip.
		/// </summary>
		public string ToolTip { get; set; }
		/// <summary>
		/// Identification of user defined filter (bultin) or filter which is defined by application ((builtin).
		/// </summary>
		public bool BuiltIn { get; set; }
		/// <summary>
		/// Reference to a module for which the filter is applicable.
		/// </summary>
		public Guid ModuleID
		{
			get
			{
				return moduleID;
			}
			set
			{
				moduleID = value;
				NotifyChange();
			}
		}

		/// <summary>
		/// Null until first read or first change; the getter computes it on demand.
		/// </summary>
		private bool? isSimpleFilter = null;
		public bool IsSimpleFilter
		{
			get
			{
				if (!isSimpleFilter.HasValue)
					SetIsSimpleFilter();

				return isSimpleFilter.Value;
			}
			
		}

		/// <summary>
		/// With no levels the filter is simple. With one or more levels only the first level
		/// decides, and the Count check above is overwritten. For example, three levels whose first
		/// has no child levels count as simple, while one level with a child level does not. The
		/// state event fires on the first computation and whenever the value flips.
		/// </summary>
		private void SetIsSimpleFilter()
		{
			bool? oldValue = isSimpleFilter;
			this.isSimpleFilter = Levels.Count <= 1;
			
			if(Levels.Count >  0)
				this.isSimpleFilter = Levels[0].ChildLevels.Count == 0;

			if (!oldValue.HasValue || oldValue.Value != isSimpleFilter.Value)
				if (this.onFilterStateChanged != null)
					onFilterStateChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// True as soon as any top-level FilterLevel reports a parametrizable search; an empty
		/// Levels list gives false. The next two checks work the same way.
		/// </summary>
		public bool IsParamSearch()
		{
			foreach (var filterLevel in this.Levels)
			{
				if (filterLevel.IsParamSearch())
					return true;
			}

			return false;
		}

		public bool IsInvalidParamSearch()
		{
			foreach (var filterLevel in this.Levels)
			{
				if (filterLevel.IsInvalidParamSearch())
					return true;
			}

			return false;
		}

		public bool IsMissingAdditionalConditions()
		{
			foreach(var filterLevel in this.Levels)
			{
				if(filterLevel.IsMissingAdditionalConditions())
					return true;
			}

			return false;
		}

		/// <summary>
		/// Filter levels, including conditions.
		/// </summary>
		public BindingList<FilterLevel> Levels
		{
			get
			{
				return levels;
			}
		}

		#endregion

		/// <summary>
		/// Raised by SetIsSimpleFilter, not by OnChanged.
		/// </summary>
		public event EventHandler onFilterStateChanged;

		/// <summary>
		/// Optional selected IDs of records in collection "collection". IDs of selected DMCar etc.
		/// </summary>
		public int[] SelectedIDs { get; set; }

		/// <summary>
		/// External data.
		/// </summary>
		public object ExternalValue { get; set; }
			
		/// <summary>
		/// Keeps the value in ExternalValue and passes it to every level; what onlyWhenEmpty skips
		/// is decided inside FilterLevel.
		/// </summary>
		public void SetValueInConditions(object value, bool onlyWhenEmpty)
		{
			this.ExternalValue = value;
			foreach (var level in this.Levels)
			{
				level.SetValueInConditions(value, onlyWhenEmpty);
			}
		}

		/// <summary>
		/// True if any level needs a value; an empty filter needs none.
		/// </summary>
		private bool getNeedValue()
		{
			foreach (var level in this.Levels)
			{
				bool needVal = level.getNeedValue();
				if (needVal)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Scalars are written to the target's backing fields, so its Name and ModuleID setters do
		/// not notify. Clearing and refilling target.Levels does raise the target's ListChanged.
		/// SelectedIDs and ExternalValue are assigned by reference, while each level is copied into
		/// a new FilterLevel.
		/// </summary>
		public void CopyTo(Filter target)
		{
			target.id = id;

			target.accountID = accountID;
			target.moduleID = moduleID;
			target.name = name;
			target.ToolTip = ToolTip;
			target.ExternalValue = ExternalValue;
			target.BuiltIn = BuiltIn;
			target.SelectedIDs = SelectedIDs;
			target.Levels.Clear();

			foreach (var level in Levels)
			{
				var filterLevel = new FilterLevel();
				level.CopyTo(filterLevel);
				target.Levels.Add(filterLevel);
			}
		}
		#region IXmlInOut Members

		/// <summary>
		/// Builds a new document whose root is &lt;Filter&gt; and fills it through the node
		/// overload.
		/// </summary>
		public System.Xml.XmlDocument ToXml()
		{
			XmlDocument xmlDoc = new XmlDocument();
			XmlNode rootNode = xmlDoc.CreateElement("Filter");
			xmlDoc.AppendChild(rootNode);
			ToXml(rootNode);
			return xmlDoc;
		}

		/// <summary>
		/// Writes the scalar fields as child elements, then a &lt;Levels&gt; element holding one
		/// element per level. ExternalValue is written through ToString, and BuiltIn as bool text.
		/// </summary>
		public void ToXml(System.Xml.XmlNode rootNode)
		{
			AppendNode(rootNode, "ID", ID);
			AppendNode(rootNode, "AccountID", AccountID);
			AppendNode(rootNode, "ModuleID", ModuleID);
			AppendNode(rootNode, "Name", Name);
			AppendNode(rootNode, "ToolTip", ToolTip);
			AppendNode(rootNode, "ExternalValue", ExternalValue);
			AppendNode(rootNode, "BuiltIn", BuiltIn);
			
			// Null SelectedIDs are written as an empty element; {3, 7} becomes "3;7".
			string strSelectedIDs = string.Empty;
			if (SelectedIDs != null)
				strSelectedIDs = string.Join(";", SelectedIDs);

			AppendNode(rootNode, "SelectedIDs", strSelectedIDs);

			XmlNode levelsNode = rootNode.OwnerDocument.CreateElement("Levels");
			rootNode.AppendChild(levelsNode);
			foreach (FilterLevel level in Levels)
			{
				level.ToXml(levelsNode);
			}
		}

		/// <summary>
		/// Writes the backing fields directly, so loading raises no change notifications for them.
		/// ID, AccountID and ModuleID must parse, or this throws.
		/// </summary>
		public void LoadFromXml(System.Xml.XmlNode node)
		{
			string value = StaticFunctions.GetNodeValue(node, "ID");
			this.id = Convert.ToInt32(value);
			this.accountID = Convert.ToInt32(StaticFunctions.GetNodeValue(node, "AccountID"));
			this.moduleID = new Guid(StaticFunctions.GetNodeValue(node, "ModuleID"));
			this.name = StaticFunctions.GetNodeValue(node, "Name");
			this.ToolTip = StaticFunctions.GetNodeValue(node, "ToolTip");

			string valueExternalValue = StaticFunctions.GetNodeValue(node, "ExternalValue");
			// ExternalValue comes back as a string whatever its type was when saved, and an empty
			// element leaves the current value untouched.
			if (!string.IsNullOrEmpty(valueExternalValue))
				this.ExternalValue = valueExternalValue;

			this.BuiltIn = StaticFunctions.BoolFromString(StaticFunctions.GetNodeValue(node, "BuiltIn"));


			string valueSelectedIds = StaticFunctions.GetNodeValue(node, "SelectedIDs");
			// "3;7" becomes {3, 7}; an empty element keeps the SelectedIDs already present.
			if (!string.IsNullOrEmpty(valueSelectedIds))
			{
				string[] splitSelectedIds = valueSelectedIds.Split(';');
				List<int> lstIds = new List<int>();
				foreach (string strSelectedId in splitSelectedIds)
				{
					int selectedId = Convert.ToInt32(strSelectedId);
					lstIds.Add(selectedId);
				}

				SelectedIDs = lstIds.ToArray();
			}

			XmlNode levelsNode = StaticFunctions.GetNode(node, "Levels");
			// The list is replaced, and the ListChanged subscription is made again once the loaded
			// levels are added, so later edits to Levels call NotifyChange.
			levels = new BindingList<FilterLevel>();
			if (levelsNode != null)
			{
				foreach (XmlNode levelNode in levelsNode)
				{
					FilterLevel level = new FilterLevel();
					level.LoadFromXml(levelNode);
					Levels.Add(level);

				}
			}
			levels.ListChanged += new ListChangedEventHandler(levels_ListChanged);
		}

		#endregion

		/// <summary>
		/// Adds a child element holding value.ToString(); a null value gives an empty element.
		/// </summary>
		private void AppendNode(System.Xml.XmlNode rootNode, String nodeName, object value)
		{
			XmlNode doc = rootNode.OwnerDocument.CreateElement(nodeName);
			if (value != null)
				doc.InnerText = value.ToString();
			else
				doc.InnerText = null;
			rootNode.AppendChild(doc);
		}

		/// <summary>
		/// NAND and NOR map to their positive operators because ApplyFilter and ApplyParamSearch
		/// add the negation as a separate NOT node; unknown values default to AND.
		/// </summary>
		private EnumBindOperator GetEnumBindOperator(EnumLogicalOperator logicalOperator)
		{
			switch (logicalOperator)
			{
				case EnumLogicalOperator.AND:
					return EnumBindOperator.AND;
				case EnumLogicalOperator.NAND:
					return EnumBindOperator.AND;
				case EnumLogicalOperator.OR:
					return EnumBindOperator.OR;
				case EnumLogicalOperator.NOR:
					return EnumBindOperator.OR;

				default: return EnumBindOperator.AND;
			}
		}


		/// <summary>
		/// Raised by NotifyChange when Name, ModuleID or the Levels list change, unless Loading is
		/// set.
		/// </summary>
		public event EventHandler OnChanged;

		/// <summary>
		/// STARTSWITH maps to LIKE because the caller builds the "text%" pattern. INLIST maps to
		/// ISEQUAL with a comma-separated value, and NOTDEFINED maps to ISNULL. Any operator not
		/// listed, including ISEQUAL, falls through to ISEQUAL.
		/// </summary>
		private EnumCompareOperator GetEnumCompareOperator(EnumSearchOperator searchOperator)
		{
			switch (searchOperator)
			{
				case EnumSearchOperator.HIGHER:
					return EnumCompareOperator.HIGHER;
				case EnumSearchOperator.LESS:
					return EnumCompareOperator.LESS;
				case EnumSearchOperator.HIGHEREQUAL:
					return EnumCompareOperator.HIGHEREQUAL;
				case EnumSearchOperator.LESSEQUAL:
					return EnumCompareOperator.LESSEQUAL;
				case EnumSearchOperator.LIKE:
					return EnumCompareOperator.LIKE;
				case EnumSearchOperator.STARTSWITH:
					return EnumCompareOperator.LIKE;
				case EnumSearchOperator.NONEQUAL:
					return EnumCompareOperator.NONEQUAL;
				case EnumSearchOperator.INLIST:
					return EnumCompareOperator.ISEQUAL;
				case EnumSearchOperator.YOUNGER://mladsi nez nebo rovno, pouzije se HIGHEREQUAL
					return EnumCompareOperator.HIGHEREQUAL;
				case EnumSearchOperator.OLDER: //starsi nez nebo rovno, pouzije se LESSEQUAL
					return EnumCompareOperator.LESSEQUAL;
				case EnumSearchOperator.NOTDEFINED:
					return EnumCompareOperator.ISNULL;
				case EnumSearchOperator.NOTLIKE:
					return EnumCompareOperator.NOTLIKE;
			}

			return EnumCompareOperator.ISEQUAL;
		}

		#region Sql methods


		/// <summary>
		/// The order is fixed: restrict to SelectedIDs when there are any, add the ordinary
		/// conditions under FilterRoot, then add parametrizable conditions only when some level has
		/// them.
		/// </summary>
		public void ApplyFilter(BasicCollection collection, BusinessCore core)
		{
			if (this.SelectedIDs != null && 
				this.SelectedIDs.Length > 0)
			{
				collection.DynamicSql.InArgs = this.SelectedIDs;
			}

			ApplyFilter(this.levels, collection, null, core);

			if(IsParamSearch())
			{
				ApplyParamSearch(this.levels, collection, null, core);
			}
		}

		/// <summary>
		/// Example: a root-level NAND level adds FilterRoot → NOT → AND, and its conditions and
		/// child levels hang under that AND node.
		/// </summary>
		private void ApplyFilter(BindingList<FilterLevel> levels, BasicCollection collection, FilterBindOperator parentBind, BusinessCore core)
		{
			foreach(FilterLevel level in levels)
			{

				FilterBindOperator nextLevelFilter = null;
				// nextLevelFilter is set to the operator node of this level, so child levels are
				// attached under the node of their parent level.
				FilterBindOperator fbo = parentBind == null ? collection.DynamicSql.FilterRoot : parentBind;

				if (level.LogicalOperator == EnumLogicalOperator.NAND ||
					level.LogicalOperator == EnumLogicalOperator.NOR)
				{
					var notFilter = fbo.AddFilterOperator(EnumBindOperator.NOT);
					fbo = notFilter;
				}

				fbo = fbo.AddFilterOperator(GetEnumBindOperator(level.LogicalOperator));
				nextLevelFilter = fbo;
				foreach (var condition in level.SelectConditions)
				{
					// Conditions whose constraint is a property-value constraint are left to
					// ApplyParamSearch.
					if(condition.Constraint.IsParamSearch())
					{
						//parametrizable conditions are not executed here
						continue;
					}

					WhereFilterValue wfv = null;
					BusinessLayer.BusinessConfig.ConstraintDef cd = core.Config.GetConstraint(condition.Constraint.ConstraintName);
			
					// A condition with additional conditions has them converted into separate
					// filter values and attached to the same filter value through
					// AddFilterValueWithAnotherConditions.
					if(condition.AdditionalConditions == null || 
						condition.AdditionalConditions.Count == 0)
						wfv = fbo.AddFilterValue(cd);
					else
					{
						List<WhereFilterValue> confilters = ConditionsToFilters(core, condition.AdditionalConditions);
						wfv = fbo.AddFilterValueWithAnotherConditions(cd, confilters);
					}


					wfv.CompareOperator = GetEnumCompareOperator(condition.SearchOperator);
					// Value must be non-null for GetType. A literal '%' is escaped to "[%]" before
					// '*' becomes '%' and '?' becomes '_'. For example, " a*b? " gives "%a%b_%",
					// and blank text gives "%", which matches everything.
					if (condition.SearchOperator == EnumSearchOperator.LIKE && condition.Value.GetType() == typeof(string))
					{
						string strVal = condition.Value.ToString().Trim().Replace("%", "[%]").Replace('?', '_').Replace('*','%');
						if (strVal == string.Empty)
							strVal = "%";
						else
							strVal = "%" + strVal + "%";
						wfv.Value = strVal;
					}
					else if (condition.SearchOperator == EnumSearchOperator.STARTSWITH && condition.Value.GetType() == typeof(string))
					{
						string strVal = condition.Value.ToString().Trim().Replace("%", "[%]").Replace('?', '_').Replace('*', '%');
						if (strVal == string.Empty)
							strVal = "%";
						else
							strVal = strVal + "%";
						wfv.Value = strVal;
					}
					else if (condition.SearchOperator == EnumSearchOperator.INLIST)
					{
						if (condition.Value is Array)
						{
							string valueArray = string.Empty;

							if (condition.Value is int[])
							{
								foreach (int valArr in condition.Value as int[])
								{
									if (!string.IsNullOrEmpty(valueArray))
										valueArray += ", ";

									valueArray += valArr.ToString();
								}
							}

							wfv.Value = valueArray;
						}
					}
					else if (condition.Value != null && condition.Value is Enum)
					{
						wfv.Value = Convert.ToInt32(condition.Value);
					}
					else if (condition.SearchOperator == EnumSearchOperator.OLDER ||
						condition.SearchOperator == EnumSearchOperator.YOUNGER)
						ApplyConditionToFilterValue(core, condition, wfv);
					else
						wfv.Value = condition.Value;
				}

				// Child levels are attached under this level's operator node, not under the root.
				if(level.ChildLevels.Count > 0)
				{
					ApplyFilter(level.ChildLevels, collection, nextLevelFilter, core);
				}
			}
		}

		/// <summary>
		/// Produces one detached filter value per additional condition, in the same order.
		/// </summary>
		private List<WhereFilterValue> ConditionsToFilters(BusinessCore core, List<SelectCondition> conditions)
		{
			List<WhereFilterValue> filters = new List<WhereFilterValue>();
			foreach(var cnd in conditions)
			{
				var fltr = ConditionToFilter(core, cnd);
				filters.Add(fltr);
			}

			return filters;
		}

		/// <summary>
		/// The WhereFilterValue is created with no parent; the caller hands the list to
		/// AddFilterValueWithAnotherConditions.
		/// </summary>
		private WhereFilterValue ConditionToFilter(BusinessCore core, SelectCondition condition)
		{
			BusinessLayer.BusinessConfig.ConstraintDef cd = core.Config.GetConstraint(condition.Constraint.ConstraintName);
			WhereFilterValue wfv = new WhereFilterValue(cd, null);
			ApplyConditionToFilterValue(core, condition, wfv);

			return wfv;

		}

		/// <summary>
		/// Applies the same value rules as ApplyFilter, with one difference: there is no INLIST
		/// branch, so an array value is passed through unchanged.
		/// </summary>
		private void ApplyConditionToFilterValue(BusinessCore core, SelectCondition cnd, WhereFilterValue filter)
		{
			filter.CompareOperator = GetEnumCompareOperator(cnd.SearchOperator);
			// In this path, as in ApplyFilter and ApplyParamSearch, '?' is turned into the
			// single-character wildcard '_'.
			if (cnd.SearchOperator == EnumSearchOperator.LIKE && cnd.Value.GetType() == typeof(string))
			{
				string strVal = cnd.Value.ToString().Trim().Replace("%", "[%]").Replace('?', '_').Replace('*', '%');
				if (strVal == string.Empty)
					strVal = "%";
				else
					strVal = "%" + strVal + "%";
				filter.Value = strVal;
			}
			else if (cnd.SearchOperator == EnumSearchOperator.STARTSWITH && cnd.Value.GetType() == typeof(string))
			{
				string strVal = cnd.Value.ToString().Trim().Replace("%", "[%]").Replace('?', '_').Replace('*', '%');
				if (strVal == string.Empty)
					strVal = "%";
				else
					strVal = strVal + "%";
				filter.Value = strVal;
			}
			else if (cnd.SearchOperator == EnumSearchOperator.OLDER)
			{
				// OLDER and YOUNGER expect a double number of days. For example, 30 becomes the
				// date 30 days before now. Any other value type throws when it is cast.
				filter.Value = DateTime.Now.AddDays(-(double)cnd.Value);
			}
			else if (cnd.SearchOperator == EnumSearchOperator.YOUNGER)
			{  
				// YOUNGER uses the same date but compares with HIGHEREQUAL, so 7 matches dates
				// from seven days ago onward; OLDER uses LESSEQUAL.
				filter.Value = DateTime.Now.AddDays(-(double)cnd.Value);
			}
			else if (cnd.Value is Enum)
			{
				filter.Value = Convert.ToInt32(cnd.Value);
			}
			else
				filter.Value = cnd.Value;
		}

		/// <summary>
		/// Walks the same level tree as ApplyFilter, starting under ParamsFilterRoot. A level whose
		/// IsParamSearch is false is skipped in this pass together with its ChildLevels.
		/// </summary>
		private void ApplyParamSearch(BindingList<FilterLevel> levels, BasicCollection collection, FilterBindOperator parentBind, BusinessCore core)
		{
			foreach(var flevel in levels)
			{
				if (!flevel.IsParamSearch())
					continue;

				FilterBindOperator nextLevelFilter = null;
				FilterBindOperator fbo = parentBind == null ? collection.DynamicSql.ParamsFilterRoot : parentBind;

				if (flevel.LogicalOperator == EnumLogicalOperator.NAND ||
					flevel.LogicalOperator == EnumLogicalOperator.NOR)
				{
					var notFilter = fbo.AddFilterOperator(EnumBindOperator.NOT);
					fbo = notFilter;
				}

				fbo = fbo.AddFilterOperator(GetEnumBindOperator(flevel.LogicalOperator));
				nextLevelFilter = fbo;

				foreach (var condition in flevel.SelectConditions)
				{
					if(condition.Constraint.IsParamSearch())
					{
						// The property is looked up by the condition's PropertyUID; if it is not
						// found, the condition adds nothing.
						BusinessLayer.Property prop = core.GetProperty(condition.PropertyUID);

						if(prop == null)
							continue;

						// Each parametrizable condition adds two sibling values under the level's
						// node: PropertyID equal to the property's IDProperty, and the value
						// constraint itself.
						WhereFilterValue propertyDefinition = fbo.AddFilterValue(core.Config.GetConstraint("PropertyID"));
						propertyDefinition.Value = prop.IDProperty;
						propertyDefinition.CompareOperator = EnumCompareOperator.ISEQUAL;

						WhereFilterValue propertyConstraint =  fbo.AddFilterValue(core.Config.GetConstraint(condition.Constraint.ConstraintName));

						propertyConstraint.CompareOperator = GetEnumCompareOperator(condition.SearchOperator);
						// Same pattern building as ApplyFilter. This pass has no OLDER or YOUNGER
						// branch, so a day count reaches the filter unchanged.
						if (condition.SearchOperator == EnumSearchOperator.LIKE && condition.Value.GetType() == typeof(string))
						{
							string strVal = condition.Value.ToString().Trim().Replace("%", "[%]").Replace('?', '_').Replace('*', '%');
							if (strVal == string.Empty)
								strVal = "%";
							else
								strVal = "%" + strVal + "%";
							propertyConstraint.Value = strVal;
						}
						else if (condition.SearchOperator == EnumSearchOperator.STARTSWITH && condition.Value.GetType() == typeof(string))
						{
							string strVal = condition.Value.ToString().Trim().Replace("%", "[%]").Replace('?', '_').Replace('*', '%');
							if (strVal == string.Empty)
								strVal = "%";
							else
								strVal = strVal + "%";
							propertyConstraint.Value = strVal;
						}
						else if (condition.SearchOperator == EnumSearchOperator.INLIST)
						{
							if (condition.Value is Array)
							{
								string valueArray = string.Empty;

								if (condition.Value is int[])
								{
									foreach (int valArr in condition.Value as int [])
									{
										if (!string.IsNullOrEmpty(valueArray))
											valueArray += ", ";

										valueArray += valArr.ToString();
									}
								}

								propertyConstraint.Value = valueArray;
							}
						}
						else if (condition.Value != null && condition.Value is Enum)
						{
							propertyConstraint.Value = Convert.ToInt32(condition.Value);
						}
						else
							propertyConstraint.Value = condition.Value;
					}
				}

				if(flevel.ChildLevels.Count > 0)
				{
					ApplyParamSearch(flevel.ChildLevels, collection, nextLevelFilter, core);
				}
			}
		}

		#endregion

		/// <summary>
		/// True if any of the names is present; an empty array gives false.
		/// </summary>
		public bool ContainsConstraints(string[] constraintNames)
		{
			foreach (string constraintName in constraintNames)
			{
				if (ContainsConstraint(constraintName))
					return true;
			}

			return false;
		}

		public bool ContainsConstraint(string constraintName)
		{
			foreach (var filterLevel in this.Levels)
			{
				if (filterLevel.ContainsConstraint(constraintName))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Computed on every read by asking the levels; nothing is cached.
		/// </summary>
		public bool NeedValue
		{
			get
			{
				return getNeedValue();
			}
		}

		/// <summary>
		/// Plain flag; CanBeFast does not set it.
		/// </summary>
		public bool IsFast { get; set; }

		/// <summary>
		/// Najde se jediný text/number nebo url pole + právě jeden number/datový nebo text. V ostatnich případech se nejedná o rychlý dotaz.
		/// </summary>
		public bool CanBeFast()
		{
			int numericCounter = 0, intCounter = 0, strCounter = 0, dateCounter = 0;

			foreach (var level in this.Levels)
			{
				numericCounter += level.getCountOfType(typeof(float), true);
				numericCounter += level.getCountOfType(typeof(double), true);

				intCounter += level.getCountOfType(typeof(Int32), true);
				strCounter += level.getCountOfType(typeof(string), true);

				dateCounter += level.getCountOfType(typeof(DateTime), true);
			}

			//Jen text
			if (strCounter > 0 && (numericCounter + intCounter + dateCounter) == 0)
			{
				return true;
			}

			//Nebo jeden text nebo int/double/date
			if (strCounter ==  0 && ((numericCounter + intCounter + dateCounter) == 1))
				return true;

			return false;
		}

		/// <summary>
		/// Parses range text into two bound strings and an operator string. "5-10" gives 5 and 10
		/// with "between", and "5-" gives 5 and Int32.MaxValue. "&lt;=7" gives -999999999 and 7
		/// with "&lt;=", and "- 5" gives -999999999 and 5 with "&lt;". "&gt;3" gives 3 and
		/// Int32.MaxValue with "&gt;". A plain "8" or "-5" also gives "&gt;" with 8 or -5 as the
		/// lower bound.
		/// </summary>
		public static void SplitRange(string strValue, ref string firstValue, ref string secondValue, ref string op)
		{
			if ((!strValue.StartsWith("-") || strValue.IndexOf('-', 1) > 0) && strValue.Contains("-"))
			{
				// A leading '-' produces an empty first part, so the two parts after it are used.
				// For "-5-3" the split gives "", "5", "3", so the values are "-5" and "3".
				string[] splitValue = strValue.Split('-');
				int firstIndex = strValue.StartsWith("-") ? 1 : 0;
				firstValue = splitValue[firstIndex];
				secondValue = splitValue[firstIndex + 1];
				if (strValue.StartsWith("-"))
					firstValue = "-" + firstValue;

				// An empty upper part, as in "5-", becomes Int32.MaxValue.
				if (string.IsNullOrEmpty(secondValue))
					secondValue = Int32.MaxValue.ToString();

				op = "between";
			}
			else
			{
				if (strValue.StartsWith("<") || strValue.StartsWith("- "))
				{
					secondValue = strValue.Substring(strValue.StartsWith("<=") ? 2 : 1).Trim();
					firstValue = "-999999999";

					if (strValue.StartsWith("<="))
						op = "<=";
					else
						op = "<";

				}
				else
				{
					firstValue = strValue;
					if (firstValue.StartsWith(">"))
						firstValue = firstValue.Substring(firstValue.StartsWith(">=") ? 2 : 1).Trim();

					secondValue = Int32.MaxValue.ToString();

					if (strValue.StartsWith(">="))
						op = ">=";
					else
						op = ">";
				}
			}
		}

		/// <summary>
		/// Maps the comparison strings produced by SplitRange. "between", "=" and any other text
		/// become ISEQUAL.
		/// </summary>
		public static EnumSearchOperator StringToSearchOperator(string op)
		{
			switch (op)
			{
				case ">":
					return EnumSearchOperator.HIGHER;
				case "<":
					return EnumSearchOperator.LESS;
				case ">=":
					return EnumSearchOperator.HIGHEREQUAL;
				case "<=":
					return EnumSearchOperator.LESSEQUAL;
				case "=":
				default:
					return EnumSearchOperator.ISEQUAL;
			}
		}
	}

}
