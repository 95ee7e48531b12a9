using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Typ ISObjectu (ISObject.intIDISObjectType) s business objektem, jehoz zaznamy jsou tohoto typu
	/// (BusinessCore.GetISObjectType).
	/// </summary>
	public partial class ISObjectType
	{
		public ISObjectType(int ID, string ConfigName)
		{
			this.ID = ID;
			this.ConfigName = ConfigName;
		}

		public int ID { get; private set; }

		/// <summary>
		/// Jmeno business objektu v businessobject_cfg.xml.
		/// </summary>
		public string ConfigName { get; private set; }
	}
}
