using System;

namespace Quaretix.InShop.Modules.Discussions
{
	#region EVotingNotAllowed
	/// <summary>
	/// Výjimka je vyvolána, pokud není povoleno hlasování.
	/// </summary>
	public class EVotingNotAllowed : Exception
	{
		/// <summary>
		/// Thrown when voting is not permitted.
		/// </summary>
		public EVotingNotAllowed()
		{
		}
	}
	#endregion

}
