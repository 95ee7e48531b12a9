/*
 * Action processor extended with a description, an enabled check and its own event-processor
 * registration.
 */
using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
	public interface IInshopEventProcessor : IInShopModuleActionProcessor
	{		
		String GetDescription();
		Boolean IsEnabled();
		Boolean RegisterEventProcessor();
	}
}
