namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Role navstevnika obchodu bez prihlaseni (Account.IDRole): anonymni ucet (role ANONYMOUSROLE) a
	/// cizi navstevnik, ktery nema zadny ucet ani roli.
	/// </summary>
	public enum AdministratorRoleEnum
	{
		ART_ANONYMOUS = EnumRole.ANONYMOUSROLE,
		AST_STRANGER = -1
	}
}
