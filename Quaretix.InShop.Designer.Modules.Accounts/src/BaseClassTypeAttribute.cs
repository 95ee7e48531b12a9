using System;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Names the class a codebook derives its look from (the base class the forms designer shows).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class BaseClassTypeAttribute : Attribute
	{
		public BaseClassTypeAttribute(Type baseType)
		{
			BaseType = baseType;
		}

		public Type BaseType { get; private set; }
	}
}
