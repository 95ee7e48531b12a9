using System;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Stisk tlacitka akce zpravy WarningPanel: klic a zprava.
	/// </summary>
	public class WarningButtonEventArgs : EventArgs
	{
		public WarningButtonEventArgs(string key, WarningItem item)
		{
			Key = key;
			Item = item;
		}

		public string Key { get; private set; }

		public WarningItem Item { get; private set; }
	}
}
