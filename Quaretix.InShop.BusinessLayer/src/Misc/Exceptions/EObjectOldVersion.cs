using System;

namespace Quaretix.InShop.Misc.Exceptions
{
	/// <summary>
	/// Objekt se uklada ze starsi verze: zaznam mezitim zmenil nekdo jiny (BaseBusinessObject.Save s kontrolou verze).
	/// </summary>
	public class EObjectOldVersion : Exception
	{
		public EObjectOldVersion() : base() { }
		public EObjectOldVersion(string Message) : base(Message) { }
	}
}
