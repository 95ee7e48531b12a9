using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Custom.AutoGrouping;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
	/// <summary>
	/// Editor of a field value setting (FieldValueSetting of the autogrouping module): the product field that holds
	/// the value and, for a part of it, the starting position and the length. DataChanged tells of each change;
	/// SetFieldMissing marks the field as not chosen.
	/// </summary>
	public class FieldValueControl : UserControl
	{
		private readonly ComboBox cbField = new ComboBox();
		private readonly CheckBox chkPartial = new CheckBox();
		private readonly NumericUpDown numStart = new NumericUpDown();
		private readonly NumericUpDown numLength = new NumericUpDown();
		private FieldValueSetting _setting = new FieldValueSetting();
		private bool _loading;

		public event EventHandler DataChanged;

		public FieldValueControl()
		{
			cbField.Name = "cbField";
			chkPartial.Name = "chkPartial";
			numStart.Name = "numStart";
			numLength.Name = "numLength";
			cbField.DropDownStyle = ComboBoxStyle.DropDown;
			cbField.Items.AddRange(new object[] { "CatalogueNumber", "Name", "Sign1", "Sign2", "Sign3", "Sign4", "Sign5" });
			cbField.SetBounds(3, 3, 250, 21);
			chkPartial.Text = "Jen část hodnoty";
			chkPartial.SetBounds(3, 30, 250, 21);
			numStart.Minimum = 1;
			numStart.Maximum = 1000;
			numStart.SetBounds(3, 56, 80, 21);
			numLength.Maximum = 1000;
			numLength.SetBounds(90, 56, 80, 21);
			Controls.AddRange(new Control[] { cbField, chkPartial, numStart, numLength });
			cbField.TextChanged += onChanged;
			chkPartial.CheckedChanged += onChanged;
			numStart.ValueChanged += onChanged;
			numLength.ValueChanged += onChanged;
			Size = new Size(393, 101);
			showSetting();
		}

		/// <summary>
		/// The edited setting; setting it shows it (null is an empty setting).
		/// </summary>
		public FieldValueSetting Setting
		{
			get { return _setting; }
			set
			{
				_setting = value ?? new FieldValueSetting();
				showSetting();
			}
		}

		/// <summary>
		/// Marks the field box when no field is chosen (a page's validation).
		/// </summary>
		public void SetFieldMissing(bool missing)
		{
			cbField.BackColor = missing ? Color.MistyRose : SystemColors.Window;
		}

		private void showSetting()
		{
			_loading = true;
			cbField.Text = _setting.ValueField ?? string.Empty;
			chkPartial.Checked = _setting.Partial;
			numStart.Value = Math.Max(numStart.Minimum, Math.Min(numStart.Maximum, _setting.StartingPosition.fixedPosition));
			numLength.Value = Math.Max(numLength.Minimum, Math.Min(numLength.Maximum, _setting.Length));
			numStart.Enabled = numLength.Enabled = _setting.Partial;
			_loading = false;
		}

		private void onChanged(object sender, EventArgs e)
		{
			if (_loading)
				return;
			_setting.ValueField = cbField.Text;
			_setting.Partial = chkPartial.Checked;
			_setting.StartingPosition.positionType = PositionTypeEnum.Fixed;
			_setting.StartingPosition.fixedPosition = (int)numStart.Value;
			_setting.Length = (int)numLength.Value;
			_setting.ByLength = _setting.Length > 0;
			numStart.Enabled = numLength.Enabled = chkPartial.Checked;
			if (DataChanged != null)
				DataChanged(this, EventArgs.Empty);
		}
	}
}
