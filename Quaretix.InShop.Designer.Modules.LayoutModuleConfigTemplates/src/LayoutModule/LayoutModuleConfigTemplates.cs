using System;
using System.Windows.Forms; 
using Quaretix.InShop.BusinessLayer; 
using Quaretix.InShop.Designer.Modules.LayoutModule.Templates; 
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.UserInterface;
using Quaretix.Zalneno.Z3.Modules;
using Quaretix.InShop.Designer.Modules.Actions;


namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	/// <summary>
	/// Implementace modulu pro správu šablon v rámci nastavení layoutu.
	/// </summary>
	public class LayoutModuleConfigTemplates : IDesignerModule
	{
		#region Implementation of IDesignerModule

		public Guid ModuleUniqueID
		{
			// Fixed identity of the module; changing it makes the designer treat this as a
			// different module.
			get { return new Guid("{711F4A13-E470-47be-9B6D-D1076F40DF86}"); }
		}

		public string ModuleName
		{
			get { return GetType().Name; }
		}
		
		public DesignerModuleInstanceType InstanceType
		{
			get { return DesignerModuleInstanceType.SingleInstanceNotPersistent; }
		}

		public DesignerModuleLayoutType LayoutType
		{
			get { return DesignerModuleLayoutType.Document; }
		}

		public System.Windows.Forms.UserControl ClientInstance
		{
			// Null before CreatingInstance and again after DisposingInstance.
			get { return InstanceInfo.Instance; }
		}

		public bool CanDispose
		{
			get { return true; }
		}

		#endregion
		/// <summary>
		/// Metoda je volána jako první. Předává základní funkce designeru.
		/// </summary>
		public void InitInfrastructure( DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker )
		{
			// These are set first because CreatingInstance may only call Invoker methods.
			InstanceInfo.Infrastructure = infrastructure;
			InstanceInfo.Invoker = invoker;
			InstanceInfo.ModuleInstance = moduleInstance;
		}

		#region Implementation of IDesignerModule

		public void CreateMenuItems(MenuItems menuItems)
		{
		}

		public void CreateTreeItems(TreeItems treeItems)
		{
		}

		public void CreateToolBars(ToolBars toolBars)
		{
		}

		/// <summary>
		/// Metoda je volána hned po InitInfrastructure a smí z ní být volány pouze
		/// metody Invoker
		/// </summary>
		public bool CreatingInstance()
		{
			// Guard so that a repeated call keeps the existing control and its state.
			if( InstanceInfo.Instance == null )
				InstanceInfo.Instance = new ModuleControl();
			return true;
		}

		/// <summary>
		/// Metoda je volána v okamžiku, kdy má být objekt zobrazen v Designeru jako dokument.
		/// Tato metoda je volána i pokud už objekt dostal příležitost k zobrazení 
		/// (nebyl close) a je tedy nutné na předchozí BusinessInstance/NodeInfo reagovat
		/// 
		/// Je pro případný reload při přepínání BussinesInstance.
		/// </summary>
		/// <param name="clientArea">Plocha, kde má být objekt zobrazen. Zde jsou
		/// prováděny veškeré manipulace se clientskou oblastí.
		/// Např. objekt lze zobrazit jako:
		/// clientArea.Dock = DockStyle.Fill;
		/// </param>
		public bool Show( ScrollableControl clientArea )
		{
			// Also runs when the document is shown again without being closed, so loading must
			// tolerate repeat calls.
			InstanceInfo.Instance.Dock = System.Windows.Forms.DockStyle.Fill;

			InstanceInfo.Instance.LoadSettings();

			return true;
		}

		/// <summary>
		/// Metoda je volána v okamžiku, kdy je objeket odkládán z plochy (jiný dostal příležitost k zobrazení) a objekt 
		/// bude osvobozen z paměti pomocí Garbage Collectoru.
		/// </summary>
		public bool DisposingInstance()
		{
			if( InstanceInfo.Instance != null )
			{
				// Save happens before Dispose so settings are read from a live control; clearing
				// the reference lets CreatingInstance build a new one next time.
				lock( InstanceInfo.Instance )
				{
					InstanceInfo.Instance.SaveSettings();
					InstanceInfo.Instance.Dispose();
					InstanceInfo.Instance = null;
				}
			}
			return true;
		}

		public object InvokeMethod( string methodName, params object[] parameters )
		{
			// A new invoker is made on every call, so nothing carries over between calls.
			Products.MethodInvoker mi = new Quaretix.InShop.Designer.Modules.Products.MethodInvoker();
			return mi.InvokeMethod( methodName, parameters );
		}		

		#endregion
	}
}
