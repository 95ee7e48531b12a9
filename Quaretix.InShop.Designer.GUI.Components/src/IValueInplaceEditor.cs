using System;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Prvek radku AVPropertyGrid (AddCustomPropertyItem), ktery sam upravuje hodnotu radku: mrizka mu ji preda
	/// do Value a hodnotou radku je jeho Value; OnDataChanged hlasi zmenu.
	/// </summary>
	public interface IValueInplaceEditor
	{
		event EventHandler OnDataChanged;

		object Value { get; set; }
	}
}
