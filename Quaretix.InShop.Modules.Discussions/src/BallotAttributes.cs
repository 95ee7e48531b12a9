/*
 * Plain field store behind Ballot, where every Int32 starts at Int32.MinValue as the unset marker.
 * The constructor then zeroes the counters, and the primary key maps to IDBallot.
 */
using System;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.Discussions
{
	/// <summary>
	/// Description of BallotAttributes.
	/// </summary>
	internal class BallotAttributes : Quaretix.InShop.MicroCore.BaseAttributes
	{
		public Int32 IDBallot = Int32.MinValue;

		public Int32 IDBallotDefinition = Int32.MinValue;

		public Int32 IDISObject = Int32.MinValue;

		public Int32 IDISObjectType = Int32.MinValue;

		public Int32 Voices = Int32.MinValue;

		public Int32 Suma = Int32.MinValue;

		public Int32 Mark1 = Int32.MinValue;

		public Int32 Mark2 = Int32.MinValue;

		public Int32 Mark3 = Int32.MinValue;

		public Int32 Mark4 = Int32.MinValue;

		public Int32 Mark5 = Int32.MinValue;

		public Int32 Mark6 = Int32.MinValue;

		public Int32 Mark7 = Int32.MinValue;

		public Int32 Mark8 = Int32.MinValue;

		public Int32 Mark9 = Int32.MinValue;

		public Int32 Mark10 = Int32.MinValue;

		/// <summary>
		/// Field initializers run before this body, so a new instance has zeroed Voices, Suma and
		/// marks, while the three keys and IDISObjectType stay at Int32.MinValue.
		/// </summary>
		public BallotAttributes()
		{
			this.Mark1 = this.Mark2 = this.Mark3 = this.Mark4 = this.Mark5 = 0;
			this.Mark6 = this.Mark7 = this.Mark8 = this.Mark9 = this.Mark10 = 0;
			this.Voices = 0;
			this.Suma = 0;
		}
		public override Int32 GetPrimaryKey()
		{
			return this.IDBallot;
		}
		public override void SetPrimaryKey(Int32 Value)
		{
			this.IDBallot = Value;
		}

	}
}
