using System;
using System.Data;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.GDPR;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Cast jadra pro nastaveni obchodu: zakladni nastaveni GDPR (nacte se jednou, RefreshGDPRBasicSetting ho
	/// nacte znovu), otevreni klice osobnich udaju v databazi a typ ISObjectu podle jmena objektu v konfiguraci.
	/// </summary>
	public partial class BusinessCore
	{
		private GDPRBasicSetting _GDPRBasicSetting = null;

		/// <summary>
		/// Zakladni nastaveni GDPR (sekce GDPRSETTINGS).
		/// </summary>
		public GDPRBasicSetting GDPRBasicSetting
		{
			get
			{
				if (_GDPRBasicSetting == null)
				{
					GDPRBasicSetting setting = new GDPRBasicSetting();
					setting.Load(this);
					_GDPRBasicSetting = setting;
				}
				return _GDPRBasicSetting;
			}
		}

		/// <summary>
		/// Zahodi nactene zakladni nastaveni GDPR; pristi cteni ho nacte z databaze.
		/// </summary>
		public void RefreshGDPRBasicSetting()
		{
			_GDPRBasicSetting = null;
		}

		/// <summary>
		/// Padlo rozhodnuti o udajich porizenych pred zavedenim evidence duvodu (zakladni nastaveni GDPR): s
		/// BothDecisions o objednavkach i o uctech, jinak aspon o jednom z nich.
		/// </summary>
		public bool getWasGDPRLegacyDecided(bool BothDecisions)
		{
			bool orders = GDPRBasicSetting.LegacyOrdersDecision != GDPRBasicSetting.EnumLegacyDecision.DecisionNotMade;
			bool accounts = GDPRBasicSetting.LegacyAccountsDecision != GDPRBasicSetting.EnumLegacyDecision.DecisionNotMade;
			return BothDecisions ? orders && accounts : orders || accounts;
		}

		/// <summary>
		/// Otevre symetricky klic databaze (pro zapis sifrovanych osobnich udaju) desifrovany certifikatem
		/// chranenym heslem; zavre ho CloseKey. Jmena klice a certifikatu jsou identifikatory, heslo literal
		/// (OPEN SYMMETRIC KEY parametr neprijme). Zna-li DBEngine heslo klice osobnich udaju, ma klic otevren sam
		/// (otevreni je pak bez ucinku) a po CloseKey ho dalsim prikazem otevre znovu.
		/// </summary>
		public void OpenKey(string KeyName, string CertificateName, string Password)
		{
			_DBEngine.ExecuteNonQuery(CommandType.Text, "OPEN SYMMETRIC KEY " + QuoteName(KeyName) + " DECRYPTION BY CERTIFICATE " + QuoteName(CertificateName)
				+ " WITH PASSWORD = N'" + (Password ?? string.Empty).Replace("'", "''") + "'");
		}

		public void CloseKey(string KeyName)
		{
			_DBEngine.ExecuteNonQuery(CommandType.Text, "CLOSE SYMMETRIC KEY " + QuoteName(KeyName));
			_DBEngine.PersonalDataKeyClosed();
		}

		private static string QuoteName(string name)
		{
			return "[" + name.Replace("]", "]]") + "]";
		}

		/// <summary>
		/// Typ ISObjectu objektu daneho jmena v konfiguraci (Language, Currency, Country, PriceList, ...): s cislem
		/// typu, je-li zname, jinak bez cisla; jmeno, ktere konfigurace nezna, vyvola ArgumentException.
		/// </summary>
		public ISObjectType GetISObjectTypeByConfigName(string ConfigName)
		{
			ISObjectType known = Array.Find(_ISObjectTypes, t => string.Equals(t.ConfigName, ConfigName, StringComparison.OrdinalIgnoreCase));
			if (known != null)
				return known;
			if (!(_Config.BusinessObjects[ConfigName] is BusinessObjectConfig))
				throw new ArgumentException("Business object " + ConfigName + " is not configured.", "ConfigName");
			return new ISObjectType(int.MinValue, ConfigName);
		}
	}
}
