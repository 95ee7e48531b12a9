/*
 * Defines the domain and protocol redirection choices and a setting that holds them together with
 * a target domain. LoadDefault reads the default choices from two tags in the FriendlyURL tag
 * group. Each tag value is turned into an enum member by number or by name, and a missing tag or
 * value falls back to "0", that is LeaveUntouched.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Aliases {
    /// <summary>
    /// The numeric values are sent to the web service cast to short, so they must stay in step with
    /// the service's values (the shop's FriendlyURL module reads the same numbers).
    /// </summary>
    public enum DomainRedirectionType {
        notSet=-2,
        LeaveUntouched = 0,
        RemoveWWW = 1,
        AppendWWW = 2,
        RedirectToSpecifiedDomain = 3,
    }

    public enum ProtocolRedirectionType {
        notSet=-2,
        LeaveUntouched = 0,
        ChangeHttpToHttps = 1,
        ChangeHttpsToHttp = 2
    }

    public class DomainRedirectionSetting {
        public DomainRedirectionType DomainRedirectionType;
        public string TargetDomain;
        public ProtocolRedirectionType ProtocolRedirectionType;

        /// <summary>
        /// Names of the tag group and its two tags that LoadDefault reads.
        /// </summary>
        protected const string strTagGroups = "FriendlyURL";
        protected const string strDomainsTagName = "FriendlyURLDomains";
        protected const string strProtocolTagName = "FriendlyURLProtocol"; 
        
        public DomainRedirectionSetting() {
        }

        /// <summary>
        /// A null source leaves both types at 0, LeaveUntouched, and TargetDomain at null.
        /// </summary>
        public DomainRedirectionSetting(DomainRedirectionSetting source) {
            if (source != null) {
                this.DomainRedirectionType = source.DomainRedirectionType;
                this.TargetDomain = source.TargetDomain;
                this.ProtocolRedirectionType = source.ProtocolRedirectionType;
            }
        }

        /// <summary>
        /// Only the two redirection types are loaded here; TargetDomain keeps whatever value it
        /// had.
        /// </summary>
        internal void LoadDefault(BusinessCore businessCore) {
            Quaretix.InShop.LayoutModule.LayoutModule layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(businessCore.DBEngineMod, businessCore.LogModule, businessCore.Cache, businessCore);
            TagGroups tg = layoutModule.GetTagGroupsByName(strTagGroups);
            Tag domainTag = tg.Tags.FindTag(strDomainsTagName);
            Tag protocolTag = tg.Tags.FindTag(strProtocolTagName);
            // The value is read under the name "DomainRedirection" from the domain tag; with the
            // tag or value absent, "0" gives LeaveUntouched.
            string drType = LoadStringTagValue(domainTag, "DomainRedirection", "0");
            DomainRedirectionType=strToDomainRedirectionType(drType);
            string prType = LoadStringTagValue(protocolTag, "ProtocolRedirection", "0");
            ProtocolRedirectionType=strToProtocolRedirectionType(prType);
        }

        /// <summary>
        /// Accepts a number or a member name: "1" and "RemoveWWW" give the same value. An
        /// undefined number such as "5", or an unknown name, throws InvalidCastException, and
        /// LoadDefault lets it propagate.
        /// </summary>
        private DomainRedirectionType strToDomainRedirectionType(string value) {
            int intVal = 0;
            // The numeric path also accepts negative numbers: "-2" gives notSet.
            if (int.TryParse(value, out intVal)) {
                if (Enum.IsDefined(typeof(DomainRedirectionType), intVal))
                    return (DomainRedirectionType)intVal;
                throw new InvalidCastException("Hodnota " + value + " není platná hodnota výčtu DomainRedirectionType");
            }
            DomainRedirectionType result = DomainRedirectionType.LeaveUntouched;
            // Name matching is case-sensitive, so "removewww" throws. Comma-separated names are
            // combined: "RemoveWWW, AppendWWW" gives 1|2 = 3, which is RedirectToSpecifiedDomain.
            if (Enum.TryParse<DomainRedirectionType>(value, out result))
                return result;
            throw new InvalidCastException("Hodnota " + value + " není platná hodnota výčtu DomainRedirectionType");
        }

        /// <summary>
        /// Follows the same rules as the domain version: "2" gives ChangeHttpsToHttp, and "3"
        /// throws InvalidCastException.
        /// </summary>
        private ProtocolRedirectionType strToProtocolRedirectionType(string value) {
            int intVal = 0;
            if (int.TryParse(value, out intVal)) {
                if (Enum.IsDefined(typeof(ProtocolRedirectionType), intVal))
                    return (ProtocolRedirectionType)intVal;
                throw new InvalidCastException("Hodnota " + value + " není platná hodnota výčtu ProtocolRedirectionType");
            }
            ProtocolRedirectionType result = ProtocolRedirectionType.LeaveUntouched;
            if (Enum.TryParse<ProtocolRedirectionType>(value, out result))
                return result;
            throw new InvalidCastException("Hodnota " + value + " není platná hodnota výčtu ProtocolRedirectionType");
        }

        /// <summary>
        /// A null tag or a null value gives DefaultValue; any other value is turned into text with
        /// ToString.
        /// </summary>
        private string LoadStringTagValue(Tag Tag, string Name, string DefaultValue) {
            if (Tag == null) return DefaultValue;
            object value = Tag.GetTagValue(Name);
            if (value == null) return DefaultValue;
            return value.ToString();
        }
    }
}
