/*
 * Lets one module call a named method on another module at run time, with the target given by GUID
 * or by name. Every overload ends in the ModuleManager passed to the constructor. The shorter GUID
 * and name overloads fill in true for createIfNotRunning and controlNeeded before forwarding. The
 * exception is the name-only overload, which forwards to the manager's own three-argument call.
 * FollowLink adds the "agend:" prefix when it is missing and routes the link to the ContentPanel
 * module's FollowLink method.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Vyvolava metody modulu za behu
	/// </summary>
	public class InterModuleMethodInvoker
	{
		/// <summary>
		/// Set only by the constructor and used by every call, so a null manager makes each invoke
		/// throw.
		/// </summary>
		ModuleManager moduleManager;

		public InterModuleMethodInvoker(ModuleManager moduleManager)
		{
			this.moduleManager = moduleManager;
		}

		/// <summary>
		/// Zavola metodu modulu.
		/// </summary>
		/// <param name="targetModuleUniqueID">GUID ciloveho modulu</param>
		/// <param name="methodName">jmeno metody</param>
		/// <param name="parameters">parametry</param>
		public object InvokeModuleMethod(Guid targetModuleUniqueID, string methodName, params object[] parameters)
		{
      // Defaults createIfNotRunning to true, and the next overload then also defaults
      // controlNeeded to true.
      return InvokeModuleMethod(targetModuleUniqueID, true, methodName, parameters);
		}

    public object InvokeModuleMethod(Guid targetModuleUniqueID, bool createIfNotRunning, string methodName, params object[] parameters)
    {
      return InvokeModuleMethod(targetModuleUniqueID, createIfNotRunning, true, methodName, parameters);
    }

    public object InvokeModuleMethod(Guid targetModuleUniqueID, bool createIfNotRunning, bool controlNeeded, string methodName, params object[] parameters)
    {
      return moduleManager.InvokeModuleMethod(targetModuleUniqueID, createIfNotRunning, controlNeeded, methodName, parameters);
    }
    /// <summary>
    /// Zavola metodu modulu.
    /// </summary>
    /// <param name="targetModuleName">Jmeno ciloveho modulu</param>
    /// <param name="methodName">jmeno metody</param>
    /// <param name="parameters">parametry</param>
    public object InvokeModuleMethod(string targetModuleName, string methodName, params object[] parameters)
		{                     
      // Unlike the other name-based overloads, this one passes no flags, so its defaults are
      // whatever the manager's three-argument overload applies.
      return moduleManager.InvokeModuleMethod(targetModuleName, methodName, parameters);
		}

    public object InvokeModuleMethod(string targetModuleName, bool createIfNotRunning, string methodName, params object[] parameters)
    {
      return InvokeModuleMethod(targetModuleName, createIfNotRunning, true, methodName, parameters);
    }

    public object InvokeModuleMethod(string targetModuleName, bool createIfNotRunning, bool controlNeeded, string methodName, params object[] parameters)
    {
      return moduleManager.InvokeModuleMethod(targetModuleName, createIfNotRunning, controlNeeded, methodName, parameters);
    }

    /// <summary>
    /// Forwards the item type and context unchanged and returns the manager's list as is.
    /// </summary>
    public List<IIntegrableEditControl> getIntegratedItemEditorTabs(Type ItemType, string context)
    {
      return moduleManager.getIntegratedItemEditorTabs(ItemType, context);
    }

		/// <summary>
		/// metoda nahradi prikaz 
		///   InvokeModuleMethod("ContentPanel", "FollowLink", link);
		/// </summary>
		/// <param name="link"></param>
		public void FollowLink(string link)
		{
			// The prefix is added only once: "agend:orders" stays as it is, while "orders" becomes
			// "agend:orders". A null link throws here, before any module is called.
			if(!link.StartsWith("agend:"))
				link = "agend:" + link;
			this.InvokeModuleMethod("ContentPanel", "FollowLink", link);
		}
		/// <summary>
		/// metoda nahradi prikaz 
		///   InvokeModuleMethod("ContentPanel", "FollowLink", link, withHistory);
		/// </summary>
		/// <param name="link"></param>
		public void FollowLink(string link, bool withHistory)
		{
			if(!link.StartsWith("agend:"))
				link = "agend:" + link;
			// Same as the single-argument form, but withHistory is forwarded as a second argument
			// after the link.
			this.InvokeModuleMethod("ContentPanel", "FollowLink", link, withHistory);
		}
	}
}
