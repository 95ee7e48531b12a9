/*
 * Tag that checks its properties, assigns its parameters and precompiles into an object.
 */
using System;

namespace Quaretix.InShop.Modules
{
	public interface IInShopPrecompilableTag
	{
		void CheckProperties();
		void AssignParams();
		Object Precompile(IBaseShopManager shopManager, InShopModuleParametersTable parameters);
	}
}
