/*
 * Presents a BasicCollection in a chosen sort order and splits it into pages without reordering
 * the collection itself. It keeps a list of collection positions, rebuilt lazily on the next
 * indexed read after the collection, sort column, direction or enabled flag changes. That list is
 * sorted by a comparer chosen from the column's value type. Reads go through two mappings: the
 * page-relative index becomes an absolute one from PageSize and the 1-based PageIndex, and is then
 * looked up in the position list when it is prepared. Paging counts come from FullCount, which a
 * caller can override.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using System.Reflection;
using Quaretix.InShop.BusinessLayer.DynSql;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules {

public class SortedCollection
{
	#region private declarations
	private BasicCollection basicCollection;
	private bool sortingEnabled = false;
	private string sortedColumn = string.Empty;
	private bool isDescSorting = false;
	/// <summary>
	/// Collection positions in display order; valid only while dataPrepared is true.
	/// </summary>
	private List<int> indexes = null;
	private bool dataPrepared = false;
	/// <summary>
	/// Set for the length of DoSort, so the indexer does not start another preparation while a sort
	/// is running.
	/// </summary>
	private bool _sorting = false;
	private DesignerInfrastructure infrastructure;
	/// <summary>
	/// Null until FullCount is assigned. The setter takes a plain int, so once set this value
	/// replaces basicCollection.Count for good.
	/// </summary>
	private int? _fullCount = null;

	#endregion
	public SortedCollection()
	{}

	public SortedCollection(BasicCollection basicCollection)
	{
		BasicCollection = basicCollection;
	}

	#region Public Properties
	public BasicCollection BasicCollection
	{
		get{ return basicCollection;}
		// A new collection invalidates any previous position list.
		set{basicCollection = value; dataPrepared = false;}
	}

	public DesignerInfrastructure Infrastructure
	{
		get{
			return infrastructure;
		}
		set
		{
			infrastructure = value;
		}
	}

	public Quaretix.InShop.BusinessLayer.DynSql.DynSql DynamicSql
	{
		get {
			return basicCollection.DynamicSql;
		}
	}

	public bool VirtualPaging
	{
		get;
		set;
	}

	public BaseBusinessObject this[int index]
	{
		get
		{
			// Preparation is lazy. With sorting disabled, PrepareSortData returns without setting
			// dataPrepared, so reads go straight to the collection by absolute index. Example with
			// PageSize 50, PageIndex 3 and sorting on: index 4 maps to entry 104 of the position
			// list, and the object at the position stored there is returned.
			if (!dataPrepared && !_sorting)
				PrepareSortData();

			int innerIndex = getInnerCollectionIndex(index);

			if (dataPrepared)
				return basicCollection[indexes[innerIndex]];
			else
				return basicCollection[innerIndex];
		}
	}

	public bool isObjectInstantiated(int index)
	{
		// Uses the same index mapping as the indexer, so it checks the object shown on this row,
		// not the collection position with this number.
		if (!dataPrepared)
			PrepareSortData();

		int innerIndex = getInnerCollectionIndex(index);
		if (dataPrepared)
			return basicCollection.IsObjectInstantiated(indexes[innerIndex]);
		else
			return basicCollection.IsObjectInstantiated(innerIndex);
	}

	/// <summary>
	/// The number of rows on the current page, not the size of the collection; FullCount gives the
	/// latter.
	/// </summary>
	public int Count {
		get{ return VisibleCount;}
	}

	public int FullCount {
		get {
			if (_fullCount.HasValue) {
				return _fullCount.Value;
			}

			return basicCollection.Count;
		}
		set {
			_fullCount = value;
		}
	}

	public bool IsFiltered
	{
		get;
		set;
	}

	#endregion

	#region Public methods

	public void Refresh()
	{
		basicCollection.Refresh();
		// Reloading can change item positions, so the sort order must be rebuilt.
		dataPrepared = false;
	}

	public void SaveCollection()
	{
		basicCollection.SaveCollection();
	}

	public void SaveCollection(bool checkVersion)
	{
		basicCollection.SaveCollection(checkVersion);
	}

	public bool CompareTo(SortedCollection collection)
	{
		// Compares only the wrapped collections; sorting and paging settings play no part.
		return basicCollection.CompareTo(collection.basicCollection);
	}
	#endregion

	#region Sorting

	private void PrepareSortData()
	{
		if (!sortingEnabled)
			return;

		// The list starts in identity order 0..Count-1. With zero or one item DoSort returns
		// early, so the list stays in collection order while still being marked prepared.
		indexes = new List<int>();
		for (int i = 0; i <= basicCollection.Count - 1; i++)
			indexes.Add(i);
		DoSort();
		dataPrepared = true;
	}

	private void DoSort()
	{

		if (basicCollection.Count <= 1)
			return;

		_sorting = true;

		// The previous cursor is restored in finally, and _sorting is cleared there too, even when
		// a comparer throws.
		var currentCursor = Cursor.Current;

		try {
			Cursor.Current = Cursors.WaitCursor;

			if (infrastructure != null) {
				
				infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}"), "UpdateStatusLabelInfo", new object[] {
					infrastructure.LanguageManager.GetString(1720)
				});
			}

			Type memberType;

			// The value type is taken from the first item only. It comes from a public property
			// matching the column name, ignoring case, or else from the runtime type of the item's
			// value or constraint value, or else defaults to string. If the first item has no
			// value, the whole column is compared as text.
			PropertyInfo memberInfo = basicCollection[0].GetType().GetProperty(sortedColumn, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);

			if (memberInfo != null)
				memberType = memberInfo.PropertyType;
			else {
				object value = ((BaseBusinessObject)basicCollection[0]).GetValue(sortedColumn);

				if (value == null) {
					try {
						value = ((BaseBusinessObject)basicCollection[0]).GetConstraintValue(sortedColumn);
					}
					catch {
					}
				}

				if (value != null)
					memberType = value.GetType();
				else
					memberType = typeof(string);
			}

			BasicCollectionComparer comparer;

			// Nullable columns use the comparer of their underlying type, so int? selects the
			// Int32 comparer.
			memberType = Nullable.GetUnderlyingType(memberType) ?? memberType;

			// Types are matched by simple name; byte and similar types fall through to the string
			// comparer.
			switch (memberType.Name) {
				case "Decimal":
					comparer = new DecimalCollectionComparer();
					break;
				case "Int16":
					comparer = new Int16CollectionComparer();
					break;
				case "Int32":
					comparer = new Int32CollectionComparer();
					break;
				case "Int64":
					comparer = new Int64CollectionComparer();
					break;
				case "Single":
					comparer = new SingleCollectionComparer();
					break;
				case "Double":
					comparer = new DoubleCollectionComparer();
					break;
				case "Boolean":
					comparer = new BooleanCollectionComparer();
					break;
				case "DateTime":
					comparer = new DateTimeCollectionComparer();
					break;
				default:
					// Enums are compared through the Int32 comparer, which unboxes the values as
					// int.
					if (memberType.IsEnum)
						comparer = new Int32CollectionComparer();
					else
						comparer = new BasicCollectionComparer();
					break;
			}

			// The comparer receives collection positions from the list being sorted and looks the
			// items up itself.
			comparer.Init(basicCollection, sortedColumn, isDescSorting, indexes);
			indexes.Sort(comparer);
		}
		finally {
			Cursor.Current = currentCursor;
			_sorting = false;
		}
	}

	#region CollectionComparer

	/// <summary>
	/// The default comparer orders by the trimmed text of the column value. The typed comparers
	/// below reuse its Init and state and replace only Compare. The arguments to Compare are
	/// collection positions, not values.
	/// </summary>
	private class BasicCollectionComparer : IComparer<int>
	{
		private BasicCollection basicCollection;
		private string sortedColumn;
		private bool isDescSorting;
		private List<int> indexes;
		private bool valueIsConstraint = false;

		public BasicCollectionComparer()
		{}

		public void Init(BasicCollection basicCollection, string sortedColumn, bool isDescSorting, List<int> indexes)
		{
			this.basicCollection = basicCollection;
			this.sortedColumn = sortedColumn;
			this.isDescSorting = isDescSorting;
			this.indexes = indexes;

			// Decides once, from the first item, whether constraint values serve as a fallback for
			// missing values. If the lookup throws, the fallback stays off.
			try {
				object value = ((BaseBusinessObject)basicCollection[0]).GetConstraintValue(sortedColumn);
				valueIsConstraint = (value != null);
			}
			catch {
			}
		}

		public BasicCollection BasicCollection
		{
			get{ return basicCollection;}
		}

		public bool IsDescSorting
		{
			get	{ return isDescSorting; }
		}

		public bool ValueIsConstraint
		{
			get	{ return valueIsConstraint; }
		}

		public string SortedColumn
		{
			get { return sortedColumn; }
		}

		public virtual int Compare(int x, int y)
		{
			BaseBusinessObject bboFrst = (BaseBusinessObject)basicCollection[x];
			BaseBusinessObject bboScnd = (BaseBusinessObject)basicCollection[y];

			object frstObj = bboFrst.GetValue(sortedColumn);
			object scndObj = bboScnd.GetValue(sortedColumn);

			// Constraint values are used only when both items lack a value. A null against a
			// non-null is settled by the null rules below.
			if (frstObj == null && scndObj == null && valueIsConstraint) {
				frstObj = bboFrst.GetConstraintValue(sortedColumn);
				scndObj = bboScnd.GetConstraintValue(sortedColumn);
			}

			// Null ordering ignores isDescSorting: an item without a value comes before one with a
			// value in both directions.
			if (frstObj == null && scndObj == null)
				return 0;
			else if (frstObj == null)
				return -1;
			else if (scndObj == null)
				return 1;
			else
			{
				string frstStr = frstObj.ToString().Trim();
				string scndStr = scndObj.ToString().Trim();
				// string.Compare with two arguments uses the current culture, so text order
				// follows the user's locale. Descending order swaps the arguments.
				if (!isDescSorting)
					return string.Compare(frstStr, scndStr);
				else
					return string.Compare(scndStr,frstStr);
			}
		}
	}

	/// <summary>
	/// Each typed comparer repeats the base null and constraint handling and differs only in how it
	/// orders two non-null values.
	/// </summary>
	private class Int32CollectionComparer : BasicCollectionComparer {

		public override int Compare(int x, int y) {

			BaseBusinessObject bboFrst = (BaseBusinessObject)BasicCollection[x];
			BaseBusinessObject bboScnd = (BaseBusinessObject)BasicCollection[y];

			object frstObj = bboFrst.GetValue(SortedColumn);
			object scndObj = bboScnd.GetValue(SortedColumn);

			if (frstObj == null && scndObj == null && ValueIsConstraint) {
				frstObj = bboFrst.GetConstraintValue(SortedColumn);
				scndObj = bboScnd.GetConstraintValue(SortedColumn);
			}

			if (frstObj == null && scndObj == null)
				return 0;
			else if (frstObj == null)
				return -1;
			else if (scndObj == null)
				return 1;
			else {
				int frstInt = (int)frstObj;
				int scndInt = (int)scndObj;

				int retVal = frstInt - scndInt;

				if (!IsDescSorting)
					return retVal;
				else
					return(retVal * (-1));

			}
		}
	}

	private class Int16CollectionComparer : BasicCollectionComparer {
		public override int Compare(int x, int y) {

			BaseBusinessObject bboFrst = (BaseBusinessObject)BasicCollection[x];
			BaseBusinessObject bboScnd = (BaseBusinessObject)BasicCollection[y];

			object frstObj = bboFrst.GetValue(SortedColumn);
			object scndObj = bboScnd.GetValue(SortedColumn);

			if (frstObj == null && scndObj == null && ValueIsConstraint) {
				frstObj = bboFrst.GetConstraintValue(SortedColumn);
				scndObj = bboScnd.GetConstraintValue(SortedColumn);
			}

			if (frstObj == null && scndObj == null)
				return 0;
			else if (frstObj == null)
				return -1;
			else if (scndObj == null)
				return 1;
			else {
				short frstInt = (short)frstObj;
				short scndInt = (short)scndObj;

				// The difference of two shorts always fits in an int, from -65535 to 65535, so its
				// sign gives the order directly.
				int retVal = frstInt - scndInt;

				if (!IsDescSorting)
					return retVal;
				else
					return(retVal * (-1));

			}
		}
	}

	private class Int64CollectionComparer : BasicCollectionComparer {
		public override int Compare(int x, int y) {
			BaseBusinessObject bboFrst = (BaseBusinessObject)BasicCollection[x];
			BaseBusinessObject bboScnd = (BaseBusinessObject)BasicCollection[y];

			object frstObj = bboFrst.GetValue(SortedColumn);
			object scndObj = bboScnd.GetValue(SortedColumn);

			if (frstObj == null && scndObj == null && ValueIsConstraint) {
				frstObj = bboFrst.GetConstraintValue(SortedColumn);
				scndObj = bboScnd.GetConstraintValue(SortedColumn);
			}

			if (frstObj == null && scndObj == null)
				return 0;
			else if (frstObj == null)
				return -1;
			else if (scndObj == null)
				return 1;
			else {
				long frstInt = (long)frstObj;
				long scndInt = (long)scndObj;

				int retVal = 0;

				// Only the sign of the difference is kept, which reduces the result to -1, 0 or 1.
				long diff = frstInt - scndInt;
				if (diff > 0)
					retVal = 1;
				else if (diff < 0)
					retVal = -1;

				if (!IsDescSorting)
					return retVal;
				else
					return(retVal * (-1));
			}
		}
	}

	private class SingleCollectionComparer : BasicCollectionComparer {
		public override int Compare(int x, int y) {
			BaseBusinessObject bboFrst = (BaseBusinessObject)BasicCollection[x];
			BaseBusinessObject bboScnd = (BaseBusinessObject)BasicCollection[y];

			object frstObj = bboFrst.GetValue(SortedColumn);
			object scndObj = bboScnd.GetValue(SortedColumn);

			if (frstObj == null && scndObj == null && ValueIsConstraint) {
				frstObj = bboFrst.GetConstraintValue(SortedColumn);
				scndObj = bboScnd.GetConstraintValue(SortedColumn);
			}

			if (frstObj == null && scndObj == null)
				return 0;
			else if (frstObj == null)
				return -1;
			else if (scndObj == null)
				return 1;
			else {
				float frstInt = (float)frstObj;
				float scndInt = (float)scndObj;

				float diff = frstInt - scndInt;
				// The sign of the difference gives the result. If either value is NaN, the
				// difference is NaN and the pair counts as equal.
				int retVal = diff > 0 ? 1 : (diff < 0 ? -1 : 0);

				if (!IsDescSorting)
					return retVal;
				else
					return(retVal * (-1));


			}
		}
	}

	private class DoubleCollectionComparer : BasicCollectionComparer {
		public override int Compare(int x, int y) {
			BaseBusinessObject bboFrst = (BaseBusinessObject)BasicCollection[x];
			BaseBusinessObject bboScnd = (BaseBusinessObject)BasicCollection[y];

			object frstObj = bboFrst.GetValue(SortedColumn);
			object scndObj = bboScnd.GetValue(SortedColumn);

			if (frstObj == null && scndObj == null && ValueIsConstraint) {
				frstObj = bboFrst.GetConstraintValue(SortedColumn);
				scndObj = bboScnd.GetConstraintValue(SortedColumn);
			}

			if (frstObj == null && scndObj == null)
				return 0;
			else if (frstObj == null)
				return -1;
			else if (scndObj == null)
				return 1;
			else {
				double frstInt = (double)frstObj;
				double scndInt = (double)scndObj;

				int retVal = 0;

				double diff = frstInt - scndInt;
				// Differences beyond the int range return Int32.MaxValue or Int32.MinValue,
				// swapped when descending, and smaller differences are reduced to their sign.
				// Example: 5e10 against 1 returns Int32.MaxValue when ascending.
				if (diff > Int32.MaxValue) {
					if (!IsDescSorting)
						return Int32.MaxValue;
					else
						return Int32.MinValue;
				}
				else if (diff < Int32.MinValue) {
					if (!IsDescSorting)
						return Int32.MinValue;
					else
						return Int32.MaxValue;
				}
				else {
					if (diff > 0)
						retVal = 1;
					else if (diff < 0)
						retVal = -1;

					if (!IsDescSorting)
						return retVal;
					else
						return(retVal * (-1));
				}
			}
		}
	}

	private class DecimalCollectionComparer : BasicCollectionComparer {
		public override int Compare(int x, int y) {
			BaseBusinessObject bboFrst = (BaseBusinessObject)BasicCollection[x];
			BaseBusinessObject bboScnd = (BaseBusinessObject)BasicCollection[y];

			object frstObj = bboFrst.GetValue(SortedColumn);
			object scndObj = bboScnd.GetValue(SortedColumn);

			if (frstObj == null && scndObj == null && ValueIsConstraint) {
				frstObj = bboFrst.GetConstraintValue(SortedColumn);
				scndObj = bboScnd.GetConstraintValue(SortedColumn);
			}

			if (frstObj == null && scndObj == null)
				return 0;
			else if (frstObj == null)
				return -1;
			else if (scndObj == null)
				return 1;
			else {
				int retVal = decimal.Compare((decimal)frstObj, (decimal)scndObj);

				if (!IsDescSorting)
					return retVal;
				else
					return(retVal * (-1));
			}
		}
	}

	private class BooleanCollectionComparer : BasicCollectionComparer {
		public override int Compare(int x, int y) {
			BaseBusinessObject bboFrst = (BaseBusinessObject)BasicCollection[x];
			BaseBusinessObject bboScnd = (BaseBusinessObject)BasicCollection[y];

			object frstObj = bboFrst.GetValue(SortedColumn);
			object scndObj = bboScnd.GetValue(SortedColumn);

			if (frstObj == null && scndObj == null && ValueIsConstraint) {
				frstObj = bboFrst.GetConstraintValue(SortedColumn);
				scndObj = bboScnd.GetConstraintValue(SortedColumn);
			}

			if (frstObj == null && scndObj == null)
				return 0;
			else if (frstObj == null)
				return -1;
			else if (scndObj == null)
				return 1;
			else {
				bool frstBool = (bool)frstObj;
				bool scndBool = (bool)scndObj;

				int retVal;
				// Ascending order puts false before true.
				if (frstBool == scndBool)
					retVal = 0;
				else
					retVal = frstBool ? 1 : -1;

				if (!IsDescSorting)
					return retVal;
				else
					return(retVal * (-1));
			}
		}
	}

	private class DateTimeCollectionComparer : BasicCollectionComparer {
		public override int Compare(int x, int y) {
			BaseBusinessObject bboFrst = (BaseBusinessObject)BasicCollection[x];
			BaseBusinessObject bboScnd = (BaseBusinessObject)BasicCollection[y];

			object frstObj = bboFrst.GetValue(SortedColumn);
			object scndObj = bboScnd.GetValue(SortedColumn);

			if (frstObj == null && scndObj == null && ValueIsConstraint) {
				frstObj = bboFrst.GetConstraintValue(SortedColumn);
				scndObj = bboScnd.GetConstraintValue(SortedColumn);
			}

			if (frstObj == null && scndObj == null)
				return 0;
			else if (frstObj == null)
				return -1;
			else if (scndObj == null)
				return 1;
			else {
				DateTime frstTime = (DateTime)frstObj;
				DateTime scndTime = (DateTime)scndObj;

				// The sign is flipped before the difference is reduced, which reverses the order
				// for descending sorts. For example, a later time gives a positive tick
				// difference, so it returns 1 ascending and -1 descending.
				long diff = Convert.ToInt64(frstTime.Ticks - scndTime.Ticks);
				if (IsDescSorting)
					diff *= -1;

				if (diff == 0)
					return 0;
				else if (diff > 0)
					return 1;
				else
					return -1;
			}
		}
	}
	#endregion
	#region  public settings

	public bool SortingEnabled
	{
		get { return sortingEnabled; }
		set
		{
			// The position list is dropped only on an actual change, so assigning the same value
			// keeps the current order.
			if (sortingEnabled != value)
			{
				sortingEnabled = value;
				dataPrepared = false;
			}
		}
	}

	public string SortedColumn
	{
		get { return sortedColumn; }
		set {
			if (sortedColumn != value)
			{
				sortedColumn = value;
				dataPrepared = false;
			}
		}
	}

	public bool IsDescSorting
	{
		get{ return isDescSorting;}
		// Unlike the other settings, this invalidates the order on every assignment, even of the
		// same value.
		set{isDescSorting = value; dataPrepared = false;}
	}
	#endregion
	#endregion

	public void RefreshCollectionItem(int index)
	{
		// The index is page-relative. It is mapped to an absolute position and, if the order is
		// prepared, through the position list before the item is reloaded.
		if (basicCollection.Count > 0 && index >=0 && index < basicCollection.Count)
			basicCollection.RefreshCollectionItem(dataPrepared ? indexes[getInnerCollectionIndex(index)] : getInnerCollectionIndex(index));
	}

	#region Paging

	/// <summary>
	/// Turns a row index on the current page into an index over the whole collection. With PageSize
	/// 50 and PageIndex 3, row 4 becomes 50 * 2 + 4 = 104. With no page size, or with VirtualPaging
	/// set, the index is used unchanged.
	/// </summary>
	private int getInnerCollectionIndex(int indexOnPage)
	{
		if (PageSize > 0 && !VirtualPaging)
		{
			return this.PageSize * (this.PageIndex - 1) + indexOnPage;
			}
			else
				return indexOnPage;
	}


	/// <summary>
	/// 1-based, as both getInnerCollectionIndex and IsFirstPage assume.
	/// </summary>
	public int PageIndex
	{
		get;
		set;
	}

	
	/// <summary>
	/// Stored on the wrapped collection. Without a collection it reads as 0, meaning no paging, and
	/// assignments are dropped.
	/// </summary>
	public int PageSize
	{
		get
		{
			if (basicCollection != null)
				return basicCollection.PageSize;
			else
				return 0;
		}
		set
		{
			if (basicCollection != null)
				basicCollection.PageSize = value;
		}
	}

	public int PageCount 
	{
		get{
			if (PageSize > 0){
				if (FullCount <= PageSize)
					return 1;
				else
				{
					// Ceiling division: FullCount 105 with PageSize 50 gives 3 pages. When
					// FullCount is at most PageSize, including 0, there is one page.
					if (FullCount % PageSize == 0)
						return FullCount / PageSize;
					else 
						return FullCount / PageSize + 1;
				}
			}
			else
			{
				// Without paging, everything is on one page, or on none when the collection is
				// empty.
				if (FullCount > 0)
					return 1;
				else
					return 0;
			}
		}
	}

	public bool IsLastPage 
	{
			get{

				// Without paging, the single page counts as both first and last.
				if (PageSize > 0){
					return PageIndex == PageCount;
				}

				return true;
			}
	}

	public bool IsFirstPage
	{
			get {
				if (PageSize > 0){
					return PageIndex == 1;
				}

				return true;
			}
	}

	public int VisibleCount
	{
		get
		{
			if (PageSize > 0){
				if (FullCount > PageSize) {

					if (!IsLastPage)
						return PageSize;
					else {
						// The last page shows the remainder: FullCount 105, PageSize 50 and
						// PageIndex 3 give 105 - 100 = 5 rows.
						return FullCount - (PageIndex - 1) * PageSize;
					}
				}
				else
					return FullCount;
			}
			else {

				return FullCount;
			}
		}
	}

	#endregion

}
}
