using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.ExchangeProtocol;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Prohlizec protokolu vymeny dat: soubory protokolu ve slozce LogFolderRoot (a
	/// AlternativeLogFolderRoot, napr. starsi umisteni) roztridene podle data zmeny do stromu rok
	/// (YearLabel) / mesic / den. Vybrany protokol se ukaze vpravo (shrnuti protokolu XML, jinak
	/// text souboru), dvojklik otevre protokol v okne protokolu vymeny. DataRefresh nacte
	/// soubory znovu; OpenCurrentDay rozbali dnesni den, ShowLast vybere posledni protokol.
	/// </summary>
	public class LogProtocolExplorer : UserControl
	{
		private readonly SplitContainer split = new SplitContainer();
		private readonly TreeView tree = new TreeView();
		private readonly Label titleLabel = new Label();
		private readonly TextBox detail = new TextBox();

		public LogProtocolExplorer()
		{
			YearLabel = "Rok {0}";
			OpenCurrentDay = true;
			ShowLast = true;
			tree.Dock = DockStyle.Fill;
			tree.HideSelection = false;
			tree.AfterSelect += (sender, e) => showDetail(e.Node);
			tree.NodeMouseDoubleClick += (sender, e) => openProtocol(e.Node);
			titleLabel.Dock = DockStyle.Top;
			titleLabel.Height = 22;
			titleLabel.TextAlign = ContentAlignment.MiddleLeft;
			titleLabel.Font = new Font(Font, FontStyle.Bold);
			detail.Dock = DockStyle.Fill;
			detail.Multiline = true;
			detail.ReadOnly = true;
			detail.ScrollBars = ScrollBars.Both;
			detail.WordWrap = false;
			split.Dock = DockStyle.Fill;
			split.SplitterDistance = 180;
			split.Panel1.Controls.Add(tree);
			split.Panel2.Controls.Add(detail);
			split.Panel2.Controls.Add(titleLabel);
			Controls.Add(split);
		}

		#region Vlastnosti

		/// <summary>
		/// Slozka protokolu.
		/// </summary>
		public string LogFolderRoot { get; set; }

		/// <summary>
		/// Dalsi slozka protokolu (napr. puvodni umisteni).
		/// </summary>
		public string AlternativeLogFolderRoot { get; set; }

		/// <summary>
		/// Server a databaze obchodu, jehoz protokoly se prohlizi (uvadi se v nadpisu).
		/// </summary>
		public string SqlServer { get; set; }

		public string DBName { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LanguageManager LanguageManager { get; set; }

		/// <summary>
		/// Nadpis prohlizece.
		/// </summary>
		public string ViewerTitle { get; set; }

		/// <summary>
		/// Text uzlu roku, {0} je rok.
		/// </summary>
		public string YearLabel { get; set; }

		public bool OpenCurrentDay { get; set; }

		public bool ShowLast { get; set; }

		/// <summary>
		/// Vybrany soubor protokolu, jinak null.
		/// </summary>
		[Browsable(false)]
		public string SelectedFile
		{
			get { return tree.SelectedNode != null ? tree.SelectedNode.Tag as string : null; }
		}

		#endregion

		/// <summary>
		/// Nacte soubory protokolu znovu a sestavi strom.
		/// </summary>
		public void DataRefresh()
		{
			List<FileInfo> files = new List<FileInfo>();
			foreach (string root in new string[] { LogFolderRoot, AlternativeLogFolderRoot })
				if (!string.IsNullOrEmpty(root) && Directory.Exists(root))
					files.AddRange(new DirectoryInfo(root).GetFiles("*", SearchOption.AllDirectories));
			files.Sort((a, b) => b.LastWriteTime.CompareTo(a.LastWriteTime));

			tree.BeginUpdate();
			try
			{
				tree.Nodes.Clear();
				TreeNode last = null;
				foreach (FileInfo file in files)
				{
					DateTime time = file.LastWriteTime;
					TreeNode year = child(tree.Nodes, time.Year.ToString(), string.Format(YearLabel ?? "{0}", time.Year));
					TreeNode month = child(year.Nodes, time.ToString("yyyy-MM"), CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(time.Month));
					TreeNode day = child(month.Nodes, time.ToString("yyyy-MM-dd"), time.ToShortDateString());
					TreeNode node = day.Nodes.Add(file.FullName, time.ToLongTimeString() + "  " + file.Name);
					node.Tag = file.FullName;
					if (last == null) last = node;
				}
				if (OpenCurrentDay)
				{
					TreeNode[] today = tree.Nodes.Find(DateTime.Today.ToString("yyyy-MM-dd"), true);
					if (today.Length > 0) today[0].EnsureVisible();
				}
				if (ShowLast && last != null)
					tree.SelectedNode = last;
				else if (tree.Nodes.Count > 0)
					tree.Nodes[0].Expand();
			}
			finally
			{
				tree.EndUpdate();
			}
			titleLabel.Text = title();
		}

		private static TreeNode child(TreeNodeCollection nodes, string key, string text)
		{
			TreeNode[] found = nodes.Find(key, false);
			return found.Length > 0 ? found[0] : nodes.Add(key, text);
		}

		private string title()
		{
			string title = !string.IsNullOrEmpty(ViewerTitle) ? ViewerTitle : text("Title", "Protokoly výměny dat");
			if (!string.IsNullOrEmpty(DBName))
				title += " – " + (string.IsNullOrEmpty(SqlServer) ? DBName : SqlServer + "/" + DBName);
			return title;
		}

		private void showDetail(TreeNode node)
		{
			string file = node != null ? node.Tag as string : null;
			if (file == null)
			{
				detail.Text = string.Empty;
				return;
			}
			try
			{
				if (string.Equals(Path.GetExtension(file), ".xml", StringComparison.OrdinalIgnoreCase))
				{
					Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol protocol = new Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol(file, LanguageManager);
					if (protocol.Sections.Count > 0)
					{
						detail.Text = summary(protocol);
						return;
					}
				}
				detail.Text = File.ReadAllText(file);
			}
			catch (Exception ex)
			{
				detail.Text = ex.Message;
			}
		}

		private string summary(Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol protocol)
		{
			List<string> lines = new List<string>();
			lines.Add(text("Start", "Začátek") + ": " + protocol.StartTime);
			lines.Add(text("End", "Konec") + ": " + protocol.LastTime);
			lines.Add(text("Type", "Výměna") + ": " + protocol.ExchangeType + " " + protocol.Method);
			if (protocol.Aborted || protocol.Cancelled)
				lines.Add(text("Aborted", "Výměna byla přerušena."));
			if (protocol.WasError)
			{
				lines.Add(text("Error", "Výměna skončila chybou") + (string.IsNullOrEmpty(protocol.FirstErrorActionName) ? "." : ": " + protocol.FirstErrorActionName));
				if (protocol.FirstException != null)
					lines.Add(protocol.FirstException.ToString());
			}
			else if (protocol.WithErrorItems)
				lines.Add(text("ErrorItems", "Některé položky se nepodařilo zpracovat."));
			else
				lines.Add(text("OK", "Výměna proběhla bez chyb."));
			return string.Join(Environment.NewLine, lines.ToArray());
		}

		private void openProtocol(TreeNode node)
		{
			string file = node != null ? node.Tag as string : null;
			if (file == null || !string.Equals(Path.GetExtension(file), ".xml", StringComparison.OrdinalIgnoreCase))
				return;
			try
			{
				using (FormImportProtocol form = new FormImportProtocol())
				{
					form.LanguageManager = LanguageManager;
					form.fileName = file;
					form.ShowDialog(FindForm());
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(FindForm(), ex.Message, title(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private string text(string key, string defaultText)
		{
			string value = LanguageManager != null ? LanguageManager.GetString("LogProtocolExplorer." + key) : null;
			return string.IsNullOrEmpty(value) ? defaultText : value;
		}
	}
}
