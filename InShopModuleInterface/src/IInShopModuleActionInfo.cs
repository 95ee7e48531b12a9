/*
 * Describes an action a module supports: its name, a description and the list of parameters it
 * takes.
 */
using System;
using System.Collections.Generic;


namespace Quaretix.InShop.Modules
{
	public interface IInShopModuleActionInfo
	{
		String ActionName
		{
			get;
			set;
		}

		String ActionDescription
		{
			get;
			set;
		}


		List<InShopModuleActionInfoParam> ActionParameters
		{
			get;
			set;
		}
	}
}
