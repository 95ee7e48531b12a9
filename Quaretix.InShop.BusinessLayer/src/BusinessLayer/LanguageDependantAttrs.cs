using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Jazykove zavisle udaje objektu s ISObjectem (ISObjectBase.LanguageDependant); nove pridane se ulozi
	/// s objektem, az je znam klic jeho ISObjectu.
	/// </summary>
	public class LanguageDependantAttrs
	{
		private BusinessCore _BusinessCore;
		private List<LanguageAttrs> _NewAttrs = new List<LanguageAttrs>();

		public LanguageDependantAttrs(BusinessCore inBusinessCore)
		{
			_BusinessCore = inBusinessCore;
		}

		/// <summary>
		/// Nove udaje objektu pro dany jazyk.
		/// </summary>
		public LanguageAttrs AddNewLanguageAttrs(Language language)
		{
			LanguageAttrs attrs = new LanguageAttrs(_BusinessCore);
			attrs.IDLanguage = language.IDLanguage;
			_NewAttrs.Add(attrs);
			return attrs;
		}

		internal void Save(int IDISObject, bool CheckVersion)
		{
			foreach (LanguageAttrs attrs in _NewAttrs)
			{
				attrs.IDISObject = IDISObject;
				attrs.Save(CheckVersion);
			}
			_NewAttrs.Clear();
		}
	}
}
