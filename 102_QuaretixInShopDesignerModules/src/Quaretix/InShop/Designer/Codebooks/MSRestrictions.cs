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
		/// Udaje licence jsou nactene (TryLoadData).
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
		/// Pokusi se nacist udaje licence. Vydava je jen licencni server vyrobce, ktery zde neni: licence
		/// zustane nenactena.
		/// </summary>
		public void TryLoadData() {
			Loaded = false;
			RestrictionProxyList = null;
		}
	}

	#endregion
}
