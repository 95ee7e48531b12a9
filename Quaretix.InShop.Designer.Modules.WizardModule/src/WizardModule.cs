/*
 * Designer module entry point: it registers a settings-menu item and a tree item, creates and
 * disposes the shared ModuleControl kept in InstanceInfo, and decides whether the first-run wizard
 * should open. InitInfrastructure has to come first, because the other members read
 * InstanceInfo.Infrastructure. When Show runs at startup, it reads a per-machine, per-user flag
 * from the SQL config and checks both the basic shop parameters and the server connection
 * settings. If either check fails, ModuleControl opens the wizard. Other modules can get the same
 * answer through InvokeMethod("ShowFirstRunWizardNeeded"). Failures are logged and turned into
 * false or null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Quaretix.InShop.Designer.Modules.Menu;

using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    public class WizardModule : IRestrictedDesignerModule, IDesignerModule, IWizardModule
    {
        /// <summary>
        /// SQL config section that holds the per-machine, per-user wizard flags.
        /// </summary>
        private const string CONFIG_SECTION_NAME = "Modules.WizardModule.FirstRunWizard";
        /// <summary>
        /// Formatted with the machine name and the user name, e.g. "PC1" and "user1" give
        /// "DontShowFirstRunWizardAgain.PC1.user1".
        /// </summary>
        private const string SHOW_WIZARD_COMPUTER_USER_KEY = "DontShowFirstRunWizardAgain.{0}.{1}";

        /// <summary>
        /// Key names inside the connection section; ServerComunicationSettingExist requires all six
        /// of them to be non-empty.
        /// </summary>
        private const string FTP_SERVER_ADDRESS = "FtpAddress";
        private const string FTP_SERVER_UID = "FtpUser";
        private const string FTP_SERVER_PWD = "FtpPassword";
        private const string WWW_ADDRESS = "WWWAddress";
        private const string SERVER_UID = "ServerUser";
        private const string SERVER_PWD = "ServerPassword";

        public string[] FunctionClasses
        {
            get;set;
        } = new[]
        {
            "MANAGER.SETTING.CHANGE"
        };

		/// <summary>
		/// A new Guid is built from the same literal on each call, so every call returns an equal
		/// value; CreateMenuItems tags its item with it.
		/// </summary>
		public System.Guid ModuleUniqueID { get { return new Guid(@"{E803EFC0-CD0B-11DE-8A39-0800200C9A66}"); } }
        /// <summary>
        /// The runtime type name; CreateTreeItems builds the tooltip key from it, e.g.
        /// "WizardModule.ToolTip".
        /// </summary>
        public string ModuleName { get { return this.GetType().Name; } }
        public DesignerModuleInstanceType InstanceType
        {
            get
            {
                return DesignerModuleInstanceType.Single;
            }
        }

		public DesignerModuleLayoutType LayoutType { get { return DesignerModuleLayoutType.Default; } }
		public UserControl ClientInstance { get { if (InstanceInfo.Instance == null) return null; else return InstanceInfo.Instance;  } }

		public bool CanDispose
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Stored in the static InstanceInfo, which the rest of the module reads, so this call must
		/// come before the others.
		/// </summary>
		public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
		{
			InstanceInfo.Infrastructure = infrastructure;
			InstanceInfo.Invoker = invoker;
			InstanceInfo.ModuleInstance = moduleInstance;
		}

		public void CreateMenuItems(MenuItems menuItems)
		{
            ToolStripMenuItem item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(@"menuDataProtectionWIzard"));
			item.Image = global::WizardModule.Properties.Resources.database_key;
            MenuItemInfo mItem = new MenuItemInfo(ModuleUniqueID, 900124L, 30000L, 20000L, item);
            mItem.Visibility = MenuItemVisibility.InSettingMenu;
            menuItems.Items.Add(mItem);
		}

        public void CreateTreeItems(TreeItems treeItems)
        {
  
            String ModuleToolTip = InstanceInfo.Infrastructure.LanguageManager.GetString(ModuleName + ".ToolTip");

            // A failure to add the tree item is logged and swallowed, so the module still loads
            // without its tree entry.
            try
            {
                treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 900123, -1, 960, InstanceInfo.Infrastructure.LanguageManager.GetString(3599), ModuleToolTip, global::WizardModule.Properties.Resources.pruvodce16));
            }
            catch (Exception handleExcecptionHere)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(handleExcecptionHere, InstanceInfo.Infrastructure);
            }
        }

		public void CreateToolBars(ToolBars toolBars)
		{
		}

		public bool CreatingInstance()
		{
			// Only the first call creates the control; later calls keep the existing one.
			if (InstanceInfo.Instance == null) InstanceInfo.Instance = new ModuleControl();
			return true;
		}

		/// <summary>
		/// Creates the control here as well, in case CreatingInstance has not run. Returns false
		/// only when an exception is caught.
		/// </summary>
		public bool Show(ScrollableControl clientArea)
		{
			try
			{
                if (InstanceInfo.Instance == null) InstanceInfo.Instance = new ModuleControl();
                InstanceInfo.Instance.Dock = DockStyle.Fill;
                InstanceInfo.Instance.BackColor = Color.FromName("Control");
                // The first-run check runs only while the main window holding the client area is
                // still hidden, i.e. during startup. Showing the module later in a visible window
                // skips the check.
                if (clientArea.FindForm() != null)
                {
                    Form f = clientArea.FindForm();
                    if (f.Visible == false)
                    {
                        ShowFirstRunWizard();
                    }
                }
                return true;
			}
			catch (Exception handleExcecptionHere)
			{
				ProtocolSender.Instance.LogException(handleExcecptionHere, InstanceInfo.Infrastructure);
				return false;
			}
		}

		/// <summary>
		/// Settings are saved before the control is disposed, and the reference is cleared so the
		/// next CreatingInstance or Show builds a new control.
		/// </summary>
		public bool DisposingInstance()
		{
			if (InstanceInfo.Instance != null)
			{
				InstanceInfo.Instance.SaveSettings();
			    InstanceInfo.Instance.Dispose();
			}

			InstanceInfo.Instance = null;
            return true;
		}

        /// <summary>
        /// Answers "ShowFirstRunWizardNeeded" directly with a boxed bool; every other name goes to
        /// a new MethodInvoker. A caught exception gives null, which a caller cannot tell apart
        /// from a null result.
        /// </summary>
        public object InvokeMethod(string methodName, params object[] parameters)
        {
            try
            {
	            if (methodName == "ShowFirstRunWizardNeeded")
	            {
		            return ShowFirstRunWizardNeeded();
	            }
	            
                MethodInvoker methodInvoker = new MethodInvoker();
                return methodInvoker.InvokeMethod(methodName, parameters);
            }
            catch (Exception handleExcecptionHere)
            {
                ProtocolSender.Instance.LogException(handleExcecptionHere, InstanceInfo.Infrastructure);
                return null;
            }
        }


        /// <summary>
        /// BasicParametersExist rebuilds layoutModule and profiles on every call, while shopText is
        /// created once and reused.
        /// </summary>
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule = null;
        private Quaretix.InShop.LayoutModule.ProfileCollection profiles = null;
        private Quaretix.InShop.LayoutModule.UserText shopText = null;

        /// <summary>
        /// A flag that does not exist yet is written as false and committed, so the first start for
        /// a machine and user creates it; the checks then run as for a false flag. A true flag
        /// stops the wizard. Because || short-circuits, the server check is skipped when the basic
        /// parameters are already missing. Without Infrastructure or SQLConfig, nothing happens.
        /// </summary>
        private void ShowFirstRunWizard()
        {
            try
            {
				if ((InstanceInfo.Infrastructure != null) &&
					(InstanceInfo.Infrastructure.SQLConfig != null))
				{
					string WIZARD_COMPUTER_USER_KEY = String.Format(SHOW_WIZARD_COMPUTER_USER_KEY, System.Environment.MachineName, System.Environment.UserName);
					if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(CONFIG_SECTION_NAME, WIZARD_COMPUTER_USER_KEY))
					{
						if (!InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(CONFIG_SECTION_NAME, WIZARD_COMPUTER_USER_KEY))
						{
							if ((!BasicParametersExist())||(!ServerComunicationSettingExist()))
							{
								if ((InstanceInfo.Instance != null) &&
									(InstanceInfo.Instance != null))
								{
									// If Instance is not a ModuleControl, the as-cast gives null
									// and the call throws, and the outer catch logs it.
									ModuleControl module = (InstanceInfo.Instance as ModuleControl);
									module.ShowFirstRunWizard();
								}
							}
						}
					}
					else
					{
						InstanceInfo.Infrastructure.SQLConfig.WriteValue(CONFIG_SECTION_NAME, WIZARD_COMPUTER_USER_KEY, false);
						InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();

						if ((!BasicParametersExist()) || (!ServerComunicationSettingExist()))
						{
							if ((InstanceInfo.Instance != null) &&
								(InstanceInfo.Instance != null))
							{
								ModuleControl module = (InstanceInfo.Instance as ModuleControl);
								module.ShowFirstRunWizard();
							}
						}
					}
				}
            }
            catch (Exception handleExcecptionHere)
            {
                ProtocolSender.Instance.LogException(handleExcecptionHere, InstanceInfo.Infrastructure);
            }
        }

        private bool ServerComunicationSettingExist()
        {
            try
            {
                // One section per warehouse, e.g. WarehouseIndex 2 reads "Shop.Connection.2".
                String configShopSectionName = @"Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
                String FtpAddresses = String.Empty;
                String FtpUIDs = String.Empty;
                String FtpPwds = String.Empty;
                String WWWAddress = String.Empty;
                String ServerUser = String.Empty;
                String ServerPwd = String.Empty;

                // A missing section means false, and no value is read.
                if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(configShopSectionName))
                {
                    FtpAddresses = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configShopSectionName, FTP_SERVER_ADDRESS);
                    FtpUIDs = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configShopSectionName, FTP_SERVER_UID);
                    FtpPwds = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configShopSectionName, FTP_SERVER_PWD);
                    WWWAddress = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configShopSectionName, WWW_ADDRESS);
                    ServerUser = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configShopSectionName, SERVER_UID);
                    ServerPwd = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configShopSectionName, SERVER_PWD);                    
                }
                else
                    return false;
                // Any of the six values being null or empty gives false.
                if ((String.IsNullOrEmpty(FtpAddresses)) ||
                    (String.IsNullOrEmpty(FtpUIDs)) ||
                    (String.IsNullOrEmpty(FtpPwds)) ||
                    (String.IsNullOrEmpty(WWWAddress)) ||
                    (String.IsNullOrEmpty(ServerUser)) ||
                    (String.IsNullOrEmpty(ServerPwd)))
                    return false;
                return true;
            }
            catch (Exception handleExcecptionHere)
            {
                ProtocolSender.Instance.LogException(handleExcecptionHere, InstanceInfo.Infrastructure);
                return false;
            }
        }

        /// <summary>
        /// Requires a shop-name text for the active profile and language, a default language in the
        /// first profile, and both MailBasic addresses. Any exception, such as an empty profile
        /// collection or a missing tag, is logged and gives false, which lets the wizard open.
        /// </summary>
        private bool BasicParametersExist()
        {
            try
            {            
                layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
                profiles = layoutModule.GetProfiles();
                if (shopText == null)
                    shopText = new Quaretix.InShop.LayoutModule.UserText(InstanceInfo.Infrastructure.BusinessCore, "ShopName");
                // If there is no text for the active profile and language, the method returns
                // false without checking further.
                Quaretix.InShop.LayoutModule.UserLanguageText userLanguageText = shopText.AllUserLanguageTexts.GetByProfileAndLang(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Quaretix.InShop.LayoutModule.Profile, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage);
                String ShopName = string.Empty;
                if (userLanguageText != null)
                    ShopName = userLanguageText.Text;
                else
                    return false;
            
                
                // Only the first profile is checked for a default language, whatever the active
                // profile is.
                Quaretix.InShop.LayoutModule.ProfileLanguage pl = (profiles[0] as Quaretix.InShop.LayoutModule.Profile).ProfileLanguages.FindDefaultInProfile();
                String ProfileDefaultDefaultLanguage = String.Empty;
                if (pl != null)
                    ProfileDefaultDefaultLanguage = pl.Language.Name;
                else
                    return false;

                String MailBasicReciever = layoutModule.GetTag("MailBasic").GetTagValue("RecipientAddress").ToString();
                String MailBasicSender = layoutModule.GetTag("MailBasic").GetTagValue("SenderAddress").ToString();
                        
                if ((String.IsNullOrEmpty(MailBasicReciever)) ||
                    (String.IsNullOrEmpty(MailBasicSender)) ||
                    (String.IsNullOrEmpty(ShopName)) ||
                    (String.IsNullOrEmpty(ProfileDefaultDefaultLanguage)))
                    return false;

                return true;
            }
            catch (Exception handleExcecptionHere)
            {
                ProtocolSender.Instance.LogException(handleExcecptionHere, InstanceInfo.Infrastructure);
                return false;
            }
        }

        /// <summary>
        /// showWizard holds the stored flag, and a true value returns false at once. When the flag
        /// is missing, or Infrastructure or SQLConfig is null, it stays false and both checks run.
        /// Unlike ShowFirstRunWizard, this method never writes the flag. It returns true when
        /// either check fails.
        /// </summary>
        public bool ShowFirstRunWizardNeeded()
        {
			try
			{
                Boolean showWizard = false;
				if ((InstanceInfo.Infrastructure != null) &&
					(InstanceInfo.Infrastructure.SQLConfig != null))
				{
					string WIZARD_COMPUTER_USER_KEY = String.Format(SHOW_WIZARD_COMPUTER_USER_KEY, System.Environment.MachineName, System.Environment.UserName);
					if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(CONFIG_SECTION_NAME, WIZARD_COMPUTER_USER_KEY))
					{
						showWizard = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(CONFIG_SECTION_NAME, WIZARD_COMPUTER_USER_KEY);
					}
					else
					{
						showWizard = false;
					}
				}

                if (showWizard)
                    return false;

                if ((!BasicParametersExist()) || (!ServerComunicationSettingExist()))
                {
                    return true;
                }

                return false;
			}
			catch (Exception handleExcecptionHere)
			{
				ProtocolSender.Instance.LogException(handleExcecptionHere, InstanceInfo.Infrastructure);
                return false;
			}
        }
        
        
    }
}
