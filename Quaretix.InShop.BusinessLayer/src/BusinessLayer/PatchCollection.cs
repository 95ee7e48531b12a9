using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Doplnek vypisu (kolekce): zmeny objektu vypisu v case mezi prvnim a poslednim zneplatnenim, ktere
	/// data vypisu z cache jeste neobsahuji. Pripojuje se k vypisu pres BasicCollection.AddPatchCollection;
	/// vypis s daty starsimi nez posledni zneplatneni se nacte znovu.
	/// </summary>
	public class PatchCollection
	{
		/// <summary>
		/// Kdy se doplnek nacita.
		/// </summary>
		public enum LoadingModeEnum
		{
			/// <summary>se ctenim vypisu, ke kteremu patri</summary>
			loadOnParentGetCollection,
			/// <summary>az pri prvnim pristupu k nemu</summary>
			loadOnDemand
		}

		public PatchCollection(BasicCollection parent, Type patchType, string name, LoadingModeEnum loadingMode)
		{
			Parent = parent;
			PatchType = patchType;
			Name = name;
			LoadingMode = loadingMode;
			RemovingEnabled = true;
		}

		public BasicCollection Parent { get; private set; }

		public Type PatchType { get; private set; }

		public string Name { get; private set; }

		public LoadingModeEnum LoadingMode { get; private set; }

		public DateTime FirstInvalidationTime { get; set; }

		public DateTime LastInvalidationTime { get; set; }

		/// <summary>
		/// Doplnek smi z vypisu odebrat polozky, ktere uz podminkam nevyhovuji (jinak vypis drzi delku
		/// i strankovani).
		/// </summary>
		public bool RemovingEnabled { get; set; }
	}
}
