using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Typ ISObjectu jako pripojeny objekt vlastnosti jinych business objektu (napr. typ objektu, k nemuz
	/// patri diskusni prispevek): klicem je cislo typu.
	/// </summary>
	public partial class ISObjectType : BaseBusinessObject
	{
		private ISObjectTypeAttributes _Attributes;

		protected override BaseAttributes Attributes
		{
			get
			{
				CreateAttributes();
				return _Attributes;
			}
		}

		protected override void CreateAttributes()
		{
			if (_Attributes == null)
				_Attributes = new ISObjectTypeAttributes(this);
		}

		/// <summary>
		/// Typ ISObjectu podle cisla (jmeno business objektu z typu, ktere business vrstva zna).
		/// </summary>
		public ISObjectType(BusinessCore inBusinessCore, int IDISObjectType)
			: base(inBusinessCore)
		{
			ID = IDISObjectType;
			ISObjectType known = inBusinessCore.GetISObjectType(IDISObjectType);
			ConfigName = known != null ? known.ConfigName : null;
		}

		/// <summary>
		/// Klic typu je jeho cislo.
		/// </summary>
		private class ISObjectTypeAttributes : BaseAttributes
		{
			private readonly ISObjectType _Owner;

			public ISObjectTypeAttributes(ISObjectType Owner)
			{
				_Owner = Owner;
			}

			public override int GetPrimaryKey()
			{
				return _Owner.ID;
			}

			public override void SetPrimaryKey(int Value)
			{
				_Owner.ID = Value;
			}
		}
	}
}
