namespace Quaretix.InShop.Designer.Modules.Loyalty
{
	/// <summary>
	/// Values the business layer uses for "no value" (an unset number is int.MinValue).
	/// </summary>
	internal static class SymNull
	{
		public const int Int = int.MinValue;
	}
}
