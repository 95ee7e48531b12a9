using System;

namespace Quaretix.InShop.Designer.Codebooks {

	/// <summary>
	/// Operace odmitnuta, protoze porusuje omezeni licence obchodu (text vyjmenuje porusena omezeni).
	/// </summary>
	public class LicenceBrokenException : Exception {

		public LicenceBrokenException(string message) : base(message) {
		}
	}
}
