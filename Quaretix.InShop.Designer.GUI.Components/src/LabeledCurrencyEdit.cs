namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// CurrencyEdit s popiskem (LabelText, LabelFont, LabelPosition, LabelSpacing) umistenym
	/// vedle pole, jako u AVLabeledEdit.
	/// </summary>
	public class LabeledCurrencyEdit : CurrencyEdit
	{
	}
}
