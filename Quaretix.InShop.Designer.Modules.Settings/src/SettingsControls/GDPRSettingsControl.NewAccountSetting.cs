/*
 * Translates one set of GDPR new-account choices into settings on several processing reason kinds,
 * each looked up by unique ID in the collection passed in. Save writes the choices onto those
 * kinds. Reset puts the same kinds back to their defaults. IsEqual compares two setting objects
 * field by field. In Save, several groups of properties are written twice: a general pass sets
 * them from individual flags, and the later imported-account and legacy-consent switches override
 * some of them, so the order of steps decides the final values.
 */
using System;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.GDPR;
using Quaretix.InShop.GUI.Components;
using Quaretix.InShop.GUI.Components.Listview;
using Quaretix.InShop.GUI.Components.Listview.Data;
using Quaretix.InShop.LanguageManager;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	public partial class GDPRSettingsControl : System.Windows.Forms.UserControl, ISettingsInterface, IReportsChanges
	{
		public enum EnumBasicData
		{
			ALL=0,
			REQUIRED=1,
			CUSTOM=2
		};

		/// <summary>
		/// Chooses how Save configures the registration, implicit-registration, firm, dealer and
		/// temporary-account reason kinds.
		/// </summary>
		public enum EnumImportedAccountMode
		{
			MANUAL=0,
			CONSENT_ISIMPLICIT=1,
			CONSENT_REQUIRED=2
		};

		/// <summary>
		/// Chooses how Save configures a reason kind and its implicit twin, used for both the
		/// send-news pair and the public pair.
		/// </summary>
		public enum EnumLegacyConsentAccountsMode
		{
			ALL_NEWCONSET_REQUIRED=0,
			NONE_NEWCONSENT_NOTREQUIRED=1,
			NEWCONSENT_FORSPECIFIED=2,
			MISMATCH=3
		};

		public partial class GDPRNewAccountSetting
		{
			/// <summary>
			/// Expiration settings that Save copies onto the registration kinds.
			/// </summary>
			public Expiration DefaultExpiration=new Expiration();
			/// <summary>
			/// Expiration settings written to the temporary-account kind only when
			/// ImportedAccountMode is MANUAL.
			/// </summary>
			public Expiration TempManualExpiration=new Expiration();



			/// <summary>
			/// Writes the setting onto the reason kinds in place; it returns nothing. A missing
			/// send-news or public kind throws ArgumentNullException, but by then the earlier kinds
			/// have already been changed.
			/// </summary>
			public void Save(BusinessCore core,ProcessingReasonKindCollection reasonKinds)
			{
				// These lookups use "as", so a kind that is missing or of another type comes back
				// as null. The lookups further down that use a direct cast throw
				// InvalidCastException on a wrong type instead.
				ProcessingReasonKind pRegistration=reasonKinds.FindByUniqueID(@"REASONKIND_USERREGISTRATION") as ProcessingReasonKind;
				ProcessingReasonKind pRegistrationImplicit=reasonKinds.FindByUniqueID(@"REASONKIND_USERREGISTRATION_IMPL") as ProcessingReasonKind;
				ProcessingReasonKind pRegistrationAuto=reasonKinds.FindByUniqueID(@"REASONKIND_USERREGISTRATION_AUTO") as ProcessingReasonKind;
				// The reason kind stores the inverse flag, so ConsentIsExplicit=true becomes
				// IsConsentImplicit=false.
				pRegistration.IsConsentImplicit=!ConsentIsExplicit;

				pRegistration.EmailVerificationRequired=EmailVerificationRequired;
				pRegistration.SetDefaultExpiration=SetDefaultExpiration;
				DefaultExpiration.Save(pRegistration);

				// The automatic-registration kind is optional and is updated only when it exists.
				// It gets the same verification and expiration values as the main registration
				// kind.
				if(pRegistrationAuto != null)
				{
					pRegistrationAuto.EmailVerificationRequired=EmailVerificationRequired;
					pRegistrationAuto.SetDefaultExpiration=SetDefaultExpiration;
					DefaultExpiration.Save(pRegistrationAuto);
				}
				// dealer
				ProcessingReasonKind pDealer=reasonKinds.FindByUniqueID(@"REASONKIND_DEALER") as ProcessingReasonKind;
				// This value is provisional: the imported-account switch below overwrites the
				// dealer AutoAssignment in MANUAL and CONSENT_ISIMPLICIT modes. For example,
				// ContractForDealers=true with MANUAL leaves the dealer kind with Enabled=true but
				// ASSIGN_AND_NO_CONFIRMATION.
				if(ContractForDealers)
				{
					pDealer.Enabled=true;
					pDealer.AutoAssignment=EnumAutoAssignment.ASSIGN_AUTOMATICALLY;
				}
				else
					pDealer.AutoAssignment=EnumAutoAssignment.ASSIGN_AND_NO_CONFIRMATION;

				// The dealer kind is set to no assign-on-event regardless of ContractForDealers.
				pDealer.AssignOnEventEnabled=false;
				// firm
				ProcessingReasonKind pFirmn=reasonKinds.FindByUniqueID(@"REASONKIND_FIRM") as ProcessingReasonKind;
				// The else branch changes only AutoAssignment. Enabled and
				// ImplicitConsentOnAutoAssignment keep whatever values the kind already had.
				if(FirmIsConsentImplicit)
				{
					pFirmn.Enabled=true;
					pFirmn.AutoAssignment=EnumAutoAssignment.ASSIGN_AUTOMATICALLY;
					pFirmn.ImplicitConsentOnAutoAssignment=true;
				}
				else
					pFirmn.AutoAssignment=EnumAutoAssignment.ASSIGN_AND_NO_CONFIRMATION;

				// order history
				ProcessingReasonKind pOrderHistory=reasonKinds.FindByUniqueID(@"REASONKIND_USERORDERHISTORY") as ProcessingReasonKind;
				if(AssignHistoryReason)
				{
					pOrderHistory.Enabled=true;
					pOrderHistory.AutoAssignment=EnumAutoAssignment.ASSIGN_AUTOMATICALLY;
				}
				else
					pOrderHistory.AutoAssignment=EnumAutoAssignment.ASSIGN_AND_NO_CONFIRMATION;
				// This is written regardless of AssignHistoryReason, as the inverse of
				// HistoryReasonExplicitConsent.
				pOrderHistory.ImplicitConsentOnAutoAssignment=!HistoryReasonExplicitConsent;

				// imported accounts

				switch(ImportedAccountMode)
				{
					// The registration AutoAssignment is set only in this switch. A mode outside
					// the three cases leaves it, and the implicit-registration kind, unchanged.
					case EnumImportedAccountMode.MANUAL:	
					{
						pRegistration.AutoAssignment=EnumAutoAssignment.ASSIGN_AND_NO_CONFIRMATION;
						pRegistrationImplicit.Enabled=false;
						pFirmn.AutoAssignment=EnumAutoAssignment.ASSIGN_AND_NO_CONFIRMATION;
						pDealer.AutoAssignment=EnumAutoAssignment.ASSIGN_AND_NO_CONFIRMATION;
						break;
					}

					// Differs from MANUAL only in enabling the implicit-registration kind.
					case EnumImportedAccountMode.CONSENT_ISIMPLICIT:	
					{
						pRegistration.AutoAssignment=EnumAutoAssignment.ASSIGN_AND_NO_CONFIRMATION;
						pRegistrationImplicit.Enabled=true;
						pFirmn.AutoAssignment=EnumAutoAssignment.ASSIGN_AND_NO_CONFIRMATION;
						pDealer.AutoAssignment=EnumAutoAssignment.ASSIGN_AND_NO_CONFIRMATION;
						break;
					}


					// Unlike the other two modes, this one leaves the firm and dealer
					// AutoAssignment as the flag-driven code above set them.
					case EnumImportedAccountMode.CONSENT_REQUIRED:	
					{
						pRegistrationImplicit.Enabled=false;
						pRegistration.AutoAssignment=EnumAutoAssignment.ASSIGN_BUT_REQUEST_CONFIRMATION;
						pRegistration.ImplicitConsentOnAutoAssignment=false;
						break;
					}
				}
				// temp accounts
				ProcessingReasonKind pTemp=reasonKinds.FindByUniqueID(@"REASONKIND_ACCOUNT_TEMP") as ProcessingReasonKind;
				// Temporary accounts are enabled, with confirmation requested, only in MANUAL
				// mode, and only then does TempManualExpiration get saved.
				if(ImportedAccountMode == EnumImportedAccountMode.MANUAL)
				{
					pTemp.Enabled=true;
					pTemp.AutoAssignment=EnumAutoAssignment.ASSIGN_BUT_REQUEST_CONFIRMATION;
					TempManualExpiration.Save(pTemp);
				}
				else
				{
					pTemp.Enabled=false;
					pTemp.AutoAssignment=EnumAutoAssignment.ASSIGN_AND_NO_CONFIRMATION;
				}
				// send news
				ProcessingReasonKind pSendNews=(ProcessingReasonKind)reasonKinds.FindByUniqueID(@"REASONKIND_ACCOUNT_SENDNEWS");
				ProcessingReasonKind pSendNewsImpl=(ProcessingReasonKind)reasonKinds.FindByUniqueID(@"REASONKIND_ACCOUNT_SENDNEWS_IMPL");
				if(pSendNews == null)
					throw new ArgumentNullException("REASONKIND_ACCOUNT_SENDNEWS not found!");
				
				if(pSendNewsImpl == null)
					throw new ArgumentNullException("REASONKIND_ACCOUNT_SENDNEWS_IMPL not found!");

				// The send-news kind is enabled in every mode. The switch decides whether consent
				// is asked for and whether the implicit twin also applies.
				pSendNews.Enabled=true;
				// There is no case for MISMATCH, so in that mode only Enabled=true is written and
				// both kinds otherwise keep their previous values.
				switch(ForSendNewsMode)
				{
					case EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED:
					{
						pSendNews.AutoAssignment=EnumAutoAssignment.ASSIGN_BUT_REQUEST_CONFIRMATION;
						pSendNews.EmailVerificationRequired=true;
						pSendNewsImpl.Enabled=false;
						break;
					}

					// Same as ALL_NEWCONSET_REQUIRED, except the implicit twin is also enabled,
					// limited to CUSTOMERTYPE_OTHER.
					case EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED:
					{
						pSendNews.AutoAssignment=EnumAutoAssignment.ASSIGN_BUT_REQUEST_CONFIRMATION;
						pSendNews.EmailVerificationRequired=true;
						pSendNewsImpl.Enabled=true;
						pSendNewsImpl.ForCustomerType=EnumCustomerTypeSelection.CUSTOMERTYPE_OTHER;
						break;
					}

					// Here the main kind's EmailVerificationRequired is not written, so it keeps
					// its prior value. The implicit twin covers every customer type without
					// verification.
					case EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED:
					{
						pSendNews.AutoAssignment=EnumAutoAssignment.ASSIGN_AND_NO_CONFIRMATION;
						pSendNewsImpl.Enabled=true;
						pSendNewsImpl.ForCustomerType=EnumCustomerTypeSelection.CUSTOMERTYPE_ALL;
						pSendNewsImpl.EmailVerificationRequired=false;
						break;
					}
				}
					
				// public

				ProcessingReasonKind pPublic=(ProcessingReasonKind)reasonKinds.FindByUniqueID(@"REASONKIND_ACCOUNT_PUBLIC");
				ProcessingReasonKind pPublicImpl=(ProcessingReasonKind)reasonKinds.FindByUniqueID(@"REASONKIND_ACCOUNT_PUBLIC_IMPL");
				if(pPublic == null)
					throw new ArgumentNullException("REASONKIND_ACCOUNT_PUBLIC not found!");
				if(pPublicImpl == null)
					throw new ArgumentNullException("REASONKIND_ACCOUNT_PUBLIC_IMPL not found!");

				// The public pair follows exactly the same three-mode mapping as the send-news
				// pair, MISMATCH included.
				pPublic.Enabled=true;
				switch(ForPublicMode)
				{
					case EnumLegacyConsentAccountsMode.ALL_NEWCONSET_REQUIRED:
					{
						pPublic.AutoAssignment=EnumAutoAssignment.ASSIGN_BUT_REQUEST_CONFIRMATION;
						pPublic.EmailVerificationRequired=true;
						pPublicImpl.Enabled=false;
						break;
					}

					case EnumLegacyConsentAccountsMode.NEWCONSENT_FORSPECIFIED:
					{
						pPublic.AutoAssignment=EnumAutoAssignment.ASSIGN_BUT_REQUEST_CONFIRMATION;
						pPublic.EmailVerificationRequired=true;
						pPublicImpl.Enabled=true;
						pPublicImpl.ForCustomerType=EnumCustomerTypeSelection.CUSTOMERTYPE_OTHER;
						break;
					}

					case EnumLegacyConsentAccountsMode.NONE_NEWCONSENT_NOTREQUIRED:
					{
						pPublic.AutoAssignment=EnumAutoAssignment.ASSIGN_AND_NO_CONFIRMATION;
						pPublicImpl.Enabled=true;
						pPublicImpl.ForCustomerType=EnumCustomerTypeSelection.CUSTOMERTYPE_ALL;
						pPublicImpl.EmailVerificationRequired=false;
						break;
					}
				}
			}

			/// <summary>
			/// Reset restores the defaults of the kinds Save touches, except the implicit and
			/// automatic registration kinds. Kinds are reset one after another, so if a later
			/// lookup fails, the earlier ones have already been reset. It either returns true or
			/// throws.
			/// </summary>
			public bool Reset(BusinessCore core,ProcessingReasonKindCollection reasonKinds)
			{
				// Each required kind is checked before it is reset. Missing core kinds raise
				// EDefaultConfigurationMissing, while the send-news and public kinds raise
				// ArgumentNullException.
				ProcessingReasonKind pRegistration=reasonKinds.FindByUniqueID(@"REASONKIND_USERREGISTRATION") as ProcessingReasonKind;
				if(pRegistration == null)
					throw new EDefaultConfigurationMissing("Processing reason kind REASONKIND_USERREGISTRATION not found!"); 
				pRegistration.ResetToDefault();

				ProcessingReasonKind pDealer=reasonKinds.FindByUniqueID(@"REASONKIND_DEALER") as ProcessingReasonKind;
				if(pDealer == null)
					throw new EDefaultConfigurationMissing("Processing reason kind REASONKIND_DEALER not found!"); 
				pDealer.ResetToDefault();

				ProcessingReasonKind pFirm=reasonKinds.FindByUniqueID(@"REASONKIND_FIRM") as ProcessingReasonKind;
				if(pFirm == null)
					throw new EDefaultConfigurationMissing("Processing reason kind REASONKIND_FIRM not found!"); 
				pFirm.ResetToDefault();

				ProcessingReasonKind pOrderHistory=reasonKinds.FindByUniqueID(@"REASONKIND_USERORDERHISTORY") as ProcessingReasonKind;
				if(pOrderHistory == null)
					throw new EDefaultConfigurationMissing("Processing reason kind REASONKIND_USERORDERHISTORY not found!"); 
				pOrderHistory.ResetToDefault();

				ProcessingReasonKind pTemp=reasonKinds.FindByUniqueID(@"REASONKIND_ACCOUNT_TEMP") as ProcessingReasonKind;
				if(pTemp == null)
					throw new EDefaultConfigurationMissing("Processing reason kind REASONKIND_ACCOUNT_TEMP not found!"); 
				pTemp.ResetToDefault();

				ProcessingReasonKind pSendNews=(ProcessingReasonKind)reasonKinds.FindByUniqueID(@"REASONKIND_ACCOUNT_SENDNEWS");
				ProcessingReasonKind pSendNewsImpl=(ProcessingReasonKind)reasonKinds.FindByUniqueID(@"REASONKIND_ACCOUNT_SENDNEWS_IMPL");
				
				// Both members of the pair are looked up and checked before either one is reset.
				if(pSendNews == null)
					throw new ArgumentNullException("REASONKIND_ACCOUNT_SENDNEWS not found!");
				
				if(pSendNewsImpl == null)
					throw new ArgumentNullException("REASONKIND_ACCOUNT_SENDNEWS_IMPL not found!");

				pSendNews.ResetToDefault();
				pSendNewsImpl.ResetToDefault();

				ProcessingReasonKind pPublic=(ProcessingReasonKind)reasonKinds.FindByUniqueID(@"REASONKIND_ACCOUNT_PUBLIC");
				ProcessingReasonKind pPublicImpl=(ProcessingReasonKind)reasonKinds.FindByUniqueID(@"REASONKIND_ACCOUNT_PUBLIC_IMPL");
				if(pPublic == null)
					throw new ArgumentNullException("REASONKIND_ACCOUNT_PUBLIC not found!");
				if(pPublicImpl == null)
					throw new ArgumentNullException("REASONKIND_ACCOUNT_PUBLIC_IMPL not found!");

				pPublic.ResetToDefault();
				pPublicImpl.ResetToDefault();
				return true;
			}

			/// <summary>
			/// Compares all twelve setting values, using the expirations' own IsEqual for the two
			/// Expiration fields. A null source throws NullReferenceException.
			/// </summary>
			public bool IsEqual(GDPRNewAccountSetting source)
			{
				return  
					(
						this.ConsentIsExplicit == source.ConsentIsExplicit &&
						this.EmailVerificationRequired == source.EmailVerificationRequired &&
						this.SetDefaultExpiration == source.SetDefaultExpiration &&
						this.DefaultExpiration.IsEqual(source.DefaultExpiration) &&
						this.AssignHistoryReason == source.AssignHistoryReason &&
						this.HistoryReasonExplicitConsent == source.HistoryReasonExplicitConsent &&
						this.ImportedAccountMode == source.ImportedAccountMode &&
						this.TempManualExpiration.IsEqual(source.TempManualExpiration) &&
						this.ContractForDealers == source.ContractForDealers &&
						this.FirmIsConsentImplicit == source.FirmIsConsentImplicit &&
						this.ForSendNewsMode == source.ForSendNewsMode &&
						this.ForPublicMode == source.ForPublicMode
					);
			}
		}
	}
}
