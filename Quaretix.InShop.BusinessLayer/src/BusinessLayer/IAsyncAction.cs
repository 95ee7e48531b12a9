namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Akce spustena asynchronne (na pozadi pozadavku), kterou drzi jeji registrace
	/// (AsyncActionRegistration.Action).
	/// </summary>
	public interface IAsyncAction
	{
	}
}
