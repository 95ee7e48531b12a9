/*
 * Extends the redirection setting with the domain it applies to and two flags that choose the
 * default domain and protocol redirection. It converts to and from the web-service
 * DomainRedirectionSetting that AliasRedirectionForm sends.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Aliases {
    public class AliasRedirectionSetting : DomainRedirectionSetting {
        public string Domain;
        /// <summary>
        /// Both flags start as true for a new instance and also when the copy constructor gets a
        /// null source.
        /// </summary>
        public bool UseDefaultDomainRedirection = true;
        public bool UseDefaultProtocolRedirection = true;

        public AliasRedirectionSetting() {
        }

        /// <summary>
        /// The base constructor copies the two redirection types and TargetDomain; a null source
        /// leaves every field at its default.
        /// </summary>
        public AliasRedirectionSetting(AliasRedirectionSetting source) : base(source) {
            if (source != null) {
                this.Domain = source.Domain;
                UseDefaultDomainRedirection = source.UseDefaultDomainRedirection;
                UseDefaultProtocolRedirection = source.UseDefaultProtocolRedirection;
            }
        }

        public AliasRedirectionSetting(Quaretix.InShop.Designer.Modules.LayoutModule.Profile.ReferenceCAConnect.DomainRedirectionSetting webSource) {
            this.UseDefaultDomainRedirection = webSource.UseDefaultDomainRedirection;
            this.UseDefaultProtocolRedirection = webSource.UseDefaultProtocolRedirection;
            this.Domain = webSource.Domain;
            // The service's numbers are cast without a range check, so a value outside the enum is
            // kept as an unnamed number.
            this.DomainRedirectionType = (DomainRedirectionType)webSource.DomainRedirectionType;
            this.ProtocolRedirectionType = (ProtocolRedirectionType)webSource.ProtocolRedirectionType;
            this.TargetDomain = webSource.TargetDomain;
        }

        /// <summary>
        /// Inverse of the web-service constructor. The enums travel as short, e.g.
        /// ChangeHttpToHttps becomes 1 and notSet becomes -2.
        /// </summary>
        internal ReferenceCAConnect.DomainRedirectionSetting ToRemoteRedirectionSetting() {
            ReferenceCAConnect.DomainRedirectionSetting result = new ReferenceCAConnect.DomainRedirectionSetting();
            result.UseDefaultDomainRedirection = this.UseDefaultDomainRedirection;
            result.UseDefaultProtocolRedirection = this.UseDefaultProtocolRedirection;
            result.Domain = this.Domain;
            result.DomainRedirectionType = (short)this.DomainRedirectionType;
            result.ProtocolRedirectionType = (short)this.ProtocolRedirectionType;
            result.TargetDomain = this.TargetDomain;
            return result;
        }
    }
}
