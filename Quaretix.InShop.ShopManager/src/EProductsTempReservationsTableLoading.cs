/*
 * Declares an exception type that can be raised bare or with a message passed to the base
 * Exception.
 */
using System;

namespace Quaretix.InShop.ShopManager
{
	public class EProductsTempReservationsTableLoading : Exception
	{
		public EProductsTempReservationsTableLoading()
		{
		}
		public EProductsTempReservationsTableLoading(string message) : base(message)
		{
		}
	}
}
