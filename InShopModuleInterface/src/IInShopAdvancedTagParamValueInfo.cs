/*
 * Assembly-internal value entry that pairs an untyped default value with an integer profile ID.
 */
using System;

namespace Quaretix.InShop.Modules
{
	interface IInShopAdvancedTagParamValueInfo
	{			
		Object DefaultValue
		{
			get;
			set;
		}

		Int32 ProfileID
		{
			get;
			set;
		}

	}
}
