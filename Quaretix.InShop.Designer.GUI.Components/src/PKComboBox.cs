using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Rozbalovaci seznam komponent Designeru (vyber SMTP serveru, podminky); chova se jako ComboBox.
	/// </summary>
	public class PKComboBox : ComboBox
	{
	}
}
