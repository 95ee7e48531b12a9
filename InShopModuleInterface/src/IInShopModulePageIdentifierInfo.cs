/*
 * Describes a page identifier that a module offers: its name, a description and whether it is the
 * default one.
 */
using System;

namespace Quaretix.InShop.Modules
{
	public interface IInShopModulePageIdentifierInfo
	{
		String PageIdentName
		{
			get;
			set;
		}

		String PageIdentDescription
		{
			get;
			set;
		}

		Boolean IsDefault
		{
			get;
			set;
		}
	}
}
