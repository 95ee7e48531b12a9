using System;

namespace Quaretix.InShop.BusinessLayer
{
	public abstract partial class ISObjectBase
	{
		/// <summary>
		/// Pristi ulozeni objektu neoznaci jeho ISObject casem zmeny (zmena se pak neposila do obchodu), napr.
		/// pri hromadnem prirazeni duvodu zpracovani osobnich udaju.
		/// </summary>
		public void DisableChangeMark()
		{
			ISObject.ChangeMarkDisabled = true;
		}
	}

	public partial class ISObject
	{
		/// <summary>
		/// Ulozeni nemeni cas zmeny (ChangedOn); plati pro jedno ulozeni.
		/// </summary>
		internal bool ChangeMarkDisabled { get; set; }
	}
}
