/*
 * Immutable event data holding the tree node whose value changed and its values before and after
 * the change, all set only by the constructor.
 */
using System;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Zmena hodnoty uzlu DropDownTreeView.
	/// </summary>
	public class ValueChangedEventArgs : EventArgs
	{
		public ValueChangedEventArgs(DropDownTreeNode dropDownTreeNode, object oldValue, object newValue)
		{
			DropDownTreeNode = dropDownTreeNode;
			OldValue = oldValue;
			NewValue = newValue;
		}

		public DropDownTreeNode DropDownTreeNode { get; private set; }

		public object OldValue { get; private set; }

		public object NewValue { get; private set; }
	}
}
