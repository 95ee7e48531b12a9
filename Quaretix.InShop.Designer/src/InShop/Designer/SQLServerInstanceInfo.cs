namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Instance SQL serveru nalezena pruvodcem (sit, registry): FullName je nazev pro pripojeni (Data Source).
	/// </summary>
	public class SQLServerInstanceInfo
	{
		public string FullName = string.Empty;
		public string ServerName = string.Empty;
		public string InstanceName = string.Empty;
		/// <summary>
		/// Verze serveru; prazdna, neni-li znama.
		/// </summary>
		public string Version = string.Empty;
		public bool IsLocal;
	}
}
