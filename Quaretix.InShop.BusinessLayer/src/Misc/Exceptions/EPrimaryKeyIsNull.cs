using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Data, ze kterych se ma objekt vytvorit, nenesou jeho primarni klic.
	/// </summary>
	public class EPrimaryKeyIsNull : EdbItmNotExists
	{
		public EPrimaryKeyIsNull() : base() { }
		public EPrimaryKeyIsNull(string Message) : base(Message) { }
	}
}
