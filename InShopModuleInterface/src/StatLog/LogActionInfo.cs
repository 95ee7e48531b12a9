namespace Quaretix.InShop.Modules.StatLog
{
	/// <summary>
	/// A plain data holder; every field is public and only Remark has a non-default initial value,
	/// so it is never null unless set.
	/// </summary>
	public class LogActionInfo
	{
		/// Id of item (category, product, ...)
		public int IDItem;	
		/// Id of level where item is placed (where action appeared)
		public int IDLevel;
		/// Number of amount
		public double AddedCount;
		/// Result of action (true - OK, false - Fail)
		public bool ActionResult;
		/// addtional parameter
		public int Par1;
		/// addtional parameter
		public int Par2;
		/// addtional parameter
		public int Par3;
		/// Id or name of the customer who has done the action (0 - system, -1 - admin, ...)
		public short Source;
		/// Remark which describes the action
		public string Remark = "";
	}
}
