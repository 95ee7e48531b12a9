// Stand-in for squishyWARE's squishyTREE (outside component): a tree of link nodes rendered by a rendering agent.
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace squishyWARE.WebComponents.squishyTREE
{
    /// <summary>How the tree is written: nested expandable lists, or the whole category path.</summary>
    public enum TreeOutputStyle
    {
        Undefined = 0,
        Hierarchical = 1,
        CategoryPath = 2
    }

    /// <summary>
    /// Tree of nodes with links; the top nodes are added by AddNode, their children by the
    /// nodes' AddNode. The rendering agent writes it.
    /// </summary>
    public class TreeView : WebControl
    {
        private readonly List<TreeNode> _nodes = new List<TreeNode>();
        private string _collapsedImage = string.Empty;
        private string _expandedImage = string.Empty;
        private string _nonFolderImage = string.Empty;
        private bool? _selectedItemLinkDisabled;
        private bool? _showChildLevelsCount;

        protected TreeRenderingAgent renderingAgent = new StandardRenderingAgent();

        public TreeView() : base(HtmlTextWriterTag.Div)
        {
            NavigateUrlMask = "{0}";
            WindowsLafImageBase = string.Empty;
        }

        public IList<TreeNode> Nodes { get { return _nodes; } }

        public virtual string CollapsedImage { get { return _collapsedImage; } set { _collapsedImage = value ?? string.Empty; } }
        public virtual string ExpandedImage { get { return _expandedImage; } set { _expandedImage = value ?? string.Empty; } }
        public virtual string NonFolderImage { get { return _nonFolderImage; } set { _nonFolderImage = value ?? string.Empty; } }

        /// <summary>Folder the images of the Windows look are taken from.</summary>
        public string WindowsLafImageBase { get; set; }

        /// <summary>Format of a node's link ({0}: the node's URL).</summary>
        public string NavigateUrlMask { get; set; }

        /// <summary>Levels written (0: all).</summary>
        public int LevelDepth { get; set; }

        public TreeOutputStyle TreeOutputStyle { get; set; }

        public TreeNode SelectedNode { get; set; }

        /// <summary>The selected node is written without a link.</summary>
        public bool SelectedItemLinkDisabled
        {
            get { return _selectedItemLinkDisabled ?? false; }
            set { _selectedItemLinkDisabled = value; }
        }

        public bool? GetSelectedItemLinkDisabled()
        {
            return _selectedItemLinkDisabled;
        }

        /// <summary>The number of child levels is written with a node.</summary>
        public bool ShowChildLevelsCount
        {
            get { return _showChildLevelsCount ?? false; }
            set { _showChildLevelsCount = value; }
        }

        public bool? GetShowChildLevelsCount()
        {
            return _showChildLevelsCount;
        }

        public TreeNode AddNode(string text, string url)
        {
            TreeNode node = new TreeNode(this, null, text, url);
            _nodes.Add(node);
            return node;
        }

        public void ExpandAll()
        {
            foreach (TreeNode node in _nodes)
                node.Expand(int.MaxValue);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            renderingAgent.Render(this, writer);
        }
    }
}
