using System.Text;
using System.Xml;

namespace Quaretix.InShop.Designer.Modules.General.Xml
{
    /// <summary>
    /// XML helpers of the export restrictions form.
    /// </summary>
    public static class XmlUtils
    {
        /// <summary>
        /// Path of the element from the document root, e.g. "/CATALOGUE/PRODUCT/NAME"; null gives an empty path.
        /// </summary>
        public static string GetElementPath(XmlElement element)
        {
            StringBuilder path = new StringBuilder();
            for (XmlNode node = element; node != null && node.NodeType == XmlNodeType.Element; node = node.ParentNode)
                path.Insert(0, "/" + node.Name);
            return path.ToString();
        }
    }
}
