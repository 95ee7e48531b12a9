/*
 * Serializable column storage for a session, keyed by IDSession. Created defaults to the local
 * time at which the instance is built, and int.MinValue marks unset IDs.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class SessionAttributes : BaseAttributes
	{
		public int IDSession = int.MinValue;
		public int IDAccount = int.MinValue;
		public DateTime Created = DateTime.Now;
		public string MachineName = string.Empty;
		public int IDNest = int.MinValue;

		public override int GetPrimaryKey() { return IDSession; }

		public override void SetPrimaryKey(int Value) { IDSession = Value; }
	}
}
