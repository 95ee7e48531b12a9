/*
 * Renders the discussion items as a tree. It reads every item's id, parent id, subject and author,
 * copies them into a new table under a synthetic root, and turns them into nested XML elements.
 * That XML is bound to the inherited tree view through a fresh XmlDataSource just before
 * rendering. Because the query and the binding run inside Render, the tree is rebuilt from the
 * database on every render.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Xml.Xsl;

using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.WebAdmin
{
  [ToolboxData("<{0}:DrawDiscussionTreeView runat=server />")]
  public class DrawDiscussionTreeView: DrawTreeView, INamingContainer {
   
    protected override void Render(HtmlTextWriter writer)
    {
      DataSet ds = new DataSet(); 
      Quaretix.InShop.ShopManager.ShopManager localSM = ((IInShopBasePage)HttpContext.Current.CurrentHandler).ShopManager;
      
      string prepareSQL = "SELECT intIDDiscItem AS ID, intIDParentItem AS ParentID, strSubject AS Subject, strAuthor AS Author FROM DISC_Discussion ORDER BY intIDDiscItem ASC";
      ds = localSM.DBEngine.ExecuteDataset(CommandType.Text, prepareSQL);

      DataTable dt = new DataTable("MyTable");
      dt.Columns.Add("ID", typeof(int));
      dt.Columns.Add("ParentID", typeof(int));
      dt.Columns.Add("Subject", typeof(string));
      dt.Columns.Add("Author", typeof(string));

      // Synthetic root with ID 0 and ParentID -1; items whose parent id is null become 0 below and
      // so hang under this root.
      dt.Rows.Add(new object[] { Convert.ToInt32(0), Convert.ToInt32(-1), "Root tree node", string.Empty });
      
      int DynRecID = 0;
      int DynParID = 0;
      for (int i = 0; i < ds.Tables[0].Rows.Count; i++ )
      {
          // A null id prints as an empty string and is stored as 0.
          if (ds.Tables[0].Rows[i]["ID"].ToString() == string.Empty) DynRecID = 0; else DynRecID = Convert.ToInt32(ds.Tables[0].Rows[i]["ID"].ToString());
          if (ds.Tables[0].Rows[i]["ParentID"].ToString() == string.Empty) DynParID = 0; else DynParID = Convert.ToInt32(ds.Tables[0].Rows[i]["ParentID"].ToString());
          dt.Rows.Add(new object[] {  DynRecID, DynParID, ds.Tables[0].Rows[i]["Subject"].ToString(), ds.Tables[0].Rows[i]["Author"].ToString() });
      }

      // Sorting by ParentID puts the root (-1) first and top-level items (0) next, so parents with
      // lower ids come before their replies.
      DataRow[] dataRows = dt.Select("", "ParentID");
      XmlDocument xmlDoc = new XmlDocument();
      XmlDeclaration xmldecl;
      xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
      xmlDoc.AppendChild(xmldecl);

      int iDDiscussionX = 0;
      foreach (DataRow dataRow in dataRows) {

        // Element names get a leading underscore because XML names cannot start with a digit;
        // lookups use the ID attribute, not the element name.
        XmlElement element = xmlDoc.CreateElement( "_" + dataRow["ID"].ToString());
        element.SetAttribute("ID", dataRow["ID"].ToString() );
        element.SetAttribute("ParentID", dataRow["ParentID"].ToString() );

        // Subject and author are HTML-encoded before the fixed link markup is appended, and the
        // whole string becomes the node text.
        element.SetAttribute("Subject", HttpUtility.HtmlEncode(dataRow["Subject"].ToString()) + "(autor: " + HttpUtility.HtmlEncode(dataRow["Author"].ToString()) + " ) <a href=\"aaa.aspx?action=delltest\">Odstranit položku</a> | <a href=\"aaa.aspx?action=dellvetevtest\">Odstranit větev</a>" );
        iDDiscussionX = iDDiscussionX + 1;

if( dataRow["ParentID"].ToString() == "-1")
{
  xmlDoc.AppendChild(element);
}
else
{
  // The XPath finds the first element carrying the parent's ID. An item whose parent is not yet in
  // the document is dropped, not deferred.
  string nodePath = String.Format("//*[@ID=\"{0}\"] ", dataRow["ParentID"].ToString() );
  XmlNode parentNode = xmlDoc.SelectSingleNode(nodePath);
  if (parentNode != null)
    parentNode.AppendChild(element);
}
      }


      XmlDataSource xmlDataSource = new XmlDataSource();
      // The tick count gives each render's data source a distinct ID.
      xmlDataSource.ID = System.DateTime.Now.Ticks.ToString();
      xmlDataSource.Data = xmlDoc.OuterXml;

      // A binding with no DataMember applies to every element: node text comes from the Subject
      // attribute and the node value from ID.
      TreeNodeBinding myNodeBinding = new TreeNodeBinding();
      myNodeBinding.TextField = "Subject";
      myNodeBinding.ValueField = "ID";
      this.DataBindings.Add(myNodeBinding);

      this.DataSource = xmlDataSource;
      this.DataBind();

      base.Render(writer);
     
    }
  }
}
