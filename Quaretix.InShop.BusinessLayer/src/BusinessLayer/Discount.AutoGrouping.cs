namespace Quaretix.InShop.BusinessLayer
{
	public partial class Discount
	{
		/// <summary>
		/// Ulozit jen slevu samotnou, ne vyrobky, kterym je prirazena (automaticke seskupovani 047 uklada
		/// slevy hlavniho vyrobku pred nim); Save slevy zapisuje jen jeji radek.
		/// </summary>
		public bool SaveOnlyDiscount { get; set; }
	}
}
