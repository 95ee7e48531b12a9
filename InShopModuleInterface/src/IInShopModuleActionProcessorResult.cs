/*
 * Outcome of processing an action: a success flag, a page identifier, whether a redirect happened
 * and to which URL, and the next action.
 */
using System;

namespace Quaretix.InShop.Modules
{
	public interface IInShopModuleActionProcessorResult
	{
		Boolean Result
		{
			get;
			set;
		}

		String PageIdentifier
		{
			get;
			set;
		}

		Boolean Redirected
		{
			get;
			set;
		}

		String RedirectUrl
		{
			get;
			set;
		}

		InShopNextAction NextAction
		{
			get;
			set;
		}
	}
}
