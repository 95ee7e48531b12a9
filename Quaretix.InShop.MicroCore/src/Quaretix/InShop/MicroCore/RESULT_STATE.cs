namespace Quaretix.InShop.MicroCore
{
	/// <summary>
	/// Result of a MicroCore read: SUCCESS (OK) = the object was read, NOTFOUND = the procedure
	/// returned no row, ERROR = the read failed (BaseModule.LastException holds why).
	/// </summary>
	public enum RESULT_STATE
	{
		SUCCESS,
		NOTFOUND,
		ERROR,

		OK = SUCCESS
	}
}
