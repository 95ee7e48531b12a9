namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Odkazy (URLReference) objektu, vlastnikem kolekce je jeho ISObject: vsechny (UrlReferences), ostatni
	/// (OtherUrlReferences), chranene (ProtectedUrlReferences) nebo soubory popisu (DescriptionFiles).
	/// </summary>
	public class URLReferenceCollection : BasicCollection
	{
		public URLReferenceCollection(BusinessCore core, string Name) : base(core, Name) { }

		public URLReferenceCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

		public URLReferenceCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new URLReference this[int index]
		{
			get { return (URLReference)base[index]; }
		}

		/// <summary>
		/// Prvni odkaz daneho typu, jinak null.
		/// </summary>
		public URLReference FindFirstUrlReference(URLReference.EnumUrlReferenceType type)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].ReferenceType == (short)type)
					return this[i];
			return null;
		}

		/// <summary>
		/// Odkaz s danym Guid, jinak null (i pro prazdny Guid).
		/// </summary>
		public URLReference FindByGuid(string Guid)
		{
			if (string.IsNullOrEmpty(Guid))
				return null;
			for (int i = 0; i < Count; i++)
				if (string.Compare(this[i].Guid, Guid, true) == 0)
					return this[i];
			return null;
		}

		internal new ISObject Owner
		{
			get { return base.Owner as ISObject; }
		}
	}
}
