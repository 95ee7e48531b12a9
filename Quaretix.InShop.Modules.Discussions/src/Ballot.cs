/*
 * Ballot holds a set of integer counters (Voices, Suma and Mark1 to Mark10) and links them to a
 * ballot definition and to another object through integer keys. Each attribute getter calls
 * CheckAttributes with the property name and then reads a BallotAttributes field. Each setter
 * passes that field by reference to SetAttrribute and stores the result back in it. The BallotDef
 * and ISObject properties cache an object next to its key field, so assigning either object also
 * rewrites the key. Instances are built from a primary key, from another object's foreign key, or
 * from ObjectData.
 */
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
	/// Business Object Ballot.
	/// </summary>
	public class Ballot : BaseBusinessObject
	{
		//**************** Internal values

		protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes { get { return this._Attributes; } }
		/// <summary>
		/// Builds a new attribute set only when the field is null, so values already held are kept.
		/// </summary>
		protected override void CreateAttributes() { if (this._Attributes == null) this._Attributes = new BallotAttributes(); }
		private BallotAttributes _Attributes = new BallotAttributes();

		//*************** Attributes

		public Int32 IDBallot { get { return this._Attributes.IDBallot; } }
		/// <summary>
		/// There is no setter here; the key changes when the BallotDef setter writes this field by
		/// reference.
		/// </summary>
		public Int32 IDBallotDefinition { get { this.CheckAttributes("IDBallotDefinition"); return this._Attributes.IDBallotDefinition; } }
		/// <summary>
		/// Also read-only; assigning ISObject updates it.
		/// </summary>
		public Int32 IDISObject { get { this.CheckAttributes("IDISObject"); return this._Attributes.IDISObject; } }
		public Int32 IDISObjectType { get { this.CheckAttributes("IDISObjectType"); return this._Attributes.IDISObjectType; } set { this._Attributes.IDISObjectType = base.SetAttrribute(ref this._Attributes.IDISObjectType, value); } }
		public Int32 Voices { get { this.CheckAttributes("Voices"); return this._Attributes.Voices; } set { this._Attributes.Voices = base.SetAttrribute(ref this._Attributes.Voices, value); } }
		public Int32 Suma { get { this.CheckAttributes("Suma"); return this._Attributes.Suma; } set { this._Attributes.Suma = base.SetAttrribute(ref this._Attributes.Suma, value); } }
		public Int32 Mark1 { get { this.CheckAttributes("Mark1"); return this._Attributes.Mark1; } set { this._Attributes.Mark1 = base.SetAttrribute(ref this._Attributes.Mark1, value); } }
		public Int32 Mark2 { get { this.CheckAttributes("Mark2"); return this._Attributes.Mark2; } set { this._Attributes.Mark2 = base.SetAttrribute(ref this._Attributes.Mark2, value); } }
		public Int32 Mark3 { get { this.CheckAttributes("Mark3"); return this._Attributes.Mark3; } set { this._Attributes.Mark3 = base.SetAttrribute(ref this._Attributes.Mark3, value); } }
		public Int32 Mark4 { get { this.CheckAttributes("Mark4"); return this._Attributes.Mark4; } set { this._Attributes.Mark4 = base.SetAttrribute(ref this._Attributes.Mark4, value); } }
		public Int32 Mark5 { get { this.CheckAttributes("Mark5"); return this._Attributes.Mark5; } set { this._Attributes.Mark5 = base.SetAttrribute(ref this._Attributes.Mark5, value); } }
		public Int32 Mark6 { get { this.CheckAttributes("Mark6"); return this._Attributes.Mark6; } set { this._Attributes.Mark6 = base.SetAttrribute(ref this._Attributes.Mark6, value); } }
		public Int32 Mark7 { get { this.CheckAttributes("Mark7"); return this._Attributes.Mark7; } set { this._Attributes.Mark7 = base.SetAttrribute(ref this._Attributes.Mark7, value); } }
		public Int32 Mark8 { get { this.CheckAttributes("Mark8"); return this._Attributes.Mark8; } set { this._Attributes.Mark8 = base.SetAttrribute(ref this._Attributes.Mark8, value); } }
		public Int32 Mark9 { get { this.CheckAttributes("Mark9"); return this._Attributes.Mark9; } set { this._Attributes.Mark9 = base.SetAttrribute(ref this._Attributes.Mark9, value); } }
		public Int32 Mark10 { get { this.CheckAttributes("Mark10"); return this._Attributes.Mark10; } set { this._Attributes.Mark10 = base.SetAttrribute(ref this._Attributes.Mark10, value); } }

		//******************** Properties
		private BallotDef _BallotDef = null;
		/// <summary>
		/// The getter hands the cached object and the current key to GetPropertyValue and keeps
		/// whatever comes back as the new cache. The setter passes the new object's PrimaryKey, or
		/// Int32.MinValue when it is null, which is the value the attribute fields start with when
		/// unset.
		/// </summary>
		public BallotDef BallotDef { get { return this._BallotDef = (BallotDef)base.GetPropertyValue("IDBallotDefinition", this._BallotDef, IDBallotDefinition); } set { this._BallotDef = (BallotDef)base.SetProperty(this._BallotDef, value, ref this._Attributes.IDBallotDefinition, (value != null) ? value.PrimaryKey : Int32.MinValue); } }

		private ISObject _ISObject = null;
		/// <summary>
		/// Uses the same caching and key-sync pattern as BallotDef, keyed by IDISObject.
		/// </summary>
		public ISObject ISObject { get { return this._ISObject = (ISObject)base.GetPropertyValue("ISObject", this._ISObject, IDISObject); } set { this._ISObject = (ISObject)base.SetProperty(this._ISObject, value, ref this._Attributes.IDISObject, (value != null) ? value.PrimaryKey : Int32.MinValue); } }

		private BallotCollection _BallotCollection = null;
		public BallotCollection BallotCollection { get { return this._BallotCollection; } }

		/// <summary>
		/// Only forwards to the base save with the same version-check flag.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			base.SaveAttrs(CheckVersion);
		}

		/// <summary>
		/// Constructor for existing ballot.
		/// </summary>
		/// <param name="inBusinessCore">Valid BusinessCore.</param>
		/// <param name="PrimaryKey">Primary key of existing ballot.</param>
		public Ballot(BusinessCore inBusinessCore, Int32 PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
		/// <summary>
		/// Constructor for ballot of given object.
		/// </summary>
		/// <param name="inBusinessCore">Valid BusinessCore.</param>
		/// <param name="inISObject">Object the ballot belongs to.</param>
		public Ballot(BusinessCore inBusinessCore, ISObject inISObject) : base(inBusinessCore)
		{
			// Looks up the ballot whose intIDISObject column holds the given object's IDISObject;
			// a null inISObject throws before any lookup.
			String[] arrFKeys = { "intIDISObject" };
			object[] arrFkeysValues = { inISObject.IDISObject };
			// An EdbItmNotExists from the lookup is swallowed, so building a ballot for an object
			// that has none still succeeds, and the instance stays as the base constructor left
			// it.
			try {
				LoadByForeignKeys(arrFKeys, arrFkeysValues);
			}
			catch (EdbItmNotExists) {
			}
		}
		/// <summary>
		/// Passes the data and property name straight to the base constructor.
		/// </summary>
		public Ballot(BusinessCore inBusinessCore, ObjectData Data, String Property) : base(inBusinessCore, Data, Property) { }
		/// <summary>
		/// Runs only the base constructor and loads nothing.
		/// </summary>
		internal Ballot(BusinessCore inBusinessCore) : base(inBusinessCore) { } // For inheritance
		
	}
}
