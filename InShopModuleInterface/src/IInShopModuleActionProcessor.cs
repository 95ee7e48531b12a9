/*
 * Contract for a handler of named actions. It covers registration, initialization with the module
 * infrastructure, turning an action name plus a parameter table into a result, and listing the
 * supported actions and page identifiers.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
	public interface IInShopModuleActionProcessor
	{
		bool RegisterActionProcessor();
		bool Initialize(InShopModuleInfrastructure infrastructure);
		InShopModuleActionProcessorResult ProcessAction(String actionName, InShopModuleParametersTable parameters);
		List<InShopModuleActionInfo> GetSupportedActions();
		List<InshopModulePageIdentifierInfo> GetSupportedPageIdentifiers();
	}
}
