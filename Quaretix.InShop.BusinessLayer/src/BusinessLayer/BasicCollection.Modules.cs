namespace Quaretix.InShop.BusinessLayer
{
	public partial class BasicCollection
	{
		/// <summary>
		/// Polozka kolekce na pozici (pro typove indexery odvozenych kolekci).
		/// </summary>
		protected BaseBusinessObject GetObject(int index)
		{
			return this[index];
		}
	}
}
