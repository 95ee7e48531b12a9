using System;
using System.Drawing;


namespace Quaretix.InShop.Designer.GUI.Dialogs
{
	/// <summary>
	/// Argumenty události pro dynamické vykreslení ikony
	/// </summary>
	public class OnIconDrawArguments : EventArgs
	{
		private Icon icon;
		
		public OnIconDrawArguments(Icon icon)
		{
			// The icon is mutable so a handler can swap it during drawing; whatever is set last is
			// what gets drawn.
			this.icon = icon;
		}

		/// <summary>
		/// Získá ikonu sloupce, možnost změny ikony při vykreslení
		/// </summary>
		public Icon Icon
		{
			get { return this.icon; }
			set { this.icon = value; }
		}
	}

}
