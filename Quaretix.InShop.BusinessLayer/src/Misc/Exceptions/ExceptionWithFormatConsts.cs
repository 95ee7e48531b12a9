using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Vyjimka s hodnotami pro text chyby: text navstevnikovi (podle jmena typu vyjimky) ma na
	/// mistech {0}, {1}, ... hodnoty FormatConsts.
	/// </summary>
	public class ExceptionWithFormatConsts : Exception
	{
		public object[] FormatConsts { get; private set; }

		public ExceptionWithFormatConsts(string Message, params object[] FormatConsts) : base(Message)
		{
			this.FormatConsts = FormatConsts ?? new object[0];
		}
	}
}
