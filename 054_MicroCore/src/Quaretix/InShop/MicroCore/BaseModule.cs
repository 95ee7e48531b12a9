using System;

namespace Quaretix.InShop.MicroCore
{
	/// <summary>
	/// Base of the MicroCore submodules; keeps the core module the submodule belongs to.
	/// </summary>
	public class BaseModule
	{
		protected MicroCoreModule _MicroCoreModule;

		public BaseModule(MicroCoreModule inMicroCoreModule)
		{
			_MicroCoreModule = inMicroCoreModule;
		}
	}
}
