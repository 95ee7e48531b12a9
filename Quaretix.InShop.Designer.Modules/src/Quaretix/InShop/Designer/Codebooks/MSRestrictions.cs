using System;
using System.Collections.Generic;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region MSRestrictions

	/// <summary>
	/// Omezeni licence obchodu, jak je Designer drzi pro moduly. Udaje licence (vcetne priznaku dema) vydava
	/// licencni server vyrobce, ktery zde k dispozici neni: licence neni nactena, nejde o demo a funkce,
	/// ktere licenci vyzaduji, nejsou povoleny.
	/// </summary>
	public class MSRestrictions {

		private static readonly MSRestrictions instance = new MSRestrictions();

		/// <summary>
		/// Infrastruktura Designeru, nad kterou se omezeni vyhodnocuji (null, dokud ji nikdo nenastavil).
		/// </summary>
		public DesignerInfrastructure infrastructure;

		private MSRestrictions() {
		}

		public static MSRestrictions Instance {
			get {
				return instance;
			}
		}

		public DesignerInfrastructure Infrastructure {
			get {
				return infrastructure;
			}
			set {
				infrastructure = value;
			}
		}

		/// <summary>
		/// Licence je demoverze (demoverze preskakuje kontroly omezeni); bez nactene licence neplati.
		/// </summary>
		public bool IsDemo {
			get {
				return false;
			}
		}

		/// <summary>
		/// Prihlaseni, se kterym vymena dat (095) overuje licenci obchodu na serveru.
		/// </summary>
		public string ServerUser { get; set; }

		public string ServerPassword { get; set; }

		public string ConfigPath { get; set; }

		public string StoreRoom { get; set; }

		/// <summary>
		/// Omezeni licence jsou nactena (TryLoadData).
		/// </summary>
		public bool Loaded { get; private set; }

		/// <summary>
		/// Omezeni funkci podle licence (klic, nejvyssi povolena hodnota, licence, ktera ji povoluje); bez
		/// nactene licence null.
		/// </summary>
		public List<MSRestrictionProxy> RestrictionProxyList { get; private set; }

		/// <summary>
		/// Nazev licence obchodu; bez nactene licence prazdny.
		/// </summary>
		public string Licence {
			get {
				return string.Empty;
			}
		}

		/// <summary>
		/// Nacte omezeni licence skladu. Vydava je licencni server vyrobce, ktery k dispozici neni, takze
		/// omezeni zustanou nenactena (Loaded false) a kontroly, ktere je vyzaduji, neprojdou.
		/// </summary>
		public void TryLoadData(Quaretix.InShop.DatabaseLayer.DBEngine dbEngine, Quaretix.InShop.Misc.Configuration.ConfigManager configManager) {
			Loaded = false;
			RestrictionProxyList = null;
		}

		/// <summary>
		/// Nacte omezeni licence nad databazi a konfiguraci Designeru (viz TryLoadData(DBEngine, ConfigManager)).
		/// </summary>
		public void TryLoadData() {
			TryLoadData(infrastructure != null ? infrastructure.DbEngine : null, infrastructure != null ? infrastructure.ConfigManager : null);
		}
	}

	#endregion
}
