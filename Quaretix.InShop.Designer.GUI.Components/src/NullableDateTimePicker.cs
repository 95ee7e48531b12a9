using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// DateTimePicker, ktery umi byt prazdny: Value = DateTime.MinValue (nebo IsNull = true)
	/// zobrazi misto data text NullValue; vyber data v kalendari hodnotu opet nastavi.
	/// </summary>
	public class NullableDateTimePicker : DateTimePicker
	{
		private bool isNull;
		private string nullValue = string.Empty;
		private DateTimePickerFormat format = DateTimePickerFormat.Long;
		private string customFormat;

		/// <summary>
		/// Vybrane datum; DateTime.MinValue, je-li pole prazdne.
		/// </summary>
		public new DateTime Value
		{
			get { return isNull ? DateTime.MinValue : base.Value; }
			set
			{
				if (value == DateTime.MinValue || value < MinDate || value > MaxDate)
				{
					if (!isNull)
					{
						IsNull = true;
						OnValueChanged(EventArgs.Empty);
					}
				}
				else
				{
					bool wasNull = isNull;
					IsNull = false;
					if (base.Value != value) base.Value = value;
					else if (wasNull) OnValueChanged(EventArgs.Empty);
				}
			}
		}

		public bool IsNull
		{
			get { return isNull; }
			set
			{
				isNull = value;
				if (isNull)
				{
					base.Format = DateTimePickerFormat.Custom;
					base.CustomFormat = string.IsNullOrEmpty(nullValue) ? " " : "'" + nullValue.Replace("'", "''") + "'";
				}
				else
				{
					base.Format = format;
					base.CustomFormat = customFormat;
				}
			}
		}

		/// <summary>
		/// Text zobrazeny v prazdnem poli.
		/// </summary>
		public string NullValue
		{
			get { return nullValue; }
			set
			{
				nullValue = value ?? string.Empty;
				if (isNull) IsNull = true;
			}
		}

		public new DateTimePickerFormat Format
		{
			get { return format; }
			set { format = value; if (!isNull) base.Format = value; }
		}

		public new string CustomFormat
		{
			get { return customFormat; }
			set { customFormat = value; if (!isNull) base.CustomFormat = value; }
		}

		protected override void OnCloseUp(EventArgs eventargs)
		{
			// vyber v kalendari vyplni prazdne pole
			if (isNull) Value = base.Value;
			base.OnCloseUp(eventargs);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Delete vyprazdni pole
			if (e.KeyCode == Keys.Delete)
			{
				Value = DateTime.MinValue;
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}
	}
}
