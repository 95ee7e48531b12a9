namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Jazykove zavisle udaje urovne ve vsech jazycich (kolekce LevelLangAttrs, vlastnik je uroven).
	/// </summary>
	public class LevelLangAttrsCollection : BasicCollection
	{
		public LevelLangAttrsCollection(BusinessCore core, string Name) : base(core, Name) { }

		public LevelLangAttrsCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public LevelLangAttrsCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new LevelLangAttrs this[int index]
		{
			get { return (LevelLangAttrs)base[index]; }
		}

		/// <summary>
		/// Udaje v danem jazyce, jinak null.
		/// </summary>
		public LevelLangAttrs FindValueByLanguage(int IDLanguage)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].IDLanguage == IDLanguage)
					return this[i];
			return null;
		}
	}
}
