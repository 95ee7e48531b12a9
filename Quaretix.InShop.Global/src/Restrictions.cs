using System;
using System.Collections.Generic;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Global
{
	/// <summary>
	/// Omezeni licence obchodu nactena pro beh obchodu (RestrictionManager, 029): tabulka omezeni podle
	/// klice, demo rezim a nazev verze licence. Omezeni urcuje licence obchodu vydana licencnim serverem
	/// vyrobce; ta zde k dispozici neni, nacteni tedy konci vyjimkou ERestrictionsNotAvailable (hlasi ji
	/// udalost OnLoadDataFromDBException), tabulka zustava prazdna a obchod se ridi tim, co jeho kod dela
	/// bez licence.
	/// </summary>
	public static class Restrictions
	{
		public delegate void ExceptionHandler(Exception ex);

		public static event ExceptionHandler OnLoadDataFromDBException;

		public static event ExceptionHandler OnReadItemFromDBException;

		private static Dictionary<string, RestrictionValue> _Table = new Dictionary<string, RestrictionValue>(StringComparer.OrdinalIgnoreCase);

		public static Dictionary<string, RestrictionValue> Table
		{
			get { return _Table; }
		}

		public static bool Loaded { get; private set; }

		public static bool IsDemo { get; private set; }

		public static string VersionName { get; private set; }

		public static void LoadData(DBEngine dbEngine)
		{
			try
			{
				throw new ERestrictionsNotAvailable();
			}
			catch (Exception ex)
			{
				if (OnLoadDataFromDBException != null)
					OnLoadDataFromDBException(ex);
				else
					throw;
			}
		}

		/// <summary>
		/// Zapomene nactena omezeni; dalsi LoadData je nacte znovu.
		/// </summary>
		public static void CleanRestrictions()
		{
			_Table = new Dictionary<string, RestrictionValue>(StringComparer.OrdinalIgnoreCase);
			Loaded = false;
		}

		/// <summary>
		/// Omezeni tabulky pro webovou sluzbu obchodu.
		/// </summary>
		public static List<RestrictionProxy> ExportTable()
		{
			List<RestrictionProxy> result = new List<RestrictionProxy>();
			foreach (KeyValuePair<string, RestrictionValue> item in _Table)
			{
				RestrictionProxy proxy = new RestrictionProxy();
				proxy.Key = item.Key;
				proxy.Value = item.Value == null || item.Value.Value == null ? string.Empty : item.Value.Value.ToString();
				proxy.Version = item.Value == null ? null : item.Value.Version;
				result.Add(proxy);
			}
			return result;
		}
	}
}
