using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;

using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.BusinessLayer;

using SMSSenderModule.Properties;

namespace Quaretix.InShop.Designer.Modules.SMSSenderModule
{
    internal class SmsGateItem
    {
        private string key;
        public string Key { get { return key; } }
        private string value;
        public string Value { get { return value; } }

        public SmsGateItem(string key, string value)
        {
            this.key = key;
            this.value = value;
        }

        public override string ToString()
        {
            return this.value;
        }

    }

    /// <summary>
    /// Describes one order state, built-in or custom, with its notification flags and its shop and
    /// mail texts.
    /// </summary>
    public class OrderStateInfo
    {
        public short state;
        public EnumOrderState builtInState;
        public string CustomName;
        public string DefaultName;
        public bool IsBuiltIn;
        public bool SendMailInfo, SendSMSInfo;
        public UserText TextInShop;
        public UserText TextInMail;

        /// <summary>
        /// Copies every field; texts are copied into the target's own UserText objects, created
        /// when missing. A null source text leaves the target's text unchanged.
        /// </summary>
        public void CopyTo (OrderStateInfo target)
        {
            target.state = state;
            target.builtInState = builtInState;
            target.CustomName = CustomName;
            target.DefaultName = DefaultName;
            target.IsBuiltIn = IsBuiltIn;
            target.SendMailInfo = SendMailInfo;
            target.SendSMSInfo = SendSMSInfo;

            if (TextInShop != null)
            {
                if (target.TextInShop == null)
                    target.TextInShop = new UserText(InstanceInfo.Infrastructure.BusinessCore);
                this.TextInShop.CopyTo(target.TextInShop);
            }

            if (TextInMail != null)
            {
                if (target.TextInMail == null)
                    target.TextInMail = new UserText(InstanceInfo.Infrastructure.BusinessCore);
                this.TextInMail.CopyTo(target.TextInMail);
            }

        }

        public static bool isBuiltInState (short state)
        {
            // The last enum member is taken as the upper bound, so this relies on EnumOrderState
            // being declared in ascending order with the highest value last; 0 and negatives never
            // count as built-in.
            short lastBuiltinOrderState = (short)Enum.GetValues(typeof(EnumOrderState)).Cast<EnumOrderState>().ToArray().Last();
            return (state > 0 && state <= lastBuiltinOrderState);
        }

        public static string getOrderStateTextIdentifier (short state)
        {
            string res = String.Empty;
            if (isBuiltInState(state))
            {
                EnumOrderState estate = (EnumOrderState)state;
                // The key is the enum member name in upper case, so renaming a member changes the
                // key.
                res = "ORDERSTATE_"+estate.ToString().ToUpper();
            } else
            {
                // Custom states get a numeric suffix, e.g. state 42 gives "ORDERSTATE_CUSTOM-42".
                res = "ORDERSTATE_CUSTOM-" + state.ToString();
            }
            return res;
        }

        public static string getOrderStateMailTextIdentifier(short state)
        {
            string res = String.Empty;
            if (isBuiltInState(state))
            {
                EnumOrderState estate = (EnumOrderState)state;
                res = "MailChangeState_" + estate.ToString().ToUpper();
                // These four states do not follow the upper-case pattern; their keys are fixed
                // strings, and eosExecuting uses the "MailSendChangeState_" prefix.
                switch (estate)
                {
                    case EnumOrderState.Dropped:
                        res = "MailChangeState_Refused";
                        break;
                    case EnumOrderState.Canceled:
                        res = "MailChangeState_Canceled";
                        break;
                    case EnumOrderState.Executing:
                        res = "MailSendChangeState_Executing";
                        break;
                    case EnumOrderState.PartialyExecuted:
                        res = "MailChangeState_PartlyExecuted";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Custom states get a numeric suffix, e.g. state 42 gives
                // "MailChangeState_CUSTOM-42".
                res = "MailChangeState_CUSTOM-" + state.ToString();
            }
            return res;
        }
    }
    
    public class SMSSenderModule : IRestrictedDesignerModule, IDesignerModule
    {
        #region IDesignerModule Members

        Guid IDesignerModule.ModuleUniqueID
        {
            // The module identifier must stay constant; the tree item added in CreateTreeItems
            // refers to it through ModuleUniqueID.
            get { return new Guid("{77926060-9c72-11de-8a39-0800200c9a66}"); }
        }

        string IDesignerModule.ModuleName
        {
            get { return this.GetType().Name; }
        }

        DesignerModuleInstanceType IDesignerModule.InstanceType
        {
            get { return DesignerModuleInstanceType.NonSingleInstance; }
        }

        DesignerModuleLayoutType IDesignerModule.LayoutType
        {
            get { return DesignerModuleLayoutType.Control; }
        }

        UserControl IDesignerModule.ClientInstance
        {
            get
            {
                if (InstanceInfo.Instance == null)
                    return null;
                return InstanceInfo.Instance; 
            }
        }

        bool IDesignerModule.CanDispose
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Stores the host objects in static fields; OrderStateInfo.CopyTo reads the business core
        /// from here, so this must run first.
        /// </summary>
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
            string toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("SMSSenderModule.AgendTreeItem1.ToolTip");
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 900122, 600000300, 3002, InstanceInfo.Infrastructure.LanguageManager.GetString(3545), toolTip, Resources.sms_sender_strom));
        }

        void IDesignerModule.CreateToolBars(ToolBars toolBars)
        {
        }

        /// <summary>
        /// Reuses the shared control if one exists, so several module instances show the same
        /// ModuleControl.
        /// </summary>
        bool IDesignerModule.CreatingInstance()
        {
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        bool IDesignerModule.Show(ScrollableControl clientArea)
        {
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            InstanceInfo.Instance.BackColor = Color.FromName("Control");

            return true;
        }

        /// <summary>
        /// Settings are saved before disposal; the shared instance is cleared even when it was
        /// already null, so the next CreatingInstance builds a new control.
        /// </summary>
        bool IDesignerModule.DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.SaveSettings();
                InstanceInfo.Instance.Dispose();
            }
            InstanceInfo.Instance = null;
            return true;
        }

        object IDesignerModule.InvokeMethod(string methodName, params object[] parameters)
        {
            MethodInvoker iix = new MethodInvoker();
            return iix.InvokeMethod(methodName, parameters);
        }


        /// <summary>
        /// Function classes that restrict access to this module.
        /// </summary>
        public string[] FunctionClasses
        {
            get;
            set;

        } = new string[] { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };

        #endregion

    }
}
