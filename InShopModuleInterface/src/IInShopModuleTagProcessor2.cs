using System;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Procesor tagu, ktery dostava nazev tagu vzdy malymi pismeny (starsi procesory dostavaji nazev tak,
	/// jak ho napsala sablona).
	/// </summary>
	public interface IInShopModuleTagProcessor2 : IInShopModuleTagProcessor
	{
	}
}
