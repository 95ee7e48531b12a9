/*
 * Builds an edit form from an agenda's field list at run time and moves values between it and the
 * record's properties by reflection. UpdateGUI runs its setup only once: it reads each property's
 * type from a fresh record and chooses a combo for fields with options, a check box for bool and a
 * text box otherwise. ShowItem fills the controls from ActualItem, and WriteItem parses every
 * control before setting any property. Integer properties use int.MinValue to mean empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.CodebookModule
{
	/// <summary>
	/// Editor zaznamu agendy (v MasterEditForm ciselniku AgendaCodebook): pro kazde pole agendy popisek a prvek podle
	/// typu vlastnosti (textove pole, zaskrtavatko, cislo, nabidka voleb). Hodnoty zapise do vlastnosti business
	/// objektu a ulozi ho; co business vrstva odmitne ulozit (napr. chybejici povinny udaj), ohlasi formular.
	/// </summary>
	public class AgendaEdit : BaseCodebookEdit
	{
		/// <summary>
		/// Null until UpdateGUI has run with an agenda codebook; ShowItem, WriteItem and
		/// CreateNewItem rely on it being set.
		/// </summary>
		private Agenda agenda;
		/// <summary>
		/// Maps each agenda field to the control built for it.
		/// </summary>
		private readonly Dictionary<AgendaField, Control> controls = new Dictionary<AgendaField, Control>();

		public AgendaEdit()
		{
			Name = "AgendaEdit";
			Size = new Size(480, 290);
		}

		public override string CurrentWindowText
		{
			get
			{
				if (agenda == null)
					return string.Empty;
				// Add mode, a missing record or a new record shows the title inside a localized
				// "new record" pattern.
				if (EditorMode == EditorModes.Add || ActualItem == null || ActualItem.IsNew)
					return string.Format(text("NewItem", "{0} - nový záznam"), agenda.Title);
				return agenda.Title;
			}
		}

		/// <summary>
		/// Prvky poli agendy ciselniku, ze ktereho se editor otevrel (jednou).
		/// </summary>
		public override void UpdateGUI()
		{
			AgendaCodebook codebook = MasterEditForm != null ? MasterEditForm.objCodebook as AgendaCodebook : null;
			// Builds only once; later calls, or calls without an agenda codebook, do nothing.
			if (codebook == null || agenda != null)
				return;
			agenda = codebook.Agenda;
			if (MasterEditForm != null)
				MasterEditForm.HeaderText = agenda.Title;
			// Property types come from a fresh record, because ActualItem may not exist yet when
			// the controls are built.
			Type type = agenda.NewItem(Infrastructure.BusinessCore).GetType();
			int top = 16;
			foreach (AgendaField field in agenda.Fields)
			{
				Label label = new Label();
				label.Name = "lbl" + field.Property;
				label.Text = field.GetLabel(agenda.Name);
				label.AutoSize = false;
				label.SetBounds(12, top + 3, 170, 17);
				// Assumes every field names an existing property; a missing one gives a null
				// PropertyInfo here.
				Control control = createControl(field, type.GetProperty(field.Property).PropertyType);
				control.Location = new Point(190, top);
				Controls.Add(label);
				Controls.Add(control);
				controls.Add(field, control);
				// Each field takes a 30 px row; labels sit 3 px lower to line up with the control.
				top += 30;
			}
		}

		private Control createControl(AgendaField field, Type type)
		{
			// Options take priority over the property type, so an int or object property with
			// options gets a combo.
			if (field.Options != null)
			{
				ComboBox combo = new ComboBox();
				combo.Name = "cb" + field.Property;
				combo.DropDownStyle = ComboBoxStyle.DropDownList;
				combo.Width = 240;
				combo.SelectedIndexChanged += (sender, e) => DataChanged();
				return combo;
			}
			// Only bool properties get a check box.
			if (type == typeof(bool))
			{
				CheckBox check = new CheckBox();
				check.Name = "chk" + field.Property;
				check.AutoSize = true;
				check.CheckedChanged += (sender, e) => DataChanged();
				return check;
			}
			TextBox edit = new TextBox();
			edit.Name = "edt" + field.Property;
			// Integer fields get a narrow box; every other type is edited as text.
			edit.Width = type == typeof(int) ? 80 : 260;
			edit.MaxLength = field.MaxLength;
			edit.TextChanged += (sender, e) => DataChanged();
			return edit;
		}

		private PropertyInfo property(AgendaField field)
		{
			// Looks the property up on the current record's own type each time.
			return ActualItem.GetType().GetProperty(field.Property);
		}

		protected override void ShowItem()
		{
			foreach (KeyValuePair<AgendaField, Control> pair in controls)
			{
				// Reads the current value to select the matching option or fill the control.
				object value = property(pair.Key).GetValue(ActualItem, null);
				ComboBox combo = pair.Value as ComboBox;
				CheckBox check = pair.Value as CheckBox;
				if (combo != null)
				{
					// Options are loaded again on every show, so a changed option list is picked
					// up; if no option matches, the combo has no selection.
					combo.Items.Clear();
					foreach (AgendaOption option in pair.Key.Options(Infrastructure.BusinessCore))
					{
						combo.Items.Add(option);
						// The last matching option wins if several match.
						if (sameValue(option.Value, value))
							combo.SelectedIndex = combo.Items.Count - 1;
					}
				}
				else if (check != null)
					check.Checked = (bool)value;
				else if (value is int)
					pair.Value.Text = (int)value == int.MinValue ? string.Empty : value.ToString();
				else
					pair.Value.Text = value as string ?? string.Empty;
			}
		}

		/// <summary>
		/// Volba odpovida hodnote vlastnosti: pripojeny objekt se stejnym klicem, jinak stejna hodnota.
		/// </summary>
		private static bool sameValue(object optionValue, object value)
		{
			// Business objects are compared by primary key, since a loaded value and its option
			// can be different instances.
			BaseBusinessObject optionObject = optionValue as BaseBusinessObject;
			BaseBusinessObject valueObject = value as BaseBusinessObject;
			// One business object and one plain value never match.
			if (optionObject != null || valueObject != null)
				return optionObject != null && valueObject != null && optionObject.PrimaryKey == valueObject.PrimaryKey;
			// Plain values use Equals; two nulls match.
			return Equals(optionValue, value);
		}

		protected override bool WriteItem(bool showMessage)
		{
			// Values are collected first so that a parse error returns before any property is
			// changed.
			Dictionary<AgendaField, object> values = new Dictionary<AgendaField, object>();
			foreach (KeyValuePair<AgendaField, Control> pair in controls)
			{
				PropertyInfo info = property(pair.Key);
				ComboBox combo = pair.Value as ComboBox;
				CheckBox check = pair.Value as CheckBox;
				if (combo != null)
				{
					AgendaOption option = combo.SelectedItem as AgendaOption;
					// No selection stores int.MinValue for int properties and null for other
					// types.
					values[pair.Key] = option != null ? option.Value : (info.PropertyType == typeof(int) ? (object)int.MinValue : null);
				}
				else if (check != null)
					values[pair.Key] = check.Checked;
				else if (info.PropertyType == typeof(int))
				{
					// An empty box stays int.MinValue, the empty marker that ShowItem shows as
					// blank.
					int number = int.MinValue;
					string value = pair.Value.Text.Trim();
					// Non-empty text that is not a whole number ends the write at this field, with
					// no property set.
					if (value.Length > 0 && !int.TryParse(value, out number))
						return invalid(showMessage, pair.Value, "errNumber", "Zadejte celé číslo.");
					values[pair.Key] = number;
				}
				else
					values[pair.Key] = pair.Value.Text.Trim();
			}
			// Reached only after every field has parsed.
			foreach (KeyValuePair<AgendaField, object> pair in values)
				property(pair.Key).SetValue(ActualItem, pair.Value, null);
			return true;
		}

		public override BaseBusinessObject CreateNewItem()
		{
			// Needs UpdateGUI to have set agenda first.
			return agenda.NewItem(Infrastructure.BusinessCore);
		}

		public override void FocusDefaultControl()
		{
			// Focuses the first control returned by the dictionary and stops; if there are no
			// fields, nothing is focused.
			foreach (Control control in controls.Values)
			{
				control.Focus();
				return;
			}
		}
	}
}
