/*
 * Holds one order state's settings: its number, the matching built-in enum value, names, mail and
 * SMS notice flags, its shop and mail texts and its colour. CopyTo copies everything except
 * ColorName and Color into another instance. It creates missing UserTexts through
 * InstanceInfo.Infrastructure, so that must be set first. The static helpers decide from the
 * number alone whether a state is built in and build the identifiers under which the state's shop
 * text and change-of-state mail are stored.
 */
using System;
using System.Linq;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Modules.LayoutModule;

// OrderStateInfo came with the SMS sender (003, Module.cs); the order-state settings (049) use it as well, so it stands
// here, in the shop-texts module both of them reference, in the namespace both of them see.
namespace Quaretix.InShop.Designer.Modules
{
    public class OrderStateInfo
    {
        /// <summary>
        /// The state's number; OrderStateComparer treats two states with equal numbers as equal.
        /// </summary>
        public short state;
        /// <summary>
        /// OrderStateComparer orders states by this value first and by the number second.
        /// </summary>
        public EnumOrderState builtInState;
        public string CustomName;
        public string DefaultName;
        public bool IsBuiltIn;
        public bool SendMailInfo, SendSMSInfo;
        public UserText TextInShop;
        public UserText TextInMail;
        /// <summary>
        /// Colour of the state in the Designer's order lists (049 keeps it per state in the form placements).
        /// </summary>
        public string ColorName;
        /// <summary>
        /// Neither colour field is copied by CopyTo, so the target keeps its own colour.
        /// </summary>
        public System.Drawing.Color Color;

        public void CopyTo (OrderStateInfo target)
        {
            target.state = state;
            target.builtInState = builtInState;
            target.CustomName = CustomName;
            target.DefaultName = DefaultName;
            target.IsBuiltIn = IsBuiltIn;
            target.SendMailInfo = SendMailInfo;
            target.SendSMSInfo = SendSMSInfo;

            // A null source text leaves the target's text as it was rather than clearing it.
            if (TextInShop != null)
            {
                // A missing target text is created here; an existing target text object is filled
                // in place, so anything holding it sees the new content.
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
            // Enum.GetValues lists values sorted by magnitude, so the last one is the largest
            // built-in state. Numbers from 1 up to it count as built in, while 0 and negative
            // numbers do not. The enum is read again on every call.
            short lastBuiltinOrderState = (short)Enum.GetValues(typeof(EnumOrderState)).Cast<EnumOrderState>().ToArray().Last();
            return (state > 0 && state <= lastBuiltinOrderState);
        }

        public static string getOrderStateTextIdentifier (short state)
        {
            string res = String.Empty;
            if (isBuiltInState(state))
            {
                EnumOrderState estate = (EnumOrderState)state;
                // A built-in state gives "ORDERSTATE_" plus its enum name in upper case; custom
                // state 105 gives "ORDERSTATE_CUSTOM-105".
                res = "ORDERSTATE_"+estate.ToString().ToUpper();
            } else
            {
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
                // The upper-case enum name is the default. The four states below get fixed
                // identifiers with their own wording and casing instead, e.g. Dropped gives
                // "MailChangeState_Refused" and Executing gives "MailSendChangeState_Executing".
                res = "MailChangeState_" + estate.ToString().ToUpper();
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
                // Custom state 105 gives "MailChangeState_CUSTOM-105".
                res = "MailChangeState_CUSTOM-" + state.ToString();
            }
            return res;
        }
    }
}
