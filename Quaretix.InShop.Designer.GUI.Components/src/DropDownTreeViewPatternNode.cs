using System.Collections.Generic;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Predloha uzlu DropDownTreeView: popis (DisplayText), nabizene hodnoty (AvailableValues),
	/// nastavena hodnota (SetValue), viditelnost a podrizene uzly. Skryty uzel se ve strome
	/// nezobrazi, jeho podrizene uzly ano (o uroven vys).
	/// </summary>
	public class DropDownTreeViewPatternNode
	{
		private readonly List<object> availableValues = new List<object>();
		private readonly List<DropDownTreeViewPatternNode> items = new List<DropDownTreeViewPatternNode>();

		public DropDownTreeViewPatternNode()
		{
			Visible = true;
		}

		public object Tag { get; set; }

		public string DisplayText { get; set; }

		public List<object> AvailableValues
		{
			get { return availableValues; }
		}

		public object SetValue { get; set; }

		public bool Visible { get; set; }

		public List<DropDownTreeViewPatternNode> Items
		{
			get { return items; }
		}
	}
}
