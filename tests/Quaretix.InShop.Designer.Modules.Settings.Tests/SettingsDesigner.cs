using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Designer of DesignerFixture completed as frmMain does after the login: a default profile with Czech (and the
	/// shop's root currency) as the default and active language; the shop's country chosen on the price settings page
	/// (PRICESETTINGS, BASIC, DEFAULTCOUNTRY). The settings agenda and the external tools are opened from their tree
	/// items into the Designer's window (DesignerWindow).
	/// </summary>
	public class SettingsDesigner : DesignerFixture
	{
		public static readonly Guid SettingsId = new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D9D6FAA0}");
		public static readonly Guid ExternalToolsId = new Guid("{5C2E8A41-7B3D-4F96-A0E1-6D9B2C4F8E17}");

		public SettingsDesigner()
		{
			BusinessCore core = Infrastructure.BusinessCore;
			Currency currency = core.CreateCurrency();
			currency.Code = "CZK";
			currency.Symbol = "Kč";
			currency.IsRoot = true;
			currency.Save();
			Language czech = new Language(core) { Name = "Čeština", Code = "CS", IsDefault = true };
			czech.Currency = currency;
			czech.Save();
			Profile profile = new Profile(core) { Name = "Obchod", IsDefault = true };
			profile.Save();
			new ProfileLanguage(core) { IDProfile = profile.IDProfile, IDLanguage = czech.IDLanguage, IsDefault = true }.Save();
			core.ActiveProfile = profile;
			Infrastructure.DefaultLanguage = czech;
			Infrastructure.ActiveLanguage = czech;
			Infrastructure.DefaultCurrency = currency;
			Country = new Country(core) { Name = "Česko" };
			Country.Save();
			GlobalSettSection priceSettings = core.GetGlobalSettSection("PRICESETTINGS");
			priceSettings.SetValue("BASIC", "DEFAULTCOUNTRY", Country.UniqueID);
			priceSettings.Save();
		}

		public readonly Country Country;

		/// <summary>
		/// Frees the module's instance, as the Designer does with agendas left behind; a changed page is not saved (the
		/// question is answered No).
		/// </summary>
		public void Close(Guid moduleId)
		{
			DesignerWindow.WithModals(() => Manager.DisposeModuleInstance(moduleId), form => form.DialogResult = DialogResult.No);
			DesignerWindow.CloseForms();
		}

		/// <summary>
		/// The page a tree item shows in the module's client area, opened while the windows it shows are closed; their
		/// captions and messages are returned in modals.
		/// </summary>
		public T ShowPage<T>(Guid moduleId, int item, out List<string> modals) where T : Control
		{
			UserControl control = null;
			modals = Answered(() => control = DesignerWindow.ShowTreeItem<UserControl>(this, moduleId, item));
			return control.Controls.Find("pnlClientArea", true)[0].Controls.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Clicks the module's save button (in its tool strip), closing the windows it shows; returns their captions and
		/// messages.
		/// </summary>
		public List<string> Save(Guid moduleId)
		{
			ToolStripItem save = Descendants(Manager.GetModuleInfo(moduleId).ModuleInstance.ClientInstance).OfType<ToolStrip>()
				.SelectMany(strip => strip.Items.Cast<ToolStripItem>()).First(i => i.Name == "btnSaveChanges");
			Assert.True(save.Enabled, "nothing to save");
			return Answered(() => save.PerformClick());
		}

		public static IEnumerable<Control> Descendants(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				yield return control;
				foreach (Control child in Descendants(control))
					yield return child;
			}
		}

		/// <summary>
		/// Runs action closing each window it shows; a message box gives its message too (Mono's MessageBoxForm draws
		/// it from its field msgbox_text).
		/// </summary>
		private static List<string> Answered(Action action)
		{
			List<string> messages = new List<string>();
			DesignerWindow.WithModals(action, form =>
			{
				System.Reflection.FieldInfo text = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				messages.Add(form.Text + ": " + (text != null ? text.GetValue(form) : string.Join(" ", Descendants(form).Select(c => c.Text))));
				form.Close();
			});
			return messages;
		}
	}

	[CollectionDefinition("Settings")]
	public class SettingsCollection : ICollectionFixture<SettingsDesigner>
	{
	}
}
