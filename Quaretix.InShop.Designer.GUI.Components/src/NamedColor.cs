using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Barva s vlastnim jmenem (uzivatelske barvy v nabidce barev).
	/// </summary>
	public class NamedColor
	{
		public NamedColor()
		{
		}

		public NamedColor(string customName, Color value)
		{
			CustomName = customName;
			Value = value;
		}

		public string CustomName { get; set; }

		public Color Value { get; set; }

		public override string ToString()
		{
			return CustomName;
		}
	}
}
