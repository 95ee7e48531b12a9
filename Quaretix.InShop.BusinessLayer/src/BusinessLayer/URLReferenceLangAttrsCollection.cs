namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Jazykove zavisle udaje odkazu ve vsech jazycich (kolekce URLReferenceLangAttrs, vlastnik je odkaz).
	/// </summary>
	public class URLReferenceLangAttrsCollection : BasicCollection
	{
		public URLReferenceLangAttrsCollection(BusinessCore core, string Name) : base(core, Name) { }

		public URLReferenceLangAttrsCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public URLReferenceLangAttrsCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new URLReferenceLangAttrs this[int index]
		{
			get { return (URLReferenceLangAttrs)base[index]; }
		}

		/// <summary>
		/// Udaje v danem jazyce, jinak null.
		/// </summary>
		public URLReferenceLangAttrs FindAttrsByLang(Language language)
		{
			if (language != null)
				for (int i = 0; i < Count; i++)
					if (this[i].IDLanguage == language.IDLanguage)
						return this[i];
			return null;
		}
	}
}
