/*
 * Loads all discussion items ordered by ID, with item and parent IDs aliased as ID and ParentID,
 * through the shop's database engine. It returns that result set with an extra empty table
 * appended after the query's table.
 */
using System.Data;
using System.Web.UI;
using Quaretix.InShop.ShopManager;
using System.Web;



namespace Quaretix.InShop.Modules.WebAdmin
{
    class ExtendedWebGrid
    {
        public DataSet FillGrid(int IDParentItem)
        {
            DataTable dt = new DataTable();
            DataMining dm = new DataMining();
            ShopManager.ShopManager sm = ((IInShopBasePage)HttpContext.Current.CurrentHandler).ShopManager;
            string strSQL = "SELECT intIDDiscItem AS ID, intIDParentItem AS ParentID, strSubject AS Subject, strAuthor AS Author FROM DISC_Discussion ORDER BY intIDDiscItem ASC";
            DataSet ds = sm.DBEngine.ExecuteDataset(System.Data.CommandType.Text, strSQL);
            ds.Tables.Add(dt);
            return ds;
        }
    }
}
