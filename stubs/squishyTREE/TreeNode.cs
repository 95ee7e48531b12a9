// Stand-in for squishyWARE's squishyTREE (outside component): a node of the tree.
using System.Collections.Generic;

namespace squishyWARE.WebComponents.squishyTREE
{
    public class TreeNode
    {
        private readonly List<TreeNode> _nodes = new List<TreeNode>();

        internal TreeNode(TreeView tree, TreeNode parent, string text, string url)
        {
            Tree = tree;
            Parent = parent;
            Text = text;
            Key = url;
        }

        public TreeView Tree { get; private set; }
        public TreeNode Parent { get; private set; }
        public IList<TreeNode> Nodes { get { return _nodes; } }
        public string Text { get; set; }

        /// <summary>The node's URL.</summary>
        public string Key { get; set; }

        public bool IsExpanded { get; set; }
        public bool IsSelected { get; set; }
        public bool IsParentOfSelected { get; set; }
        public bool LinkDisabled { get; set; }
        public bool HasChildren { get; set; }
        public string Class { get; set; }
        public int IDLevel { get; set; }
        public int IDParentLevel { get; set; }
        public int ChildLevelsCount { get; set; }

        public TreeNode AddNode(string text, string url)
        {
            TreeNode node = new TreeNode(Tree, this, text, url);
            _nodes.Add(node);
            return node;
        }

        /// <summary>Expands this node and its children down to levels levels.</summary>
        public void Expand(int levels)
        {
            if (levels <= 0)
                return;
            IsExpanded = true;
            foreach (TreeNode node in _nodes)
                node.Expand(levels - 1);
        }

        /// <summary>Expands the nodes above this one.</summary>
        public void ExpandParent()
        {
            for (TreeNode p = Parent; p != null; p = p.Parent)
                p.IsExpanded = true;
        }
    }
}
