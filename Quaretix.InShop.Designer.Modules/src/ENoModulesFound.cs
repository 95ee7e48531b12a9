using System;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
  /// Vyvolana, neprojde-li pokus o nalezeni alespon jedneho modulu
	/// </summary>
	public class ENoModulesFound : Exception
	{
		/// <summary>
		/// Carries no message; the caller supplies the user-facing text.
		/// </summary>
		public ENoModulesFound()
		{

		}
	}
}
