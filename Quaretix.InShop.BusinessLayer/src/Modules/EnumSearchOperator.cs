namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Operator podminky vyhledavani (SelectCondition.SearchOperator). Cisla odpovidaji operatorum
	/// porovnani dynamickeho SQL (EnumCompareOperator), na ktere se podminka prevadi cislem; cast kodu
	/// jmenuje operatory kratce (Eq, Gt...), cast slovy (Equal, Greater...).
	/// </summary>
	public enum EnumSearchOperator
	{
		Equal = 0,
		Lesser = 1,
		LesserEqual = 2,
		Like = 3,
		Greater = 4,
		GreaterEqual = 5,
		NotEqual = 6,
		Contains = 8,
		Empty = 9,
		NotEmpty = 10,
		Unknown = 12,
		NotLike = 17,

		Eq = Equal, Lt = Lesser, Le = LesserEqual, Gt = Greater, Ge = GreaterEqual, IsNull = Empty
	}
}
