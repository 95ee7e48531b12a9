using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Menu;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Designer after login (DesignerFixture) as frmMain completes it: the shop's default language as the default and
	/// active language, its root currency as the default currency (frmMain.SetDefaultCurrency), the tool strip container
	/// and the client area in which the modules of the agenda tree are shown.
	/// </summary>
	public class MarketingDesigner : DesignerFixture
	{
		public readonly Form MainForm = new Form { Width = 1000, Height = 700 };
		public readonly Panel ClientArea = new Panel { Dock = DockStyle.Fill };

		public MarketingDesigner()
		{
			Language czech = new Language(Infrastructure.BusinessCore);
			czech.Name = "Čeština";
			czech.Code = "CS";
			czech.IsDefault = true;
			czech.Save();
			Infrastructure.DefaultLanguage = czech;
			Infrastructure.ActiveLanguage = czech;

			Currency currency = Infrastructure.BusinessCore.CreateCurrency();
			currency.Code = "CZK";
			currency.Symbol = "Kč";
			currency.IsRoot = true;
			currency.Save();
			Infrastructure.DefaultCurrency = currency;

			ToolStripContainer toolStripContainer = new ToolStripContainer { Dock = DockStyle.Fill };
			toolStripContainer.ContentPanel.Controls.Add(ClientArea);
			MainForm.Controls.Add(toolStripContainer);
			Manager.ToolStripContainer = toolStripContainer;
			MainForm.Show();
			Manager.OnClientAreaNeeded += (object sender, DesignerModuleLayoutType layout, ref ScrollableControl area) => area = ClientArea;
		}

		/// <summary>
		/// The agenda the tests leave a module for (the ModuleManager tests' settings module).
		/// </summary>
		private static readonly Guid OtherAgenda = new Guid("6a1d4a52-6c2e-4a8e-9a41-0f3b9d2c7e02");

		/// <summary>
		/// Selects the module's tree item as the agenda tree does (ModuleManager.ShowModule) and returns its view once
		/// the Designer has placed it in the client area.
		/// </summary>
		public UserControl Open(Guid moduleId)
		{
			TreeItemInfo item = Manager.TreeItems.Items.Cast<TreeItemInfo>().First(t => t.ModuleID == moduleId);
			Manager.ShowModule(moduleId, item);
			UserControl view = Manager.GetModuleInfo(moduleId).ModuleInstance.ClientInstance;
			DateTime deadline = DateTime.Now.AddSeconds(10);
			while (view.Parent != ClientArea && DateTime.Now < deadline)
				Application.DoEvents();
			Assert.Same(ClientArea, view.Parent);
			return view;
		}

		/// <summary>
		/// Leaves the module for another agenda and frees its instance, as the Designer frees the instances of agendas
		/// left behind (ModuleManager.CheckAndDisposeModulesCount).
		/// </summary>
		public void Close(Guid moduleId)
		{
			Manager.ShowModule(OtherAgenda);
			Application.DoEvents();
			Manager.DisposeModuleInstance(moduleId);
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// The tool strip item with the given name (or, for an item without a name, text).
		/// </summary>
		public static ToolStripItem FindItem(Control parent, string name)
		{
			foreach (ToolStrip strip in Descendants(parent).OfType<ToolStrip>())
				foreach (ToolStripItem item in strip.Items)
					if (item.Name == name || (string.IsNullOrEmpty(item.Name) && item.Text == name))
						return item;
			throw new InvalidOperationException("No tool strip item " + name);
		}

		/// <summary>
		/// Shows the module's tree item with the action, as frmMain activates a module for the content panel's
		/// ShowTreeItem (ModuleManager.ShowModule with the item's TempAction), and returns its view once it is placed.
		/// </summary>
		public UserControl ShowTreeItem(Guid moduleId, int itemId, string action)
		{
			TreeItemInfo item = Manager.TreeItems.Items.Cast<TreeItemInfo>().Single(t => t.ModuleID == moduleId && t.ItemID == itemId);
			item.TempAction = action;
			try
			{
				Manager.ShowModule(moduleId, item);
			}
			finally
			{
				item.TempAction = null;
			}
			UserControl view = Manager.GetModuleInfo(moduleId).ModuleInstance.ClientInstance;
			DateTime deadline = DateTime.Now.AddSeconds(10);
			while (view.Parent != ClientArea && DateTime.Now < deadline)
				Application.DoEvents();
			Assert.Same(ClientArea, view.Parent);
			return view;
		}

		public static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in Descendants(c))
					yield return d;
			}
		}

		/// <summary>
		/// Runs action while a timer answers the modal windows opening meanwhile, one answer each in turn; returns
		/// the texts of the answered windows.
		/// </summary>
		public static List<string> AnswerModals(Action action, params Action<Form>[] answers)
		{
			List<string> texts = new List<string>();
			Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
			List<Form> answered = new List<Form>();
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !answered.Contains(f));
				if (form == null || queue.Count == 0)
					return;
				answered.Add(form);
				texts.Add(string.Join("\n", Descendants(form).Select(c => c.Text)));
				queue.Dequeue()(form);
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			Assert.Empty(queue);
			return texts;
		}

		public static Action<Form> Press(string button)
		{
			return form => Find<Button>(form, button).PerformClick();
		}
	}

	[CollectionDefinition("Marketing")]
	public class MarketingCollection : ICollectionFixture<MarketingDesigner>
	{
	}
}
