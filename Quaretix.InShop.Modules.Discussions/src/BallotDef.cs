/*
 * BallotDef is an ISObjectBase object that stores ballot settings: type, auxiliary type, name,
 * levels, voice expiry, a check-source flag, a period in minutes and an average mask. Its
 * attributes live in a BallotDefAttributes instance. Getters call CheckAttributes with the
 * property name first, and setters pass the field by reference to SetAttrribute and store the
 * result. The constructors that do not take a primary key or ObjectData pass the ISOT constant to
 * the base as the object type.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Discussions
{
	/// <summary>
	/// Business Object BallotDef.
	/// </summary>
	public class BallotDef : ISObjectBase
	{
		//**************** Internal values
		public const Int32 ISOT = 6001;

		private BallotDefAttributes _Attributes = new BallotDefAttributes();
		protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes { get { return this._Attributes; } }
		/// <summary>
		/// Builds a fresh attribute set only when the field is null, so loaded values are kept.
		/// </summary>
		protected override void CreateAttributes() { if (this._Attributes == null) this._Attributes = new BallotDefAttributes(); }
		private BallotDefCollection _BallotDefCollection = null;

		//*************** Attributes

		public Int32 IDBallotDefinition { get { return this._Attributes.IDBallotDefinition; } }
		public Int32 BallotType { get { this.CheckAttributes("BallotType"); return this._Attributes.BallotType; } set { this._Attributes.BallotType = base.SetAttrribute(ref this._Attributes.BallotType, value); } }
		public Int32 BallotTypeAuxiliary { get { this.CheckAttributes("BallotTypeAuxiliary"); return this._Attributes.BallotTypeAuxiliary; } set { this._Attributes.BallotTypeAuxiliary = base.SetAttrribute(ref this._Attributes.BallotTypeAuxiliary, value); } }
		public String BallotName { get { this.CheckAttributes("BallotName"); return this._Attributes.BallotName; } set { this._Attributes.BallotName = base.SetAttrribute(ref this._Attributes.BallotName, value); } }
		public Int32 BallotLevels { get { this.CheckAttributes("BallotLevels"); return this._Attributes.BallotLevels; } set { this._Attributes.BallotLevels = base.SetAttrribute(ref this._Attributes.BallotLevels, value); } }
		public Int32 VoiceExpires { get { this.CheckAttributes("VoiceExpires"); return this._Attributes.VoiceExpires; } set { this._Attributes.VoiceExpires = base.SetAttrribute(ref this._Attributes.VoiceExpires, value); } }
		public Boolean AllowCheckSource { get { this.CheckAttributes("AllowCheckSource"); return this._Attributes.AllowCheckSource; } set { this._Attributes.AllowCheckSource = base.SetAttrribute(ref this._Attributes.AllowCheckSource, value); } }
		public Int32 BallotPeriodMinutes { get { this.CheckAttributes("BallotPeriodMinutes"); return this._Attributes.BallotPeriodMinutes; } set { this._Attributes.BallotPeriodMinutes = base.SetAttrribute(ref this._Attributes.BallotPeriodMinutes, value); } }
		/// <summary>
		/// The unset value is double.NaN rather than Int32.MinValue, so test it with double.IsNaN,
		/// because NaN never equals itself.
		/// </summary>
		public double AverageMask { get { this.CheckAttributes("AverageMask"); return this._Attributes.AverageMask; } set { this._Attributes.AverageMask = base.SetAttrribute(ref this._Attributes.AverageMask, value); } }

		//******************** Properties
		public BallotDefCollection BallotDefCollection { get { return this._BallotDefCollection; } }

		/// <summary>
		/// Only forwards to the base save with the same flag.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			base.SaveAttrs(CheckVersion);
		}

		/// <summary>
		/// Constructor for existing ballotdefinition.
		/// </summary>
		/// <param name="inBusinessCore">Valid BusinessCore.</param>
		/// <param name="PrimaryKey">Primary key of existing ballot definition.</param>
		public BallotDef(BusinessCore inBusinessCore, Int32 PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
		/// <summary>
		/// Passes the data and property name straight to the base.
		/// </summary>
		public BallotDef(BusinessCore inBusinessCore, ObjectData Data, String Property) : base(inBusinessCore, Data, Property) { }
		/// <summary>
		/// For a new definition, only ISOT and the core go to the base.
		/// </summary>
		public BallotDef(BusinessCore inBusinessCore) : base(ISOT, inBusinessCore) { }

		/// <summary>
		/// Passes ISOT together with the external ID, NestID and missing-item flag to the base; how
		/// a missing item is reported is left to the base.
		/// </summary>
		public BallotDef(BusinessCore inBusinessCore, String inExternalID, Int32 NestID, Boolean InvokeErrorOnMissing) : base(ISOT, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) { }
		
	}
}
