using System;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Pravidla ukladani jednoho typu objektu (BusinessCore.GetSaveRules). Pravidla pracuji s vlastnostmi
	/// vyrobku mapovanymi na sloupce jeho tabulky, nepotrebuji tedy jazykove texty, zarazeni do urovni ani
	/// parametry vyrobku (DependsOn*).
	/// </summary>
	public class SaveRulesList : List<SaveRule>
	{
		public bool DependsOnLangAttrs
		{
			get { return false; }
		}

		public bool DependsOnInlevels
		{
			get { return false; }
		}

		public bool DependsOnParams
		{
			get { return false; }
		}

		/// <summary>
		/// Pouzije vsechna pravidla v poradi na vyrobek v pameti.
		/// </summary>
		public void ApplyOn(Product product)
		{
			foreach (SaveRule rule in this)
				rule.ApplyOn(product);
		}
	}
}
