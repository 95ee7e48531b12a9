using System;
using System.Reflection;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Texty objektu v jazycich obchodu (udaje s IDLanguage, napr. LevelLangAttrs): zjisteni, zda texty v jazyce
	/// existuji, a jejich zkopirovani z vychoziho jazyka.
	/// </summary>
	public abstract partial class BaseBusinessObject
	{
		/// <summary>
		/// Udaje objektu v jazycich (polozky s vlastnosti IDLanguage); objekt bez jazykovych textu null.
		/// </summary>
		protected virtual BasicCollection LangTexts
		{
			get { return null; }
		}

		/// <summary>
		/// Nove udaje objektu v danem jazyce (objekty s LangTexts).
		/// </summary>
		protected virtual BaseBusinessObject AddLangTexts(Language language)
		{
			return null;
		}

		/// <summary>
		/// Objekt ma v danem jazyce udaje s nejakym neprazdnym textem.
		/// </summary>
		public bool ExistLangTexts(Language language)
		{
			BaseBusinessObject texts = language != null ? FindLangTexts(language.IDLanguage) : null;
			if (texts == null)
				return false;
			texts.CheckAttributes();
			foreach (MappedColumn col in texts.ObjectConfig.MappedColumns)
			{
				FieldInfo fi = texts.GetField(col);
				if (fi.FieldType == typeof(string) && !string.IsNullOrEmpty((string)fi.GetValue(texts.Attributes)))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Zkopiruje texty vychoziho jazyka obchodu do udaju v danem jazyce (chybi-li, pridaji se); bez udaju ve
		/// vychozim jazyce se nic nemeni.
		/// </summary>
		public void CopyLangTexts(Language language)
		{
			int defaultLanguage = _BusinessCore.GetDefaultLanguageID();
			if (language == null || language.IDLanguage == defaultLanguage)
				return;
			BaseBusinessObject source = FindLangTexts(defaultLanguage);
			if (source == null)
				return;
			BaseBusinessObject target = FindLangTexts(language.IDLanguage) ?? AddLangTexts(language);
			if (target != null)
				source.CopyAttributesTo(target, new string[] { "IDLanguage" });
		}

		private BaseBusinessObject FindLangTexts(int IDLanguage)
		{
			BasicCollection texts = LangTexts;
			if (texts == null)
				return null;
			for (int i = 0; i < texts.Count; i++)
				if (Convert.ToInt32(texts[i].GetValue("IDLanguage")) == IDLanguage)
					return texts[i];
			return null;
		}
	}
}
