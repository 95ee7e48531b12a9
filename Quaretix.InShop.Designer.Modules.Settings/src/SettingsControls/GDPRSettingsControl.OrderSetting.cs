/*
 * Maps the GDPR data-retention settings shown in the settings control to and from processing
 * reason kinds and their ending rules. GDPRSetting builds one ProcessingReasonKindCollection for
 * each load, save or reset and passes that same collection to the order, legacy-account and
 * new-account parts, so all their edits land in one set of objects. Each part looks kinds up by
 * unique ID and copies enabled flags, expiration periods and units, and expiration borders into
 * plain fields. It also combines the IsDefault flags and the newest ChangedOn value of the kinds
 * it reads. Writing calls PrepareForUpdate on a kind before changing it, then persists the
 * collection with SaveCollection. A missing kind or rule throws, so a partly configured database
 * aborts the whole operation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.GDPR;
using Quaretix.InShop.Designer.Modules.Settings.SharedControls;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    public partial class GDPRSettingsControl : UserControl, ISettingsInterface, IReportsChanges
    {
        /// <summary>
        /// Aggregates the four GDPR setting groups so the control can load, save or reset them as
        /// one unit against a shared reason-kind collection.
        /// </summary>
        private class GDPRSetting
        {
            public GDPRBasicSetting BasicSetting;
            public GDPROrderSetting OrderSetting;
            public GDPRLegacyAccountSetting LegacyAccountSetting;
            public GDPRNewAccountSetting NewAccountSetting;

            /// <summary>
            /// Every part is created up front, so Load can be called right away without null checks
            /// on the groups.
            /// </summary>
            public GDPRSetting()
            {
                BasicSetting = new GDPRBasicSetting();
                OrderSetting = new GDPROrderSetting();
                LegacyAccountSetting = new GDPRLegacyAccountSetting();
                NewAccountSetting = new GDPRNewAccountSetting();
            }

            /// <summary>
            /// BasicSetting is loaded from the core alone. The other three parts read from one
            /// freshly built collection, so they all see the same snapshot of reason kinds.
            /// </summary>
            public void Load(BusinessCore core)
            {
                BasicSetting.Load(core);
                // The collection is built anew on every call rather than cached, so each Load
                // reflects the current stored state.
                ProcessingReasonKindCollection reasons = new ProcessingReasonKindCollection(core, "AllProcessingReasonKinds");
                OrderSetting.Load(core, reasons);
                LegacyAccountSetting.Load(core, reasons);
                NewAccountSetting.Load(core, reasons);
            }

            /// <summary>
            /// The three reason-based parts mutate the same collection instance in turn, and the
            /// closing SaveCollection persists all of their edits together.
            /// </summary>
            public void Save(BusinessCore core)
            {
                BasicSetting.Save(core);
                ProcessingReasonKindCollection reasons = new ProcessingReasonKindCollection(core, "AllProcessingReasonKinds");
                OrderSetting.Save(core, reasons);
                LegacyAccountSetting.Save(core, reasons);
                NewAccountSetting.Save(core, reasons);
                // This call runs after every part has written its values, so any edits one part
                // leaves unsaved are flushed here in one step.
                reasons.SaveCollection();
            }

            /// <summary>
            /// Resets the reason kinds of the order, legacy-account and new-account groups to their
            /// defaults, then reloads those groups from the same collection so their fields show
            /// the reset values. BasicSetting is not touched here.
            /// </summary>
            internal void Reset(BusinessCore core)
            {
                ProcessingReasonKindCollection reasons = new ProcessingReasonKindCollection(core, "AllProcessingReasonKinds");
                LegacyAccountSetting.Reset(core, reasons);
                NewAccountSetting.Reset(core, reasons);
                OrderSetting.Reset(core, reasons);

                // The reload must follow every ResetToDefault call, otherwise the fields would
                // still hold the values from before the reset.
                LegacyAccountSetting.Load(core, reasons);
                NewAccountSetting.Load(core, reasons);
                OrderSetting.Load(core, reasons);
            }
        }

        /// <summary>
        /// A retention length as a count of periods plus their unit. It can be read from and
        /// written to either a reason kind's default expiration or a rule's own expiration.
        /// </summary>
        public class Expiration
        {
            public int Periods;
            public EnumExpirationUnit Unit;
            /// <summary>
            /// Reads the kind-level default: DefaultExpiration becomes Periods and ExpirationUnit
            /// becomes Unit.
            /// </summary>
            internal void Load(ProcessingReasonKind reason)
            {
                Periods = reason.DefaultExpiration;
                Unit = reason.ExpirationUnit;
            }
            internal void Save(ProcessingReasonKind reason)
            {
                reason.DefaultExpiration = Periods;
                reason.ExpirationUnit = Unit;
            }
            /// <summary>
            /// Reads the rule-level values, which are held in the rule's Expiration and
            /// ExpirationUnit properties rather than in the kind defaults.
            /// </summary>
            internal void Load(ProcessingReasonRule rule)
            {
                Periods = rule.Expiration;
                Unit = rule.ExpirationUnit;
            }
            internal void Save(ProcessingReasonRule rule)
            {
                rule.Expiration = Periods;
                rule.ExpirationUnit = Unit;
            }
            /// <summary>
            /// Value comparison used to detect unsaved edits. For example, 3 months and 3 months
            /// are equal, while 3 months and 3 years are not.
            /// </summary>
            public bool IsEqual(Expiration source) => Periods == source.Periods && Unit == source.Unit;
        }
        /// <summary>
        /// Holds the order-related retention settings spread over four reason kinds: archivation,
        /// execution, auxiliary data and history. The execution kind has three ending rules, for
        /// the executed, delivered and canceled order states.
        /// </summary>
        private class GDPROrderSetting
        {
            //nastavení archivace
            public bool ArchivationEnabled = false;
            /// <summary>
            /// Loaded from and saved to the archivation kind's default expiration.
            /// </summary>
            public Expiration ArchivationExpiration = new Expiration();
            //nastavení pro plnění objednávky
            public bool GuarantyOnExecution = true;
            /// <summary>
            /// Both this field and AfterExecutionExpiration are loaded from the same
            /// completely-executed rule. GuarantyOnExecution decides which one of them Save writes
            /// back.
            /// </summary>
            public Expiration AfterGuarantyExpiration = new Expiration();
            public Expiration AfterExecutionExpiration = new Expiration();
            public Expiration AfterCancelExpiration = new Expiration();
            public Expiration DefaultExpiration = new Expiration();
            public Expiration OnDeliveryExpiration = new Expiration();
            /// <summary>
            /// BasicDataType and BasicFields are not read or written by Load or Save in this class.
            /// Only IsEqual consults them.
            /// </summary>
            public EnumBasicData BasicDataType = EnumBasicData.REQUIRED;
            public List<string> BasicFields;
            public Expiration OptionalDataExpiration = new Expiration();
            public bool RegExpires = false;
            public Expiration RegExpiration = new Expiration();
            /// <summary>
            /// Set by Load to the AND of the IsDefault flags of the archivation and execution
            /// kinds.
            /// </summary>
            public bool IsDefault;
            /// <summary>
            /// vede se MAX z DateChenged polozky v Kind a Rule
            /// </summary>
            public DateTime DateChanged = DateTime.MinValue;

            /// <summary>
            /// Reads the four order kinds and three execution rules in a fixed sequence and returns
            /// true, or throws at the first missing kind or rule. The fields of earlier steps stay
            /// filled if a later lookup throws.
            /// </summary>
            public bool Load(BusinessCore core, ProcessingReasonKindCollection reasons)
            {
                // Starts as true so that each later AND can only clear it.
                IsDefault = true;
                ProcessingReasonKind reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_ORDERARCHIVATION");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_ORDERARCHIVATION not found!");
                ArchivationEnabled = reasonKind.Enabled;
                ArchivationExpiration.Load(reasonKind);
                IsDefault = IsDefault && reasonKind.IsDefault;
                // Keeps the newest ChangedOn seen. With the field starting at DateTime.MinValue,
                // the first kind's ChangedOn is taken whenever it is later than that.
                if (reasonKind.ChangedOn > DateChanged) DateChanged = reasonKind.ChangedOn;

                reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_ORDEREXECUTION");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_ORDEREXECUTION not found!");
                DefaultExpiration.Load(reasonKind);
                IsDefault = IsDefault && reasonKind.IsDefault;
                if (reasonKind.ChangedOn > DateChanged) DateChanged = reasonKind.ChangedOn;
                ProcessingReasonRule rule = reasonKind.FindEndingRule(EnumOrderState.CompletelyExecuted);
                if (rule == null) throw new ArgumentNullException(@"Rule for order state FINISHED not found!");
                // The border stored on the executed rule is the single source of this flag.
                // GUARANTY means true, and any other border means false.
                GuarantyOnExecution = (rule.ExpirationBorder == EnumProcessingExpirationBorder.GUARANTY);
                AfterGuarantyExpiration.Load(rule);
                // Loading the same rule into both fields means that whichever option is inactive
                // starts out mirroring the active one.
                AfterExecutionExpiration.Load(rule);

                // The delivered and canceled rules are looked up on the execution kind loaded
                // above, not on a separate kind.
                rule = reasonKind.FindEndingRule(EnumOrderState.SuccessfullyDelivered);
                if (rule == null) throw new ArgumentNullException(@"Rule for order state SUCCESSFULLY_DELIVERED not found!");
                OnDeliveryExpiration.Load(rule);

                rule = reasonKind.FindEndingRule(EnumOrderState.Canceled);
                if (rule == null) throw new ArgumentNullException(@"Rule for order state CANCELLED not found!");
                AfterCancelExpiration.Load(rule);
                // Unlike the first two kinds, the auxiliary-data kind only updates DateChanged and
                // does not affect IsDefault.
                reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_ORDERAUXDATA");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_ORDERAUXDATA not found!");
                OptionalDataExpiration.Load(reasonKind);
                if (reasonKind.ChangedOn > DateChanged) DateChanged = reasonKind.ChangedOn;
                reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_ORDERHISTORY");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_ORDERHISTORY not found!");
                // The history kind's SetDefaultExpiration flag is shown as whether registration
                // data expires at all. RegExpiration holds the length.
                RegExpires = reasonKind.SetDefaultExpiration;
                RegExpiration.Load(reasonKind);
                if (reasonKind.ChangedOn > DateChanged) DateChanged = reasonKind.ChangedOn;
                return true;
            }

            /// <summary>
            /// Writes the fields back into the collection's kinds and rules, calling
            /// PrepareForUpdate on each kind before changing it, and then saves the collection
            /// itself.
            /// </summary>
            public bool Save(BusinessCore core, ProcessingReasonKindCollection reasons)
            {
                ProcessingReasonKind reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_ORDERARCHIVATION");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_ORDERARCHIVATION not found!");
                reasonKind.PrepareForUpdate();
                reasonKind.Enabled = ArchivationEnabled;
                ArchivationExpiration.Save(reasonKind);

                reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_ORDEREXECUTION");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_ORDEREXECUTION not found!");
                reasonKind.PrepareForUpdate();
                DefaultExpiration.Save(reasonKind);
                // Saving always marks the execution kind as using a default expiration, whatever
                // it held before.
                reasonKind.SetDefaultExpiration = true;

                ProcessingReasonRule rule = reasonKind.FindEndingRule(EnumOrderState.CompletelyExecuted);
                if (rule == null) throw new ArgumentNullException(@"Rule for order state FINISHED not found!");
                // The border and the expiration source follow the same flag. For example, with
                // GuarantyOnExecution set and AfterGuarantyExpiration at 2 years, the executed
                // rule gets border GUARANTY and 2 years. With the flag cleared, it gets ORDER_END
                // and AfterExecutionExpiration.
                rule.ExpirationBorder = GuarantyOnExecution
                    ? EnumProcessingExpirationBorder.GUARANTY
                    : EnumProcessingExpirationBorder.ORDER_END;
                if (GuarantyOnExecution) AfterGuarantyExpiration.Save(rule);
                else AfterExecutionExpiration.Save(rule);

                // The rules are edited without their own PrepareForUpdate call. They belong to the
                // execution kind, which was prepared above.
                rule = reasonKind.FindEndingRule(EnumOrderState.SuccessfullyDelivered);
                if (rule == null) throw new ArgumentNullException(@"Rule for order state SUCCESSFULLY_DELIVERED not found!");
                if (rule != null)
                {

                    // With guaranty on, the delivered rule copies the executed rule's guaranty
                    // border and period. Otherwise it gets ORDER_END and OnDeliveryExpiration. For
                    // example, 6 months stored in OnDeliveryExpiration is written only when
                    // GuarantyOnExecution is false.
                    if (GuarantyOnExecution)
                    {
                        rule.ExpirationBorder = EnumProcessingExpirationBorder.GUARANTY;
                        AfterGuarantyExpiration.Save(rule);
                    }
                    else
                    {
                        rule.ExpirationBorder = EnumProcessingExpirationBorder.ORDER_END;
                        OnDeliveryExpiration.Save(rule);
                    }
                }
                // The canceled rule only gets its period and unit. Its border is left as it was.
                rule = reasonKind.FindEndingRule(EnumOrderState.Canceled);
                if (rule == null) throw new ArgumentNullException(@"Rule for order state CANCELLED not found!");
                AfterCancelExpiration.Save(rule);
                reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_ORDERAUXDATA");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_ORDERAUXDATA not found!");
                reasonKind.PrepareForUpdate();
                OptionalDataExpiration.Save(reasonKind);
                reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_ORDERHISTORY");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_ORDERHISTORY not found!");
                reasonKind.PrepareForUpdate();
                reasonKind.SetDefaultExpiration = RegExpires;
                RegExpiration.Save(reasonKind);
                // Persists the collection here, so a standalone call to this method stores the
                // order settings even without GDPRSetting.Save.
                reasons.SaveCollection();
                return true;
            }

            /// <summary>
            /// Sets the four order kinds back to their defaults and then returns true. It does not
            /// refresh the fields or save the collection, which is why GDPRSetting.Reset reloads
            /// afterwards.
            /// </summary>
            public bool Reset(BusinessCore core, ProcessingReasonKindCollection reasons)
            {
                ProcessingReasonKind reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_ORDERARCHIVATION");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_ORDERARCHIVATION not found!");
                reasonKind.ResetToDefault();

                reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_ORDEREXECUTION");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_ORDEREXECUTION not found!");
                reasonKind.ResetToDefault();
                reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_ORDERAUXDATA");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_ORDERAUXDATA not found!");
                reasonKind.ResetToDefault();

                reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_ORDERHISTORY");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_ORDERHISTORY not found!");
                reasonKind.ResetToDefault();
                return true;
            }

            /// <summary>
            /// Compares every editable field, including BasicDataType and BasicFields, so a change
            /// to any of them counts as a difference.
            /// </summary>
            public bool IsEqual(GDPROrderSetting source)
                => ArchivationEnabled == source.ArchivationEnabled &&
                ArchivationExpiration.IsEqual(source.ArchivationExpiration) &&
                GuarantyOnExecution == source.GuarantyOnExecution &&
                AfterGuarantyExpiration.IsEqual(source.AfterGuarantyExpiration) &&
                AfterExecutionExpiration.IsEqual(source.AfterExecutionExpiration) &&
                AfterCancelExpiration.IsEqual(source.AfterCancelExpiration) &&
                DefaultExpiration.IsEqual(source.DefaultExpiration) &&
                OnDeliveryExpiration.IsEqual(source.OnDeliveryExpiration) &&
                BasicDataType == source.BasicDataType &&
                IsEqualList(BasicFields, source.BasicFields) &&
                OptionalDataExpiration.IsEqual(source.OptionalDataExpiration) &&
                RegExpires == source.RegExpires &&
                RegExpiration.IsEqual(source.RegExpiration)
                ;

            /// <summary>
            /// Compares two field lists by their comma-joined text, ignoring case. Null equals only
            /// null, so null and an empty list differ, while two empty lists both join to an empty
            /// string and are equal.
            /// </summary>
            private bool IsEqualList(List<string> list1, List<string> list2)
            {
                if (list1 == null && list2 == null) return true;
                else if (list1 != null && list2 == null) return false;
                else if (list1 == null && list2 != null) return false;

                else
                {
                    // Order matters after joining. For example, ["Name","City"] equals
                    // ["name","city"], but it does not equal ["City","Name"].
                    string left = string.Join(",", list1.ToArray());
                    string right = string.Join(",", list2.ToArray());
                    if (string.Compare(left, right, true) == 0) return true;
                    else return false;
                }
            }
        }

        private partial class GDPRLegacyAccountSetting
        {
            /// <summary>
            /// Derived during Load from several legacy registration kinds rather than stored in one
            /// place.
            /// </summary>
            public EnumLegacyConsentAccountsMode Mode;
            public GDPRLegacyAccountsRules Rules;
            public bool IsDefault;
            /// <summary>
            /// vede se MAX z DateChenged polozky v Kind a Rule
            /// </summary>
            public DateTime DateChanged = DateTime.MinValue;

            /// <summary>
            /// Rules is created here so Load can set its properties without a null check.
            /// </summary>
            public GDPRLegacyAccountSetting()
            {
                Rules = new GDPRLegacyAccountsRules();
            }

            /// <summary>
            /// Builds Mode and Rules from the legacy registration and legacy-account kinds,
            /// combining their IsDefault flags with AND. A kind that is not found throws, except
            /// the two implicit kinds, which are read without a check.
            /// </summary>
            public bool Load(BusinessCore core, ProcessingReasonKindCollection reasons)
            {
                IsDefault = true;
                ProcessingReasonKind reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_UNUSED");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_UNUSED not found!");
                // DateChanged only moves forward when a kind is newer by more than one second. For
                // example, a stored 10:00:00.5 is not replaced by 10:00:01.2, because the gap is
                // only 0.7 s.
                if (reasonKind.ChangedOn > DateChanged && (reasonKind.ChangedOn - DateChanged).TotalSeconds > 1) DateChanged = reasonKind.ChangedOn;
                // This unused-account kind sets the starting Mode. Any of the dealer, firm, used
                // or auto kinds that is enabled then overrides it with NEWCONSENT_FORSPECIFIED.
                if (reasonKind.EmailVerificationRequired) Mode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
                else Mode = EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;
                IsDefault = IsDefault && reasonKind.IsDefault;
                reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_DEALER");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_DEALER not found!");
                IsDefault = IsDefault && reasonKind.IsDefault;
                if (reasonKind.ChangedOn > DateChanged && (reasonKind.ChangedOn - DateChanged).TotalSeconds > 1) DateChanged = reasonKind.ChangedOn;
                // An enabled dealer kind means a contract is required for dealers. When disabled,
                // the flag is false only if the kind auto-grants consent; any other AutoAssignment
                // leaves it true.
                if (reasonKind.Enabled)
                {
                    Mode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
                    Rules.ContractForDealers = true;
                }
                else
                {
                    // The firm and used-account kinds below follow the same pattern: enabled gives
                    // true, disabled with GRANTED gives false, and disabled without GRANTED gives
                    // true.
                    if (reasonKind.AutoAssignment == EnumAutoAssignment.GRANTED) Rules.ContractForDealers = false;
                    else Rules.ContractForDealers = true;
                }
                reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_FIRM");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_FIRM not found!");
                IsDefault = IsDefault && reasonKind.IsDefault;
                if (reasonKind.ChangedOn > DateChanged && (reasonKind.ChangedOn - DateChanged).TotalSeconds > 1) DateChanged = reasonKind.ChangedOn;
                if (reasonKind.Enabled)
                {
                    Mode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
                    Rules.ImplicitConsentForFirm = true;
                }
                else
                {
                    if (reasonKind.AutoAssignment == EnumAutoAssignment.GRANTED) Rules.ImplicitConsentForFirm = false;
                    else Rules.ImplicitConsentForFirm = true;
                }
                reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_USED");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_USED not found!");
                IsDefault = IsDefault && reasonKind.IsDefault;
                if (reasonKind.ChangedOn > DateChanged && (reasonKind.ChangedOn - DateChanged).TotalSeconds > 1) DateChanged = reasonKind.ChangedOn;
                if (reasonKind.Enabled)
                {
                    Mode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
                    Rules.ImplicitConsentForActiveAccounts = true;
                }
                else
                {
                    if (reasonKind.AutoAssignment == EnumAutoAssignment.GRANTED) Rules.ImplicitConsentForActiveAccounts = false;
                    else Rules.ImplicitConsentForActiveAccounts = true;
                }
                reasonKind = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_LEGREGISTRATION_AUTO");
                if (reasonKind == null) throw new ArgumentNullException("REASONKIND_LEGREGISTRATION_AUTO not found!");
                IsDefault = IsDefault && reasonKind.IsDefault;
                if (reasonKind.ChangedOn > DateChanged && (reasonKind.ChangedOn - DateChanged).TotalSeconds > 1) DateChanged = reasonKind.ChangedOn;
                // The default here is replaced on both branches below. The result is
                // ALL_NEWCONSET_REQUIRED only when the auto kind is disabled and auto-grants
                // consent, and NEWCONSENT_FORSPECIFIED otherwise.
                Rules.AutoregisteredMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
                if (reasonKind.Enabled)
                {
                    Mode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
                    Rules.AutoregisteredMode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
                }
                else
                {
                    if (reasonKind.AutoAssignment == EnumAutoAssignment.GRANTED) Rules.AutoregisteredMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
                    else Rules.AutoregisteredMode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
                }
                // The send-news setting pairs an explicit kind with an implicit one. Their
                // combination is turned into one mode.
                ProcessingReasonKind reasonExpl = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_LEGACY_ACCOUNT_SENDNEWS");
                ProcessingReasonKind reasonImpl = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_LEGACY_ACCOUNT_SENDNEWS_IMPL");
                if (reasonExpl == null) throw new ArgumentNullException("REASONKIND_LEGACY_ACCOUNT_SENDNEWS not found!");
                // Both kinds of the pair feed IsDefault, so either one not being at its default
                // clears it.
                IsDefault = IsDefault && reasonExpl.IsDefault && reasonImpl.IsDefault;
                // This pair uses a tolerance of more than two seconds before DateChanged moves
                // forward, instead of the one second used for the other kinds.
                if (reasonExpl.ChangedOn > DateChanged && (reasonExpl.ChangedOn - DateChanged).TotalSeconds > 2) DateChanged = reasonExpl.ChangedOn;
                if (reasonImpl.ChangedOn > DateChanged && (reasonImpl.ChangedOn - DateChanged).TotalSeconds > 2) DateChanged = reasonImpl.ChangedOn;
                // An explicit kind that is enabled and requires email verification gives
                // ALL_NEWCONSET_REQUIRED, narrowed to NEWCONSENT_FORSPECIFIED when limited to
                // personal customers. ConsentOnlyInactive is true only if the implicit kind is
                // also enabled and limited to used accounts.
                if (reasonExpl.Enabled && reasonExpl.EmailVerificationRequired)
                {
                    Rules.ForSendNewsMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
                    if (reasonExpl.ForCustomerType == EnumCustomerTypeSelection.PERSONAL) Rules.ForSendNewsMode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
                    Rules.ForSendNewsConsentOnlyInactive = (reasonImpl.Enabled && reasonImpl.ForAccountUsage == EnumAccountUsageSelection.ONLY_USED);
                }
                else
                {
                    // Without explicit consent, an enabled implicit kind means no new consent is
                    // needed. If neither kind is enabled, the pair matches no offered option and
                    // is reported as MISMATCH.
                    if (reasonImpl.Enabled) Rules.ForSendNewsMode = EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;
                    else Rules.ForSendNewsMode = EnumLegacyConsentAccountsMode.MISMATCH;
                    Rules.ForSendNewsConsentOnlyInactive = false;
                }
                // The public-listing pair uses the same decision table as the send-news pair, but
                // it has no inactive-only flag.
                ProcessingReasonKind reasonPublicExpl = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_LEGACY_ACCOUNT_PUBLIC");
                ProcessingReasonKind reasonPublicImpl = (ProcessingReasonKind)reasons.FindByUniqueID("REASONKIND_LEGACY_ACCOUNT_PUBLIC_IMPL");
                if (reasonPublicExpl == null) throw new ArgumentNullException("REASONKIND_LEGACY_ACCOUNT_PUBLIC not found!");
                IsDefault = IsDefault && reasonPublicExpl.IsDefault && reasonPublicImpl.IsDefault;
                if (reasonPublicExpl.ChangedOn > DateChanged && (reasonPublicExpl.ChangedOn - DateChanged).TotalSeconds > 1) DateChanged = reasonPublicExpl.ChangedOn;
                if (reasonPublicImpl.ChangedOn > DateChanged && (reasonPublicImpl.ChangedOn - DateChanged).TotalSeconds > 1) DateChanged = reasonPublicImpl.ChangedOn;
                // The mode is preset before the branches, although each branch below assigns it
                // again.
                Rules.ForPublicMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
                if (reasonPublicExpl.Enabled && reasonPublicExpl.EmailVerificationRequired)
                {
                    Rules.ForPublicMode = EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED;
                    if (reasonPublicExpl.ForCustomerType == EnumCustomerTypeSelection.PERSONAL) Rules.ForPublicMode = EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED;
                }
                else
                {
                    if (reasonPublicImpl.Enabled) Rules.ForPublicMode = EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED;
                    else Rules.ForPublicMode = EnumLegacyConsentAccountsMode.MISMATCH;
                }
                // Reaching this line means every required kind was found, which is the only way
                // Load returns, since any failure throws instead.
                return true;
            }
        }
    }
}
