using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Rozbalovaci seznam Designeru: zakazany ukazuje vybrany text sede na pozadi okna (citelny,
	/// ne jako standardni zakazany seznam).
	/// </summary>
	public class AVComboBox : ComboBox
	{
		public AVComboBox()
		{
			FlatStyle = FlatStyle.System;
		}

		protected override void OnEnabledChanged(System.EventArgs e)
		{
			base.OnEnabledChanged(e);
			BackColor = Enabled ? SystemColors.Window : SystemColors.Control;
		}
	}
}
