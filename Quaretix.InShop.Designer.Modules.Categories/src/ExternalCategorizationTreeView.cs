/*
 * Shows a comparison service's category tree and lets the user pick one assignable category.
 * Setting ServiceName reads the service definition from the XML file beside the module assembly.
 * The service data is downloaded into the Designer temp folder only when no cached copy exists;
 * the data is then parsed and turned into nested tree nodes. The search box selects the first node
 * whose text matches, and a double click or Enter on an assignable category stores its path in
 * selectedPath and raises OnSelected. Any failure while loading is shown in the status label and
 * logged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Utils.ExternalServicesTools;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Strom kategorii srovnavaci sluzby (ServiceName, definice v ExternalCategorizations.xml vedle modulu) pro
	/// vyber kategorie, do ktere uroven na sluzbe patri. Data sluzby se stahnou jednou do docasneho adresare
	/// Designeru. Vyber uzlu nastavi SelectedPath (cesta kategorie) a vyvola OnSelected, tlacitko zavreni OnClose.
	/// </summary>
	public class ExternalCategorizationTreeView : UserControl
	{
		/// <summary>
		/// Soubor definic sluzeb vedle knihovny modulu.
		/// </summary>
		public const string DefinitionFileName = "ExternalCategorizations.xml";

		private readonly TextBox tbSearch = new TextBox();
		private readonly Button btnClose = new Button();
		private readonly TreeView tvCategories = new TreeView();
		private readonly Label lblState = new Label();
		/// <summary>
		/// Reloading the tree depends on this value. It is used in the definition lookup and in the
		/// cache file name.
		/// </summary>
		private string serviceName;
		/// <summary>
		/// Kept even when no node matches, so a path set before the tree loads is applied again
		/// once loadTree finishes.
		/// </summary>
		private string selectedPath = string.Empty;

		public event EventHandler OnSelected;
		public event EventHandler OnClose;

		public ExternalCategorizationTreeView()
		{
			Font = new Font("Tahoma", 8.25f);
			Size = new Size(360, 320);
			Panel top = new Panel();
			top.Dock = DockStyle.Top;
			top.Height = 24;
			btnClose.Name = "btnClose";
			btnClose.Text = "X";
			btnClose.Dock = DockStyle.Right;
			btnClose.Width = 24;
			btnClose.Click += (sender, e) => { if (OnClose != null) OnClose(this, EventArgs.Empty); };
			tbSearch.Name = "tbSearch";
			tbSearch.Dock = DockStyle.Fill;
			// Each keystroke searches again from the top of the tree.
			tbSearch.TextChanged += (sender, e) => selectFirstMatch(tbSearch.Text.Trim());
			top.Controls.Add(tbSearch);
			top.Controls.Add(btnClose);
			lblState.Dock = DockStyle.Bottom;
			lblState.Height = 18;
			tvCategories.Name = "tvCategories";
			tvCategories.Dock = DockStyle.Fill;
			tvCategories.HideSelection = false;
			tvCategories.NodeMouseDoubleClick += (sender, e) => choose(e.Node);
			// Enter on a node that is not assignable does nothing; choose ignores it.
			tvCategories.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Enter) choose(tvCategories.SelectedNode); };
			Controls.Add(tvCategories);
			Controls.Add(lblState);
			Controls.Add(top);
		}

		/// <summary>
		/// Jmeno sluzby v souboru definic (Googlecz, Googlesk, Heurekacz, Heureka_sk, Zbozicz); nastaveni nacte jeji
		/// strom.
		/// </summary>
		public string ServiceName
		{
			get { return serviceName; }
			set
			{
				serviceName = value;
				// Every assignment reloads and reparses the tree, even if the name is unchanged.
				loadTree();
			}
		}

		/// <summary>
		/// Cesta vybrane kategorie; nastaveni vybere jeji uzel, je-li ve strome.
		/// </summary>
		public string SelectedPath
		{
			get { return selectedPath; }
			set
			{
				// Null is stored as an empty string so the getter never returns null.
				selectedPath = value ?? string.Empty;
				// Every node's Tag is set to an ExternalCategory by createNode, so the cast holds.
				// Matching is case-insensitive on the full path. An unmatched path keeps the
				// current selection.
				TreeNode node = findNode(tvCategories.Nodes, n => string.Equals(((ExternalCategory)n.Tag).Path, selectedPath, StringComparison.OrdinalIgnoreCase));
				if (node != null)
					tvCategories.SelectedNode = node;
			}
		}

		private void loadTree()
		{
			// Clearing first means a failed load leaves an empty tree, not the previous service's
			// categories.
			tvCategories.Nodes.Clear();
			try
			{
				string definitions = Path.Combine(Path.GetDirectoryName(typeof(ExternalCategorizationTreeView).Assembly.Location), DefinitionFileName);
				ExternalCategorizationService service = new ExternalCategorizationService();
				// A missing definition file, or a service name not found in it, shows the name
				// followed by "?" and leaves the tree empty.
				if (!File.Exists(definitions) || !service.LoadFromXml(definitions, serviceName))
				{
					lblState.Text = serviceName + ": ?";
					return;
				}
				ExternalCategoryTree tree = ExternalCategoryTree.LoadFromDataFile(dataFile(service), service);
				// BeginUpdate/EndUpdate stop the control redrawing for each added node, and
				// finally re-enables drawing even if building a node throws.
				tvCategories.BeginUpdate();
				try
				{
					foreach (ExternalCategory category in tree.RootItems)
						tvCategories.Nodes.Add(createNode(tree, category));
				}
				finally
				{
					tvCategories.EndUpdate();
				}
				lblState.Text = service.Title;
				// Reapplies the remembered path to the newly built nodes.
				SelectedPath = selectedPath;
			}
			catch (Exception exception)
			{
				lblState.Text = exception.Message;
				ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Data sluzby v docasnem adresari Designeru; chybi-li, stahnou se z adresy sluzby.
		/// </summary>
		private string dataFile(ExternalCategorizationService service)
		{
			// Example: service "X" with format "XML" is cached as ExternalCategorization.X.xml in
			// the temp folder.
			string fileName = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Temp, "ExternalCategorization." + serviceName + "." + service.Format.ToLower());
			// An existing file is reused without checking its age, so the data is downloaded only
			// once per file name.
			if (!File.Exists(fileName))
			{
				using (WebClient client = new WebClient())
					client.DownloadFile(service.Url, fileName);
			}
			return fileName;
		}

		private static TreeNode createNode(ExternalCategoryTree tree, ExternalCategory category)
		{
			TreeNode node = new TreeNode(category.Name);
			node.Tag = category;
			// Recursion follows getChildItems, so the node tree has the same shape as the category
			// tree.
			foreach (ExternalCategory child in tree.getChildItems(category))
				node.Nodes.Add(createNode(tree, child));
			return node;
		}

		/// <summary>
		/// Depth-first pre-order search: a node is tested before its children, and its subtree is
		/// searched before its next sibling. Returns the first match, or null.
		/// </summary>
		private static TreeNode findNode(TreeNodeCollection nodes, Predicate<TreeNode> match)
		{
			foreach (TreeNode node in nodes)
			{
				if (match(node))
					return node;
				TreeNode found = findNode(node.Nodes, match);
				if (found != null)
					return found;
			}
			return null;
		}

		private void selectFirstMatch(string text)
		{
			// Empty search text keeps the current selection instead of jumping to the first node.
			if (text.Length == 0)
				return;
			// Matches any substring of a node's text, ignoring case under the current culture.
			TreeNode node = findNode(tvCategories.Nodes, n => n.Text.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
			if (node != null)
				tvCategories.SelectedNode = node;
		}

		private void choose(TreeNode node)
		{
			ExternalCategory category = node != null ? node.Tag as ExternalCategory : null;
			// Nodes without a category, or with a category that is not assignable, are ignored.
			if (category == null || !category.IsAssignable)
				return;
			selectedPath = category.Path;
			if (OnSelected != null)
				OnSelected(this, EventArgs.Empty);
		}
	}
}
