using System.Linq;
using System.Web.UI.WebControls;
using System.Data;

namespace Quaretix.InShop.Modules.HierarchicalData
{
    /// <summary>
    /// Utility class to assist <see cref="DataSet"/> and <see cref="TreeView"/> classes.
    /// </summary>
    public static class PK_HierarchicalDataSet_TreeView_Extensions
    {
        /// <summary>
        /// Create hierarchical data from a <see cref="DataSet"/>
        /// </summary>
        /// <param name="dataSet">DataSet instance, with one and only one DataTable</param>
        /// <param name="idColumnName">Id column of the table in the DataSet</param>
        /// <param name="parentIdColumnName">Parent id of the table in the DataSet</param>
        public static HierarchicalData SetDataSourceFromDataSet(DataSet dataSet, string idColumnName, string parentIdColumnName)
        {
            // This builds the same HierarchicalData wrapper as the TreeView extension, but returns
            // it to the caller instead of assigning it to a control.
            HierarchicalData hdata = new HierarchicalData(dataSet, idColumnName, parentIdColumnName);

            return hdata;

        }
    }
}
