using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region CodebookHelper

	/// <summary>
	/// Vytvareni a zobrazovani ciselniku: vlozeni do prvku agendy (InstantiateCodebook), samostatne
	/// okno (ShowCodebook), dialog pro vyber zaznamu (ShowCodebookForSelection) a editace jedne
	/// polozky (ShowEditFormForOneItem). Parametry (CodebookParameter) se nastavi do stejnojmennych
	/// vlastnosti ciselniku pred PrepareGUI.
	/// </summary>
	public static class CodebookHelper {

		public static void InstantiateCodebook(Control parent, bool dock, BaseCodebook codebook, DesignerInfrastructure infrastructure,
			InterModuleMethodInvoker invoker, params CodebookParameter[] parameters) {
			InstantiateCodebook(parent, dock, codebook, true, infrastructure, invoker, parameters);
		}

		/// <summary>
		/// Vlozi ciselnik do prvku parent (s dock roztazeny pres cely prvek), preda mu infrastrukturu
		/// a parametry, nacte jeho nastaveni, pripravi vzhled a s prepareData nacte data.
		/// </summary>
		public static void InstantiateCodebook(Control parent, bool dock, BaseCodebook codebook, bool prepareData, DesignerInfrastructure infrastructure,
			InterModuleMethodInvoker invoker, params CodebookParameter[] parameters) {
			if (codebook == null)
				throw new ArgumentNullException("codebook");
			codebook.Infrastructure = infrastructure;
			codebook.Invoker = invoker;
			if (CategorySelectorHelper.Infrastructure == null)
				CategorySelectorHelper.Infrastructure = infrastructure;
			ApplyParameters(codebook, parameters);
			if (parent != null) {
				if (dock)
					codebook.Dock = DockStyle.Fill;
				parent.Controls.Add(codebook);
				codebook.BringToFront();
			}
			codebook.InitSettings();
			codebook.PrepareGUI();
			if (prepareData) {
				try {
					codebook.PrepareData();
				}
				catch (Exception ex) {
					ProtocolSender.Instance.LogException(ex, infrastructure);
				}
			}
		}

		/// <summary>
		/// Nastavi parametry do verejnych vlastnosti ciselniku (jmeno bez ohledu na velikost pismen);
		/// parametr bez vlastnosti se vynecha.
		/// </summary>
		public static void ApplyParameters(BaseCodebook codebook, CodebookParameter[] parameters) {
			if (parameters == null)
				return;
			foreach (CodebookParameter parameter in parameters) {
				PropertyInfo property = codebook.GetType().GetProperty(parameter.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (property == null || !property.CanWrite)
					continue;
				object value = parameter.Value;
				Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
				if (value != null && !type.IsInstanceOfType(value))
					value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
				property.SetValue(codebook, value, null);
			}
		}

		/// <summary>
		/// Zobrazi ciselnik v samostatnem okne, s ShowAsModal modalne.
		/// </summary>
		public static void ShowCodebook(BaseCodebook codebook, DesignerInfrastructure infrastructure, InterModuleMethodInvoker invoker, params CodebookParameter[] parameters) {
			CodebookForm form = new CodebookForm(false);
			InstantiateCodebook(form.ClientPanel, true, codebook, infrastructure, invoker, parameters);
			form.Text = codebook.ShowAsModal ? codebook.ModalWindowCaption : codebook.WindowCaption;
			if (codebook.ShowAsModal) {
				using (form)
					form.ShowDialog(Form.ActiveForm);
			}
			else
				form.Show();
		}

		public static List<BaseBusinessObject> ShowCodebookForSelection(bool multiSelect, BaseCodebook codebook, DesignerInfrastructure infrastructure,
			InterModuleMethodInvoker invoker, params CodebookParameter[] parameters) {
			return ShowCodebookForSelection(multiSelect, null, codebook, infrastructure, invoker, parameters);
		}

		/// <summary>
		/// Zobrazi ciselnik v dialogu pro vyber (s multiSelect lze vybrat vice zaznamu, current je
		/// predem vybrany). Vraci vybrane zaznamy; po zruseni dialogu prazdny seznam.
		/// </summary>
		public static List<BaseBusinessObject> ShowCodebookForSelection(bool multiSelect, BaseBusinessObject current, BaseCodebook codebook,
			DesignerInfrastructure infrastructure, InterModuleMethodInvoker invoker, params CodebookParameter[] parameters) {
			using (CodebookForm form = new CodebookForm(true)) {
				codebook.MultiSelect = multiSelect;
				codebook.MasterModalDialog = form;
				codebook.ShowAsModal = true;
				if (current != null && !current.IsNew)
					codebook.SelectedPrimaryKey = current.PrimaryKey;
				InstantiateCodebook(form.ClientPanel, true, codebook, infrastructure, invoker, parameters);
				form.Text = codebook.ModalWindowCaption;
				if (form.ShowDialog(Form.ActiveForm) != DialogResult.OK)
					return new List<BaseBusinessObject>();
				return codebook.GetSelectedObjects();
			}
		}

		/// <summary>
		/// Otevre modalni editacni okno s editorem editControlType pro jednu polozku item.
		/// </summary>
		public static DialogResult ShowEditFormForOneItem(BaseBusinessObject item, Type editControlType, string name, DesignerInfrastructure infrastructure) {
			using (MasterEditForm form = new MasterEditForm(name, infrastructure, infrastructure.InterModuleMethodInvoker, EditorModes.Edit)) {
				form.ActualItem = item;
				form.ClientUserControl = (UserControl)Activator.CreateInstance(editControlType);
				return form.ShowDialog(Form.ActiveForm);
			}
		}

		#region CodebookForm

		/// <summary>
		/// Okno s ciselnikem; pro vyber s tlacitky OK a Storno.
		/// </summary>
		private class CodebookForm : Form {

			public readonly Panel ClientPanel = new Panel();

			public CodebookForm(bool selection) {
				Font = new Font("Tahoma", 8.25f);
				Size = new Size(760, 520);
				StartPosition = FormStartPosition.CenterParent;
				ShowInTaskbar = !selection;
				ClientPanel.Dock = DockStyle.Fill;
				Controls.Add(ClientPanel);
				if (!selection)
					return;

				Panel buttons = new Panel();
				buttons.Dock = DockStyle.Bottom;
				buttons.Height = 36;
				// the width it gets docked in the window, so that the buttons placed from the right stay in view
				buttons.Width = ClientSize.Width;
				Button ok = new Button();
				ok.Name = "btnOK";
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				Button cancel = new Button();
				cancel.Name = "btnCancel";
				cancel.Text = "Storno";
				cancel.DialogResult = DialogResult.Cancel;
				foreach (Button button in new Button[] { ok, cancel }) {
					button.Size = new Size(80, 25);
					button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
					buttons.Controls.Add(button);
				}
				cancel.Location = new Point(ClientSize.Width - 86, 5);
				ok.Location = new Point(cancel.Left - 86, 5);
				Controls.Add(buttons);
				AcceptButton = ok;
				CancelButton = cancel;
			}
		}

		#endregion
	}

	#endregion
}
