using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Formular vyhodnocen jako nevyzadana zprava (spam); zprava nese duvod.
	/// </summary>
	public class ESpamForm : Exception
	{
		public ESpamForm() : base() { }
		public ESpamForm(string Message) : base(Message) { }
	}
}
