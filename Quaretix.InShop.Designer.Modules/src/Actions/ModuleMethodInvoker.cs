using System;
using System.Reflection;

namespace Quaretix.InShop.Designer.Modules.Actions
{
	/// <summary>
	/// Pomucna trida, ktera prubezne "naroubovava" implementaci metod, ktere si u sebe kazdy modul registruje
	/// </summary>
	public class ModuleMethodInvoker
	{
		/// <summary>
		/// Invokne metodu.
		/// </summary>
		public object InvokeMethod(string methodName, params object[] parameters)
		{
			// Returns null both when no method matches and when the matched method returns void.
			object retVal = null;

      // search module for method with methodName and paras count. Does not work for overload 
      // with same paras counts
      foreach (MethodInfo mi in this.GetType().GetMethods())
      {
        // The name match ignores case; among overloads with the same parameter count, the first
        // one reflection lists is used.
        if (String.Compare(mi.Name, methodName, true) == 0)
        {
          ParameterInfo[] paras = mi.GetParameters();
          // Passing a null params array throws here; types are not checked, so mismatched
          // arguments fail inside Invoke.
          if (paras.Length == parameters.Length)
          {
            retVal = mi.Invoke(this, parameters);
            break;
          }
        }
      }
			return retVal;
		}
	}
}
