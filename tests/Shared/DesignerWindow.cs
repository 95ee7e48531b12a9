using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Designer's main window as frmMain gives it to ModuleManager (tool strip container, client area), the modules'
	/// tree items shown in it, and a user's hand on their windows: modal windows answered on a timer, boxes typed into,
	/// buttons clicked.
	/// </summary>
	public static class DesignerWindow
	{
		private static Form main;
		private static Panel clientArea;
		private static readonly HashSet<Guid> shown = new HashSet<Guid>();

		/// <summary>
		/// The module's control as its tree item (with the item's action) shows it in the client area.
		/// </summary>
		public static T ShowTreeItem<T>(DesignerFixture designer, Guid moduleId, int itemId, string action = null) where T : Control
		{
			if (main == null)
			{
				main = new Form { Width = 1000, Height = 700 };
				ToolStripContainer container = new ToolStripContainer { Dock = DockStyle.Fill };
				clientArea = new Panel { Dock = DockStyle.Fill };
				container.ContentPanel.Controls.Add(clientArea);
				main.Controls.Add(container);
				main.Show();
				designer.Manager.ToolStripContainer = container;
				designer.Manager.OnClientAreaNeeded += (object sender, DesignerModuleLayoutType layout, ref ScrollableControl parent) => parent = clientArea;
			}
			ModuleInfo module = designer.Manager.GetModuleInfo(moduleId);
			bool reopened = !shown.Add(moduleId) && module.ModuleInstance == null;
			if (reopened)
				// ModuleManager still takes the module (closed after a previous test) for the shown one
				designer.Manager.CreateModuleInstance(moduleId, true);
			TreeItemInfo item = designer.Manager.TreeItems.Items.Single(i => i.ModuleID == moduleId && i.ItemID == itemId);
			item.TempAction = action;
			designer.Manager.ShowModule(moduleId, item);
			if (reopened)
			{
				module.ModuleInstance.Show(clientArea);
				// as ModuleManager's timer puts a newly shown module's control there (for modules that leave it to it)
				if (module.ModuleInstance.ClientInstance.Parent == null)
					clientArea.Controls.Add(module.ModuleInstance.ClientInstance);
				if (action != null)
					designer.Manager.InvokeModuleMethod(moduleId, "doaction", action);
			}
			T control = (T)(Control)module.ModuleInstance.ClientInstance;
			// ModuleManager may put the control into the client area on its timer, after ShowModule
			for (DateTime deadline = DateTime.Now.AddSeconds(5); control.Parent == null && DateTime.Now < deadline; )
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return control;
		}

		/// <summary>
		/// Closes the windows a test opened (WinForms controls left to the finalizer would outlive GDI+); the main window
		/// goes with the last test.
		/// </summary>
		public static void CloseForms()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
				form.Dispose();
			Application.DoEvents();
		}

		/// <summary>
		/// Runs action while a timer hands each modal window it opens (also one opened from another) once to answer,
		/// as a user would. Returns the caption and texts of the windows seen.
		/// </summary>
		public static List<string> WithModals(Action action, Action<Form> answer)
		{
			List<string> seen = new List<string>();
			// the windows already open (the one whose answer runs this) are not the action's
			HashSet<Form> handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			DateTime deadline = DateTime.Now.AddSeconds(60);
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (sender, e) =>
			{
				Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
				if (top != null && DateTime.Now > deadline)
					top.Close();
				if (top == null || !handled.Add(top))
					return;
				// no DoEvents here: a window that opened while this tick runs (an exchange's result box) would wait for
				// an answer no timer gives, as a timer doesn't tick again while its handler runs
				seen.Add(top.Text + ": " + string.Join(" ", Texts(top)));
				answer(top);
			};
			timer.Start();
			try
			{
				action();
				Application.DoEvents();
			}
			finally
			{
				timer.Dispose();
			}
			return seen;
		}

		private static IEnumerable<string> Texts(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				if (!string.IsNullOrEmpty(control.Text) && !(control is TextBoxBase))
					yield return control.Text;
				foreach (string text in Texts(control))
					yield return text;
			}
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return parent.Controls.Find(name, true).OfType<T>().First();
		}

		public static void Click(Control form, string button)
		{
			Find<Button>(form, button).PerformClick();
		}

		/// <summary>Types into a box and leaves it, as editors take the value when the box loses focus.</summary>
		public static void Type(Control form, string box, string text)
		{
			TextBox textBox = Find<TextBox>(form, box);
			textBox.Focus();
			textBox.Text = text;
			form.SelectNextControl(textBox, true, true, true, true);
			Application.DoEvents();
		}

		/// <summary>The editor a click opens (a codebook shows it beside the main window).</summary>
		public static MasterEditForm OpenedEditor(Action click)
		{
			click();
			Application.DoEvents();
			return Application.OpenForms.OfType<MasterEditForm>().Last(f => f.Visible);
		}
	}
}
