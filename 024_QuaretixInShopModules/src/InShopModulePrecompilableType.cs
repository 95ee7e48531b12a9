using System;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// These values are flags and combine. For example, Processable | NeedToRender gives 0x03, and
	/// NotPrecompilable (0) means no bit is set.
	/// </summary>
	[Flags()]
	public enum InShopModulePrecompilableType
	{
		NotPrecompilable = 0,
		Processable = 0x01,
		NeedToRender = 0x02,
		ProcessableConditionally = 0x04
	}
}
