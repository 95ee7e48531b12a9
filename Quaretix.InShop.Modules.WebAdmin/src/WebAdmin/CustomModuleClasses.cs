/*
 * Provides a GridView that fills itself during load from one of two sources: a SQL text run
 * through the page's ShopManager database engine, or a BasicCollection flattened into a DataTable
 * by DataMining. For collections, the sort state kept in ViewState becomes the collection's
 * DynamicSql ordering, and paging is passed on to DataMining so only the current page is built.
 * Sorting and page-change handlers, wired in OnInit, rebuild the table from the collection and
 * rebind it, and the header text gets a marker for the current sort direction. Subclasses can
 * supply cell values or computed columns through two virtual hooks that run while the table is
 * built.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Xml.Xsl;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.WebAdmin
{
  [ToolboxData("<{0}:AdminGrid runat=server />")]
  public class AdminGrid: GridView
  {
     /// <summary>
     /// When this is non-empty it takes precedence over the collection in OnLoad.
     /// </summary>
     string _sql = string.Empty;
     protected Quaretix.InShop.ShopManager.ShopManager _shopManager = null;
     protected BasicCollection _collection = null;
     /// <summary>
     /// Passed to DataMining.PrepareData to choose which fields of the collection become columns.
     /// </summary>
     string _showFields = string.Empty;

    public string Sql
    {
      get
      {
        return _sql;
      }
      set
      {
        _sql = value;
      }
    }

    public string ShowFields
    {
     get
      {
        return _showFields;
      }
      set
      {
        _showFields = value;
      }

    }

    public BasicCollection collection
    {
      get
      {
        return _collection;
      }
      set
      {
        _collection = value;
      }
    }

    public Quaretix.InShop.ShopManager.ShopManager shopManager
    {
      get
      {
       return _shopManager; 
      }
    }

    public AdminGrid() 
        {
        }

    /// <summary>
    /// The hosting page must implement IInShopBasePage, because any other page makes the cast
    /// throw. OnInit calls this method, so ApplySorting and getDataTable can rely on _shopManager
    /// being set afterwards.
    /// </summary>
    protected void ensureShopManager()
    {
     if (_shopManager == null)
       _shopManager = ((IInShopBasePage)this.Page).ShopManager;
    }

    /// <summary>
    /// Only the first table of the result is shown, and the SQL runs exactly as given, with no
    /// parameters.
    /// </summary>
    DataTable getDataTable(string sql)
    {
      ensureShopManager();

      DataSet ds = _shopManager.DBEngine.ExecuteDataset(CommandType.Text, sql);
      return ds.Tables[0];
    }
    
    void ChangeHeaders(System.Web.UI.WebControls.GridViewRow headerRow)
    {
        if (headerRow != null)
        {
            for (int i = 0; i < headerRow.Cells.Count; i++)
            {
                if (headerRow.Cells[i] is DataControlFieldCell)
                {
                    DataControlField field = 
                    ((DataControlFieldCell)headerRow.Cells[i]).ContainingField;
                    Regex regex = new Regex("\\s(\\u25bc|\\u25b2)");
                    field.HeaderText = regex.Replace(field.HeaderText, "");
                    
                    if (AllowSorting)
                    {
                        if (!string.IsNullOrEmpty(field.SortExpression) &&
                          field.SortExpression == CurrentSortExpression)
                        {
                            if (CurrentSortDirection == SortDirection.Ascending)
                              field.HeaderText += " \u25B2";
                            else
                              field.HeaderText += " \u25BC";
                        }
                     }

                }
            }
        }
    }

    /// <summary>
    /// Called once for each DataRow that DataMining fills. The base does nothing, so derived grids
    /// override it to set columns computed from other columns.
    /// </summary>
    protected virtual void evaluateComputedColumns(DataRow rowData)
    {
    }

    protected void DoDataRowAssigned(DataRow rowData)
    {
      evaluateComputedColumns(rowData);
    }

    void DataMining_OnCellFilling(OnCellFillingArgs args)
    {
      object value;
      args.ValueAssigned = OnSetColumnValue(args.Item, args.ColumnName, out value);
      args.Value = value;
    }

    /// <summary>
    /// Called by DataMining for each cell, and returning true with a value supplies that cell. The
    /// base returns false with null for every cell, so by default no cell is overridden.
    /// </summary>
    protected virtual bool OnSetColumnValue(BaseBusinessObject bObject, string ColumnName, out object value)
    {
      value = null;
      return false;
    }

    /// <summary>
    /// ApplySorting runs before PrepareData, so the ordering set on the collection is already in
    /// place when the table is built. With paging on, PageIndex and PageSize limit the build to the
    /// current page; otherwise the whole collection is built.
    /// </summary>
    DataTable getDataTable(BasicCollection collection)
    {
      DataTable result = new DataTable();

      DataMining dm = new DataMining();
      dm.OnCellFilling  += new CellFilling(this.DataMining_OnCellFilling);

      ApplySorting(collection);
      collection.PageSize = PageSize;
      if (AllowPaging)
        dm.PrepareData(result, collection, _showFields, "", new DataRowAssigned(this.DoDataRowAssigned), PageIndex, PageSize);
      else
        dm.PrepareData(result, collection, _showFields, "", new DataRowAssigned(this.DoDataRowAssigned));

      return result;
    }

    protected override void LoadControlState(object savedState)
    {
      base.LoadControlState(savedState);
    }

    bool _AutoBindColumns = true;
    public bool AutoBindColumns
    {
      get
      {
        return _AutoBindColumns;
      }
      set
      {
        _AutoBindColumns = value;
      }
    }

    /// <summary>
    /// Acts only when AutoBindColumns is true and DataSource is a DataTable. It clears all existing
    /// columns, including any declared in markup, then adds one BoundField per table column, titled
    /// and bound by the column name.
    /// </summary>
    protected virtual void BoundColumns()
    {
      if (_AutoBindColumns && DataSource != null && DataSource is DataTable)
      {
        DataTable dt = DataSource as DataTable;
        Columns.Clear();

        for (int i = 0; i < dt.Columns.Count; i++)
        {
          BoundField bfield = new BoundField();
          bfield.HeaderText = dt.Columns[i].ColumnName;
          bfield.DataField = dt.Columns[i].ColumnName;
          Columns.Add(bfield);
        }
      }
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
       // The SQL branch never calls ApplySorting or ChangeHeaders, so the sort state affects only
       // collection data.
       if (! string.IsNullOrEmpty(_sql))
        {
         this.DataSource = getDataTable(_sql);
         BoundColumns();
         DataBind();
        }
      else
       if (_collection != null)
        {
          this.DataSource = _collection;
          this.DataSource = getDataTable(_collection);
          
          BoundColumns();
          
          // The first DataBind creates HeaderRow, which gives ChangeHeaders a row to edit, and the
          // second bind renders the grid with the changed header text.
          DataBind();
          ChangeHeaders(HeaderRow);
          DataBind();
        }
    }

    /// <summary>
    /// Stored in ViewState so the sort survives postbacks. A missing entry is stored as an empty
    /// string, which ApplySorting treats as meaning no sort has been chosen yet.
    /// </summary>
    public string CurrentSortExpression
    {
        get
        {
            if (this.ViewState["SortExpression"] == null)
                this.ViewState["SortExpression"] = string.Empty;

           return (string) this.ViewState["SortExpression"];
        }
        set
        {
            this.ViewState["SortExpression"] = value;
        }
    }

    public string PreviousSortExpression
    {
        get
        {
            if (this.ViewState["PreviousSortExpression"] == null)
                this.ViewState["PreviousSortExpression"] = null;
            return (string) this.ViewState["PreviousSortExpression"];
        }
        set
        {
            this.ViewState["PreviousSortExpression"] = value;
        }
    }

    SortDirection _CurrentSortDirection = SortDirection.Ascending;
    /// <summary>
    /// When ViewState has no entry, the getter falls back to this field, which stays Ascending
    /// unless it was set during this request; the setter writes both.
    /// </summary>
    public SortDirection CurrentSortDirection
    {
        get
        {
            if (this.ViewState["CurrentSortDirection"] == null)
                return _CurrentSortDirection;
            return (SortDirection) this.ViewState["CurrentSortDirection"];
        }
        set
        {
            _CurrentSortDirection = value;
            this.ViewState["CurrentSortDirection"] = value;
        }
    }

    /// <summary>
    /// An empty CurrentSortExpression is seeded from the GridView's own SortExpression and
    /// SortDirection. The expression must name a constraint known to BusinessConfig; the
    /// collection's ordering is then replaced by that single column, descending when the direction
    /// says so. An unknown name leaves the existing ordering unchanged.
    /// </summary>
    void ApplySorting(BasicCollection collection)
    {
      if (AllowSorting)
      {
       if (string.IsNullOrEmpty(CurrentSortExpression))
       {
        CurrentSortExpression = SortExpression;
        CurrentSortDirection = SortDirection;
       }

       if (! string.IsNullOrEmpty(CurrentSortExpression))
       {
        Quaretix.InShop.BusinessLayer.BusinessConfig.ConstraintDef def = _shopManager.BusinessCore.Config.GetConstraint(CurrentSortExpression);
        if (def != null)
        {
         collection.DynamicSql.Ordering.Clear();
         Quaretix.InShop.BusinessLayer.DynSql.Ordering order = new Quaretix.InShop.BusinessLayer.DynSql.Ordering(def);
         order.IsDesc = CurrentSortDirection == SortDirection.Descending;
         collection.DynamicSql.Ordering.Add(order);
        }
       }
      }
    }

  
    /// <summary>
    /// Clicking the same column twice in a row forces Descending and clears the remembered
    /// expression, so a third click starts over with the direction the event carries. Clicking a
    /// different column only remembers it. Example: clicking A three times gives the event's
    /// direction, then Descending, then the event's direction again.
    /// </summary>
    void AdminGrid_Sorting(object sender, GridViewSortEventArgs e)
    {
      if (PreviousSortExpression == e.SortExpression)
      {
        e.SortDirection = SortDirection.Descending;
        PreviousSortExpression = null;
      }
      else      
        PreviousSortExpression = e.SortExpression;

      CurrentSortExpression = e.SortExpression;
      CurrentSortDirection = e.SortDirection;

      this.DataSource = _collection;
      this.DataSource = getDataTable(_collection);
      BoundColumns();
      
      ChangeHeaders(HeaderRow);
      DataBind();
    }

    /// <summary>
    /// PageIndex is set before the rebuild so that getDataTable passes the new page to DataMining.
    /// </summary>
    void AdminGrid_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
      PageIndex = e.NewPageIndex;
      this.DataSource = _collection;
      this.DataSource = getDataTable(_collection);
      BoundColumns();
      DataBind();
    }
    protected override void CreateChildControls()
    {
       base.CreateChildControls();
    }

    protected override int CreateChildControls(IEnumerable dataSource, bool dataBinding)
    {
      return base.CreateChildControls(dataSource, dataBinding);

    }
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        
       ensureShopManager();

       // Every AdminGrid handles its own sorting and paging through these two handlers.
       this.Sorting += new GridViewSortEventHandler(this.AdminGrid_Sorting);
       this.PageIndexChanging += new GridViewPageEventHandler(this.AdminGrid_PageIndexChanging);
    }

  }

  /// <summary>
  /// Handler type that DataMining raises for each cell; getDataTable connects
  /// DataMining_OnCellFilling through it.
  /// </summary>
  public delegate void CellFilling(OnCellFillingArgs args);

  /// <summary>
  /// Per-row callback type handed to PrepareData; getDataTable passes DoDataRowAssigned.
  /// </summary>
  public delegate void DataRowAssigned(DataRow row);
}
