/*
 * Keeps one TemplateTagCounter per template name, keyed case-insensitively by lower-casing. Add
 * creates a counter the first time a name appears and records a call; AddTime only adds duration
 * to an existing counter and ignores unknown names.
 */
using System.Collections.Generic;

namespace Quaretix.InShop.ShopManager
{
	class TemplateTagCounters : Dictionary<string, TemplateTagCounter>
	{
		public void Add(string templateName, TemplateTagCounterArgs args)
		{
			TemplateTagCounter counter = null;
			string key = templateName.ToLower();
			if (ContainsKey(key))
				counter = this[key];
			else
			{
				counter = new TemplateTagCounter(templateName);
				Add(key, counter);
			}

			counter.Add(args);
		}

		public void AddTime(string templateName, TemplateTagCounterArgs args)
		{
			TemplateTagCounter counter = null;
			string key = templateName.ToLower();
			if (ContainsKey(key))
				counter = this[key];
			else
			{
				return;
			}

			if (counter != null)
				counter.AddTime(args);
		}
	}
}
