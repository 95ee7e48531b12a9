/*
 * Merges two CSS definitions into one WinForms tree of levels and style elements: an own
 * definition and a parent one, each parsed into XML with a css/levels/level structure. The
 * constructor parses both texts up front, and ParseAndShowCSSXmlElements rebuilds the tree by
 * running the parent pass before the own pass. Both passes share the elements table, which is
 * keyed by the lowercased style name and element name, so an element the parent pass has
 * registered hides an own element with the same key. The parent pass attaches non-empty levels
 * bottom-up. The own pass matches its level paths against the view by case-insensitive node text,
 * or grafts the missing part of a path into the view.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	class CssMerger
	{
		private string ownxml = string.Empty;
		private string parentxml = string.Empty;
		private System.Xml.XmlDocument owndefinition = null;
		private System.Xml.XmlDocument parentdefinition = null;

		/// <summary>
		/// Maps a lowercased "stylename:elementname" key to its CssXmlElement, for example
		/// StyleName "Header" and ElementName "Color" give "header:color". It is cleared on each
		/// rebuild and filled by both passes, parent pass first.
		/// </summary>
		private System.Collections.Hashtable elements = new System.Collections.Hashtable();

		/// <summary>
		/// Constructor. 
		/// </summary>
		internal CssMerger(string Ownxml, string Parentxml)
		{
			ownxml = Ownxml;
			parentxml = Parentxml;

			//vsloten css (neskonvertovane)
			Quaretix.InShop.Utils.CSSParser.CSSParser parser = new Quaretix.InShop.Utils.CSSParser.CSSParser();
			// One parser instance serves both texts, and ConfigXMLInnerText is read right after
			// each InnerText assignment, so the own result is loaded before the parent text
			// replaces it. LoadXml throws if the parser output is not well-formed XML.
			parser.InnerText = ownxml;
			owndefinition = new System.Xml.XmlDocument();
			owndefinition.LoadXml(parser.ConfigXMLInnerText);

			//nadradeny css (neskonvertovane)
			parser.InnerText = parentxml;
			parentdefinition = new System.Xml.XmlDocument();
			parentdefinition.LoadXml(parser.ConfigXMLInnerText);		
		}


		/// <summary>
		/// Pomocna metoda, do UI pols navazne hodnoty z obojich css
		/// </summary>
		public void ParseAndShowCSSXmlElements(System.Windows.Forms.TreeView tvLevels, int selIndexVis)
		{
			// BeginUpdate pairs with EndUpdate in the finally block, so the tree resumes painting
			// even if a pass throws.
			tvLevels.BeginUpdate();
			try
			{
				tvLevels.Nodes.Clear();
				// Clearing the table first matters because a leftover key would make the parent
				// pass's Hashtable.Add throw and would hide own elements.
				elements.Clear();
				// The parent pass must run first so its elements claim their keys and its levels
				// are already in the view for the own pass to match against.
				ProcessParentLevel(parentdefinition.SelectNodes("css/levels/level"), null, tvLevels, selIndexVis);
				ProcessChildLevel(owndefinition.SelectNodes("css/levels/level"), null, tvLevels, selIndexVis);

				if (tvLevels.Nodes.Count > 0) tvLevels.SelectedNode = tvLevels.Nodes[0];
			}
			finally { tvLevels.EndUpdate(); }
		}

		/// <summary>
		/// Najde v UI uzol grupovania podla uzla tagu
		/// </summary>
		private System.Windows.Forms.TreeNode FindLevelNode(System.Windows.Forms.TreeNode ParentNode, System.Windows.Forms.TreeView View)
		{
			// Builds the path from ParentNode up to its root and lets AppendPath graft the first
			// missing part of that path into the view; the result is the node that receives
			// elements.
			System.Collections.Generic.List<System.Windows.Forms.TreeNode> lst = new List<System.Windows.Forms.TreeNode>();
			lst.Add(ParentNode);
			FillParentTreeList(lst, ParentNode.Parent);

			return AppendPath(lst, View);
		}

		/// <summary>
		/// Najde v UI uzol skupiny pre uzol tagy podla uzla
		/// </summary>
		private System.Windows.Forms.TreeNode FindParentNode(System.Windows.Forms.TreeNode ParentNode, System.Windows.Forms.TreeView View)
		{
			// Builds the same path as FindLevelNode but only looks it up, so the result is null
			// unless every step from the root down matches a view node.
			System.Collections.Generic.List<System.Windows.Forms.TreeNode> lst = new List<System.Windows.Forms.TreeNode>();
			lst.Add(ParentNode);
			FillParentTreeList(lst, ParentNode.Parent);

			return ComparePath(lst, View);
		}

		/// <summary>
		/// S aktualneho uzla hlada korenovy uzol v UI
		/// </summary>
		private System.Windows.Forms.TreeNode FindRootNode(System.Windows.Forms.TreeNode ParentNode, System.Windows.Forms.TreeView View)
		{
			List<System.Windows.Forms.TreeNode> lst = new List<System.Windows.Forms.TreeNode>();
			lst.Add(ParentNode);
			FillParentTreeList(lst, ParentNode.Parent);

			// The list ends with the topmost ancestor, so the last entry is the root, and a node
			// with no parent returns itself.
			return lst[lst.Count - 1];
		}

		/// <summary>
		/// Hlada v celej ceste. Cesta nemusi zacivat korenovym adresarom
		/// </summary>
		private System.Windows.Forms.TreeNode ComparePath(List<System.Windows.Forms.TreeNode> parents, System.Windows.Forms.TreeView view)
		{
			System.Windows.Forms.TreeNodeCollection nodes = view.Nodes;
			System.Windows.Forms.TreeNode node = null;
			// Walks from the last entry (the root) down to index 0, descending one view level per
			// step, and returns the view node matching parents[0] or null at the first step with
			// no match. Example: path Header > Menu, with Header in the view but no Menu under it,
			// gives null.
			for (int i = parents.Count - 1; i >= 0; i--)
			{
				node = FindNode(parents[i].Text, nodes);
				if (node == null)
				{
					break;
				}

				nodes = node.Nodes;
			}
			return node;
		}

		/// <summary>
		/// Automaticky dogeneruje aj chybajuce uzly
		/// </summary>
		private System.Windows.Forms.TreeNode AppendPath(List<System.Windows.Forms.TreeNode> parents, System.Windows.Forms.TreeView view)
		{
			System.Windows.Forms.TreeNodeCollection nodes = view.Nodes;
			System.Windows.Forms.TreeNode node = null;

			// Tracks the collection that the first unmatched node will join.
			System.Windows.Forms.TreeNodeCollection parentNodes = view.Nodes;
			for (int i = parents.Count - 1; i >= 0; i--)
			{
				node = FindNode(parents[i].Text, nodes);
				if (node == null)
				{
					// At the first unmatched step the node is detached from the tree it was built
					// in and added, with its whole subtree, under the last matched view node or at
					// the view root. parents[0] lies inside that subtree, so it becomes the
					// target; if every step matches, the matched view node is returned instead.
					parents[i].Remove();
					parentNodes.Add(parents[i]);
					return parents[0];	//koncovy uzol so vsetkymi svojimi nodes					
				}
				
				nodes = node.Nodes;
				parentNodes = node.Nodes;
			}
			return node;
		}

		/// <summary>
		/// Hlada podla mena uzla medzi zadanymi uzlami
		/// </summary>
		private System.Windows.Forms.TreeNode FindNode(string name, System.Windows.Forms.TreeNodeCollection nodes)
		{
			foreach (System.Windows.Forms.TreeNode node in nodes)
			{
				// Case-insensitive through ToLower, so "Header" matches "header"; the first match
				// wins.
				if (node.Text.ToLower() == name.ToLower()) return node;
			}

			return null;
		}

		/// <summary>
		/// Vyplni list vsetkymi parentami aktualneho uzla v strome
		/// </summary>
		private void FillParentTreeList(List<System.Windows.Forms.TreeNode> parents, System.Windows.Forms.TreeNode node)
		{
			// Adds the node and each of its ancestors up to the root; a null node adds nothing.
			if (node != null)
			{
				parents.Add(node);
				FillParentTreeList(parents, node.Parent);
			}
		}

		/// <summary>
		/// podkladove objektu v zavislom css
		/// </summary>
		private void ProcessChildLevel(System.Xml.XmlNodeList levels, System.Windows.Forms.TreeNode parentNode, System.Windows.Forms.TreeView view, int selIndexVis)
		{
			// Created lazily on the first shown element of this call and shared by later element
			// nodes of the same call; recursive calls make their own.
			System.Drawing.Font newfont = null;
			foreach (System.Xml.XmlNode level in levels)
			{
				CssXmlElement levelinfo = new CssXmlElement();
				levelinfo.IsLevel = true;
				if (level.Attributes["name"] != null) levelinfo.Name = level.Attributes["name"].Value.ToString();
				if (level.Attributes["description"] != null) levelinfo.Description = level.Attributes["description"].Value.ToString();
				System.Windows.Forms.TreeNode levelNode = new System.Windows.Forms.TreeNode(levelinfo.Name);
				levelNode.Tag = levelinfo;
				// Image index 3 marks level nodes and 4 marks element nodes in both passes.
				levelNode.SelectedImageIndex = levelNode.ImageIndex = 3;
				// Unlike the parent pass, a nested level is hooked under its parent at once, so
				// FindParentNode can build the full path from its ancestors.
				if (parentNode != null) parentNode.Nodes.Add(levelNode);

				System.Xml.XmlNodeList xmlelements = level.SelectNodes("elements/element");

				bool elementadded;
				foreach (System.Xml.XmlNode element in xmlelements)
				{
					elementadded = false;
					levelinfo = new CssXmlElement();
					levelinfo.IsLevel = false;

					// These four attributes are read without null checks, so every element must
					// carry them.
					levelinfo.Name = element.Attributes["name"].Value.ToString();
					levelinfo.Description = element.Attributes["description"].Value.ToString();
					levelinfo.StyleName = element.Attributes["stylename"].Value.ToString();
					levelinfo.ElementName = element.Attributes["elementname"].Value.ToString();

					string elemkey = levelinfo.StyleName.ToLower() + ":" + levelinfo.ElementName.ToLower();
					// A key already present, from the parent pass or from earlier in this pass,
					// skips the element entirely, so the first definition of a style/element pair
					// wins.
					if (!elements.ContainsKey(elemkey))
					{
						elements.Add(levelinfo.StyleName.ToLower() + ":" + levelinfo.ElementName.ToLower(), levelinfo);
						if (element.Attributes["defaultvalue"] != null) levelinfo.DefaultValue = element.Attributes["defaultvalue"].Value.ToString();
						if (element.Attributes["mode"] != null) levelinfo.Mode = element.Attributes["mode"].Value.ToString();

						if (element.Attributes["allowedvalues"] != null)
						{
							// Splits on both commas and spaces and drops empty entries: "left,
							// right" gives "left" and "right".
							levelinfo.AllowedValues = element.Attributes["allowedvalues"].Value.ToString().Split(new char[] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
						}

						if (element.Attributes["autoenabled"] != null)
						{
							string boolval = element.Attributes["autoenabled"].Value.ToString().ToLower();
							// Only "1" or "true", in any case, gives true; any other value gives
							// false.
							levelinfo.AutoEnabled = ((boolval == "1" || boolval == "true"));
						}



						// selIndexVis 1 shows every element; otherwise only elements with mode "1"
						// get a tree node, although every element is still registered in the
						// table.
						switch (selIndexVis)
						{
							case 1: elementadded = true; break;
						}
						if (levelinfo.Mode == "1") elementadded = true;

						//pridanie stylenamechain
						if (element.Attributes["stylenamechain"] != null)
						{
							string tknstr = element.Attributes["stylenamechain"].Value.ToString();
							if (tknstr != null && tknstr != String.Empty)
							{
								// Splits on commas only and trims each part: "a, b" adds "a" and
								// "b".
								string[] tkns = tknstr.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
								foreach (string tkn in tkns)
								 levelinfo.NamesChain.Add(tkn.Trim());
							}
						}

						if (elementadded)
						{
							System.Windows.Forms.TreeNode elementNode = new System.Windows.Forms.TreeNode(levelinfo.Name);
							elementNode.Tag = levelinfo;

							if (newfont == null) newfont = new System.Drawing.Font(view.Font, System.Drawing.FontStyle.Regular);
							elementNode.NodeFont = newfont;

							elementNode.SelectedImageIndex = elementNode.ImageIndex = 4;

							// Prefers a level already in the view with the same path of names;
							// otherwise AppendPath grafts the missing part of this level's path
							// into the view.
							System.Windows.Forms.TreeNode parent = FindParentNode(levelNode, view);
							if (parent != null) parent.Nodes.Add(elementNode);
							else
							{
								parent = FindLevelNode(levelNode, view);
								parent.Nodes.Add(elementNode);
							}
						}
					}

				}

				//spravocne uzly
				System.Xml.XmlNodeList chillvllst = level.SelectNodes("levels/level");

				// Children are processed before the emptiness check, so child levels that stayed
				// attached count toward keeping this level.
				ProcessChildLevel(chillvllst, levelNode, view, selIndexVis);

				// In the child pass a level is attached below its parent level node when it is
				// created and detached again here if it stays empty.
				// Top-level skin levels reach the view only through AppendPath, and only when they
				// have shown elements.
				if (levelNode.Nodes.Count == 0) //toto chceme iba pre zavislost
				{
					if (parentNode != null) levelNode.Remove();
				}
			}
		}


		/// <summary>
		/// Z aktualneho tagu vytiahne elementy a ich potomkov. Taktiez sa nastavia levely z ktorych budu viditelne potomkovske elementy
		/// </summary>
		private void ProcessParentLevel(System.Xml.XmlNodeList levels, System.Windows.Forms.TreeNode parentNode, System.Windows.Forms.TreeView view, int selIndexVis)
		{
			System.Drawing.Font newfont = null;
			foreach (System.Xml.XmlNode level in levels)
			{
				CssXmlElement levelinfo = new CssXmlElement();
				levelinfo.IsLevel = true;
				if (level.Attributes["name"] != null) levelinfo.Name = level.Attributes["name"].Value.ToString();
				if (level.Attributes["description"] != null) levelinfo.Description = level.Attributes["description"].Value.ToString();
				System.Windows.Forms.TreeNode levelNode = new System.Windows.Forms.TreeNode(levelinfo.Name);
				levelNode.Tag = levelinfo;
				levelNode.SelectedImageIndex = levelNode.ImageIndex = 3;

				System.Xml.XmlNodeList xmlelements = level.SelectNodes("elements/element");

				bool elementadded;
				foreach (System.Xml.XmlNode element in xmlelements)
				{
					elementadded = false;
					levelinfo = new CssXmlElement();
					levelinfo.IsLevel = false;

					levelinfo.Name = element.Attributes["name"].Value.ToString();
					levelinfo.Description = element.Attributes["description"].Value.ToString();
					levelinfo.StyleName = element.Attributes["stylename"].Value.ToString();
					levelinfo.ElementName = element.Attributes["elementname"].Value.ToString();

					// Hashtable.Add throws ArgumentException on a repeated key, so style/element
					// pairs must be unique within the parent definition.
					elements.Add(levelinfo.StyleName.ToLower() + ":" + levelinfo.ElementName.ToLower(), levelinfo);

					if (element.Attributes["defaultvalue"] != null) levelinfo.DefaultValue = element.Attributes["defaultvalue"].Value.ToString();
					if (element.Attributes["mode"] != null) levelinfo.Mode = element.Attributes["mode"].Value.ToString();
					if (element.Attributes["allowedvalues"] != null)
					{
						levelinfo.AllowedValues = element.Attributes["allowedvalues"].Value.ToString().Split(new char[] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
					}

					if (element.Attributes["autoenabled"] != null)
					{
						string boolval = element.Attributes["autoenabled"].Value.ToString().ToLower();
						levelinfo.AutoEnabled = ((boolval == "1" || boolval == "true"));
					}

					switch (selIndexVis)
					{
						case 1: elementadded = true; break;
					}
					if (levelinfo.Mode == "1") elementadded = true;

					//pridanie stylenamechain
					if (element.Attributes["stylenamechain"] != null)
					{
						string tknstr = element.Attributes["stylenamechain"].Value.ToString();
						if (tknstr != null && tknstr != String.Empty)
						{
							string[] tkns = tknstr.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
							foreach (string tkn in tkns)
								levelinfo.NamesChain.Add(tkn.Trim());
						}
					}

					if(elementadded)
					{
						System.Windows.Forms.TreeNode elementNode = new System.Windows.Forms.TreeNode(levelinfo.Name);
						elementNode.Tag = levelinfo;

						if (newfont == null) newfont = new System.Drawing.Font(view.Font, System.Drawing.FontStyle.Regular);
						elementNode.NodeFont = newfont;

						elementNode.SelectedImageIndex = elementNode.ImageIndex = 4;

						// Shown elements go straight under the level node, which is not yet in the
						// view.
						levelNode.Nodes.Add(elementNode);
					}

				}
				
				//spravocne uzly
				System.Xml.XmlNodeList chillvllst = level.SelectNodes("levels/level");

				// Recursing first lets non-empty child levels attach themselves to levelNode
				// before the check below.
				ProcessParentLevel(chillvllst, levelNode, view,selIndexVis);

				// A level joins its parent, or the view root when it is top-level, only if it
				// holds a shown element or a non-empty child level. Example: a level with only
				// mode "0" elements and no children under selIndexVis 0 is dropped.
				if (levelNode.Nodes.Count > 0) 
				{
					if (parentNode != null) parentNode.Nodes.Add(levelNode);
					else view.Nodes.Add(levelNode);
				}
			}
		}
	}
}
