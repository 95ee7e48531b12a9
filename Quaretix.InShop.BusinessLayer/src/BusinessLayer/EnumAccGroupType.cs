namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Druhy skupin uctu (AccountGroup.Type) jako cisla: bezna skupina, skupina zakazniku, upominky a skupina
	/// firemniho katalogu (pravidla rezervaci ji nenabizeji).
	/// </summary>
	public static class EnumAccGroupType
	{
		public const short Standard = 0;
		public const short Customer = (short)AccountGroup.EnumAccountGroupType.agCustomer;
		public const short Reminder = (short)AccountGroup.EnumAccountGroupType.Reminder;
		public const short Enterprice_catalog = 3;
	}
}
