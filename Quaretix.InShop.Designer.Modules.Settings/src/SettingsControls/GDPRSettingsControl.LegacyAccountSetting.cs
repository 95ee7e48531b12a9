/*
 * Copies GDPR consent settings for legacy and new accounts to and from processing reason kind
 * records, which are looked up by unique ID string in a ProcessingReasonKindCollection. For legacy
 * accounts, Save turns the setting's Mode and Rules into each matching kind's enabled flag,
 * auto-assignment, customer and account filters and email verification. Reset returns those kinds
 * to their defaults, and IsEqual compares two settings by Mode and then Rules, field by field. For
 * new accounts, Load goes the other way: it reads reason kinds back into plain fields, derives the
 * newsletter and public-profile modes from which kinds are enabled, and records whether every kind
 * it inspects is still at its default. When a checked lookup comes back null the method throws, so
 * the collection must hold those IDs before any of these methods runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.GDPR;
using Quaretix.InShop.BusinessLayer.Dialogs;

using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.SetValues;
using Quaretix.Misc;
using Quaretix.InShop.BusinessLayer.Codebooks;
using Quaretix.Misc.LanguageManager;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls {
    using ConfigManager;
    using Quaretix.InShop.BusinessLayer.GDPR.BusinessLogic;
    public partial class GDPRSettingsControl : UserControl, ISettingsInterface, IReportsChanges {
        private partial class GDPRLegacyAccountSetting {
            /// <summary>
            /// Lookups and writes alternate, so a missing ID throws after the earlier kinds have
            /// already been changed. The `as` cast turns an object of another type into null, so
            /// such an object fails the same check as a missing ID. The single-string
            /// ArgumentNullException constructor stores its text as ParamName.
            /// </summary>
            public void Save(BusinessCore core, ProcessingReasonKindCollection reasons) {
                ProcessingReasonKind unusedReason = reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_UNUSED") as ProcessingReasonKind;
                if (unusedReason == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_UNUSED not found!");
                // The unused-account kind depends only on Mode and ImplicitConsentForFirm, so it
                // is handled on its own before the dealer, firm, used and auto-registered kinds.
                applyOnUnusedReasonKind(unusedReason);
                ProcessingReasonKind dealerReason = reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_DEALER") as ProcessingReasonKind;
                if (dealerReason == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_DEALER not found!");
                // Enabled needs both Mode set to NEWCONSENT_FORSPECIFIED and the dealer flag,
                // while AutoAssignment below depends on the flag alone. For example, Mode
                // ALL_NEWCONSET_REQUIRED with ContractForDealers true leaves the kind disabled but
                // still set to AFTERCONSENT.
                dealerReason.Enabled = Mode == EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED && Rules.ContractForDealers;
                if (!Rules.ContractForDealers) dealerReason.AutoAssignment = EnumAutoAssignment.AUTONONE;
                else dealerReason.AutoAssignment = EnumAutoAssignment.AFTERCONSENT;
                ProcessingReasonKind firmReason = reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_FIRM") as ProcessingReasonKind;
                if (firmReason == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_FIRM not found!");
                // Follows the same pattern as the dealer kind, driven by ImplicitConsentForFirm:
                // the flag alone picks AFTERCONSENT or AUTONONE, and enabling also needs the
                // overall Mode.
                firmReason.Enabled = Mode == EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED && Rules.ImplicitConsentForFirm;
                if (!Rules.ImplicitConsentForFirm) firmReason.AutoAssignment = EnumAutoAssignment.AUTONONE;
                else firmReason.AutoAssignment = EnumAutoAssignment.AFTERCONSENT;
                ProcessingReasonKind usedReason = reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_USED") as ProcessingReasonKind;
                if (usedReason == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_USED not found!");
                // The if/else here tests the flag the other way round from the dealer and firm
                // blocks, but the result is the same: flag true gives AFTERCONSENT, flag false
                // gives AUTONONE.
                usedReason.Enabled = Mode == EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED && Rules.ImplicitConsentForActiveAccounts;
                if (Rules.ImplicitConsentForActiveAccounts) usedReason.AutoAssignment = EnumAutoAssignment.AFTERCONSENT;
                else usedReason.AutoAssignment = EnumAutoAssignment.AUTONONE;
                ProcessingReasonKind autoRegisteredReason = reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_AUTO") as ProcessingReasonKind;
                if (autoRegisteredReason == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_AUTO not found!");
                // The second condition here is an enum comparison rather than a bool: only
                // Rules.AutoregisteredMode equal to NEWCONSENT_FORSPECIFIED enables the kind and
                // gives AFTERCONSENT, and every other value of it gives AUTONONE.
                autoRegisteredReason.Enabled = Mode == EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED && Rules.AutoregisteredMode == EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
                if (Rules.AutoregisteredMode == EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED) autoRegisteredReason.AutoAssignment = EnumAutoAssignment.AFTERCONSENT;
                else {
                    autoRegisteredReason.AutoAssignment = EnumAutoAssignment.AUTONONE;
                }
                //------------------------- sendNews reasons ---------------------------------
                ProcessingReasonKind rKind_sendNews1 = reasons.FindByUniqueID("REASONKIND_LEGACY_ACCOUNT_SENDNEWS") as ProcessingReasonKind;
                // All four newsletter kinds are fetched and checked before any of them is written,
                // so a missing one aborts Save before any newsletter kind changes, though the
                // registration kinds above have already been written.
                ProcessingReasonKind rKind_sendNews2 = reasons.FindByUniqueID("REASONKIND_LEGACY_ACCOUNT_SENDNEWS_IMPL") as ProcessingReasonKind;
                ProcessingReasonKind rKind_sendNews3active = reasons.FindByUniqueID("REASONKIND_LEGACY_NEWSTAKING") as ProcessingReasonKind;
                ProcessingReasonKind rKind_sendNews3inactive = reasons.FindByUniqueID("REASONKIND_LEGACY_NEWSTAKING_ACTIVE") as ProcessingReasonKind;
                if (rKind_sendNews1 == null) throw new ArgumentNullException("REASONKIND_LEGACY_ACCOUNT_SENDNEWS not found!");
                if (rKind_sendNews2 == null) throw new ArgumentNullException("REASONKIND_LEGACY_ACCOUNT_SENDNEWS_IMPL not found!");
                if (rKind_sendNews3active == null) throw new ArgumentNullException("REASONKIND_LEGACY_NEWSTAKING not found!");
                if (rKind_sendNews3inactive == null) throw new ArgumentNullException("REASONKIND_LEGACY_NEWSTAKING_ACTIVE not found!");
                // The kind held as rKind_sendNews3active is enabled whatever the mode; only the
                // NONE case below changes its verification and implicit-consent flags.
                rKind_sendNews3active.Enabled = true;
                // These locals gather filters and enabled flags for the explicit and implicit
                // newsletter kinds, so that both the switch and the dormant-only override can
                // adjust them before a single final write. They start as all accounts, all
                // customers and disabled.
                EnumAccountUsageSelection sendNewsAccountUsage = EnumAccountUsageSelection.ALL_ACCOUNTS;
                EnumCustomerTypeSelection sendNewsCustomerTypeImpl = EnumCustomerTypeSelection.ALL_CUSTOMERS;
                EnumCustomerTypeSelection sendNewsCustomerTypeExpl = EnumCustomerTypeSelection.ALL_CUSTOMERS;
                bool inactiveReasonEnabled = false;
                bool sendNewsImplicitReasonEnabled = false;
                // Each mode splits customers between the explicit kind (sendNews1) and the
                // implicit kind (sendNews2). ALL enables only the explicit kind, for every
                // customer. FORSPECIFIED gives standard customers the explicit kind and active
                // dealers and firms the implicit one. NONE disables the explicit kind and enables
                // the implicit one with no email verification. Any other value leaves sendNews1's
                // Enabled and verification as they were.
                switch (Rules.ForSendNewsMode) {
                    case EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED:
                        rKind_sendNews1.Enabled = true;
                        rKind_sendNews1.EmailVerificationRequired = true;
                        sendNewsImplicitReasonEnabled = false;
                        break;
                    case EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED:
                        rKind_sendNews1.Enabled = true;
                        rKind_sendNews1.EmailVerificationRequired = true;
                        sendNewsCustomerTypeExpl = EnumCustomerTypeSelection.ALL_STANDARD_CUSTOMERS;
                        sendNewsImplicitReasonEnabled = true;
                        sendNewsCustomerTypeImpl = EnumCustomerTypeSelection.ONLY_ACTIVE_DEALERS_AND_FIRMS;
                        break;
                    case EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED:
                        rKind_sendNews1.Enabled = false;
                        rKind_sendNews1.EmailVerificationRequired = true;
                        sendNewsImplicitReasonEnabled = true;
                        rKind_sendNews2.EmailVerificationRequired = false;
                        rKind_sendNews3active.EmailVerificationRequired = false;
                        rKind_sendNews3active.ImplicitConsentOnAutoAssignment = true;
                        break;
                }
                // In NONE mode the dormant-only flag is ignored. In any other mode it enables the
                // implicit kind, limits it to dormant accounts and enables the kind held as
                // rKind_sendNews3inactive. Example: FORSPECIFIED with the flag set ends with the
                // implicit kind enabled for dormant active dealers and firms and the explicit kind
                // covering standard customers. ALL with the flag set enables the implicit kind for
                // the dormant accounts of all customers.
                if (Rules.ForSendNewsMode != EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED) {
                    if (Rules.ForSendNewsConsentOnlyInactive) {
                        sendNewsImplicitReasonEnabled = true;
                        sendNewsAccountUsage = EnumAccountUsageSelection.IN_DORMANT_STATE_ACCOUNTS;
                        inactiveReasonEnabled = true;
                    }
                }
                // These writes come after both the switch and the override and always run, so a
                // mode that leaves the locals untouched, such as NONE, sets the implicit kind back
                // to ALL_ACCOUNTS and ALL_CUSTOMERS.
                rKind_sendNews2.ForAccountUsage = sendNewsAccountUsage;
                rKind_sendNews2.ForCustomerType = sendNewsCustomerTypeImpl;

                rKind_sendNews1.ForCustomerType = sendNewsCustomerTypeExpl;
                // The inactive kind is disabled unless the dormant override ran; for example, NONE
                // mode always disables it here.
                rKind_sendNews3inactive.Enabled = inactiveReasonEnabled;
                rKind_sendNews2.Enabled = sendNewsImplicitReasonEnabled;
                // Both public-profile kinds are checked before either is written.
                ProcessingReasonKind publicReasonExp = reasons.FindByUniqueID("REASONKIND_LEGACY_ACCOUNT_PUBLIC") as ProcessingReasonKind;
                ProcessingReasonKind publicReasonImpl = reasons.FindByUniqueID("REASONKIND_LEGACY_ACCOUNT_PUBLIC_IMPL") as ProcessingReasonKind;
                if (publicReasonExp == null) throw new ArgumentNullException("REASONKIND_LEGACY_ACCOUNT_PUBLIC not found!");
                if (publicReasonImpl == null) throw new ArgumentNullException("REASONKIND_LEGACY_ACCOUNT_PUBLIC_IMPL not found!");

                // ALL uses only the explicit kind, for every customer. NONE uses only the implicit
                // kind, for every customer, without verification. FORSPECIFIED enables both,
                // giving standard customers the explicit kind and active dealers and firms the
                // implicit one. In the ALL case the implicit kind's customer type and verification
                // are left unchanged. Values outside these three leave both kinds untouched.
                switch (Rules.ForPublicMode) {
                    case EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED:
                        publicReasonExp.Enabled = true;
                        publicReasonExp.EmailVerificationRequired = true;
                        publicReasonExp.ForCustomerType = EnumCustomerTypeSelection.ALL_CUSTOMERS;

                        publicReasonImpl.Enabled = false;
                        break;
                    case EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED:
                        publicReasonExp.Enabled = true;
                        publicReasonExp.EmailVerificationRequired = true;
                        publicReasonExp.ForCustomerType = EnumCustomerTypeSelection.ALL_STANDARD_CUSTOMERS;

                        publicReasonImpl.Enabled = true;
                        publicReasonImpl.ForCustomerType = EnumCustomerTypeSelection.ONLY_ACTIVE_DEALERS_AND_FIRMS;
                        publicReasonImpl.EmailVerificationRequired = false;
                        break;
                    case EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED:
                        publicReasonExp.Enabled = false;
                        publicReasonExp.EmailVerificationRequired = true;
                        publicReasonExp.ForCustomerType = EnumCustomerTypeSelection.ALL_CUSTOMERS;

                        publicReasonImpl.Enabled = true;
                        publicReasonImpl.ForCustomerType = EnumCustomerTypeSelection.ALL_CUSTOMERS;
                        publicReasonImpl.EmailVerificationRequired = false;
                        break;
                }
            }

            /// <summary>
            /// Calls ResetToDefault on the registration, newsletter and public kinds it looks up,
            /// in the same order Save handles them. It ignores Mode and Rules, and returns true
            /// whenever it does not throw.
            /// </summary>
            public bool Reset(BusinessCore core, ProcessingReasonKindCollection reasons) {
                // users for legregistration
                ProcessingReasonKind unusedReason = reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_UNUSED") as ProcessingReasonKind;
                if (unusedReason == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_UNUSED not found!");
                unusedReason.ResetToDefault();

                ProcessingReasonKind dealerReason = reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_DEALER") as ProcessingReasonKind;
                if (dealerReason == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_DEALER not found!");
                dealerReason.ResetToDefault();

                ProcessingReasonKind firmReason = reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_FIRM") as ProcessingReasonKind;
                if (firmReason == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_FIRM not found!");
                firmReason.ResetToDefault();

                ProcessingReasonKind usedReason = reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_USED") as ProcessingReasonKind;
                if (usedReason == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_USED not found!");
                usedReason.ResetToDefault();

                ProcessingReasonKind autoRegisteredReason = reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_AUTO") as ProcessingReasonKind;
                if (autoRegisteredReason == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_AUTO not found!");
                autoRegisteredReason.ResetToDefault();

                //------------------------- sendNews reasons ---------------------------------
                ProcessingReasonKind rKind_sendNews1 = reasons.FindByUniqueID("REASONKIND_LEGACY_ACCOUNT_SENDNEWS") as ProcessingReasonKind;
                ProcessingReasonKind rKind_sendNews2 = reasons.FindByUniqueID("REASONKIND_LEGACY_ACCOUNT_SENDNEWS_IMPL") as ProcessingReasonKind;
                if (rKind_sendNews1 == null) throw new ArgumentNullException("REASONKIND_LEGACY_ACCOUNT_SENDNEWS not found!");
                rKind_sendNews1.ResetToDefault();
                rKind_sendNews2.ResetToDefault();
                ProcessingReasonKind publicReasonExp = reasons.FindByUniqueID("REASONKIND_LEGACY_ACCOUNT_PUBLIC") as ProcessingReasonKind;
                ProcessingReasonKind publicReasonImpl = reasons.FindByUniqueID("REASONKIND_LEGACY_ACCOUNT_PUBLIC_IMPL") as ProcessingReasonKind;
                if (publicReasonExp == null) throw new ArgumentNullException("REASONKIND_LEGACY_ACCOUNT_PUBLIC not found!");
                publicReasonExp.ResetToDefault();
                publicReasonImpl.ResetToDefault();
                return true;
            }

            /// <summary>
            /// Enabled, ONLY_BY_EMAIL_SENT auto-assignment and implicit consent are set the same
            /// way on every path; only email verification and customer type vary. Example: Mode
            /// NONE gives no verification and ALL_CUSTOMERS. FORSPECIFIED with
            /// ImplicitConsentForFirm gives verification and ALL_STANDARD_CUSTOMERS. FORSPECIFIED
            /// without that flag, or ALL, gives verification and ALL_CUSTOMERS.
            /// </summary>
            private void applyOnUnusedReasonKind(ProcessingReasonKind unusedReason) {
                unusedReason.Enabled = true; // platnost souhlasu je nezávislá na evidenci, ro udržení konsistence hodnot je třeba atribut povinně nastavit
                unusedReason.AutoAssignment = EnumAutoAssignment.ONLY_BY_EMAIL_SENT;

                // This flag records whether the narrower customer type was assigned, so the single
                // fallback at the end covers every other path without repeating the assignment in
                // each branch.
                bool customerTypeSet = false;
                if (Mode == EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED) {
                    unusedReason.ImplicitConsentOnAutoAssignment = true;
                    unusedReason.EmailVerificationRequired = false;
                } else {
                    unusedReason.ImplicitConsentOnAutoAssignment = true;
                    unusedReason.EmailVerificationRequired = true;
                    if (Mode == EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED) {
                        if (Rules.ImplicitConsentForFirm) {
                            unusedReason.ForCustomerType = EnumCustomerTypeSelection.ALL_STANDARD_CUSTOMERS;
                            customerTypeSet = true;
                        }
                    }
                }
                if (!customerTypeSet) unusedReason.ForCustomerType = EnumCustomerTypeSelection.ALL_CUSTOMERS;
            }
            /// <summary>
            /// Returns true only when Mode and every Rules field match. The `&amp;&amp;` skips the
            /// Rules comparison once Mode differs. source and both Rules objects must be non-null,
            /// otherwise the member access throws.
            /// </summary>
            public bool IsEqual(GDPRLegacyAccountSetting source) {
                bool val1 = this.Mode == source.Mode;
                val1 = val1 && Rules.IsEqual(source.Rules);
                return val1;
            }
        }
        /// <summary>
        /// A mutable holder for the legacy-account choices that Save reads and IsEqual compares.
        /// The bool flags start false, and the three enum fields have no initializer, so they start
        /// at their enum's zero value.
        /// </summary>
        public class GDPRLegacyAccountsRules {
            public bool ContractForDealers = false;
            public bool ImplicitConsentForFirm = false;
            public bool ImplicitConsentForActiveAccounts = false;
            public EnumLegacyConsentAccountsMode AutoregisteredMode;
            public EnumLegacyConsentAccountsMode ForSendNewsMode;
            public EnumLegacyConsentAccountsMode ForPublicMode;
            public bool ForSendNewsConsentOnlyInactive = false;

            /// <summary>
            /// Compares all seven fields by value. A field added to this class must also be added
            /// here, or IsEqual will report settings that differ in it as equal.
            /// </summary>
            public bool IsEqual(GDPRLegacyAccountsRules source) {
                return ContractForDealers == source.ContractForDealers && ImplicitConsentForFirm == source.ImplicitConsentForFirm && ImplicitConsentForActiveAccounts == source.ImplicitConsentForActiveAccounts && AutoregisteredMode == source.AutoregisteredMode && ForSendNewsMode == source.ForSendNewsMode && ForPublicMode == source.ForPublicMode && ForSendNewsConsentOnlyInactive == source.ForSendNewsConsentOnlyInactive;
            }
        }
        public partial class GDPRNewAccountSetting {
            /// <summary>
            /// Load assigns each of these fields when it completes, so the initializers below only
            /// matter for an instance whose Load has not yet run or threw early.
            /// </summary>
            public bool ConsentIsExplicit;
            public bool EmailVerificationRequired;
            public bool SetDefaultExpiration;
            public bool AssignHistoryReason;
            public bool HistoryReasonExplicitConsent;
            public EnumImportedAccountMode ImportedAccountMode;
            public bool ContractForDealers = false;
            public bool FirmIsConsentImplicit = false;
            public EnumLegacyConsentAccountsMode ForSendNewsMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
            public EnumLegacyConsentAccountsMode ForPublicMode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;

            /// <summary>
            /// True only when every reason kind Load inspects reports IsDefault; each lookup ANDs
            /// its result in, so a single non-default kind makes it false.
            /// </summary>
            public bool IsDefault;
            /// <summary>
            /// Returns true whenever it completes. Missing registration, dealer, firm, history or
            /// temp-account kinds throw EDefaultConfigurationMissing, and missing newsletter or
            /// public kinds throw ArgumentNullException. Fields assigned before a throw keep their
            /// new values.
            /// </summary>
            public bool Load(BusinessCore core, ProcessingReasonKindCollection reasonKinds) {
                IsDefault = true;
                ProcessingReasonKind rkReg = reasonKinds.FindByUniqueID("REASONKIND_USERREGISTRATION") as ProcessingReasonKind;
                if (rkReg == null) throw new EDefaultConfigurationMissing("Processing reason kind REASONKIND_USERREGISTRATION not found!");
                ProcessingReasonKind rkImpReg = reasonKinds.FindByUniqueID("REASONKIND_USERREGISTRATION_IMPL") as ProcessingReasonKind;
                if (rkImpReg == null) throw new EDefaultConfigurationMissing("Processing reason kind REASONKIND_USERREGISTRATION_IMPL not found!");
                // ConsentIsExplicit is always false after Load; no reason kind feeds it.
                ConsentIsExplicit = false;
                EmailVerificationRequired = rkReg.EmailVerificationRequired;

                // The default expiration comes from the registration kind; the temp-account
                // expiration is loaded separately further down.
                DefaultExpiration.Load(rkReg);
                SetDefaultExpiration = rkReg.SetDefaultExpiration;
                IsDefault = IsDefault && rkReg.IsDefault;
                ProcessingReasonKind rkDealer = reasonKinds.FindByUniqueID("REASONKIND_DEALER") as ProcessingReasonKind;
                if (rkDealer == null) throw new EDefaultConfigurationMissing("Processing reason kind REASONKIND_DEALER not found!");
                // A dealer contract or implicit firm consent counts only when its kind is enabled
                // and auto-assigned AFTEREMAIL; an enabled kind with any other assignment reads as
                // false.
                ContractForDealers = rkDealer.Enabled && rkDealer.AutoAssignment == EnumAutoAssignment.AFTEREMAIL;
                IsDefault = IsDefault && rkDealer.IsDefault;
                ProcessingReasonKind rkFirm = reasonKinds.FindByUniqueID("REASONKIND_FIRM") as ProcessingReasonKind;
                if (rkFirm == null) throw new EDefaultConfigurationMissing("Processing reason kind REASONKIND_FIRM not found!");
                FirmIsConsentImplicit = rkFirm.Enabled && rkFirm.AutoAssignment == EnumAutoAssignment.AFTEREMAIL;
                IsDefault = IsDefault && rkFirm.IsDefault;
                ProcessingReasonKind rkHistoryUser = reasonKinds.FindByUniqueID("REASONKIND_USERORDERHISTORY") as ProcessingReasonKind;
                if (rkHistoryUser == null) throw new EDefaultConfigurationMissing("Processing reason kind REASONKIND_USERORDERHISTORY not found!");
                AssignHistoryReason = rkHistoryUser.Enabled && rkHistoryUser.AutoAssignment == EnumAutoAssignment.AFTEREMAIL;
                // Taken from IsConsentImplicit whether or not the history kind is enabled, unlike
                // AssignHistoryReason just above.
                HistoryReasonExplicitConsent = !rkHistoryUser.IsConsentImplicit;
                IsDefault = IsDefault && rkHistoryUser.IsDefault;
                // Later checks override earlier ones. Examples: implicit registration enabled with
                // rkReg AFTEREMAIL gives CONSENT_REQUIRED; implicit registration enabled with
                // rkReg AUTONONE gives CONSENT_ISIMPLICIT; implicit registration disabled with
                // rkReg AUTONONE gives MANUAL.
                ImportedAccountMode = EnumImportedAccountMode.MANUAL;
                if (rkImpReg.Enabled) ImportedAccountMode = EnumImportedAccountMode.CONSENT_ISIMPLICIT;
                if (rkReg.AutoAssignment != EnumAutoAssignment.AUTONONE) {
                    ImportedAccountMode = EnumImportedAccountMode.CONSENT_REQUIRED;
                }
                ProcessingReasonKind rkTempAccount = reasonKinds.FindByUniqueID("REASONKIND_ACCOUNT_TEMP") as ProcessingReasonKind;
                if (rkTempAccount == null) throw new EDefaultConfigurationMissing("Processing reason kind REASONKIND_ACCOUNT_TEMP not found!");
                TempManualExpiration.Load(rkTempAccount);
                IsDefault = IsDefault && rkTempAccount.IsDefault;

                // These and the public kinds below use the REASONKIND_ACCOUNT_ IDs, not the
                // REASONKIND_LEGACY_ACCOUNT_ IDs that Save writes.
                ProcessingReasonKind rk_nwsltr1 = reasonKinds.FindByUniqueID("REASONKIND_ACCOUNT_SENDNEWS") as ProcessingReasonKind;
                ProcessingReasonKind rk_nwsltr2 = reasonKinds.FindByUniqueID("REASONKIND_ACCOUNT_SENDNEWS_IMPL") as ProcessingReasonKind;
                if (rk_nwsltr1 == null) throw new ArgumentNullException("REASONKIND_ACCOUNT_SENDNEWS not found!");
                if (rk_nwsltr2 == null) throw new ArgumentNullException("REASONKIND_ACCOUNT_SENDNEWS_IMPL not found!");
                IsDefault = IsDefault && rk_nwsltr1.IsDefault && rk_nwsltr2.IsDefault;

                // When the explicit kind is enabled with AFTEREMAIL or EXPLICIT, the mode is ALL,
                // raised to FORSPECIFIED if the implicit kind is enabled and limited to
                // ONLY_ACTIVE_DEALERS_AND_FIRMS. Otherwise the mode is NONE if the implicit kind
                // is enabled, and MISMATCH if not. For example, an explicit kind enabled but set
                // to AUTONONE, with the implicit kind off, gives MISMATCH. Both branches overwrite
                // this first assignment.
                ForSendNewsMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
                if (rk_nwsltr1.Enabled && (rk_nwsltr1.AutoAssignment == EnumAutoAssignment.AFTEREMAIL || rk_nwsltr1.AutoAssignment == EnumAutoAssignment.EXPLICIT)) {
                    ForSendNewsMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
                    if (rk_nwsltr2.Enabled && rk_nwsltr2.ForCustomerType == EnumCustomerTypeSelection.ONLY_ACTIVE_DEALERS_AND_FIRMS) ForSendNewsMode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
                } else {
                    if (rk_nwsltr2.Enabled) ForSendNewsMode = EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;
                    else ForSendNewsMode = EnumLegacyConsentAccountsMode.MISMATCH;
                }
                ProcessingReasonKind rk_pub1 = reasonKinds.FindByUniqueID("REASONKIND_ACCOUNT_PUBLIC") as ProcessingReasonKind;
                ProcessingReasonKind rk_pub2 = reasonKinds.FindByUniqueID("REASONKIND_ACCOUNT_PUBLIC_IMPL") as ProcessingReasonKind;
                if (rk_pub1 == null) throw new ArgumentNullException("REASONKIND_ACCOUNT_PUBLIC not found!");
                if (rk_pub2 == null) throw new ArgumentNullException("REASONKIND_ACCOUNT_PUBLIC_IMPL not found!");
                IsDefault = IsDefault && rk_pub1.IsDefault && rk_pub2.IsDefault;

                // Uses the same derivation as the newsletter mode, applied to the explicit and
                // implicit public-profile kinds, including the MISMATCH result when neither one
                // qualifies.
                ForPublicMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
                if (rk_pub1.Enabled && (rk_pub1.AutoAssignment == EnumAutoAssignment.AFTEREMAIL || rk_pub1.AutoAssignment == EnumAutoAssignment.EXPLICIT)) {
                    ForPublicMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
                    if (rk_pub2.Enabled && rk_pub2.ForCustomerType == EnumCustomerTypeSelection.ONLY_ACTIVE_DEALERS_AND_FIRMS) ForPublicMode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
                } else {
                    if (rk_pub2.Enabled) ForPublicMode = EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;
                    else ForPublicMode = EnumLegacyConsentAccountsMode.MISMATCH;
                }

                return true;
            }
        }
    }
}
