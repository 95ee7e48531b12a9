/*
 * Handles calls routed to this module: a tree node selection opens the matching settings tab, and
 * a connection test outcome is reported in one of three dialogs, with settings saved only on
 * completion.
 */
using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Settings.Properties;

namespace Quaretix.InShop.Designer.Modules.Settings
{
	public class MethodInvoker : Designer.Modules.Actions.ModuleMethodInvoker
	{
		public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
		{
			SettingsTreeItemIDs itemID = (SettingsTreeItemIDs)treeItemInfo.ItemID;
			// The incremental SQL config node shares the SQL config tab, so its ID is swapped
			// before reaching ShowSettingsTab.
			if (itemID == SettingsTreeItemIDs.siSQLIncrementalConfig)
				itemID = SettingsTreeItemIDs.siSQLConfig;

			InstanceInfo.Instance.ShowSettingsTab((int)itemID);
		}

		public void ActiveLanguageChanged(Language language)
		{ }

		public void ShowTestConnectionResult(bool Completed, bool Cancel)
		{
			string message = string.Empty;
			string caption = InstanceInfo.Infrastructure.LanguageManager.GetString(1814);

			// Completed is checked before Cancel; when neither is set, the error dialog offers a
			// Yes/No choice.
			if (Completed)
			{
				InstanceInfo.Instance.SaveSettings();

				message = InstanceInfo.Infrastructure.LanguageManager.GetString(1811);
				Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(caption, message, System.Windows.Forms.MessageBoxButtons.OK, Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.test_connection_ok);
			}
			else if (Cancel)
			{
				message = InstanceInfo.Infrastructure.LanguageManager.GetString(1812);
				System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			else
			{
				message = InstanceInfo.Infrastructure.LanguageManager.GetString(1813);
				// Yes asks the module with this GUID to run ShowProtocol; No ends here.
				if (System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Yes)
					InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), "ShowProtocol");
			}
		}


	}
}
