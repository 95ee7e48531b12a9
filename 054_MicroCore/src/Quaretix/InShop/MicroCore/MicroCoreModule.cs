using System;

namespace Quaretix.InShop.MicroCore
{
	/// <summary>
	/// The core module that owns the MicroCore submodules (BaseModule descendants); each
	/// submodule is created with its owning core module.
	/// </summary>
	public class MicroCoreModule
	{
	}
}
