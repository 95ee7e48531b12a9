/*
 * Describes one action parameter: its name, a description, an untyped default value and whether
 * the parameter is required.
 */
using System;

namespace Quaretix.InShop.Modules
{
	public interface IInShopModuleActionInfoParam
	{

		String ParamName
		{
			get;
			set;
		}

		String ParamDescription
		{
			get;
			set;
		}

		Object DefaultValue
		{
			get;
			set;
		}

		Boolean Required
		{
			get;
			set;
		}

	}
}
