using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// PSC neodpovida zemi adresy.
	/// </summary>
	public class ENotValidZipForCountry : Exception
	{
		public ENotValidZipForCountry() : base() { }
		public ENotValidZipForCountry(string Message) : base(Message) { }
	}
}
