using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Doplnek vypisu vyrobku o stavy skladu zmenene po nacteni vypisu.
	/// </summary>
	public class StoreStatePatchCollection : PatchCollection
	{
		public StoreStatePatchCollection(BasicCollection parent, Type patchType, string name, LoadingModeEnum loadingMode)
			: base(parent, patchType, name, loadingMode)
		{
		}
	}
}
