/*
 * Custom ASP.NET admin controls that list survey enquiries and news items, show one enquiry's
 * answers, and draw a pie chart of that enquiry's answers. Three base controls (a grid, a details
 * view and a tree) each add two bindable string properties and otherwise hand every call to their
 * framework base. The enquiry and news grids load their data inside Render and rebind there. Their
 * row-command handlers either change the page or, for enquiries, reset counts or delete a record
 * through stored procedures. The enquiry details view builds chart labels and counts and stores
 * them through GlobalWebAdminStorage in a page-cache hashtable. The chart image reads them back
 * from that hashtable, so it only gets data if the details view has stored it first in the same
 * page cache.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Xsl;
using System.Collections;
using System.Collections.Generic;

using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.WebAdmin {
  /// <summary>
  /// Grid base that adds two designer-bindable strings, ColumnsName and RowsName, both empty by
  /// default; Render and CreateChildControls only call the GridView versions.
  /// </summary>
  [ToolboxData("<{0}:DrawDataGridView runat=server />")]
  public class DrawDataGridView : GridView {

    string _ColumnsName = string.Empty;
    [Bindable(true), Category("Data")] public string ColumnsName {
    get {
        return _ColumnsName;
    }
    set {
        _ColumnsName = value;
    }
    }

    string _RowsName = string.Empty;
    [Bindable(true), Category("Data")] public string RowsName {
    get {
        return _RowsName;
    }
    set {
        _RowsName = value;
    }
    }

    protected override void Render(HtmlTextWriter writer) {
      base.Render(writer);
    }

    protected override void CreateChildControls() {
      base.CreateChildControls();
    }
  }

  /// <summary>
  /// Same two bindable strings as the grid base, on a DetailsView, with no added rendering logic.
  /// </summary>
  [ToolboxData("<{0}:DrawDetailsView runat=server />")]
  public class DrawDetailsView : DetailsView {

    string _ColumnsName = string.Empty;
    [Bindable(true), Category("Data")] public string ColumnsName {
    get {
        return _ColumnsName;
    }
    set {
        _ColumnsName = value;
    }
    }

    string _RowsName = string.Empty;
    [Bindable(true), Category("Data")] public string RowsName {
    get {
        return _RowsName;
    }
    set {
        _RowsName = value;
    }
    }

    protected override void Render(HtmlTextWriter writer) {
      base.Render(writer);
    }

    protected override void CreateChildControls() {
      base.CreateChildControls();
    }
  }

  /// <summary>
  /// TreeView variant carrying the same two bindable strings and the same pass-through overrides.
  /// </summary>
  [ToolboxData("<{0}:DrawTreeView runat=server />")]
  public class DrawTreeView : TreeView {

    string _ColumnsName = string.Empty;
    [Bindable(true), Category("Data")] public string ColumnsName {
    get {
        return _ColumnsName;
    }
    set {
        _ColumnsName = value;
    }
    }

    string _RowsName = string.Empty;
    [Bindable(true), Category("Data")] public string RowsName {
    get {
        return _RowsName;
    }
    set {
        _RowsName = value;
    }
    }

    protected override void Render(HtmlTextWriter writer) {
      base.Render(writer);
    }

    protected override void CreateChildControls() {
      base.CreateChildControls();
    }
  }

  /// <summary>
  /// Key/value store that keeps one Hashtable under the page-cache entry "WebAdminStorage", shared
  /// by every instance that uses the same ShopManager page cache.
  /// </summary>
  internal class GlobalWebAdminStorage {

    /// <summary>
    /// The initializer casts the current HTTP handler to IInShopBasePage, so an instance can only
    /// be built during a request whose handler implements that interface; otherwise the cast
    /// throws.
    /// </summary>
    private Quaretix.InShop.ShopManager.ShopManager ShopManager = ((IInShopBasePage)HttpContext.Current.CurrentHandler).ShopManager;

    /// <summary>
    /// Loads the existing table or starts a new one, replaces the lower-cased key, and writes the
    /// whole table back; the return value is always an empty string.
    /// </summary>
    public object SaveToStorageViaPageCache(string setkey, string setvalue) { 
      Hashtable ht = new Hashtable();
      if (this.ShopManager.LoadDataFromPageCache("WebAdminStorage") != null) {
          ht = (Hashtable)this.ShopManager.LoadDataFromPageCache("WebAdminStorage");
      }
      // Hashtable.Add throws on an existing key, so an old entry is removed first, which makes
      // saving twice under one key an overwrite.
      if (ht.ContainsKey(setkey.ToLower())) {
          ht.Remove(setkey.ToLower());
      }
      ht.Add(setkey.ToLower(), setvalue);

      this.ShopManager.SaveDataToPageCache("WebAdminStorage", ht);
      return string.Empty;
    }
    /// <summary>
    /// Returns the stored value's string form, or an empty string when there is no table yet or the
    /// key is absent; lookup ignores case because keys are stored lower-cased.
    /// </summary>
    public string GetFromStorageViaPageCache(string getkey) {
      if (this.ShopManager.LoadDataFromPageCache("WebAdminStorage") != null) {

          Hashtable ht = (Hashtable)this.ShopManager.LoadDataFromPageCache("WebAdminStorage");
          string key = getkey.ToString().ToLower();
          if (ht.ContainsKey(key)) {
              return ht[key].ToString();
          } else {
              return string.Empty;
          }
  
      } else {
          return string.Empty;
      }
    }
  }

  [ToolboxData("<{0}:DrawDataGridViewForEnquiry runat=server />")]
  public class DrawDataGridViewForEnquiry: DrawDataGridView, INamingContainer {
   
    protected override void OnRowCommand(GridViewCommandEventArgs e) {

      // A separate ShopManager instance is created per command for the database call and cache
      // clearing.
      Quaretix.InShop.ShopManager.ShopManager localSM = new Quaretix.InShop.ShopManager.ShopManager("DrawDataGridViewForEnquiry");   
      
      // CommandArgument must parse as an integer; a non-numeric argument makes Convert.ToInt32
      // throw before the switch.
      int IDItem = Convert.ToInt32(e.CommandArgument);
       
      switch (e.CommandName.ToString())
      {
          case "Page":
              // The pager argument is one-based, so argument 3 becomes PageIndex 2.
              IDItem = IDItem - 1;
              base.PageIndex = IDItem;
              base.DataBind();
              break;

                 case "ResetCount":

                     int RelativeIDEnquiryNew = 0;
                     // The argument is the row's position on the current page; with 7 rows per
                     // page, PageIndex 2 and row 3 give table row 17.
                     RelativeIDEnquiryNew = Convert.ToInt32(base.PageIndex) * 7; 
                     RelativeIDEnquiryNew = RelativeIDEnquiryNew + IDItem; 
                     DataTable enquiries = new DataTable();
                     // The full enquiry list is reloaded only to turn that position into an
                     // IDEnquiry, which relies on it having the same row order as the list Render
                     // bound.
                     new DataMining().PrepareData(enquiries, 6010, "IDEnquiry", "");
                     IDItem = Convert.ToInt32(enquiries.Rows[RelativeIDEnquiryNew]["IDEnquiry"]);

                     SqlParameter[] SQLParam1s = new SqlParameter[1];
                     SQLParam1s[0] = new SqlParameter("@intIDEnquiry", IDItem);
                     localSM.DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, "sp_update_ENQ_ResetCount", SQLParam1s);
                     // After the stored procedure changes the enquiry, the shop cache is cleared
                     // and the grid rebinds.
                     localSM.CacheManager.ClearCache();
                     base.DataBind();

                     break;
                 
          case "Delete":

              DataTable dt = new DataTable();
              new DataMining().PrepareData(dt, 6010, "IDEnquiry", "");
              // Same page-times-7 position mapping as ResetCount, computed inline.
              IDItem = Convert.ToInt32(dt.Rows[Convert.ToInt32(base.PageIndex) * 7 + IDItem]["IDEnquiry"]);
              SqlParameter[] SQLParam3 = new SqlParameter[2];
              SQLParam3[0] = new SqlParameter("@intIDEnquiry", IDItem);
              // The second parameter passes true for the force-delete bit.
              SQLParam3[1] = new SqlParameter("@bitForceDelete", true);
              localSM.DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, "sp_delete_ENQ_Enquiry", SQLParam3);
              localSM.CacheManager.ClearCache();
              base.DataBind();

              break;
      }

    }

    /// <summary>
    /// Data is fetched and bound on every render, so the grid shows the current enquiries after any
    /// command.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
       DataTable dt = new DataTable();
       DataMining dm = new DataMining();

       string GiveMeFields = String.Format("VisibilityTo,VisibilityFrom,Question,IDEnquiry");
       dm.PrepareData(dt, 6010, GiveMeFields, "");

      base.AutoGenerateColumns = false;
      base.AllowPaging = true;
      // The multiplier 7 in OnRowCommand depends on this page size; changing one without the other
      // maps clicks to the wrong enquiry.
      base.PageSize = 7;

      base.DataSource = dt;
      base.DataBind();

      base.Render(writer);
    }
  }

  [ToolboxData("<{0}:DetailDetailsViewForEnquiry runat=server />")]
  public class DetailDetailsViewForEnquiry : DrawDetailsView {
    
     protected override void Render(HtmlTextWriter writer)
    {
       DataTable dt = new DataTable();
       DataMining dm = new DataMining();

       string GiveMeFields = String.Format("Count10,Answer10,Count9,Answer9,Count8,Answer8,Count7,Answer7,Count6,Answer6,Count5,Answer5,Count4,Answer4,Count3,Answer3,Count2,Answer2,Count1,Answer1,Question,IDEnquiry");
       // Selects the single enquiry whose IDEnquiry comes from the "ide" parameter; if no row
       // matches, dt.Rows[0] below throws.
       dt = dm.PrepareData(dt, 6010, GiveMeFields, "IDEnquiry = " + HelperMethods.GetObjectIDByParameter("ide"));

       int AnsCount = 1;
       string StrKeys = string.Empty;
       string StrKeysBeforeConv = string.Empty;
       // Collects each non-empty Answer1..Answer10 followed by a pipe, and counts them in
       // AnsCount, which starts at 1.
       for (int i = 1; i <= 10; i++)
       {
         if ( dt.Rows[0]["Answer"+ i.ToString()].ToString() != "")
         {
            StrKeys = StrKeys + dt.Rows[0]["Answer" + i.ToString()].ToString() + "|";
            StrKeysBeforeConv = StrKeysBeforeConv + dt.Rows[0]["Answer" + i.ToString()].ToString() + "|";
            AnsCount++;
         }
       }
       // Drops the trailing pipe: answers "Yes" and "No" give "Yes|No" and AnsCount 3.
       if (StrKeys.Length > 0)
         StrKeys = StrKeys.Substring(0, StrKeys.Length-1);


       string StrValues = string.Empty;
       
       // Counts are taken by position, Count1 up to Count(AnsCount-1), so they line up with the
       // labels only when the filled answers are Answer1 onward without gaps; for the example
       // above this gives something like "5,3".
       for (int i = 1; i < AnsCount; i++)
       {
        StrValues = StrValues + dt.Rows[0]["Count" + i.ToString()].ToString() + ",";
       }
       if (StrValues.Length > 0)
        StrValues = StrValues.Substring(0, StrValues.Length - 1);

       // These two keys are the ones DetailGraphEnquiry reads, which is how the chart gets this
       // enquiry's data.
       GlobalWebAdminStorage globalStorage = new GlobalWebAdminStorage();
       globalStorage.SaveToStorageViaPageCache("strGoogleChartKeys", StrKeys);
       globalStorage.SaveToStorageViaPageCache("strGoogleChartValues", StrValues);
       
       base.DataSource = dt;
       base.DataBind();
       base.AutoGenerateRows = false;

      base.Render(writer);
    }
  }

  /// <summary>
  /// Image whose source is a chart URL built from the values stored by DetailDetailsViewForEnquiry;
  /// if nothing was stored, both strings are empty.
  /// </summary>
  [ToolboxData("<{0}:DetailGraphEnquiry runat=server />")]
  public class DetailGraphEnquiry : System.Web.UI.WebControls.Image {
    
    protected override void AddAttributesToRender(HtmlTextWriter writer) {
        
        GlobalWebAdminStorage globalStorage = new GlobalWebAdminStorage();

        // Passed as the chs size parameter, here 450x200.
        int Width = 450;
        int Height = 200;
        string StrKeys = globalStorage.GetFromStorageViaPageCache("strGoogleChartKeys");
        string StrValues = globalStorage.GetFromStorageViaPageCache("strGoogleChartValues");
        
        writer.AddStyleAttribute("border-width", "thin");
        // In the public chart URL, chd=t: takes the comma-separated counts, cht=p3 selects a 3D
        // pie, and chl takes the pipe-separated labels.
        writer.AddAttribute("src", "http://chart.apis.google.com/chart?chs=" + Width + "x" + Height + "&chd=t:" + StrValues + "&cht=p3&chl=" + StrKeys + "\"");
         
        base.AddAttributesToRender(writer);
    }

  }

  /// <summary>
  /// News grid with the same paging and page size of 7 as the enquiry grid.
  /// </summary>
  [ToolboxData("<{0}:DrawDataGridViewForNews runat=server />")]
  public class DrawDataGridViewForNews: DrawDataGridView, INamingContainer {

    protected override void OnRowCommand(GridViewCommandEventArgs e)
    {
      Quaretix.InShop.ShopManager.ShopManager localSM = new Quaretix.InShop.ShopManager.ShopManager("WebAdmin.DrawDataGridViewForNews"); 
      int IDItem = Convert.ToInt32(e.CommandArgument);
      switch (e.CommandName.ToString())
      {
          // Same one-based pager argument as the enquiry grid, converted to a zero-based
          // PageIndex.
          case "Page":
              IDItem = IDItem - 1;
              base.PageIndex = IDItem;
              base.DataBind();
              break;

          case "DeleteTree":

                base.PageIndex = IDItem;
                base.DataBind();


              break;

          case "DeleteItem":

                base.PageIndex = IDItem;
                base.DataBind();

              break;
      }
    }

    /// <summary>
    /// Uses the page's own ShopManager rather than a new instance and reads the news rows with a
    /// plain SQL text command.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
       DataTable dt = new DataTable();
       DataMining dm = new DataMining();
       Quaretix.InShop.ShopManager.ShopManager localSM = ((IInShopBasePage)HttpContext.Current.CurrentHandler).ShopManager;

       DataSet ds = localSM.DBEngine.ExecuteDataset(CommandType.Text, "SELECT intNewsID, datVisibilityFrom, datVisibilityTo, strText FROM CMS_dummyNews");
       ds.Tables.Add(dt);

      base.AutoGenerateColumns = false;
      base.AllowPaging = true;
      base.PageSize = 7;

      // The source is the whole DataSet; the grid binds its first table, the query result.
      base.DataSource = ds;
      base.DataBind();

      base.Render(writer);
    }
  }
}
