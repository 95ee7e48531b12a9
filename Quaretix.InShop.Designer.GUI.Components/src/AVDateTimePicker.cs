using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Vyber data a casu Designeru: hodnota mimo rozsah (MinDate, MaxDate) se omezi na jeho kraj
	/// misto vyjimky.
	/// </summary>
	public class AVDateTimePicker : DateTimePicker
	{
		public new System.DateTime Value
		{
			get { return base.Value; }
			set
			{
				if (value < MinDate) value = MinDate;
				if (value > MaxDate) value = MaxDate;
				base.Value = value;
			}
		}
	}
}
