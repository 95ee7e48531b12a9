/*
 * Field store behind BallotDef that extends ISObjectBaseAttributes, with IDBallotDefinition as the
 * primary key. Integer fields start at Int32.MinValue, the name at String.Empty, the flag at false
 * and AverageMask at double.NaN.
 */
using System;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.Discussions
{
	/// <summary>
	/// Description of BallotDefAttributes.
	/// </summary>
	internal class BallotDefAttributes : Quaretix.InShop.MicroCore.ISObjectBaseAttributes
	{
		public override Int32 GetPrimaryKey()
		{
			return this.IDBallotDefinition;
		}
		public override void SetPrimaryKey(Int32 Value)
		{
			this.IDBallotDefinition = Value;
		}
		public Int32 IDBallotDefinition = Int32.MinValue;
		public Int32 BallotType = Int32.MinValue;
		public Int32 BallotTypeAuxiliary = Int32.MinValue;
		public String BallotName = String.Empty;
		public Int32 BallotLevels = Int32.MinValue;
		public Int32 VoiceExpires = Int32.MinValue;
		public Boolean AllowCheckSource = false;
		public Int32 BallotPeriodMinutes = Int32.MinValue;
		public double AverageMask = double.NaN;
	}
}
