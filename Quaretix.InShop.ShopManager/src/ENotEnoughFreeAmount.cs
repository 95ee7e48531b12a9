/*
 * Declares an exception type with no message and no extra data.
 */
using System;

namespace Quaretix.InShop.ShopManager
{
	public class ENotEnoughFreeAmount : Exception
	{
		public ENotEnoughFreeAmount()
		{
		}
	}
}
