using System;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Zmena obsahu prvku: InvokedByUser rozlisuje zmenu uzivatelem od zmeny z programu.
	/// </summary>
	public class UIChangedEventArgs : EventArgs
	{
		public UIChangedEventArgs(bool invokedByUser)
		{
			InvokedByUser = invokedByUser;
		}

		public bool InvokedByUser { get; private set; }
	}
}
