using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Opakovane hlasovani tehoz navstevnika (IP adresa a prohlizec) v dobe, kdy jeho hlas jeste plati.
	/// </summary>
	public class EBallotMultiple : Exception
	{
		public EBallotMultiple() : base() { }
		public EBallotMultiple(string Message) : base(Message) { }
	}
}
