using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Modules.Menu;

// frmMain checks the version of the running executable against the business configuration: the host carries the
// Designer's version
[assembly: System.Reflection.AssemblyVersion("4.7.10.0")]

/// <summary>
/// Runs the Designer's start, Program.Main, in this process without a person. Every dialog the Designer shows is
/// written out ("DIALOG type: texts") and cancelled. Once the main window is up, the nodes of the agenda tree
/// ("NODE text"), the tree items the loaded modules registered ("ITEM text" and "AGENDA module/item: text"), the
/// menu items the core and the modules registered in the main window's menu ("MENU number: text") and the texts of its
/// status bar ("STATUS text") are written, the About box is opened from its menu (the About module's menu item 20001)
/// and written as a dialog, and the process ends; "SCHEDULER" tells whether the Designer's task service controller sees
/// the scheduler service running.
/// "END" marks a start that ended without the main window.
/// With "/ResolveModules" it starts nothing: every DLL of the Designer's modules folder is loaded as
/// ModuleManager.LoadModules loads it (Assembly.LoadFrom, GetTypes) and every type it names (its TypeRef table) is
/// resolved, as the runtime resolves them when the module runs; "MODULE file: OK" or the first error.
/// </summary>
public static class DesignerHost
{
	private const long ABOUTBOX_MENU_ITEM = 20001;

	private static readonly HashSet<Form> seen = new HashSet<Form>();
	private static bool reported;
	private static bool aboutOpened;
	private static int dialogsBeforeAbout;

	[STAThread]
	public static void Main(string[] args)
	{
		if (args.Length == 1 && args[0] == "/ResolveModules")
		{
			ResolveModules(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Application.ExecutablePath)), "Modules"));
			return;
		}
		Timer timer = new Timer();
		timer.Interval = 200;
		timer.Tick += new EventHandler(timer_Tick);
		timer.Start();
		Program.Main(new string[] { "/DisableMutex" });
		Console.WriteLine("END");
		Console.Out.Flush();
		Environment.Exit(0);
	}

	private static void timer_Tick(object sender, EventArgs e)
	{
		foreach (Form form in new List<Form>(ToList(Application.OpenForms)))
		{
			if (!form.Modal || !form.Visible || seen.Contains(form))
				continue;
			seen.Add(form);
			Console.WriteLine("DIALOG " + form.GetType().Name + ": " + Texts(form).Replace("\r", " ").Replace("\n", " "));
			Form dialog = form;
			dialog.BeginInvoke(new MethodInvoker(delegate { dialog.DialogResult = DialogResult.Cancel; }));
		}

		Form main = Designer.frmMain;
		if (main == null || !main.Visible)
			return;
		if (!reported)
		{
			reported = true;
			Console.WriteLine("MAINWINDOW " + main.Text);
			Console.WriteLine("SCHEDULER " + (Designer.Infrastructure.TaskServiceController.ServiceStatus == Quaretix.InShop.Modules.Scheduler.ServiceStatusEnum.OK ? "running" : "not running"));
			foreach (Control control in All(main))
				if (control is TreeView)
					foreach (TreeNode node in (control as TreeView).Nodes)
						WriteNodes(node);
				else if (control is StatusStrip)
					foreach (ToolStripItem item in (control as StatusStrip).Items)
						if (!string.IsNullOrEmpty(item.Text))
							Console.WriteLine("STATUS " + item.Text);
			foreach (Quaretix.InShop.Designer.Modules.Menu.TreeItemInfo item in Designer.ModuleManager.TreeItems.Items)
				if (!item.IsHidden && !item.ModuleHidden)
				{
					Console.WriteLine("ITEM " + item.Text);
					Console.WriteLine("AGENDA " + Designer.ModuleManager.GetModuleInfo(item.ModuleID).ModuleName + "/" + item.ItemID + ": " + item.Text);
				}
			foreach (Control control in All(main))
				if (control is MenuStrip)
					WriteMenuItems((control as MenuStrip).Items);
			MenuItemInfo about = Designer.ModuleManager.MenuItems.Items.Find(delegate(MenuItemInfo mi) { return mi.MenuItemID == ABOUTBOX_MENU_ITEM; });
			if (about != null)
			{
				aboutOpened = true;
				dialogsBeforeAbout = seen.Count;
				main.BeginInvoke(new MethodInvoker(delegate { about.ToolStripItem.PerformClick(); }));
			}
		}
		else if (!aboutOpened || seen.Count > dialogsBeforeAbout && AllClosed())
		{
			Console.Out.Flush();
			Environment.Exit(0);
		}
	}

	private static void ResolveModules(string folder)
	{
		foreach (string file in Directory.GetFiles(folder, "*.dll"))
		{
			string result = "OK";
			try
			{
				Assembly assembly = Assembly.LoadFrom(file);
				assembly.GetTypes();
				foreach (Module module in assembly.GetModules())
					for (int row = 1; ; row++)
					{
						try
						{
							module.ResolveType(0x01000000 | row);
						}
						catch (ArgumentOutOfRangeException)
						{
							// past the last row of the TypeRef table
							break;
						}
					}
			}
			catch (Exception ex)
			{
				result = ex.GetType().Name + ": " + ex.Message.Replace("\r", " ").Replace("\n", " ");
			}
			Console.WriteLine("MODULE " + Path.GetFileName(file) + ": " + result);
		}
	}

	private static bool AllClosed()
	{
		foreach (Form form in ToList(Application.OpenForms))
			if (form.Modal && form.Visible)
				return false;
		return true;
	}

	private static void WriteMenuItems(ToolStripItemCollection items)
	{
		foreach (ToolStripItem item in items)
		{
			// the menu items the core and the modules registered (the window list's entries are the open forms' captions)
			MenuItemInfo info = item.Tag as MenuItemInfo;
			if (info == null || item is ToolStripSeparator || !item.Available)
				continue;
			Console.WriteLine("MENU " + info.MenuItemID + ": " + item.Text);
			ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
			if (dropDown != null)
				WriteMenuItems(dropDown.DropDownItems);
		}
	}

	private static void WriteNodes(TreeNode node)
	{
		Console.WriteLine("NODE " + node.Text);
		foreach (TreeNode child in node.Nodes)
			WriteNodes(child);
	}

	private static List<Form> ToList(FormCollection forms)
	{
		List<Form> list = new List<Form>();
		foreach (Form form in forms)
			list.Add(form);
		return list;
	}

	private static IEnumerable<Control> All(Control parent)
	{
		foreach (Control control in parent.Controls)
		{
			yield return control;
			foreach (Control child in All(control))
				yield return child;
		}
	}

	private static string Texts(Control parent)
	{
		StringBuilder sb = new StringBuilder(parent.Text);
		foreach (Control control in All(parent))
			if (!string.IsNullOrEmpty(control.Text))
				sb.Append(" | ").Append(control.Text);
		return sb.ToString();
	}
}
