/*
 * Describes how categories are found in an XML source: an XPath that selects the category
 * elements, the child element names that hold id, name and full path, and whether categories nest
 * inside each other. LoadFromXml overrides the defaults from a definition element, and a static
 * factory returns the defaults with nesting switched on.
 */
using System.Xml;
using Quaretix.InShop.Misc.General;


namespace Quaretix.InShop.Utils.ExternalServicesTools
{
    public class XmlTreeDef
    {
        /// <summary>
        /// The default XPath selects every child element of the document's root element, and each
        /// one is taken as a category.
        /// </summary>
        public string CategoryNodePath = "/*/*";    //Heureka xml kategorie

        public static XmlTreeDef GetHeurekaXmlDef()
        {
            XmlTreeDef res = new XmlTreeDef();
            res.IsTreeStruct = true;
            return res;
        }

        /// <summary>
        /// When true, the loader walks nested elements that share the category element's name and
        /// builds paths from the nesting. When false, parents are linked by path after loading.
        /// </summary>
        public bool IsTreeStruct = false;

        public string CategoryNodeName = "";
        public string IDNodeName = "CATEGORY_ID";
        public string NameNodeName = "NAME|CATEGORY_NAME";
        public string FullPathNodeName = "CATEGORY_FULLNAME|CATEGORYTEXT|CATEGORYPATH|PATH|FULLPATH";

        internal void LoadFromXml(XmlNode node)
        {
            CategoryNodePath = (string)StaticFunctions.GetNodeValue(node, "CategoryNodePath", typeof(string), CategoryNodePath);
            CategoryNodeName = (string)StaticFunctions.GetNodeValue(node, "CategoryNodeName", typeof(string), CategoryNodeName);
            IDNodeName = (string)StaticFunctions.GetNodeValue(node, "IDNode", typeof(string), IDNodeName);
            NameNodeName = (string)StaticFunctions.GetNodeValue(node, "NameNode", typeof(string), NameNodeName);
            FullPathNodeName = (string)StaticFunctions.GetNodeValue(node, "FullPathNode", typeof(string), FullPathNodeName);
            IsTreeStruct = (bool)StaticFunctions.GetNodeValue(node, "IsTreeStruct", typeof(bool));
        }
    }
}
