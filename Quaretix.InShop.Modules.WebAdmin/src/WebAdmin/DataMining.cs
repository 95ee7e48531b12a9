/*
 * Turns a business-object collection into DataTable rows. The columns come from a comma-separated
 * field list, and each cell is read from the object by that field name; the result can be paged
 * and filtered. PrepareData is the entry point: it calls SetColumn to rebuild the columns, then
 * SetRows to fill one row per collection item, then optionally filters. Subscribers to
 * OnCellFilling can supply a cell value before the object's own GetValue is used. SetRows fills
 * column j from field j, so it depends on SetColumn having run with the same field list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;


namespace Quaretix.InShop.Modules.WebAdmin
{
    public class DataMining
    {
        #region Properties

        #region Event

        /// <summary>
        /// Raised once per cell; a handler that sets ValueAssigned on the args replaces the value
        /// read from the business object.
        /// </summary>
        public event CellFilling OnCellFilling;

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Looks up the collection for the object type through the ShopManager of the current page,
        /// so it works only while the request is handled by a page implementing IInShopBasePage. No
        /// row handler and no paging are used.
        /// </summary>
        public DataTable PrepareData(DataTable myDataTable, int IsObjectType, string DataField, string strFilterData)
        {
            ShopManager.ShopManager sm = ((IInShopBasePage)HttpContext.Current.CurrentHandler).ShopManager;
            BasicCollection collection = sm.BusinessCore.GetCollectionByISObjectType(IsObjectType);
            return PrepareData(myDataTable, collection, DataField, strFilterData, null);
        }

        public DataTable PrepareData(DataTable myDataTable, BasicCollection collection, string DataField, string strFilterData, DataRowAssigned rowHandler)
        {
            // A page index and page size of zero mean no paging, so SetRows fills every row.
            return this.PrepareData(myDataTable, collection, DataField, strFilterData, rowHandler, 0, 0);
        }

        public DataTable PrepareData(DataTable myDataTable, BasicCollection collection, string DataField, string strFilterData, DataRowAssigned rowHandler, int PageIndex, int PageSize)
        {
            // Columns are rebuilt before rows are filled, because SetRows matches field names to
            // columns by position.
            this.SetColumn(myDataTable, DataField);
            this.SetRows(myDataTable, collection, DataField, rowHandler, PageSize, PageIndex);
            // The filter gives a new table of the matching rows, which is returned.
            if (strFilterData != String.Empty)
                myDataTable = HelperMethods.FilterDataTable(myDataTable, strFilterData);
            return myDataTable;
        }

        /// <summary>
        /// Drops all existing columns and adds one string-typed column per comma-separated name,
        /// untrimmed, so "Name, City" gives columns "Name" and " City". If Add throws, for example
        /// on a repeated name, the loop ends and the columns added so far stay.
        /// </summary>
        public DataTable SetColumn(DataTable myDataTable, string DataField)
        {
            myDataTable.Columns.Clear();
            List<string> DataFields = new List<string>(DataField.Split(','));
            DataColumn dataColumn = new DataColumn();
            try
            {
                for (int i = 0; i < DataFields.Count; i++)
                {
                    dataColumn.ColumnName = DataFields[i].ToString();
                    myDataTable.Columns.Add(DataFields[i].ToString());
                }
            }
            catch (Exception ex)
            {
                string mess = ex.ToString();
            }
            return myDataTable;
        }

        public DataTable SetRows(DataTable myDataTable, BasicCollection collection, string DataField)
        {
            return this.SetRows(myDataTable, collection, DataField, null);
        }

        public DataTable SetRows(DataTable myDataTable, BasicCollection collection, string DataField, DataRowAssigned rowHandler)
        {
            return this.SetRows(myDataTable, collection, DataField, rowHandler, 0, 0);
        }

        /// <summary>
        /// Adds one row per collection item, so row i always matches item i. Only items inside the
        /// page get values; the rest are added as empty rows. With PageSize 7 and PageIndex 2 over
        /// 18 items, indices 14 to 20 are clamped to 14 to 17. A page past the end clamps both
        /// bounds to the last item, so that item alone is filled. PageSize 0 or a negative
        /// PageIndex fills all rows.
        /// </summary>
        public DataTable SetRows(DataTable myDataTable, BasicCollection collection, string DataField, DataRowAssigned rowHandler, int PageSize, int PageIndex)
        {
            int listCount = collection.Count;
            int firstRowIndex = 0;
            int lastRowIndex = listCount - 1;
            myDataTable.Rows.Clear();
            if (PageIndex >= 0 && PageSize > 0)
            {
                firstRowIndex = PageIndex * PageSize;
                lastRowIndex = (PageIndex + 1) * PageSize - 1;
                if (lastRowIndex > listCount - 1)
                    lastRowIndex = listCount - 1;
                if (firstRowIndex > listCount - 1)
                    firstRowIndex = listCount - 1;
            }
            List<string> DataFields = new List<string>(DataField.Split(','));
            string mess = string.Empty;
            List<string> dataFields = new List<string>(DataField.Split(','));
            try
            {
                // Items are read through the collection's cursor, which this method never resets,
                // so the cursor position on entry decides which item lands in row 0.
                for (int i = 0; i < collection.Count; i++)
                {
                    if ((i >= firstRowIndex && i <= lastRowIndex))
                    {
                        BaseBusinessObject obj = null;
                        try
                        {
                            // If reading the item fails, the row is still added, with the error
                            // message in its first column.
                            obj = (BaseBusinessObject)collection.CurrentItem();
                        }
                        catch (Exception ex)
                        {
                            obj = null;
                            mess = ex.Message;
                        }
                        DataRow dr = myDataTable.NewRow();
                        if (obj != null)
                        {
                            for (int j = 0; j < myDataTable.Columns.Count; j++)
                            {
                                try
                                {
                                    // The field name is trimmed for the property lookup, while the
                                    // column keeps the untrimmed name from SetColumn.
                                    string name = dataFields[j].ToString().Trim();
                                    object val = this.SetColumnValue(name, obj);
                                    dr[myDataTable.Columns[j]] = val;
                                }
                                catch (EPropertyNotFound e)
                                {
                                    string s = e.Message;
                                }
                            }
                            if (rowHandler != null)
                            {
                                // The row handler sees the row after all its cells are set and
                                // before it is added to the table.
                                rowHandler(dr);
                            }
                        }
                        else
                        {
                            dr[0] = mess;
                        }
                        myDataTable.Rows.Add(dr);
                    }
                    else
                    {
                        DataRow dr = myDataTable.NewRow();
                        myDataTable.Rows.Add(dr);
                    }
                    // Next is called for skipped items too, which keeps the cursor in step with i.
                    collection.Next();
                }
            }
            catch (Exception ex)
            {
                mess = ex.ToString();
            }
            return myDataTable;
        }

        /// <summary>
        /// Returns the event's value when a handler marks it as assigned. Otherwise, or when there
        /// are no subscribers, returns the object's own value for that column name.
        /// </summary>
        private object SetColumnValue(string colName, BaseBusinessObject bObject)
        {
            if (OnCellFilling != null)
            {
                OnCellFillingArgs eventArgs = new OnCellFillingArgs();
                eventArgs.ColumnName = colName;
                eventArgs.Item = bObject;
                this.OnCellFilling(eventArgs);
                if (eventArgs.ValueAssigned)
                    return eventArgs.Value;
                else
                    return bObject.GetValue(colName);
            }
            else
                return bObject.GetValue(colName);
        }

        #endregion
    }
}
