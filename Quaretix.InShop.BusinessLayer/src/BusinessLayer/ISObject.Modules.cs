namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Hnizdo objektu: odkud byl objekt zalozen (novy ISObject dostane hnizdo session prihlaseneho
	/// uzivatele); externi ID objektu plati v ramci hnizda.
	/// </summary>
	public partial class ISObject
	{
		public int IDNest
		{
			get { CheckAttributes("IDNest"); return _Attributes.IDNest; }
			set { _Attributes.IDNest = SetAttrribute(ref _Attributes.IDNest, value); }
		}
	}
}
