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
	public class BallotDefCollection : BasicCollection
	{
		/// <summary>
		/// Initial constructor
		/// </summary>
		public BallotDefCollection(BusinessCore inpBussinessCore, String inpName) : base(inpBussinessCore, inpName) { }
		/// <summary>
		/// Constructor with owner
		/// </summary>
		public BallotDefCollection(BusinessCore inpBussinessCore, String inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }
		/// <summary>
		/// Strong typed accessor.
		/// </summary>
		public new BallotDef this[Int32 index] { get { return (BallotDef)GetObject(index); } }
		
	}

}
