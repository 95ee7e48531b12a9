using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Uroven sortimentu (tabulka Level): kategorie, oddeleni, skupina a dalsi druhy podle LevelType.
	/// </summary>
	public class Level : ISObjectBase
	{
		private LevelAttributes _Attributes = new LevelAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new LevelAttributes(); }

		public int IDLevel
		{
			get { CheckAttributes("IDLevel"); return _Attributes.IDLevel; }
			set { _Attributes.IDLevel = SetAttrribute(ref _Attributes.IDLevel, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public EnumLevelType LevelType
		{
			get { CheckAttributes("LevelType"); return _Attributes.LevelType; }
			set { _Attributes.LevelType = SetAttrribute(ref _Attributes.LevelType, value); }
		}

		public Level(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Level(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Level(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
