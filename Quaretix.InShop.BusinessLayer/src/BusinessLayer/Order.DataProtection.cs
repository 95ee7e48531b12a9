using System;
using Quaretix.InShop.BusinessLayer.GDPR;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Drzitel osobnich udaju objednavky, jak ho pruvodce ochranou dat zaklada starym objednavkam: novy drzitel a zapis
	/// jen radku objednavky (bez objednanych vyrobku a bez kontroly verze).
	/// </summary>
	public partial class Order
	{
		/// <summary>
		/// Novy drzitel osobnich udaju objednavky; ulozi se pred objednavkou.
		/// </summary>
		public PersonalDataHolder CreateMainPersonalDataHolder()
		{
			PersonalDataHolder holder = new PersonalDataHolder(_BusinessCore);
			holder.HolderType = PersonalDataHolder.HOLDER_ORDER;
			return PersonalDataHolder = holder;
		}

		/// <summary>
		/// Zapise jen atributy objednavky; nactene objednane vyrobky se pri tom neukladaji.
		/// </summary>
		public void SaveAttrsOnly()
		{
			OrderedProductCollection orderedProducts = _OrderedProducts;
			_OrderedProducts = null;
			try
			{
				SaveAttrs(false);
			}
			finally
			{
				_OrderedProducts = orderedProducts;
			}
		}
	}
}
