/*
 * Tree node whose text shows its pattern node's caption and current value; for example,
 * DisplayText "Size" with SetValue 12 gives "Size: 12".
 */
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Uzel DropDownTreeView podle sve predlohy (PatternNode); text je "popis: hodnota".
	/// </summary>
	public class DropDownTreeNode : TreeNode
	{
		public DropDownTreeNode(DropDownTreeViewPatternNode patternNode)
		{
			PatternNode = patternNode;
			UpdateText();
		}

		public DropDownTreeViewPatternNode PatternNode { get; private set; }

		public object Value
		{
			get { return PatternNode.SetValue; }
		}

		/// <summary>
		/// Must be called again after SetValue changes; a null or empty value shows the caption
		/// alone.
		/// </summary>
		public void UpdateText()
		{
			string value = PatternNode.SetValue != null ? PatternNode.SetValue.ToString() : string.Empty;
			Text = string.IsNullOrEmpty(value) ? PatternNode.DisplayText : PatternNode.DisplayText + ": " + value;
		}
	}
}
