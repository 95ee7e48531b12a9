/*
 * Edits one customer account in a master edit form, showing a firm frame when the account's
 * subject has a firm and a person frame otherwise. IndexChanged and UpdateGUIData load the item
 * into the matching frame and start a background load of the order summary, which the completion
 * handler hands to the current frame only while that account is still shown. UpdateObject asks
 * about missing processing reasons and empty firm data, saves through the active frame, then
 * offers to revoke consents whose options were switched off. Three remembered answers are loaded
 * in UpdateGUI and persisted when the user ticks the "use as default" option.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Codebooks;
using Quaretix.InShop.GUI.Components;
using Quaretix.LanguageManager;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Frames;
using static Quaretix.InShop.BusinessLayer.Account;
using Quaretix.InShop.Designer.Modules.Invoices;
using Quaretix.InShop.BusinessLayer.GDPR;
using System.ComponentModel;
using Quaretix.InShop.Interfaces;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Popis pro AccountEdit.
	/// </summary>
	public partial class AccountEdit : System.Windows.Forms.UserControl, IMasterEditControl, IAcceptIntegratedModuleEditor
	{
		#region Members
		private DesignerInfrastructure infrastructure;
		private InterModuleMethodInvoker invoker;
		private EditorModes editorMode;
		private IMasterEditForm masterEditForm;
		private BaseBusinessObject actualItem;
		private PersonFrame personFrame;
		private FirmFrame firmFrame;
		/// <summary>
		/// Whichever frame ShowAccountDetails last made visible; the orders summary is sent here.
		/// </summary>
		private IAccountFrame _currentFrame;

		/// <summary>
		/// Replaced each time a frame is first created, so it refers to the integrator of the most
		/// recently created frame.
		/// </summary>
		private ModulesIntegrator integrator;

		/// <summary>
		/// Set by frame change events and DataChanged; cleared by IndexChanged and by a successful
		/// UpdateObject.
		/// </summary>
		private bool dataChanged = false;
		/// <summary>
		/// True only while IndexChanged refills the GUI, so filling controls does not notify the
		/// master form.
		/// </summary>
		private bool disableEvents = false;
		public bool IsFirm = false;
		#endregion

		public AccountEdit()
		{
			InitializeComponent();
			InstanceInfo.Infrastructure.SetHelpTopic(this, "adresar\\ucet.htm");
		}

		#region IMasterEditControl implementace

		public event EventHandler OnItemChanged;

		public void MasterFormClosing()
		{
		}


		void IMasterEditControl.BeforeMasterFormClosing()
		{
		}

		public virtual bool RefreshItemInCollection(int index, SortedCollection dataCollection)
		{
			return false;
		}

		public DesignerInfrastructure Infrastructure
		{
			get
			{
				return this.infrastructure;
			}
			set
			{
				this.infrastructure = value;
			}
		}

		public InterModuleMethodInvoker Invoker
		{
			get
			{
				return this.invoker;
			}
			set
			{
				this.invoker = value;
			}
		}

		/// <summary>
		/// Reloads the GUI for the new actualItem, then reports a clean, unchanged state to
		/// listeners.
		/// </summary>
		public void IndexChanged()
		{
			// With no item, nothing is reloaded and OnItemChanged is not raised.
			if (actualItem == null)
				return;

			//Disables events from components that could trigger "Save" buttines enabling etc.
			//Events will be unfrozen after each item change.
			disableEvents = true;


			UpdateGUIData();
			disableEvents = false;

			// Needed after the reload because OnDataChanged sets dataChanged even while
			// disableEvents is true; only the master form notification is suppressed.
			dataChanged = false;
			// Raised after the reset, so handlers see IsDataChanged as false.
			if (OnItemChanged != null) OnItemChanged(this, EventArgs.Empty);
		}

		public void ActiveLanguageChanged()
		{
		}

		public void DefaultCurrencyChanged()
		{
		}

		/// <summary>
		/// Snapshots the two consent-related flags at load time; UpdateObject compares against them
		/// to detect a switch from true to false.
		/// </summary>
		public void UpdateGUIData()
		{
			if (ActualItem != null)
			{
				_origSendNews = (ActualItem as Account).SendNews;
				_origPublicAddress = (ActualItem as Account).PublicDeliveryAddress;
			}
			ShowAccountDetails();
		}

		public Quaretix.InShop.BusinessLayer.BaseBusinessObject ActualItem
		{
			get
			{
				return actualItem;
			}
			set
			{
				actualItem = value;
			}
		}

		/// <summary>
		/// Remembered answers: null means ask the user each time, a value means apply it without
		/// asking.
		/// </summary>
		private bool? queryAutoAsssingProcessingReasonsResult = null;
		private bool? queryRevokeUserSendNewsConsents = null;
		private bool? queryRevokeUserPublicConsents = null;
		private bool _origSendNews = false;
		private bool _origPublicAddress = false;

		/// <summary>
		/// Returns true without saving anything when showMessage is set, there are changes and the
		/// user answers No to the confirmation.
		/// </summary>
		public bool UpdateObject(bool showMessage, bool checkVersion)
		{
			if (showMessage && dataChanged)
			{
				if (Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(69), infrastructure.LanguageManager.GetString(68),
					System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, infrastructure.LanguageManager) == DialogResult.No)
					return true;
			}

			// An account with a null or empty main processing reason list triggers the auto-assign
			// question. Example: the user answers Yes and ticks the default option, so true is
			// remembered and stored, and later saves auto-assign without asking.
			if ((CurrentAccount.MainProcessingReasons == null || CurrentAccount.MainProcessingReasons.Count==0))
			{
				string caption = getText("captionMissingProcessingReasons");
				string question = getText("queryAutoAssignProcessingReasons");


				bool defValue = false, useAsDefault = false;
				if (!queryAutoAsssingProcessingReasonsResult.HasValue)
				{
					DialogResult dr = Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(caption, question,
						MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, Infrastructure.LanguageManager, true, ref useAsDefault);

					// Cancel leaves defValue false, so nothing is auto-assigned, but the save
					// still continues.
					if (dr != DialogResult.Cancel)
					{
						defValue = dr == DialogResult.Yes;
						if (useAsDefault)
						{
							queryAutoAsssingProcessingReasonsResult = defValue;
							Infrastructure.FormPlacementManager.saveProperty(this, null, "QueryAutoAssignProcessingReasonsResult", queryAutoAsssingProcessingReasonsResult);
						}
					}
				}
				else defValue = queryAutoAsssingProcessingReasonsResult.Value;

				if (defValue)
				{
					GDPRHelper.NormalAutoAssignProcessingReasons(Infrastructure.BusinessCore, CurrentAccount, true);
				}
			}

			// Only for a new firm account: ConvertToPerson is reset first so an answer from an
			// earlier save attempt does not carry over.
			if (CurrentAccount.Subject != null && CurrentAccount.Subject.Firm != null && EditorMode == EditorModes.emInsert)
			{
				firmFrame.ConvertToPerson = false;
				if (firmFrame.IsEmptyFirmData())
				{
					string caption = getText("captionFirmDataIsEmpty");
					string question = getText("queryConvertFirmToPerson");

					DialogResult dr = Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(caption, question,
						System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question, Infrastructure.LanguageManager);

					if (dr == DialogResult.Yes)
					{
						firmFrame.ConvertToPerson = true;
					}
				}
			}

			// The save goes through the frame that matches the subject, with the current
			// remembered auto-assign answer passed along.
			bool ret;
			if (CurrentAccount.Subject != null && CurrentAccount.Subject.Firm != null)
			{
				firmFrame.AutoAssignSetting = queryAutoAsssingProcessingReasonsResult;
				ret = firmFrame.Save(showMessage, checkVersion);
			}
			else
			{
				personFrame.AutoAssignSetting = queryAutoAsssingProcessingReasonsResult;
				ret = personFrame.Save(showMessage, checkVersion);
			}

			// Consent revocation is offered only after the frame save succeeded.
			if (ret)
			{
				// Example: the account had SendNews true when loaded and false now, so a valid
				// ACCOUNT_SENDNEWS reason, if found, is offered for revocation.
				if (_origSendNews != CurrentAccount.SendNews && CurrentAccount.SendNews == false)
				{
					//odebiral a vypnul -> revoke
					AssignedProcessingReason r = CurrentAccount.PersonalDataHolder.FindReason("ACCOUNT_SENDNEWS");
					if (r != null && r.IsValid)
					{
						bool revoke = false;
						if (!queryRevokeUserSendNewsConsents.HasValue)
						{
							string caption = getText("captionRevokeSendNewsConsent");
							string question = getText("msgRevokeSendNewsConsent");

							bool useAsDefault = false;
							DialogResult dr = Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(caption, question,
								 MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, Infrastructure.LanguageManager, true, ref useAsDefault);
							revoke = dr == DialogResult.Yes;
							// Cancel returns false at this point, after the frame has already
							// saved, and skips the final MarkAsSend and Save below.
							if (dr == DialogResult.Cancel) return false;

							if (useAsDefault)
							{
								queryRevokeUserSendNewsConsents = revoke;
								Infrastructure.FormPlacementManager.saveProperty(this, null, "QueryRevokeUserSendNewsConsents", queryRevokeUserSendNewsConsents);
							}
						}
						else revoke = queryRevokeUserSendNewsConsents.Value;

						if (revoke) GDPRHelper.RevokeConsent(CurrentAccount, DataInputEventEnum.Undefined, "ACCOUNT_SENDNEWS");
					}
				}

				// Same pattern as the SendNews block, for a public delivery address switched from
				// true to false and the ACCOUNT_PUBLIC reason.
				if (_origPublicAddress != CurrentAccount.PublicDeliveryAddress && CurrentAccount.PublicDeliveryAddress == false)
				{
					//vypnul verejnou adresu -> revoke
					AssignedProcessingReason r = CurrentAccount.PersonalDataHolder.FindReason("ACCOUNT_PUBLIC");
					if (r != null && r.IsValid)
					{
						bool revoke = false;
						if (!queryRevokeUserPublicConsents.HasValue)
						{
							string caption = getText("captionRevokePublicConsent");
							string question = getText("msgRevokePublicConsent");
							bool useAsDefault = false;
							DialogResult dr = Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(caption, question,
								MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, Infrastructure.LanguageManager, true, ref useAsDefault);


							revoke = dr == DialogResult.Yes;
							if (dr == DialogResult.Cancel) return false;

							if (useAsDefault)
							{
								queryRevokeUserPublicConsents = revoke;
								Infrastructure.FormPlacementManager.saveProperty(this, null, "QueryRevokeUserPublicConsents", queryRevokeUserPublicConsents);
							}
						}
						else revoke = queryRevokeUserPublicConsents.Value;

						if (revoke) GDPRHelper.RevokeConsent(CurrentAccount, DataInputEventEnum.Undefined, "ACCOUNT_PUBLIC");
					}
				}



				// Runs after any revocation above, so the item is saved once more after the
				// consent changes.
				actualItem.MarkAsSend();
				actualItem.Save();

				dataChanged = false;
			}

			return ret;
		}


		/// <summary>
		/// Null when actualItem is not an Account; UpdateObject dereferences it unchecked, so it
		/// requires an Account.
		/// </summary>
		Quaretix.InShop.BusinessLayer.Account CurrentAccount => (actualItem as Quaretix.InShop.BusinessLayer.Account);

		public bool IsDataChanged
		{
			get
			{
				return dataChanged;
			}
		}

		public System.Windows.Forms.UserControl ClientUserControl
		{
			get
			{
				return this;
			}
		}

		public EditorModes EditorMode
		{
			get
			{
				return editorMode;
			}
			set
			{
				editorMode = value;
			}
		}

		public IMasterEditForm MasterEditForm
		{
			get
			{
				return masterEditForm;
			}
			set
			{
				masterEditForm = value;
			}
		}

		/// <summary>
		/// Besides setting the header by mode, restores the three remembered answers; a missing or
		/// non-bool stored value leaves the field unchanged.
		/// </summary>
		public void UpdateGUI()
		{
			if (editorMode == EditorModes.emCollectionInsert)
			{
				masterEditForm.HeaderText = infrastructure.LanguageManager.GetString(225);
			}
			else
			{
				masterEditForm.HeaderText = infrastructure.LanguageManager.GetString(226);
			}

			object value = Infrastructure.FormPlacementManager.loadProperty(this, null, "QueryAutoAssignProcessingReasonsResult");
			if (value != null && value is bool) queryAutoAsssingProcessingReasonsResult = (bool)value;
			value = Infrastructure.FormPlacementManager.loadProperty(this, null, "QueryRevokeUserSendNewsConsents");
			if (value != null && value is bool) queryRevokeUserSendNewsConsents = (bool)value;
			value = Infrastructure.FormPlacementManager.loadProperty(this, null, "QueryRevokeUserPublicConsents");
			if (value != null && value is bool) queryRevokeUserPublicConsents = (bool)value;
		}

		/// <summary>
		/// Builds an account with subject and contact address; a firm is added only when the owning
		/// codebook is creating a firm, which later decides which frame ShowAccountDetails picks.
		/// </summary>
		public BaseBusinessObject CreateNewItem()
		{
			Quaretix.InShop.BusinessLayer.Account newItem = infrastructure.BusinessCore.CreateAccount();
			newItem.CreateNewSubject();
			newItem.Subject.CreateNewContactAddress();

			if ((masterEditForm.objCodebook as AccountsModuleControl).CreatingNewFirm)
				newItem.Subject.CreateNewFirm();

            // Falls back to the ErMerchant role when no module instance exists.
            newItem.AccountRole = InstanceInfo.Infrastructure.BusinessCore.GetRole(InstanceInfo.Instance != null ? InstanceInfo.Instance.ActiveEnumRole : Quaretix.InShop.BusinessLayer.EnumRole.ErMerchant);
            
			return newItem;
		}

		public void FocusDefaultControl()
		{
		}

		/// <summary>
		/// Uses the firm name first, then "Surname FirstName", then the username, inserted into
		/// TaskBarTextFormat with the mode text. Example: no firm and both contact names empty give
		/// " ", trimmed to empty, so the username is used; if all three are empty, only the mode
		/// text is returned.
		/// </summary>
		public string CurrentWindowText
		{
			get
			{
				string ret;

				if (editorMode == EditorModes.emCollectionInsert)
				{
					ret = infrastructure.LanguageManager.GetString(225);
				}
				else
				{
					ret = infrastructure.LanguageManager.GetString(226);
				}


				string usr = string.Empty;
				string pers = string.Empty;
				string firma = string.Empty;

				if (actualItem != null)
					usr = ((Account)actualItem).Username.Trim();
				else
					return ret;

				if (((Account)actualItem).Subject != null)
				{
					if (((Account)actualItem).Subject.ContactAddress != null)
						pers = (((Account)actualItem).Subject.ContactAddress.Surname + " " + ((Account)actualItem).Subject.ContactAddress.FirstName).Trim();

					if (((Account)actualItem).Subject.Firm != null)
						firma = ((Account)actualItem).Subject.Firm.CompanyName.Trim();
				}

				string cmp = string.Empty;
				if (firma != string.Empty)
					cmp = firma;
				else
				if (pers != string.Empty)
					cmp = pers;
				else
				if (usr != string.Empty)
					cmp = usr;

				if (cmp != string.Empty)
					ret = string.Format(masterEditForm.TaskBarTextFormat, cmp, ret);

				return ret;
			}
		}
		#endregion

		/// <summary>
		/// oznacuje nova data a odblokuje ulozeni acceptchanges
		/// </summary>
		public void DataChanged()
		{
			// Unlike OnDataChanged, sets nothing while events are disabled or when no master form
			// is attached.
			if (!disableEvents)
			{
				if (masterEditForm != null)
				{
					dataChanged = true;
					masterEditForm.DataChanged();
				}
			}
		}

		/// <summary>
		/// Nacteni pozadovaneho typu frame a reinitializace frame
		/// </summary>
		public void ShowAccountDetails()
		{
			// Picks the frame from the subject's firm, records it as current, then starts the
			// orders summary load.
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				if (actualItem != null)
				{
					if (((Account)actualItem).Subject != null && ((Account)actualItem).Subject.Firm != null)
					{
						ShowFirmFrame();
						_currentFrame = firmFrame;
					}
					else
					{
						ShowPersonFrame();
						_currentFrame = personFrame;
					}

					invokeGetOrdersData();
					this.ResumeLayout();
                }
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		#region Frames management

		/// <summary>
		/// Prepnuti na firma frame
		/// </summary>
		private void ShowFirmFrame()
		{
			// The frame is created and wired once; later calls only switch visibility and rebind
			// it to the current account.
			if (firmFrame == null)
			{
				integrator = new ModulesIntegrator(this, InstanceInfo.Infrastructure);
				firmFrame = new Quaretix.InShop.Designer.Modules.Frames.FirmFrame(integrator);
				this.Controls.Add(firmFrame);

				firmFrame.Dock = System.Windows.Forms.DockStyle.Fill;
				firmFrame.OnDataChanged += new System.EventHandler(OnDataChanged);
				firmFrame.MasterEditForm = masterEditForm as Quaretix.InShop.Designer.Codebooks.MasterEditForm;
				firmFrame.AutoAssignSettingChanged += frame_AutoAssignSettingChanged;
			}

			if (personFrame != null && personFrame.Visible)
			{
				personFrame.Visible = false;
			}

			firmFrame.Visible = true;
			// The remembered setting and the account are assigned before PrepareForUpdate and
			// ShowAccountDetails run on the frame.
			firmFrame.AutoAssignSetting = queryAutoAsssingProcessingReasonsResult;
			firmFrame.Account = (Quaretix.InShop.BusinessLayer.Account)actualItem;
			
			firmFrame.PrepareForUpdate();
			firmFrame.ShowAccountDetails();
		}

		/// <summary>
		/// Prepnuti na person frame
		/// </summary>
		private void ShowPersonFrame()
		{
			// Mirrors ShowFirmFrame for the person frame.
			if (personFrame == null)
			{
				integrator = new ModulesIntegrator(this, InstanceInfo.Infrastructure);
				personFrame = new Quaretix.InShop.Designer.Modules.Frames.PersonFrame(integrator);
				this.Controls.Add(personFrame);

				personFrame.Dock = System.Windows.Forms.DockStyle.Fill;
				personFrame.OnDataChanged += new System.EventHandler(OnDataChanged);
				personFrame.MasterEditForm = masterEditForm as Quaretix.InShop.Designer.Codebooks.MasterEditForm;
				personFrame.AutoAssignSettingChanged += frame_AutoAssignSettingChanged;
			}

			if (firmFrame != null && firmFrame.Visible)
			{
				firmFrame.Visible = false;
			}

			personFrame.Visible = true;
			personFrame.AutoAssignSetting = queryAutoAsssingProcessingReasonsResult;
			personFrame.Account = (Quaretix.InShop.BusinessLayer.Account)actualItem;
			
			personFrame.PrepareForUpdate();
			personFrame.ShowAccountDetails();
		}

		/// <summary>
		/// Always marks the data as changed, but notifies the master form only when events are not
		/// disabled.
		/// </summary>
		private void OnDataChanged(object sender, EventArgs e)
		{
			dataChanged = true;

			if (!disableEvents)
				masterEditForm.DataChanged();
		}
		#endregion

		public virtual Quaretix.InShop.BusinessLayer.BaseBusinessObject OnActualItemChanging(Quaretix.InShop.BusinessLayer.BaseBusinessObject item)
		{
			return item;
		}

		#region Orders summary

		/// <summary>
		/// Guards _ordersSummary between the worker thread writing it and the completion handler
		/// reading it.
		/// </summary>
		private object _ordersSummaryLock = new Object();

		private Quaretix.InShop.BusinessLayer.Account.MerchantAccountOrdersSummary _ordersSummary;

		/// <summary>
		/// While the worker is busy, the request for the new item is dropped; the IDAccount check
		/// on completion then keeps an earlier account's summary from being shown.
		/// </summary>
		private void invokeGetOrdersData()
		{
			if (!backgroundWorker1.IsBusy)
				backgroundWorker1.RunWorkerAsync(actualItem as Quaretix.InShop.BusinessLayer.Account);
		}

		/// <summary>
		/// Runs on the worker thread, so the summary and orders load off the UI thread.
		/// </summary>
		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			Quaretix.InShop.BusinessLayer.Account account = e.Argument as Quaretix.InShop.BusinessLayer.Account;

			if (account != null)
				lock (_ordersSummaryLock)
				{
					_ordersSummary = account.MerchantOrderSummary;
					int cnt = account.Orders.Count; //vynuceni reloadu Items
				}
		}

		/// <summary>
		/// Shows the summary only if it belongs to the account currently edited and a frame is
		/// active.
		/// </summary>
		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			lock (_ordersSummaryLock)
			{
				if (_ordersSummary != null
					&& actualItem != null
					&& _ordersSummary.IDAccount == (actualItem as Quaretix.InShop.BusinessLayer.Account).IDAccount
					&& _currentFrame != null)
				{
					_currentFrame.ShowOrdersSummary(_ordersSummary);
				}
			}
		}

		#endregion

		private void AccountEdit_SizeChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Localized text looked up by this control and a key.
		/// </summary>
		private string getText(string key)
		{
			string result = InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
			return result;
		}

		/// <summary>
		/// Adopts the sending frame's setting; a sender of another type leaves the value unchanged,
		/// so nothing happens.
		/// </summary>
		private void frame_AutoAssignSettingChanged(object sender, EventArgs e)
		{
			bool? val = queryAutoAsssingProcessingReasonsResult;
			if (sender is PersonFrame)
			{
				val = (sender as PersonFrame).AutoAssignSetting;
			}
			else if (sender is FirmFrame)
			{
				val = (sender as FirmFrame).AutoAssignSetting;
			}

			// Stored only on an actual change; a failed save is logged rather than rethrown.
			if (val != queryAutoAsssingProcessingReasonsResult)
			{
				queryAutoAsssingProcessingReasonsResult = val;
				try
				{
					infrastructure.FormPlacementManager.saveProperty(this, null, "QueryAutoAssignProcessingReasonsResult", val);
				}
				catch (Exception ex)
				{
					Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
				}
			}
		}
	}
}
