/*
 * Handles the GDPR settings control's buttons and input events for the order, legacy-account and
 * new-account settings, and for the legacy decisions. Reset and cancel handlers rebuild one
 * setting from the business core using the full collection of processing reason kinds, clear that
 * setting's changed flag and redraw it. updateChangedStatus compares each working setting with the
 * default and original copies and refreshes the status display. Confirmed legacy decisions are
 * saved and then applied through a reason-assignment dialog, whose progress is kept as key/value
 * rows in SVR_Garbage. Most input handlers do nothing while events are locked and otherwise report
 * a data change.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.Eddy;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.GDPR;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.PresentationLayer.OrderBo;
using Quaretix.InShop.Util.Logging;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	public partial class GDPRSettingsControl : UserControl, ISettingsInterface, IReportsChanges
	{
		/// <summary>
		/// Shows help text for the clicked control; the sender is cast with "as", so a non-Control
		/// sender passes null.
		/// </summary>
		private void hlpButton_Click(object sender, EventArgs e)
		{
			updateInfoText(sender as Control);
		}
		private void btnOrdersReset_Click(object sender, EventArgs e)
		{
			// Unlike the two account reset handlers, the order reset first calls
			// acceptOrderSetting before resetting.
			acceptOrderSetting();
			// The same reason-kind collection is passed to both Reset and Load below.
			var allKinds = new ProcessingReasonKindCollection(InstanceInfo.Infrastructure.BusinessCore, "AllProcessingReasonKinds");

			_setting.OrderSetting.Reset(InstanceInfo.Infrastructure.BusinessCore, allKinds);
			_setting.OrderSetting.Load(InstanceInfo.Infrastructure.BusinessCore, allKinds);
			// IsDefault is recomputed after the reload by comparing with the default copy, so it
			// reflects the reset values.
			_setting.OrderSetting.IsDefault = _setting.OrderSetting.IsEqual(_defaultSetting.OrderSetting);

			// The changed flag is cleared before the redraw so the display shows the setting as
			// unchanged.
			_ordersChanged = false;
			showOrderSetting();
		}

		private void btnLegAccountsReset_Click(object sender, EventArgs e)
		{
			var allKinds = new ProcessingReasonKindCollection(InstanceInfo.Infrastructure.BusinessCore, "AllProcessingReasonKinds");
			_setting.LegacyAccountSetting.Reset(InstanceInfo.Infrastructure.BusinessCore, allKinds);
			_setting.LegacyAccountSetting.Load(InstanceInfo.Infrastructure.BusinessCore, allKinds);
			_legAccountsChanged = false;
			_setting.LegacyAccountSetting.IsDefault = _setting.LegacyAccountSetting.IsEqual(_defaultSetting.LegacyAccountSetting);
			showLegAccountSetting(_setting.LegacyAccountSetting);
		}

		private void btnNewAccountsReset_Click(object sender, EventArgs e)
		{
			var allKinds = new ProcessingReasonKindCollection(InstanceInfo.Infrastructure.BusinessCore, "AllProcessingReasonKinds");
			_setting.NewAccountSetting.Reset(InstanceInfo.Infrastructure.BusinessCore, allKinds);
			_setting.NewAccountSetting.Load(InstanceInfo.Infrastructure.BusinessCore, allKinds);
			_setting.NewAccountSetting.IsDefault = _setting.NewAccountSetting.IsEqual(_defaultSetting.NewAccountSetting);
			_newAccountsChanged = false;
			showNewAccountSetting(_setting.NewAccountSetting);
		}

		#region PRIVATE
		/// <summary>
		/// For each of the three settings, in turn: take the UI values, set IsDefault against the
		/// default copy, and set the changed flag against the original copy.
		/// </summary>
		private void updateChangedStatus()
		{
			acceptOrderSetting();

			_setting.OrderSetting.IsDefault = _setting.OrderSetting.IsEqual(_defaultSetting.OrderSetting);
			_ordersChanged = !_setting.OrderSetting.IsEqual(_originalSetting.OrderSetting);

			// Only order and legacy-account settings get DateChanged stamped here; the new-account
			// setting does not.
			if (_ordersChanged)
				_setting.OrderSetting.DateChanged = DateTime.Now;

			acceptLegAccountSetting(_setting.LegacyAccountSetting);
			_setting.LegacyAccountSetting.IsDefault = _setting.LegacyAccountSetting.IsEqual(_defaultSetting.LegacyAccountSetting);
			_legAccountsChanged = !_setting.LegacyAccountSetting.IsEqual(_originalSetting.LegacyAccountSetting);

			if (_legAccountsChanged)
				_setting.LegacyAccountSetting.DateChanged = DateTime.Now;

			acceptNewAccountSetting(_setting.NewAccountSetting);
			_setting.NewAccountSetting.IsDefault = _setting.NewAccountSetting.IsEqual(_defaultSetting.NewAccountSetting);
			_newAccountsChanged = !_setting.NewAccountSetting.IsEqual(_originalSetting.NewAccountSetting);

			showOrdersChangedStatus();
			showLegAccountsChangedStatus();
			showNewAccountsChangedStatus();

			// The info message is added only when both legacy decisions are something other than
			// NotMade, i.e. Implicit or Reject.
			if (_setting.BasicSetting.LegacyOrdersDecision != GDPRBasicSetting.EnumLegacyDecision.NotMade &&
				_setting.BasicSetting.LegacyAccountsDecision != GDPRBasicSetting.EnumLegacyDecision.NotMade)
				warningPanel1.AddInfo(getText("infoLegacyDecisionsMade"));
		}

		/// <summary>
		/// Cancel calls only Load, without Reset, then clears the changed flag and redraws.
		/// </summary>
		private void btnOrdersCancel_Click(object sender, EventArgs e)
		{
			var allKinds = new ProcessingReasonKindCollection(InstanceInfo.Infrastructure.BusinessCore, "AllProcessingReasonKinds");
			_setting.OrderSetting.Load(InstanceInfo.Infrastructure.BusinessCore, allKinds);
			_ordersChanged = false;
			showOrderSetting();
		}

		private void btnLegAccountsCancel_Click(object sender, EventArgs e)
		{
			var allKinds = new ProcessingReasonKindCollection(InstanceInfo.Infrastructure.BusinessCore, "AllProcessingReasonKinds");
			_setting.LegacyAccountSetting.Load(InstanceInfo.Infrastructure.BusinessCore, allKinds);
			_legAccountsChanged = false;
			showLegAccountSetting(_setting.LegacyAccountSetting);
		}

		private void btnNewAccountsCancel_Click(object sender, EventArgs e)
		{
			var allKinds = new ProcessingReasonKindCollection(InstanceInfo.Infrastructure.BusinessCore, "AllProcessingReasonKinds");
			_setting.NewAccountSetting.Load(InstanceInfo.Infrastructure.BusinessCore, allKinds);
			_newAccountsChanged = false;
			showNewAccountSetting(_setting.NewAccountSetting);
		}

		/// <summary>
		/// On Yes the orders decision becomes Implicit with the current time, settings are saved
		/// first, and then that same time is passed to ApplyLegacySettings as the decision time.
		/// </summary>
		private void btnLegOrdersMakeDecision_Click(object sender, EventArgs e)
		{
			var confirmText = getText("ConfirmLegOrdersDecision");
			var caption = getText("captionConfirm");
			var r = StandardHTMLDialog.Show(caption, confirmText, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

			if (r == DialogResult.Yes)
			{
				_setting.BasicSetting.LegacyOrdersDecision = GDPRBasicSetting.EnumLegacyDecision.Implicit;
				_setting.BasicSetting.LegacyOrdersDecisionMade = DateTime.Now;
				SaveSettings();
				ApplyLegacySettings(EnumPersonalDataHolderType.LegacyOrder, _setting.BasicSetting.LegacyOrdersDecisionMade);
			}
		}

		private void btnLegAccountsMakeDecision_Click(object sender, EventArgs e)
		{
			var confirmText = getText("ConfirmLegAccountsDecision");
			var caption = getText("captionConfirm");
			var r = StandardHTMLDialog.Show(caption, confirmText, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

			if (r == DialogResult.Yes)
			{
				_setting.BasicSetting.LegacyAccountsDecision = GDPRBasicSetting.EnumLegacyDecision.Implicit;
				_setting.BasicSetting.LegacyAccountsDecisionMade = DateTime.Now;
				

				SaveSettings();
				ApplyLegacySettings(EnumPersonalDataHolderType.LegacyAccount, _setting.BasicSetting.LegacyAccountsDecisionMade);
				_setting.BasicSetting.LegacyAccountsDecisionMade = DateTime.Now;
			}
		}

		/// <summary>
		/// Keys carry the holder type's enum name as a suffix, so orders and accounts keep separate
		/// progress. Example with decision time T: on the first call nothing is stored, so
		/// IsFirstRun is true and LastID is left unset. The start time T is written, and after the
		/// dialog closes LastID is written, say 500. A later call with the same T finds lastTime
		/// equal to T, so the form gets LastID 500. If the decision time is a later T2, then T is
		/// earlier than T2 and LastID is not passed on.
		/// </summary>
		private void ApplyLegacySettings(EnumPersonalDataHolderType holderType, DateTime timeOfDecision)
		{
			var legacyReasonForm = new FormLegacyAssignReasons();

			legacyReasonForm.HolderType = holderType;
			var sHolderType = holderType.ToString();
			// DateTime.MinValue is the marker for a missing key and is what makes IsFirstRun true.
			var lastTime = readSVRGarbageDate("LastStartedLegacySetting-" + sHolderType, DateTime.MinValue);
			legacyReasonForm.IsFirstRun = lastTime == DateTime.MinValue;

			// The saved LastID is carried over only when the stored start time is not earlier
			// than timeOfDecision. An equal time carries it over.
			if (lastTime >= timeOfDecision)
			{
				var lastID = readSVRGarbageInt("LastAppliedLegacySettingID-" + sHolderType, 0);
				legacyReasonForm.LastID = lastID;
			}

			// The start time is stored before the dialog opens, whatever the dialog later returns.
			writeSVRGarbage("LastStartedLegacySetting-" + sHolderType, timeOfDecision);
			var dr = legacyReasonForm.ShowDialog();

			// LastID is stored after every close, including cancel, so the next run with the same
			// decision time can pick it up.
			writeSVRGarbage("LastAppliedLegacySettingID-" + sHolderType, legacyReasonForm.LastID);

			// Only an OK result records the decision time as applied.
			if (dr == DialogResult.OK)
			{
				writeSVRGarbage("LastAppliedLegacySetting-" + holderType.ToString(), timeOfDecision);
			}
		}

		private void writeSVRGarbage(string key, DateTime value)
		{
			// The round-trip "o" format matches the exact parse in readSVRGarbageDate.
			writeSVRGarbage(key, value.ToString("o"));
		}
		private void writeSVRGarbage(string key, int value)
		{
			writeSVRGarbage(key, value.ToString());
		}
		/// <summary>
		/// Returns strValue from the first row for the key, or null when no row exists.
		/// </summary>
		private string readSVRGarbage(string key)
		{
			// The key is passed as a SQL parameter rather than concatenated into the query.
			var qry = "Select strValue from SVR_Garbage where strKey = @strKey";
			using (var dr = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(System.Data.CommandType.Text, qry, new System.Data.SqlClient.SqlParameter("@strKey", key)))
			{
				if (dr.Read())
				{
					var sVal = dr.GetString(0);
					return sVal;
				}
			}

			return null; // setting not present
		}
		/// <summary>
		/// A missing or empty value yields defValue. Text in "o" format parses exactly with its
		/// kind kept; any other text goes to Convert.ToDateTime, which uses the current culture and
		/// throws FormatException if it cannot parse.
		/// </summary>
		private DateTime readSVRGarbageDate(string key, DateTime defValue)
		{
			var sVal = readSVRGarbage(key);

			if (string.IsNullOrEmpty(sVal))
				return defValue;

			if (DateTime.TryParseExact(sVal, "o", null, System.Globalization.DateTimeStyles.RoundtripKind, out var val))
				return val;

			return Convert.ToDateTime(sVal);
		}
		/// <summary>
		/// A missing or empty value yields defValue; non-numeric text makes Convert.ToInt32 throw.
		/// </summary>
		private int readSVRGarbageInt(string key, int defValue)
		{
			var sVal = readSVRGarbage(key);
			if (string.IsNullOrEmpty(sVal))
				return defValue;

			return Convert.ToInt32(sVal);
		}
		private void writeSVRGarbage(string key, string value)
		{
			// Writes go through the SVR_Insert_Garbage stored procedure with the key and value as
			// parameters.
			InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "SVR_Insert_Garbage", 
				new System.Data.SqlClient.SqlParameter("@strKey", key),
				new System.Data.SqlClient.SqlParameter("@strValue", value));
		}

		private void warningPanel1_OnActionButtonClick(object sender, Quaretix.InShop.Designer.GUI.Components.WarningButtonEventArgs e)
		{
			// Keys are lower-cased before matching, so any casing works; an unmatched key changes
			// nothing but still reaches DoDataChanged.
			switch (e.Key.ToLower())
			{
				case "nolegacyaccounts":
					_setting.BasicSetting.LegacyAccountsDecision = GDPRBasicSetting.EnumLegacyDecision.Reject;
					break;
				case "nolegacyorders":
					_setting.BasicSetting.LegacyOrdersDecision = GDPRBasicSetting.EnumLegacyDecision.Reject;
					break;
				case "applylegacyorders":
					ApplyLegacySettings(EnumPersonalDataHolderType.LegacyOrder, _setting.BasicSetting.LegacyOrdersDecisionMade);
					break;
				case "applylegacyaccounts":
					ApplyLegacySettings(EnumPersonalDataHolderType.LegacyAccount, _setting.BasicSetting.LegacyAccountsDecisionMade);
					break;
			}
			DoDataChanged();
		}

		private void btnLegOrdersCancelNoLegacy_Click(object sender, EventArgs e)
		{
			// Sets the orders decision back to NotMade.
			_setting.BasicSetting.LegacyOrdersDecision = GDPRBasicSetting.EnumLegacyDecision.NotMade;
			DoDataChanged();
		}

		private void btnLegAccountsCancelNoLegacy_Click(object sender, EventArgs e)
		{
			_setting.BasicSetting.LegacyAccountsDecision = GDPRBasicSetting.EnumLegacyDecision.NotMade;
			DoDataChanged();
		}

		private void rbImportedAccountsSendNewsAllConsentRequired_CheckedChanged(object sender, EventArgs e)
		{
			// While events are locked the change is not reported.
			if (isEventsLocked())
				return;

			DoDataChanged();
		}

		private void infoPanel_TextLinkClicked(object sender, LinkClickedEventArgs e)
		{
			// Only links starting with "agend:" are forwarded to the inter-module invoker; other
			// links are ignored.
			if (e.LinkText.StartsWith("agend:"))
				InstanceInfo.Infrastructure.InterModuleMethodInvoker.FollowLink(e.LinkText);
		}

		private void chkNewRegHistoryConsentNotImplicit_CheckedChanged(object sender, EventArgs e)
		{
			if (isEventsLocked())
				return;

			DoDataChanged();
		}

		private void numImportedTempExpiration_ValueChanged(object sender, EventArgs e)
		{
			if (isEventsLocked())
				return;

			DoDataChanged();
		}

		private void cbImportedTempExpirationUnit_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isEventsLocked())
				return;

			DoDataChanged();
		}

		private void chkNoRequestsToLegacyAccounts_CheckedChanged(object sender, EventArgs e)
		{
            // The defer checkbox is updated before the lock check, so it follows this checkbox
            // even while events are locked; it stays disabled when ReadOnly.
            chkLegacyRequestSendingDefer.Enabled = chkNoRequestsToLegacyAccounts.Checked && !ReadOnly;
            if (isEventsLocked())
				return;

			DoDataChanged();
		}

		private void dtRequestSendingAfter_ValueChanged(object sender, EventArgs e)
		{
			if (isEventsLocked())
				return;

			DoDataChanged();
		}

		private void dtRemovingAfter_ValueChanged(object sender, EventArgs e)
		{
			if (isEventsLocked())
				return;

			DoDataChanged();
		}

		private void dtLegacyRequestSendingAfter_ValueChanged(object sender, EventArgs e)
		{
			if (isEventsLocked())
				return;

			DoDataChanged();
		}

		private void numRepeatConfirmationAfter_ValueChanged(object sender, EventArgs e)
		{
			if (isEventsLocked())
				return;

			DoDataChanged();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container only on explicit disposal, then defers
			// to the base class.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
