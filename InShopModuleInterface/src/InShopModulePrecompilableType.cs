/*
 * Bit flags for how a tag can be precompiled; values combine, for example Processable|NeedToRender
 * is 3.
 */
using System;

namespace Quaretix.InShop.Modules
{
	[Flags()]
	public enum InShopModulePrecompilableType
	{
		/// <summary>
		/// Zero, as are its aliases below: compare with ==, since HasFlag or a mask test against
		/// zero always succeeds.
		/// </summary>
		NotPrecompilable = 0,
		Processable = 0x01,
		NeedToRender = 0x02,
		ProcessableConditionally = 0x04,
		// names and flags of the later module contract
		None = NotPrecompilable,
		NoPrecompilable = NotPrecompilable,
		Uncompilable = NotPrecompilable,
		Predefined = 0x08,
		Fragment = 0x10,
		SubPage = 0x20,
		Text = 0x40,
		CacheablePrecompilable = 0x80
	}
}
