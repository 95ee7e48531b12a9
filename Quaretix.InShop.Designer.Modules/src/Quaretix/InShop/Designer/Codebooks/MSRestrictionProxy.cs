namespace Quaretix.InShop.Designer.Codebooks {

	#region MSRestrictionProxy

	/// <summary>
	/// Jedno omezeni licence (MSRestrictions.RestrictionProxyList): klic funkce (napr. "volumediscount_count"),
	/// nejvyssi povolena hodnota a licence, ktera ji povoluje.
	/// </summary>
	public class MSRestrictionProxy {

		public MSRestrictionProxy(string key, object value, string licence) {
			Key = key;
			Value = value;
			Licence = licence;
		}

		public string Key { get; private set; }

		public object Value { get; private set; }

		public string Licence { get; private set; }
	}

	#endregion
}
