using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Vyjimka s kodem chyby (napr. kodem odmitnuti platebni brany); obchod ho pripoji za text
	/// chyby, prelozeny pres uzivatelske texty, ma-li kod svuj text.
	/// </summary>
	public class ExceptionWithCode : Exception
	{
		public string Code { get; private set; }

		public ExceptionWithCode(string Message, string Code) : base(Message)
		{
			this.Code = Code;
		}
	}
}
