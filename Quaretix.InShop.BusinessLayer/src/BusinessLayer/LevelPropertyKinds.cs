using System;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Poradi druhu vlastnosti (EnumPropertyKind), ktere se u vyrobku urovne zobrazuji v katalogu;
	/// drzi ho atribut urovne (cisla druhu oddelena strednikem), ulozi se s urovni.
	/// </summary>
	public class LevelPropertyKinds
	{
		private Level _Level;

		public LevelPropertyKinds(Level level)
		{
			_Level = level;
		}

		public int Count
		{
			get { return KindsToArray().Length; }
		}

		/// <summary>
		/// Druhy v ulozenem poradi.
		/// </summary>
		public short[] KindsToArray()
		{
			List<short> kinds = new List<short>();
			foreach (string kind in _Level.PropertyKindsValue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				kinds.Add(Convert.ToInt16(kind));
			return kinds.ToArray();
		}

		/// <summary>
		/// Nahradi druhy danymi (v danem poradi).
		/// </summary>
		public void UpdateByArray(short[] kinds)
		{
			_Level.PropertyKindsValue = string.Join(";", Array.ConvertAll(kinds, k => k.ToString()));
		}
	}
}
