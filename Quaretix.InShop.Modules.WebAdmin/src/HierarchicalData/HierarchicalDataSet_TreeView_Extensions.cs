using System.Web.UI.WebControls;
using System.Data;

namespace Quaretix.InShop.Modules.HierarchicalData
{
    /// <summary>
    /// Utility class to assist <see cref="DataSet"/> and <see cref="TreeView"/> classes.
    /// </summary>
    public static class HierarchicalDataSet_TreeView_Extensions
    {
        /// <summary>
        /// Assign a <see cref="DataSet"/> as a data source for specified <see cref="TreeView"/>
        /// </summary>
        /// <param name="treeView">Target <see cref="TreeView"/> instance</param>
        /// <param name="dataSet">DataSet instance, with one and only one DataTable</param>
        /// <param name="idColumnName">Id column of the table in the DataSet</param>
        /// <param name="parentIdColumnName">Parent id of the table in the DataSet</param>
        public static void SetDataSourceFromDataSet(this TreeView treeView, DataSet dataSet, string idColumnName, string parentIdColumnName)
        {
            // The tree view is bound to a HierarchicalData wrapper built from the id and parent id
            // columns, not to the DataSet itself.
            treeView.DataSource = new HierarchicalData(dataSet, idColumnName, parentIdColumnName);
        }
    }
}
