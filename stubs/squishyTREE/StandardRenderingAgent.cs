// Stand-in for squishyWARE's squishyTREE (outside component): writes the tree as nested lists of links.
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

namespace squishyWARE.WebComponents.squishyTREE
{
    public abstract class TreeRenderingAgent
    {
        public abstract void Render(TreeView tree, HtmlTextWriter writer);
    }

    /// <summary>
    /// Nested ul/li lists: a node's children are written when it is expanded (all of them in
    /// the category-path style), down to the tree's LevelDepth.
    /// </summary>
    public class StandardRenderingAgent : TreeRenderingAgent
    {
        /// <summary>Nodes get classes of their state (selected, parent of selected, children).</summary>
        public bool ShowClasses { get; set; }
        public bool BootstrapSupport { get; set; }
        public string BootstrapVersion { get; set; }

        public override void Render(TreeView tree, HtmlTextWriter writer)
        {
            renderList(tree, tree.Nodes, 1, writer);
        }

        private void renderList(TreeView tree, IList<TreeNode> nodes, int depth, HtmlTextWriter writer)
        {
            if (nodes.Count == 0)
                return;
            writer.Write(BootstrapSupport ? "<ul class=\"nav flex-column\">" : "<ul>");
            foreach (TreeNode node in nodes)
            {
                List<string> classes = new List<string>();
                if (BootstrapSupport)
                    classes.Add("nav-item");
                if (!string.IsNullOrEmpty(node.Class))
                    classes.Add(node.Class);
                if (ShowClasses)
                {
                    if (node.IsSelected) classes.Add("selected");
                    if (node.IsParentOfSelected) classes.Add("parent-of-selected");
                    if (node.HasChildren) classes.Add("has-children");
                    classes.Add(node.IsExpanded ? "expanded" : "collapsed");
                }
                writer.Write(classes.Count > 0 ? "<li class=\"" + string.Join(" ", classes) + "\">" : "<li>");
                string image = node.Nodes.Count == 0 ? tree.NonFolderImage : (node.IsExpanded ? tree.ExpandedImage : tree.CollapsedImage);
                if (!string.IsNullOrEmpty(image))
                    writer.Write("<img src=\"" + HttpUtility.HtmlAttributeEncode(tree.ResolveUrl(image)) + "\" alt=\"\" />");
                string text = HttpUtility.HtmlEncode(node.Text);
                if (tree.ShowChildLevelsCount && node.ChildLevelsCount > 0)
                    text += " (" + node.ChildLevelsCount + ")";
                if (node.LinkDisabled || string.IsNullOrEmpty(node.Key))
                    writer.Write("<span>" + text + "</span>");
                else
                {
                    string cls = BootstrapSupport ? " class=\"nav-link" + (node.IsSelected ? " active" : string.Empty) + "\"" : string.Empty;
                    writer.Write("<a href=\"" + string.Format(tree.NavigateUrlMask ?? "{0}", node.Key) + "\"" + cls + ">" + text + "</a>");
                }
                bool open = node.IsExpanded || tree.TreeOutputStyle == TreeOutputStyle.CategoryPath;
                if (open && (tree.LevelDepth <= 0 || depth < tree.LevelDepth))
                    renderList(tree, node.Nodes, depth + 1, writer);
                writer.Write("</li>");
            }
            writer.Write("</ul>");
        }
    }
}
