using System;
using System.Data;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Stav zabezpeceni osobnich udaju (tabulka EncryptionStatus, radek 1), podle ktereho Designer nabizi pruvodce ochranou
	/// dat: data sifrovana, sifrovani dokonceno, otisky hesel stazene ze serveru obchodu. Chybejici radek znamena "ne".
	/// </summary>
	public partial class BusinessCore
	{
		/// <summary>
		/// Symetricky klic osobnich udaju (OpenKey("PersonalDataKey", "PersonalDataCert", PersonalDataKeyPassword)), kterym
		/// jsou sifrovane sloupce [sloupec]_Enc osobnich udaju (PERSONALDATA).
		/// </summary>
		internal const string PERSONAL_DATA_KEY = "PersonalDataKey";

		public bool IsDataEncrypted
		{
			get { return readEncryptionStatusFlag("bitDataEncrypted"); }
		}

		public bool GetIsDataEncryptionFinished()
		{
			return readEncryptionStatusFlag("bitEncryptionFinished");
		}

		public bool GetPasswordHashesDownloaded()
		{
			return readEncryptionStatusFlag("bitPasswordHashesDownloaded");
		}

		private bool readEncryptionStatusFlag(string column)
		{
			object value = _DBEngine.ExecuteScalar(CommandType.Text, "SELECT " + column + " FROM EncryptionStatus WHERE intID = 1");
			return value != null && !(value is DBNull) && Convert.ToBoolean(value);
		}
	}
}
