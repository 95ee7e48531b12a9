/*
 * Holds the layout of a JSON category feed: which fields give each item's ID and name, and which
 * fields hold the path levels. LoadFromXml fills it from a definition node, keeping the current
 * values as defaults. The tree loader then joins the level values into each category's path.
 */
using System.Xml;
using Quaretix.InShop.Misc.General;


namespace Quaretix.InShop.Utils.ExternalServicesTools
{
    public class JSONTreeDef
    {

        public bool IsTreeStruct = false;
        public bool IsFixedTreeStruct = true;

        public string IDName;
        public string ItemName;
        public int TreeLevels = 1;
        public string[] LevelNames;

        /// <summary>
        /// Level names are read from "LevelName-1" to "LevelName-N", where N is TreeLevels. Missing
        /// level names become empty and are skipped when paths are built.
        /// </summary>
        internal void LoadFromXml(XmlNode node)
        {
            IDName = (string)StaticFunctions.GetNodeValue(node, "IDName", typeof(string), IDName);
            ItemName = (string)StaticFunctions.GetNodeValue(node, "ItemName", typeof(string), ItemName);
            IsFixedTreeStruct = (bool)StaticFunctions.GetNodeValue(node, "IsFixedTreeStruct", typeof(bool), IsFixedTreeStruct);
            IsTreeStruct = (bool)StaticFunctions.GetNodeValue(node, "IsTreeStruct", typeof(bool), IsTreeStruct);
            // Level names are read only for a fixed structure. Otherwise LevelNames stays null,
            // and the loader builds no path.
            if (IsFixedTreeStruct)
            {
                TreeLevels = StaticFunctions.ConvertToInt(StaticFunctions.GetNodeValue(node, "TreeLevels", typeof(int), TreeLevels), TreeLevels);
                // A TreeLevels of zero gives an empty array, so every built path stays empty.
                LevelNames = new string[TreeLevels];
                for (int i = 0; i < TreeLevels; i++)
                {
                    LevelNames[i] = (string)StaticFunctions.GetNodeValue(node, "LevelName-" + (i + 1).ToString(), typeof(string), string.Empty);
                }
            }
        }
    }
}
