using System;
using System.Collections;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.Discussions
{
	/// <summary>
	/// Akce CheckFormIsSpam, kterou se ptaji formulare diskusi a hodnoceni (parametr FormName) pred ulozenim:
	/// formular je nevyzadana zprava, nese-li nektery jeho text odkaz ve znackach HTML nebo BBCode (&lt;a ...&gt;,
	/// [url]), ktere zadne pole formulare nepotrebuje. Vysledek false s duvodem v Error.
	/// </summary>
	public class FormSpamCheck : IInShopModuleActionProcessor
	{
		private static readonly string[] LinkMarks = new string[] { "<a ", "<a\t", "<a\n", "[url", "[link" };

		public bool RegisterActionProcessor()
		{
			return true;
		}

		public bool Initialize(InShopModuleInfrastructure infrastructure)
		{
			return true;
		}

		public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();
			result.Result = true;
			foreach (DictionaryEntry entry in parameters)
			{
				string text = entry.Value as string;
				if (text == null)
					continue;
				foreach (string mark in LinkMarks)
				{
					if (text.IndexOf(mark, StringComparison.OrdinalIgnoreCase) >= 0)
					{
						result.Result = false;
						result.Error = string.Format("Form {0}: link in the field {1}", parameters["FormName"], entry.Key);
						return result;
					}
				}
			}
			return result;
		}

		public List<InShopModuleActionInfo> GetSupportedActions()
		{
			List<InShopModuleActionInfo> actions = new List<InShopModuleActionInfo>();
			InShopModuleActionInfo action = new InShopModuleActionInfo("CheckFormIsSpam", "Ověří, zda formulář není nevyžádaná zpráva");
			action.ActionParameters.Add(new InShopModuleActionInfoParam("FormName", "Název formuláře", string.Empty, false));
			actions.Add(action);
			return actions;
		}

		public List<InshopModulePageIdentifierInfo> GetSupportedPageIdentifiers()
		{
			return new List<InshopModulePageIdentifierInfo>();
		}
	}
}
