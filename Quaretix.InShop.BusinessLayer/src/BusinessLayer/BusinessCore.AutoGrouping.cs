using System;
using System.Threading.Tasks;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Co vola automaticke seskupovani vyrobku (modul 047): sdilene objekty behem hromadneho
	/// zpracovani, segmentace vyrobku (vysledky kolekci vyrobku v cache) a predpocitane udaje.
	/// </summary>
	public partial class BusinessCore
	{
		/// <summary>
		/// Behem hromadneho zpracovani se objekty typu CacheableISObjects sdileji (GetLevel,
		/// GetProduct s UseCache); ClearContainer sdilene objekty zahodi.
		/// </summary>
		public bool ISObjectCachingEnabled { get; set; }

		public Type[] CacheableISObjects { get; set; }

		/// <summary>
		/// Zahodi sdilene urovne a vyrobky.
		/// </summary>
		public void ClearContainer()
		{
			ReleaseLevelRoot();
			lock (_SharedProducts)
				_SharedProducts.Clear();
		}

		/// <summary>
		/// Vypne zarazovani jednotlivych ulozenych vyrobku do segmentace (hromadne zpracovani ji
		/// na konci prestavi cele).
		/// </summary>
		public bool ProductSegmentationDisabled { get; set; }

		/// <summary>
		/// Predpocitane pocty vyrobku v urovnich se po ulozeni vyrobku prepocitavaji.
		/// </summary>
		public bool UpdatePrecalculatedProductCounts { get; set; } = true;

		/// <summary>
		/// Zaradi vyrobek do segmentace (vysledku kolekci vyrobku) nebo ho z ni vyradi: vysledky
		/// kolekci vyrobku v cache se zahodi, pokud segmentace neni vypnuta.
		/// </summary>
		public void AddProductToSegmentation(Product product, bool removed, bool added)
		{
			if (ProductSegmentationDisabled || product == null || !(removed || added))
				return;
			InvalidateCollections("Product");
		}

		/// <summary>
		/// Prestavi segmentaci vsech vyrobku: zahodi vysledky kolekci vyrobku v cache.
		/// </summary>
		public void RebuildProductSegmentation()
		{
			InvalidateCollections("Product");
		}

		public Task RebuildProductSegmentationAsync()
		{
			return Task.Run(() => RebuildProductSegmentation());
		}

		/// <summary>
		/// Poradi vyrobku podle ceny se pocita z aktualnich cen: zahodi se vysledky kolekci vyrobku
		/// (i razenych podle ceny) v cache; Force tak ucini vzdy, jinak jen neni-li segmentace vypnuta.
		/// </summary>
		public Task GenerateOrderingQByPriceAsync(bool Force)
		{
			if (!Force && ProductSegmentationDisabled)
				return Task.CompletedTask;
			return RebuildProductSegmentationAsync();
		}

		public Task<Property> GetPropertyAsync(int IDProperty)
		{
			return Task.Run(() => GetProperty(IDProperty));
		}
	}
}
