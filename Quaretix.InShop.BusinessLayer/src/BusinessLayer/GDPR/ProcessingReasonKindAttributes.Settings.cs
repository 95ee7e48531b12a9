/*
 * Adds settings fields to the same partial ProcessingReasonKindAttributes record that holds the
 * kind's key and code, so both parts are serialized and keyed together.
 */
using System;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	public partial class ProcessingReasonKindAttributes
	{
		public bool Enabled = false;
		public int AutoAssignment = 0;
		public DateTime ChangedOn = DBEngine.DATETIME_NULL_VALUE;
		public bool EmailVerificationRequired = false;
		public int ForCustomerType = 0;
		public int ForAccountUsage = 0;
		public bool SetDefaultExpiration = false;
		public bool ImplicitConsentOnAutoAssignment = false;
		public int DefaultExpiration = 0;
		public int ExpirationUnit = 0;
		public bool IsConsentImplicit = false;
		public bool AssignOnEventEnabled = false;
		/// <summary>
		/// Starts as null rather than an empty string.
		/// </summary>
		public string DefaultConfiguration = null;
	}
}
