using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Discussions
{
	/// <summary>
	/// Ballot collection
	/// </summary>
	public class BallotCollection : BasicCollection
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public BallotCollection(int Count)
		{
			for (int i = 0; i < Count; i++) {
			}
		}
		/// <summary>
		/// Initial constructor
		/// </summary>
		public BallotCollection(BusinessCore inpBussinessCore, String inpName) : base(inpBussinessCore, inpName) { }
		/// <summary>
		/// Constructor with owner
		/// </summary>
		public BallotCollection(BusinessCore inpBussinessCore, String inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }
		/// <summary>
		/// Strong typed accessor.
		/// </summary>
		public new Ballot this[Int32 index] { get { return (Ballot)GetObject(index); } }
		
	}
}
