/*
 * Plugs a discussion view into a designer host. The module class answers the host's identity and
 * layout queries, keeps the host's infrastructure, invoker and module reference in static fields,
 * adds one tree item, and creates, docks and disposes one shared control. Calls from other modules
 * go through a new invoker whose handlers act on that shared control. InitInfrastructure must run
 * before CreateTreeItems, and CreatingInstance before Show, because those methods read the static
 * fields.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.FilterToolbar;
using Logging;

namespace Quaretix.InShop.Designer.Modules.DiscussionModule
{
	public class DiscussionModule:IRestrictedDesignerModule
	{
		#region IDesignerModule interface

		/// <summary>
		/// A new Guid is parsed on each call, but always from the same string, so the ID never
		/// changes.
		/// </summary>
		Guid								IDesignerModule.ModuleUniqueID							{get{return new Guid("{BDDD0C09-FC05-41b7-A0C1-0EF7B341BB57}");}}
		string								IDesignerModule.ModuleName								{get{return this.GetType().Name;}}
		DesignerModuleInstanceType			IDesignerModule.InstanceType							{get{return DesignerModuleInstanceType.WholeDesigner;}}
		DesignerModuleLayoutType			IDesignerModule.LayoutType								{get{return DesignerModuleLayoutType.BeforeAdvancedFilterToolbar;}}
		/// <summary>
		/// Null before CreatingInstance runs and again after DisposingInstance.
		/// </summary>
		UserControl							IDesignerModule.ClientInstance							{get{return InstanceInfo.Instance;}}
		bool								IDesignerModule.CanDispose								{get{return true;}}

		public string[] FunctionClasses { get; set; } = new string[] {
			"MANAGER.MARKETING",
			"MANAGER.MARKETING.CHANGE",
			"MANAGER.SETTING",
			"MANAGER.SETTING.CHANGE" };

		void IDesignerModule.InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
		{
			InstanceInfo.Infrastructure = infrastructure;
			InstanceInfo.Invoker = invoker;
			InstanceInfo.ModuleInstance = moduleInstance;
		}
		
		void IDesignerModule.CreateMenuItems(MenuItems menuItems)
		{			
		}

		void IDesignerModule.CreateTreeItems(TreeItems treeItems)
		{
			string text=InstanceInfo.Infrastructure.LanguageManager.GetString("DiscussionModule.AgendTreeItem1.ToolTip");
			// The tooltip is looked up by a string key, and the caption by a numeric string id.
			treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID,1108,100001,20,InstanceInfo.Infrastructure.LanguageManager.GetString(3132),text,global::DiscussionModule.Properties.Resources.diskuze_strom));
		}

		void IDesignerModule.CreateToolBars(ToolBars toolBars)
		{
		}

		bool IDesignerModule.CreatingInstance()
		{
			// An existing control is reused, so calling this again does not create a second one.
			if (InstanceInfo.Instance==null)
				InstanceInfo.Instance=new ModuleControl();
			
			return true;
		}

		bool IDesignerModule.Show(ScrollableControl clientArea)
		{
			// The clientArea argument is not used here; only fill docking is set.
			InstanceInfo.Instance.Dock=DockStyle.Fill;
			
			return true;
		}

		bool IDesignerModule.DisposingInstance()
		{
			if (InstanceInfo.Instance!=null)
			{
				// Settings are saved before Dispose, while the control is still alive.
				InstanceInfo.Instance.SaveSettings(false);
				InstanceInfo.Instance.Dispose();
			}
			
			// Cleared so the next CreatingInstance builds a new control and ActiveLanguageChanged
			// does nothing in the meantime.
			InstanceInfo.Instance=null;	
			
			return true;
		}

		object IDesignerModule.InvokeMethod(string methodName,params object[] parameters)
		{
			// Each call builds a new MethodInvoker and hands it the method name and arguments.
			MethodInvoker invoker=new MethodInvoker();
			return invoker.InvokeMethod(methodName,parameters);
		}
		#endregion
	}	
	
	/// <summary>
	/// Static state shared by the module, the invoker and the control.
	/// </summary>
	class InstanceInfo
	{
		public static ModuleControl					Instance;
		public static InterModuleMethodInvoker		Invoker;
		public static DesignerInfrastructure		Infrastructure;
		public static IDesignerModule				ModuleInstance;
		
		public static string GetSQLConfigModuleSectionName()
		{
			// If ModuleInstance is a DiscussionModule, this gives "Modules.DiscussionModule".
			return string.Format("Modules.{0}",ModuleInstance.ModuleName);
		}
	}

	public class MethodInvoker:ModuleMethodInvoker
	{
		public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
		{
		}
		
		public void ActiveLanguageChanged(Language language)
		{
			// A language change can arrive while no control exists, so it is skipped then.
			if (InstanceInfo.Instance!=null)
			{
				InstanceInfo.Instance.ChangeLanguage();
			}
		}
	}
}
