using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Opsany kod obrazku (captcha) neodpovida.
	/// </summary>
	public class EInvalidCaptcha : Exception
	{
		public EInvalidCaptcha() : base() { }
		public EInvalidCaptcha(string Message) : base(Message) { }
	}
}
