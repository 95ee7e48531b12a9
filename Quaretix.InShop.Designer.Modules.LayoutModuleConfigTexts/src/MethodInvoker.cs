using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	/// <summary>
	/// Holds the methods that InvokeMethod reaches by name.
	/// </summary>
	public class MethodInvoker : ModuleMethodInvoker
	{
		/// <summary>
		/// Opens the texts of one text group (its UniqueID, e.g. a page's texts from the configuration parameters) in a
		/// window of their own; the text being edited is saved when the window closes.
		/// </summary>
		public void EditGroup(string group)
		{
			using (Form form = new Form())
			{
				TextGroupControl textGroupControl = new TextGroupControl(group);
				textGroupControl.ReadOnly = !InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
				textGroupControl.Dock = DockStyle.Fill;
				form.Controls.Add(textGroupControl);
				form.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1124);
				form.Size = new Size(800, 600);
				form.StartPosition = FormStartPosition.CenterParent;
				form.ShowInTaskbar = false;
				form.ShowDialog(Form.ActiveForm);
				textGroupControl.SaveSettings();
			}
		}
	}
}
