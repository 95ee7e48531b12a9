using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Strom nastaveni, kde ma kazdy uzel hodnotu vybiranou z rozbalovaciho seznamu jeho predlohy
	/// (DropDownTreeViewPatternNode.AvailableValues). Kliknuti na uzel (nebo Enter, F2) otevre seznam
	/// u uzlu; vyber hodnoty ji nastavi a vyvola ValueChanged. Strom se stavi z predloh
	/// (CreateTreeNodes); SetupNodeValue a SetToAll nastavuji hodnoty z programu. S
	/// SupportConditions lze hodnotu i napsat, ReadOnly vyber vypne.
	/// </summary>
	public class DropDownTreeView : TreeView
	{
		private readonly ComboBox editor = new ComboBox();
		private DropDownTreeNode editedNode;

		public DropDownTreeView()
		{
			HideSelection = false;
			editor.Visible = false;
			editor.DropDownStyle = ComboBoxStyle.DropDownList;
			editor.SelectionChangeCommitted += (sender, e) => commitEditor();
			editor.KeyDown += editor_KeyDown;
			editor.Leave += (sender, e) => closeEditor();
			Controls.Add(editor);
		}

		/// <summary>
		/// Zmena hodnoty uzlu (vyberem nebo z programu).
		/// </summary>
		public event EventHandler<ValueChangedEventArgs> ValueChanged;

		public bool ReadOnly { get; set; }

		/// <summary>
		/// Hodnotu lze do seznamu i napsat (podminka), nejen vybrat.
		/// </summary>
		public bool SupportConditions { get; set; }

		/// <summary>
		/// Postavi strom z predlohy; koren se zobrazi, je-li viditelny.
		/// </summary>
		public void CreateTreeNodes(DropDownTreeViewPatternNode root)
		{
			closeEditor();
			BeginUpdate();
			try
			{
				Nodes.Clear();
				if (root != null)
					addNode(Nodes, root);
				ExpandAll();
			}
			finally
			{
				EndUpdate();
			}
		}

		private void addNode(TreeNodeCollection parent, DropDownTreeViewPatternNode pattern)
		{
			TreeNodeCollection children = parent;
			if (pattern.Visible)
			{
				DropDownTreeNode node = new DropDownTreeNode(pattern);
				parent.Add(node);
				children = node.Nodes;
			}
			foreach (DropDownTreeViewPatternNode item in pattern.Items)
				addNode(children, item);
		}

		/// <summary>
		/// Nastavi hodnotu uzlu (hodnotu z jeho nabidky, ktera se jí rovna) a vyvola ValueChanged.
		/// </summary>
		public void SetupNodeValue(TreeNode node, object value)
		{
			DropDownTreeNode dropDownNode = node as DropDownTreeNode;
			if (dropDownNode == null) return;
			object newValue = matchValue(dropDownNode.PatternNode, value);
			object oldValue = dropDownNode.PatternNode.SetValue;
			if (Equals(oldValue, newValue)) return;
			dropDownNode.PatternNode.SetValue = newValue;
			dropDownNode.UpdateText();
			if (ValueChanged != null)
				ValueChanged(this, new ValueChangedEventArgs(dropDownNode, oldValue, newValue));
		}

		/// <summary>
		/// Nastavi hodnotu vsem uzlum stromu.
		/// </summary>
		public void SetToAll(object value)
		{
			foreach (TreeNode node in Nodes)
				setToAll(node, value);
		}

		private void setToAll(TreeNode node, object value)
		{
			SetupNodeValue(node, value);
			foreach (TreeNode child in node.Nodes)
				setToAll(child, value);
		}

		private static object matchValue(DropDownTreeViewPatternNode pattern, object value)
		{
			if (value == null) return null;
			foreach (object available in pattern.AvailableValues)
				if (Equals(available, value) || (available != null && available.ToString() == value.ToString()))
					return available;
			return value;
		}

		#region Editace

		protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseClick(e);
			if (e.Button == MouseButtons.Left)
				openEditor(e.Node as DropDownTreeNode);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if ((e.KeyCode == Keys.Enter || e.KeyCode == Keys.F2) && SelectedNode != null)
			{
				e.Handled = true;
				openEditor(SelectedNode as DropDownTreeNode);
			}
		}

		private void openEditor(DropDownTreeNode node)
		{
			if (node == null || ReadOnly || node.PatternNode.AvailableValues.Count == 0) return;
			editedNode = node;
			editor.DropDownStyle = SupportConditions ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
			editor.Items.Clear();
			foreach (object value in node.PatternNode.AvailableValues)
				editor.Items.Add(value);
			editor.SelectedItem = node.PatternNode.SetValue;
			if (SupportConditions && editor.SelectedIndex < 0 && node.PatternNode.SetValue != null)
				editor.Text = node.PatternNode.SetValue.ToString();
			int left = Math.Max(node.Bounds.Left, node.Bounds.Right - 4);
			editor.SetBounds(left, node.Bounds.Top, Math.Max(80, ClientSize.Width - left - 2), editor.Height);
			editor.Visible = true;
			editor.Focus();
			editor.DroppedDown = true;
		}

		private void commitEditor()
		{
			DropDownTreeNode node = editedNode;
			if (node == null) return;
			object value = editor.SelectedItem ?? (SupportConditions && editor.Text.Length > 0 ? editor.Text : null);
			closeEditor();
			if (value != null)
				SetupNodeValue(node, value);
		}

		private void editor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				commitEditor();
			}
			else if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				closeEditor();
				Focus();
			}
		}

		private void closeEditor()
		{
			editedNode = null;
			editor.Visible = false;
		}

		#endregion
	}
}
