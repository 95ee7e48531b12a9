/*
 * Shows customer accounts in a paged grid and handles their editing, deletion, group filtering,
 * loyalty actions and printing. PrepareData builds a SortedCollection over a fresh account
 * collection, which SetCollectionParameters narrows by role and built-in flag and
 * ApplyOtherFilters narrows by the group picked in the toolbar combo. CellValueNeeded and
 * PaintCellBitmap fill the computed columns and the row icon. A selection change shows a person or
 * firm detail panel and restarts a timer, whose tick loads the order summary on a background
 * worker; the result is shown only if the same account is still selected. Deletion runs through
 * DeleteItem, which asks CanDeleteItem per selected row, keeps the user's choice in doWithAccount
 * and doTheSameForAll, then saves the whole collection.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;

using System.Linq;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Connectivity;
using Quaretix.InShop.BusinessLayer.Connectivity.ServerDataCommands;
using Quaretix.InShop.BusinessLayer.Extensions;
using Quaretix.InShop.Designer.Modules.Loyalty;
using Quaretix.InShop.Designer.Modules.PropertiesSettings;
using Quaretix.InShop.Misc.Exceptions;
using LC = LoyaltyConnector.LoyaltyService;

namespace Quaretix.InShop.Designer.Modules
{
	public class AccountsModuleControl : BaseCodebook, IPrint
	{
		/// <summary>
		/// GetMasterEditFormForEdit creates the edit form's client control from this type through
		/// Activator, so the type needs a parameterless constructor. Being static, changing it
		/// affects every instance of this module.
		/// </summary>
		internal static Type CLIENT_USER_CONTROL_TYPE = typeof(Modules.AccountEdit);

		private const string CONFIG_DETAIL_AREA_HEIGHT_KEY = "DetailAreaKey";

		/// <summary>
		/// Set by AddButtonClick from the chosen menu item's Tag just before AddItem runs, and read
		/// back through CreatingNewFirm.
		/// </summary>
		bool creatingNewFirm = false;

		/// <summary>
		/// Created in DeleteItem and disposed in its finally block. CanDeleteItem hides and
		/// re-shows it around its dialog, so CanDeleteItem needs DeleteItem to have created it
		/// first.
		/// </summary>
		private WaitFormHelper wf;
		/// <summary>
		/// Item 0 is the placeholder text and later items are AccountGroup objects;
		/// ApplyOtherFilters treats index 0 as "no group filter".
		/// </summary>
		private ToolStripComboBox tsGroupsCombo;

		public AccountsModuleControl () : base()
		{
			InitializeComponent ();

			this.ExportFileName = "CUSTOMER";
			this.ImportFileName = "CUSTOMER";

			this.HelpTopic = @"adresar\adresar.html";

			this._warnOnEditedAgendOnly = true;

			// Zapínání stránkování

			this.SupportsPaging = true;
			this.PagingMode     = EnumPagingMode.Auto;
			// Upper-cased and split on semicolons into column keys. Each column can appear both as
			// a property path and as a short name, and getSortConstraintNames maps both forms to
			// the same server sort key.
			this.PagingSortableColumns = @"AccountUserName;Username;FirstName;Subject.ContactAddress.FirstName;Subject.Firm.CompanyName;LastName;Subject.ContactAddress.LastName;Subject.ContactAddress.Surname;Firmname;RegistrationDate;Subject.ContactAddress.Phone;ContactPhone;Subject.ContactAddress.City;ContactCity;Subject.ContactAddress.Email;ContactEmail;Subject.ContactAddress.ZipCode;ContactZipCode;Subject.ContactAddress.State;State;Subject.Firm.CompanyID;Subject.Firm.TaxID;subject.contactaddress.country.isobject.textid;contactcountrycode".ToUpper().Split(';');

			// The columns: the sortable ones by their property paths, the ones CellValueNeeded fills by its names.
			this.DataGrid.VisibleColumns = "username;subject.contactaddress.firstname;subject.contactaddress.surname;subject.firm.companyname;subjectstreet;subjectcity;subject.contactaddress.email;subject.contactaddress.phone;lastaccess;accountgroups".Split(';');

			this.PropertiesForSaving.Add("PagingMode");
			this.PropertiesForSaving.Add("PageSize");
			this.PropertiesForSaving.Add("MaxCountForAutoPaging");
		}

		#region Synchronizace dat

		/// <summary>
		/// Downloading, both full and changes, is on regardless of rights, while sync and both
		/// kinds of upload are on only when the module is not ReadOnly.
		/// </summary>
		protected override void SetSyncStructure()
		{
			base.SetSyncStructure();

			syncStructure.SyncType = "CUSTOMERS";
			syncStructure.SyncEnabled = !this.ReadOnly;
			syncStructure.DownloadAll = true;
			syncStructure.DownloadChanges = true;
			syncStructure.UploadChanges = !this.ReadOnly;
			syncStructure.UploadAll = !this.ReadOnly;
		}

		/// <summary>
		/// The business types whose data this module touches: addresses, accounts, subjects and
		/// firms.
		/// </summary>
		protected override Type[] getAllDataTypes() {
			Type[] types = { typeof(Address),
					    typeof(Account),
					    typeof(BusinessLayer.Subject),
					    typeof(Firm)
					    };
			return types;
		}

		#endregion

		#region Base Codebook

		/// <summary>
		/// An exception from the base refresh is logged and goes no further, so callers of
		/// RefreshGrid do not see it.
		/// </summary>
		public override void RefreshGrid()
		{
			try {
				base.RefreshGrid();
			}catch(Exception e) {
				ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
			}
		}

		public override void SaveSettings()
		{
			// While _loading is set nothing is written, so values that are still loading are not
			// saved back. After the base settings, the grid's column definition is saved as well.
			if ( _loading ) return;

			base.SaveSettings();

			if( this.DataGrid != null && this.DataGrid.GridDefinition != null )
				this.DataGrid.GridDefinition.SaveDefinition();
		}

		protected override void LoadSettings()
		{
			base.LoadSettings ();
		}

		/// <summary>
		/// In Edit mode, if a form is already open for the object's primary key, that form is
		/// restored from minimized and activated, and null is returned so no second form is
		/// created. In New mode no existing form is looked up.
		/// </summary>
		public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index) {
			if ( editorMode == EditorModes.Edit ) {
				MasterEditForm form = this.GetOpenedMasterForm(((BaseBusinessObject)this.DataCollection[index]).PrimaryKey);
				if ( form != null ) {
					if ( form.WindowState == FormWindowState.Minimized )
						form.WindowState = FormWindowState.Normal;

					form.Activate();
					return null;
				}
			}

			// Nebo vytvorime nove okno
			MasterEditForm retform = new MasterEditForm(this.GetType().Name, this.Infrastructure, this.Infrastructure.InterModuleMethodInvoker, editorMode);

			retform.Codebook = this;
			retform.DataCollection = this.DataCollection;
			// A new item has no row yet, so Index is set only for Edit and other non-New modes.
			if (editorMode != EditorModes.New)
				retform.Index  = index;
			retform.ClientUserControl = (UserControl)System.Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);
			return retform;
		}

		public bool CreatingNewFirm {
			get { return creatingNewFirm;}
			set { creatingNewFirm = value;}
		}

		#region Deleting

		/// <summary>
		/// Runs for each deleted account before it is flagged. If the rights holder still has a
		/// personal discount, that discount is removed and the account saved first.
		/// </summary>
		public override void DeletingItem(BusinessLayer.BaseBusinessObject obj)
		{
			Account account = (Account)obj;
			if(account.RightsHolder.PersonalDiscount != null) {
				account.PrepareForUpdate();
				account.RightsHolder.RemovePersonalDiscount();
				account.Save();
			}
		}

		public override void DeleteItem( string message )
		{
			if ( this.ReadOnly ) return;

			if ( StandardHTMLDialog.Show( this.Infrastructure.LanguageManager.GetString(70), message, MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Infrastructure.LanguageManager) != DialogResult.Yes ) return;

			Cursor.Current = Cursors.WaitCursor;
			// The wait form must exist before the loop below, because CanDeleteItem hides and
			// shows it.
			this.wf = new WaitFormHelper(this.Infrastructure, false);

			try {
				this.wf.SetInfoLabel(this.Infrastructure.LanguageManager.GetString(526));
				this.wf.SetProgressBarMaxValue(this.DataGrid.SelectedRows.Count);
				this.wf.Show();

				// Resets the "same for all" choice so a choice from an earlier deletion does not
				// carry over. doWithAccount is not reset, but it is read only while
				// doTheSameForAll is true.
				doTheSameForAll = false;

				// Smazání všech vybraných účtů
				for ( int i = 0x00; i <= this.DataGrid.SelectedRows.Count - 1; i++ ) {
					// Rows are mapped to collection items by row index. CanDeleteItem may ban the
					// account or delete its orders itself. Only accepted rows get their addresses
					// deleted, are flagged deleted, and have any open edit form force-closed.
					BaseBusinessObject delobj = (BaseBusinessObject)this.DataCollection[this.DataGrid.SelectedRows[i].Index];

					if ( CanDeleteItem((BaseBusinessObject)delobj) ) {
						DeletingItem(delobj);

						if( delobj is Account)
							DeleteAccountAddress(delobj as Account);

						delobj.SignedAsDeleted();

						MasterEditForm form = this.GetOpenedMasterForm(delobj.PrimaryKey);
						if ( form != null )
							form.ForceClose();
					}

					// Progress counts rows visited, not rows deleted: with five rows selected, the
					// third row sets the bar to 3 whether or not it was deleted.
					this.wf.SetProgressBarValue(i + 0x01);
				}

				// Ulozeni zmen
				for ( int i = 0x00; i < this.DataCollection.Count; i++ ) {
					try {
						(this.DataCollection[i] as BaseBusinessObject).Save(true);
					} catch(EAccountHasNotRight) {
						ShowMessageEAccountHasNotRight();
						break;
					} catch(EDeleteBuiltInObject) {
						ShowMessageEDeleteBuiltIn();
					} catch(ESQLError ex) {
						// An SQL error carrying ACCOUNTHASORDERS in its own message or in its
						// inner exception's message becomes a per-account message naming the
						// username, and saving goes on. Any other SQL error leaves the method.
						if(ex.Message.Contains("ACCOUNTHASORDERS") ||
						   ex.InnerException != null && ex.InnerException.Message.Contains("ACCOUNTHASORDERS")) {
							BaseBusinessObject obj = this.DataCollection[i] as BaseBusinessObject;
							StandardHTMLDialog.Show( InstanceInfo.Infrastructure.LanguageManager.GetString(2401),
										     string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2402), (obj as Account).Username),
										     MessageBoxButtons.OK,
										     MessageBoxIcon.Asterisk);
						}
						else
							throw ex;
					}
				}

				this.wf.SetInfoLabel(this.Infrastructure.LanguageManager.GetString(527));

				// Reloads the data after the saves, then repaints and updates the detail panel for
				// the new selection.
				DoPrepareData(false);
				this.DataGrid.Refresh();
				DoGridSelectionChanged();

			} finally {
				// The cursor and wait form are cleaned up even when an SQL error leaves the loop.
				// OnItemDeleted runs only when no exception left the try block.
				Cursor.Current = Cursors.Default;
				this.wf.Dispose();
			}

			OnItemDeleted();
		}

		/// <summary>
		/// Deletes the delivery, invoice and contact addresses of the account's subject, saving
		/// each with Save(false). If the firm's address ID equals the invoice or contact address
		/// ID, FirmAddress is cleared first so the firm stops pointing at an address being deleted.
		/// Exceptions are only logged, so a failure partway leaves the addresses already deleted as
		/// they are.
		/// </summary>
		private void DeleteAccountAddress(Account account)
		{
			try {
				if (account != null && account.Subject != null) {
					Subject subj = account.Subject;

					if (subj.DeliveryAddress != null) {
						subj.DeliveryAddress.SignedAsDeleted();
						subj.DeliveryAddress.Save(false);
					}
					if (subj.InvoiceAddress != null) {
						if (subj.Firm != null && subj.Firm.IDFirmAddress == subj.IDInvoiceAddress)
							subj.Firm.FirmAddress = null;

						subj.InvoiceAddress.SignedAsDeleted();
						subj.InvoiceAddress.Save(false);
					}
					if (subj.ContactAddress != null) {
						if (subj.Firm != null && subj.Firm.IDFirmAddress == subj.IDContactAddress)
							subj.Firm.FirmAddress = null;

						subj.ContactAddress.SignedAsDeleted();
						subj.ContactAddress.Save(false);
					}
				}
			} catch (Exception ex) {
				ProtocolSender.Instance.LogException(ex, base.Infrastructure);
			}
		}

		/// <summary>
		/// The user's answer for an account that has orders. CanDeleteItem reuses it for later
		/// accounts while doTheSameForAll is set.
		/// </summary>
		private enum DoWithAccountEnum
		{
			DoNothing,
			BanAccount,
			DeleteWithOrders
		}

		private DoWithAccountEnum doWithAccount = DoWithAccountEnum.DoNothing;
		private bool doTheSameForAll = false;

		//Upravena metoda pro smazání účtu
		public override bool CanDeleteItem(BusinessLayer.BaseBusinessObject obj)
		{
			try {
				if ( this.ReadOnly)
					return false;

				if ( obj is BusinessLayer.Account) {
					Account account = obj as BusinessLayer.Account;

					if(account.Orders == null || account.Orders.Count == 0)
						return true;

					// Replays the earlier choice without showing the dialog again. Ban and
					// delete-orders are carried out here for each further account.
					if(doTheSameForAll) {
						switch(doWithAccount) {
							case DoWithAccountEnum.DoNothing:
								return false;
							case DoWithAccountEnum.BanAccount:
								BanAccount(account);
								return false;
							case DoWithAccountEnum.DeleteWithOrders:
								DeleteOrdersByAccount(account);
								return true;
						}
					}

					// The OK branch below recognizes the buttons by these Name values, so the
					// names and the string comparisons must stay in step.
					RadioButton rbBanAccount = new RadioButton();
					rbBanAccount.Text = this.Infrastructure.LanguageManager.GetString(3663);
					rbBanAccount.Name = "BanAccount";

					RadioButton rbDeleteOrders = new RadioButton();
					rbDeleteOrders.Text = this.Infrastructure.LanguageManager.GetString(3664);
					rbDeleteOrders.Name = "DeleteWithOrders";

					RadioButton rbDoNothing = new RadioButton();
					rbDoNothing.Text = this.Infrastructure.LanguageManager.GetString(3665);
					rbDoNothing.Name = "DoNothing";

					MSMultiChoice dlg = new MSMultiChoice(this.Infrastructure, String.Format(this.Infrastructure.LanguageManager.GetString(3662), account.Username));
					dlg.Text = this.Infrastructure.LanguageManager.GetString(1448) + " - " + account.ContactPersonFirstName + " " + account.ContactPersonSurname +
													  " (" + account.Username + ")";

					dlg.AddControl(rbBanAccount);
					dlg.AddControl(rbDeleteOrders);
					dlg.AddControl(rbDoNothing);

					// The wait form is hidden so the modal dialog is not covered, and shown again
					// before the loop goes on.
					wf.Hide();
					dlg.ShowDialog(this.ParentForm);
					DialogResult result = dlg.Result;
					// The "same for all" flag is taken from the dialog before its result is
					// checked.
					doTheSameForAll = dlg.DoTheSameForAll;
					wf.Show();

					// Any result other than OK, or OK with no button checked, keeps the account
					// and leaves doWithAccount as it was.
					switch ( result ) {
						case DialogResult.OK:
							//zpracovani pokynu zvoleneho v dialogu
							foreach(Control control in dlg.ListOfControls) {
								RadioButton rb = control as RadioButton;

								if(rb.Name == "BanAccount" && rb.Checked) {
									doWithAccount = DoWithAccountEnum.BanAccount;
									BanAccount(account);
									return false;
								}
								else if(rb.Name == "DeleteWithOrders" && rb.Checked) {
									doWithAccount = DoWithAccountEnum.DeleteWithOrders;
									DeleteOrdersByAccount(account);
									return true;
								}
								else if(rb.Name == "DoNothing" && rb.Checked) {
									doWithAccount = DoWithAccountEnum.DoNothing;
									return false;
								}
							}
							return false;
						default:
							return false;
					}
				} else
					return true;
			} catch( Exception e ) {
				ProtocolSender.Instance.LogException( e, this.Infrastructure );
			}
			return false;
		}
		#endregion

		/// <summary>
		/// For each order, its delivery and invoice addresses are flagged deleted and saved, then
		/// the order itself is. Each is saved at once, not in DeleteItem's later save pass.
		/// Afterwards the module with the fixed GUID is asked to run Refresh. Exceptions are logged
		/// only.
		/// </summary>
		private void DeleteOrdersByAccount(Account account)
		{
			try {
				if(account.Orders != null || account.Orders.Count > 0) {
					foreach(Order order in account.Orders) {
						if(order.DeliveryAddress != null) {
							order.DeliveryAddress.SignedAsDeleted();
							order.DeliveryAddress.Save();
						}

						if(order.InvoiceAddress != null) {
							order.InvoiceAddress.SignedAsDeleted();
							order.InvoiceAddress.Save();
						}

						order.SignedAsDeleted();
						order.Save();
					}

					this.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9"), "Refresh");
				}
			}catch(Exception e) {
				ProtocolSender.Instance.LogException(e, this.Infrastructure);
			}
		}

		/// <summary>
		/// Sets Disabled and saves at once. If saving fails the error is only logged, and
		/// CanDeleteItem still keeps the account.
		/// </summary>
		private void BanAccount(Account account)
		{
			try {
				account.Disabled = true;
				account.Save(true);
			}catch(Exception e) {
				ProtocolSender.Instance.LogException(e, this.Infrastructure);
			}
		}


		/// <summary>
		/// Pripravi GUI tohoto data modulu dle zkopcenych dat.
		/// </summary>
		public override void PrepareGUI()
		{
			// ReadOnly is set before base.PrepareGUI and ChangeAddButtons run, because both of
			// them read it.
			this.ReadOnly = !this.Infrastructure.IsAccessGranted("MANAGER.CUSTOMERS.CHANGE");

			base.PrepareGUI();

			// ---------------------------------
			this.HeaderText = this.Infrastructure.LanguageManager.GetString(100);
			// Ten text IDs for the ten VisibleColumns set in the constructor, matched by position:
			// 101 heads username and 1446 heads accountgroups.
			this.DataGrid.ColumnHeaders = new int[] { 101, 102, 104, 106, 107, 124, 144, 145, 217, 1446 }.Select(id => this.Infrastructure.LanguageManager.GetString(id)).ToArray();

			// ---------------------------------
			this.ImageList.Images.Add(Properties.Resources.kostka);
			this.ImageList.Images.Add(Properties.Resources.user_red);
			this.ImageList.Images.Add(Properties.Resources.house);

			ChangeAddButtons();

		   #region combo filtr podle skupin
			// The key check keeps a repeated PrepareGUI from adding a second group combo.
			if (this.FilterToolbarControl.ToolBar.Items.IndexOfKey("tsGroupsCombo") == -1) {
				this.tsGroupsCombo = new ToolStripComboBox("tsGroupsCombo");
				// The Format handler shows an AccountGroup by its ISObject.TextID. The placeholder
				// string is not an AccountGroup, so it is shown as it is.
				tsGroupsCombo.ComboBox.Format += GroupsComboBox_Format;
				tsGroupsCombo.ComboBox.Items.Add(this.getText("NoAccountGroupSelected"));
				tsGroupsCombo.ComboBox.FormattingEnabled = true;
				tsGroupsCombo.ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				tsGroupsCombo.Width = 300;
				tsGroupsCombo.ComboBox.Width = 250;

				AccountGroupCollection col = InstanceInfo.Infrastructure.BusinessCore.GetAccountGroups();

                for (int i = 0; i < col.Count; i++)
                {
                    AccountGroup gr = col[i];
					// Groups with Type 3 are not offered in the filter.
					if(gr.Type != 3)
						tsGroupsCombo.ComboBox.Items.Add(gr);
                }

				this.FilterToolbarControl.ToolBar.Items.Add(this.tsGroupsCombo);

				// Index 0 is selected before SelectedIndexChanged is hooked, so this first
				// selection does not trigger PrepareData.
				this.tsGroupsCombo.ComboBox.SelectedIndex = 0;
				this.tsGroupsCombo.SelectedIndexChanged += new EventHandler(tsGroupsCombo_SelectedIndexChanged);
			}
			#endregion	
		}

		private void tsGroupsCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			PrepareData();
		}

		private void GroupsComboBox_Format(object sender, ListControlConvertEventArgs e)
		{
			AccountGroup gr = (e.Value as AccountGroup);
			if(gr != null) {
				e.Value = gr.ISObject.TextID;
			}
		}

		/// <summary>
		/// Returns false at index 0, the placeholder, so no group filter applies. Otherwise it sets
		/// InAccountGroup on the underlying collection, which must be an AccountCollection as
		/// PrepareData creates, and sets _otherFilterEmptyKey. It reads tsGroupsCombo, so
		/// PrepareGUI must have created it first.
		/// </summary>
		protected override bool ApplyOtherFilters()
		{
			if(this.tsGroupsCombo.SelectedIndex != 0) {
				AccountCollection col = (AccountCollection)DataCollection.BasicCollection;
				col.InAccountGroup = tsGroupsCombo.SelectedItem as AccountGroup;
				this._otherFilterEmptyKey = "SelectedGroup";

				return true;
			}
			return false;
		}

		protected override void UpdateContextMenu()
		{
			try {
				// Builds the menu once. Both the separator and the loyalty submenu are inserted at
				// index 2, so the submenu ends up at 2 with the separator just below it at 3.
				if (ContextMenuUpdated)
					return;

				base.UpdateContextMenu();

				//Kontextové menu
				this.ContextMenuStrip.Items.Insert(2, new ToolStripSeparator());

				if (!this.ReadOnly) {
					printStrip = new ToolStripMenuItem();
					printStrip.Image = Properties.Resources.clubcard_gift_16x16;
					printStrip.ImageScaling = ToolStripItemImageScaling.None;
					printStrip.Text = this.Infrastructure.LanguageManager.GetString(3050);
					(printStrip as ToolStripMenuItem).DropDownDirection = ToolStripDropDownDirection.Right;
					ContextMenuStrip.Items.Insert(2, printStrip);
				
					ToolStripMenuItem item = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(3051));
					item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					item.Click += new EventHandler(LoyaltySuspend);
					item.TextImageRelation = TextImageRelation.ImageBeforeText;
					(printStrip as ToolStripMenuItem).DropDownItems.Add(item);

					item = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(3052));
					item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					item.Click += new EventHandler(LoyaltyActivate);
					item.TextImageRelation = TextImageRelation.ImageBeforeText;
					(printStrip as ToolStripMenuItem).DropDownItems.Add(item);

					item = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(3053));
					item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					item.Click += new EventHandler(LoyaltyMakeDeposits);
					item.TextImageRelation = TextImageRelation.ImageBeforeText;
					(printStrip as ToolStripMenuItem).DropDownItems.Add(item);

					item = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(3054));
					item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					item.Click += new EventHandler(LoyaltySetValues);
					item.TextImageRelation = TextImageRelation.ImageBeforeText;
					(printStrip as ToolStripMenuItem).DropDownItems.Add(item);

					// Nested submenu for the account state. The menu order is default, active,
					// disabled, suspended, and their handlers write PointsAccountAccess 0, 1, 3
					// and 2.
					ToolStripMenuItem subitem = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(3055));
					subitem.DropDownDirection = ToolStripDropDownDirection.Right;
					(printStrip as ToolStripMenuItem).DropDownItems.Add(subitem);

					item = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(3056));
					item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					item.Click += new EventHandler(SetAccountStateDefault);
					item.TextImageRelation = TextImageRelation.ImageBeforeText;
					subitem.DropDownItems.Add(item);

					item = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(3057));
					item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					item.Click += new EventHandler(SetAccountStateActive);
					item.TextImageRelation = TextImageRelation.ImageBeforeText;
					subitem.DropDownItems.Add(item);

					item = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(3058));
					item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					item.Click += new EventHandler(SetAccountStateDisabled);
					item.TextImageRelation = TextImageRelation.ImageBeforeText;
					subitem.DropDownItems.Add(item);

					item = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(3059));
					item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					item.Click += new EventHandler(SetAccountStateSuspended);
					item.TextImageRelation = TextImageRelation.ImageBeforeText;
					subitem.DropDownItems.Add(item);
				}
				// Added only with the orders access right. Its enabled state is worked out again
				// each time the menu opens.
				if(Infrastructure.IsAccessGranted("MANAGER.ORDERS")) {
					ToolStripMenuItem item = new ToolStripMenuItem(this.getText("contextMenu.ShowLastOrder", "Přejít na poslední objednávku"));
					item.Name = "ctxShowLastOrder";
					item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					item.Click += new EventHandler(ShowLastOrder);
					item.TextImageRelation = TextImageRelation.ImageBeforeText;
					this.ContextMenuStrip.Items.Add(item);
				}

				this.ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuStrip_Opening);
			}catch(Exception e) {
				ProtocolSender.Instance.LogException(e, this.Infrastructure);
			}
		}

		/// <summary>
		/// Enables "last order" only when the loaded summary belongs to the selected account and
		/// that account has orders. So the item stays disabled until the background load for the
		/// current selection has finished. Find is called with false, searching only top-level
		/// items, and the fallback loop also walks only the top level.
		/// </summary>
		private void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ToolStripItem[] item = ContextMenuStrip.Items.Find("ctxShowLastOrder", false);
			if(item != null && item.Length > 0)
				item[0].Enabled = _ordersSummary != null && ActualAccount != null && _ordersSummary.IDAccount == ActualAccount.IDAccount && ActualAccount.Orders.Count > 0;
			else {
				foreach(ToolStripItem i in ContextMenuStrip.Items) {
					if(i.Name == "ctxShowLastOrder") {
						i.Enabled = _ordersSummary != null && ActualAccount != null && _ordersSummary.IDAccount == ActualAccount.IDAccount && ActualAccount.Orders.Count > 0;
					}
				}
			}
		}

		/// <summary>
		/// Takes the last entry of Orders, picks the orders date filter that covers its CreatedOn,
		/// and asks the content panel to open the orders tree item with that temporary filter and
		/// the order selected. The checks are strict greater-than, newest range first.
		/// </summary>
		private void ShowLastOrder(object sender, EventArgs e)
		{
			if(ActualAccount != null && _ordersSummary != null && _ordersSummary.IDAccount == ActualAccount.IDAccount) {
				if(!Infrastructure.IsAccessGranted("MANAGER.ORDERS"))
					return;

				if(ActualAccount.Orders.Count > 0) {
					Order order = ActualAccount.Orders[ActualAccount.Orders.Count-1];
					DateTime monthBegin, yearBegin;
					string filterID;

					monthBegin = DateTime.Today.AddDays(-DateTime.Today.Day+1);
					yearBegin = new DateTime(DateTime.Today.Year, 1, 1);
					filterID = "thismonth";

					// Example: in mid-March, an order from mid-February is not after the 1st of
					// March but is after the 1st of February, giving "lastmonth". In January, a
					// December order is after the 1st of December, so it also gets "lastmonth"
					// before the year checks are reached.
					if(order.CreatedOn > DateTime.Today)
						filterID = "today";
					else if(order.CreatedOn > monthBegin)
						filterID = "thismonth";
					else if(order.CreatedOn > monthBegin.AddMonths(-1))
						filterID = "lastmonth";
					else if(order.CreatedOn > yearBegin)
						filterID = "thisyear";
					else if(order.CreatedOn > yearBegin.AddYears(-1))
						filterID = "lastyear";
					else {
						// Older orders get an explicit range over their whole calendar month: an
						// order from the 14th of some August gives the 1st to the 31st of that
						// August, formatted dd.MM.yyyy and joined by a dash.
						DateTime monthb;
						monthb = order.CreatedOn.AddDays(-order.CreatedOn.Day+1);
						filterID = monthb.ToString("dd.MM.yyyy") + "-" + monthb.AddMonths(1).AddDays(-1).ToString("dd.MM.yyyy");
					}

					InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem",
						InstanceInfo.OrdersModuleGuid, InstanceInfo.OrdersTreeItemID,
						"starttempfilters:date;settempdatefilter:" + filterID + ";selectitem:" + order.IDOrder);
				}
			}
		}

		/// <summary>
		/// The four state handlers differ only in their confirmation text and the
		/// PointsAccountAccess value they write: this one writes 0, active writes 1, suspended 2
		/// and disabled 3. Each selected account is saved on its own after a single confirmation.
		/// </summary>
		private void SetAccountStateDefault(object sender, EventArgs e)
		{
			if(this.DataGrid.SelectedRows.Count > 0) {
				if(MessageBox.Show(this.Infrastructure.LanguageManager.GetString(3061), this.Infrastructure.LanguageManager.GetString(3060), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					foreach(DataGridViewRow row in this.DataGrid.SelectedRows) {
						Account acc = GetItemFromCollection(row.Index) as Account;
						acc.PointsAccountAccess = 0;
						acc.Save();
					}
				}
			}
		}

		private void SetAccountStateActive(object sender, EventArgs e)
		{
			if(this.DataGrid.SelectedRows.Count > 0) {
				if(MessageBox.Show(this.Infrastructure.LanguageManager.GetString(3062), this.Infrastructure.LanguageManager.GetString(3060), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					foreach(DataGridViewRow row in this.DataGrid.SelectedRows) {
						Account acc = GetItemFromCollection(row.Index) as Account;
						acc.PointsAccountAccess = 1;
						acc.Save();
					}
				}
			}
		}

		private void SetAccountStateSuspended(object sender, EventArgs e)
		{
			if(this.DataGrid.SelectedRows.Count > 0) {
				if(MessageBox.Show(this.Infrastructure.LanguageManager.GetString(3063), this.Infrastructure.LanguageManager.GetString(3060), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					foreach(DataGridViewRow row in this.DataGrid.SelectedRows) {
						Account acc = GetItemFromCollection(row.Index) as Account;
						acc.PointsAccountAccess = 2;
						acc.Save();
					}
				}
			}
		}

		private void SetAccountStateDisabled(object sender, EventArgs e)
		{
			if(this.DataGrid.SelectedRows.Count > 0) {
				if(MessageBox.Show(this.Infrastructure.LanguageManager.GetString(3064), this.Infrastructure.LanguageManager.GetString(3060), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					foreach(DataGridViewRow row in this.DataGrid.SelectedRows) {
						Account acc = GetItemFromCollection(row.Index) as Account;
						acc.PointsAccountAccess = 3;
						acc.Save();
					}
				}
			}
		}

		/// <summary>
		/// The loyalty connector is built from the web service URL plus the ServerUser and
		/// ServerPassword values in the config section for the current warehouse index. The
		/// UniqueIDs of the selected accounts are sent to resumeAccounts in one call, with a fixed
		/// note.
		/// </summary>
		private void LoyaltyActivate(object sender, EventArgs e)
		{
			if(this.DataGrid.SelectedRows.Count > 0) {
				Loyalty.LoyaltyConnector conn = new Modules.Loyalty.LoyaltyConnector(
					this.Infrastructure.ShopInfo.getWebServiceUrl("LoyaltyService.asmx"),
					this.Infrastructure.ConfigManager.ReadValue("Shop.Connection." + this.Infrastructure.WarehouseIndex.ToString(), "ServerUser"),
					this.Infrastructure.ConfigManager.ReadValue("Shop.Connection." + this.Infrastructure.WarehouseIndex.ToString(), "ServerPassword"));

				List<string> ids = new List<string>();
				foreach(DataGridViewRow row in this.DataGrid.SelectedRows) {
					ids.Add((GetItemFromCollection(row.Index) as Account).UniqueID);
				}

				LC.LoyaltyRequestResult[] results = conn.resumeAccounts(ids.ToArray(), "Hromadně aktivováno");
			}
		}

		/// <summary>
		/// Same as LoyaltyActivate, but the selected UniqueIDs go to suspendAccounts.
		/// </summary>
		private void LoyaltySuspend(object sender, EventArgs e)
		{
			if(this.DataGrid.SelectedRows.Count > 0) {
				Loyalty.LoyaltyConnector conn = new Modules.Loyalty.LoyaltyConnector(
					this.Infrastructure.ShopInfo.getWebServiceUrl("LoyaltyService.asmx"),
					this.Infrastructure.ConfigManager.ReadValue("Shop.Connection." + this.Infrastructure.WarehouseIndex.ToString(), "ServerUser"),
					this.Infrastructure.ConfigManager.ReadValue("Shop.Connection." + this.Infrastructure.WarehouseIndex.ToString(), "ServerPassword"));

				List<string> ids = new List<string>();
				foreach(DataGridViewRow row in this.DataGrid.SelectedRows) {
					ids.Add((GetItemFromCollection(row.Index) as Account).UniqueID);
				}

				LC.LoyaltyRequestResult[] results = conn.suspendAccounts(ids.ToArray(), "Hromadně suspendováno");
			}
		}

		/// <summary>
		/// Builds the connector and ID list the same way, then hands both to the deposits dialog,
		/// which does the calls.
		/// </summary>
		private void LoyaltyMakeDeposits(object sender, EventArgs e)
		{
			if(this.DataGrid.SelectedRows.Count > 0) {
				Loyalty.LoyaltyConnector conn = new Modules.Loyalty.LoyaltyConnector(
					this.Infrastructure.ShopInfo.getWebServiceUrl("LoyaltyService.asmx"), 
					this.Infrastructure.ConfigManager.ReadValue("Shop.Connection." + this.Infrastructure.WarehouseIndex.ToString(), "ServerUser"),
					this.Infrastructure.ConfigManager.ReadValue("Shop.Connection." + this.Infrastructure.WarehouseIndex.ToString(), "ServerPassword"));

				List<string> ids = new List<string>();
				foreach(DataGridViewRow row in this.DataGrid.SelectedRows) {
					ids.Add((GetItemFromCollection(row.Index) as Account).UniqueID);
				}

				makeDeposits form = new makeDeposits(ids.ToArray(), conn);
				form.ShowDialog();
			}
		}

		/// <summary>
		/// Builds the connector and ID list the same way, then hands both to the set-values dialog.
		/// </summary>
		private void LoyaltySetValues(object sender, EventArgs e)
		{
			if(this.DataGrid.SelectedRows.Count > 0) {
				Loyalty.LoyaltyConnector conn = new Modules.Loyalty.LoyaltyConnector(
					this.Infrastructure.ShopInfo.getWebServiceUrl("LoyaltyService.asmx"), 
					this.Infrastructure.ConfigManager.ReadValue("Shop.Connection." + this.Infrastructure.WarehouseIndex.ToString(), "ServerUser"),
					this.Infrastructure.ConfigManager.ReadValue("Shop.Connection." + this.Infrastructure.WarehouseIndex.ToString(), "ServerPassword"));

				List<string> ids = new List<string>();
				foreach(DataGridViewRow row in this.DataGrid.SelectedRows) {
					ids.Add((GetItemFromCollection(row.Index) as Account).UniqueID);
				}

				setValues form = new setValues(ids.ToArray(), conn);
				form.ShowDialog();
			}
		}

		/// <summary>
		/// Replaces the plain btnAdd with a drop-down at position 1 holding two items tagged 1 and
		/// 2, and reuses btnAdd's image when it existed. When ReadOnly, btnAdd is still removed and
		/// no drop-down is added. The key check keeps a second drop-down from being added.
		/// </summary>
		protected virtual void ChangeAddButtons()
		{
			// tlačítko 'Nový'
			int index = ToolStrip.Items.IndexOfKey("btnAdd");

			ToolStripItem addBtn = null;
			if (index > -1) {
				addBtn = ToolStrip.Items[index];
				ToolStrip.Items.RemoveByKey("btnAdd");
			}

			if (!ReadOnly && ToolStrip.Items.IndexOfKey("btnAddCombo") == -1) {
				ToolStripDropDownButton btnAddCombo = new ToolStripDropDownButton();
				btnAddCombo.Text    = this.Infrastructure.LanguageManager.GetString(228);

				if (addBtn != null)
					btnAddCombo.Image = addBtn.Image;

				btnAddCombo.Name    = "btnAddCombo";

				ToolStripMenuItem btnAdd = new ToolStripMenuItem();
				btnAdd.Text  = this.Infrastructure.LanguageManager.GetString(229);
				btnAdd.Tag   = 1;
				btnAdd.Click += new EventHandler(AddButtonClick);
				btnAddCombo.DropDownItems.Add(btnAdd);

				ToolStripMenuItem btnAdd2 = new ToolStripMenuItem();
				btnAdd2.Text  = this.Infrastructure.LanguageManager.GetString(230);
				btnAdd2.Tag   = 2;
				btnAdd2.Click += new EventHandler(AddButtonClick);
				btnAddCombo.DropDownItems.Add(btnAdd2);

				this.ToolStrip.Items.Insert(1, btnAddCombo);
			}
		}

		/// <summary>
		/// Tag 2 starts a new firm and any other tag a new person. The unboxing cast needs the Tag
		/// to hold an int.
		/// </summary>
		private void AddButtonClick(object sender, EventArgs e)
		{
			if ((int)((ToolStripItem)sender).Tag == 2)
				creatingNewFirm = true;
			else
				creatingNewFirm = false;

			AddItem();
		}

		/// <summary>
		/// Role and built-in filters apply only to a plain account collection, not the
		/// group-membership collection. A null _ShowBuiltIn leaves AccountBuiltIn as the collection
		/// has it.
		/// </summary>
		public override void SetCollectionParameters( SortedCollection collection )
		{
			// Nastavit podmínku pro vybíranou kolekci
			if ( !(collection.BasicCollection is AccountInAccountGroupCollectionForAccountGroup) ) {
				((AccountCollection)collection.BasicCollection).IDRole = this.ActiveEnumRole;
				if ( this._ShowBuiltIn != null )
					((AccountCollection)collection.BasicCollection).AccountBuiltIn = this._ShowBuiltIn;
			}
		}

		/// <summary>
		/// Each call replaces DataCollection with a new collection. While paging is active,
		/// client-side sorting is turned off. With no accounts at all, both detail panels are
		/// hidden so details of an earlier selection do not stay visible.
		/// </summary>
		public override void PrepareData()
		{
			AccountCollection col = InstanceInfo.Infrastructure.BusinessCore.GetAccountCollection();
			SortedCollection c = new SortedCollection(col);

			if(this.IsPagingActive)
				c.SortingEnabled = false;

			this.DataCollection = c;

            if (col.Count == 0)
            {
                if (this.firmDetailControl != null)
                    this.firmDetailControl.Visible = false;

                if (this.personDetailControl != null)
                    this.personDetailControl.Visible = false;
            }

            FilterToolbarControl.ViewSortedButtonVisible = false;
        }

		/// <summary>
		/// The setter reloads data only when the role actually changes; setting the same value does
		/// nothing.
		/// </summary>
		private EnumRole activeEnumRole = EnumRole.customer;
		public EnumRole ActiveEnumRole {
			get { return activeEnumRole; }
			set {
				if ( activeEnumRole != value ) {
					activeEnumRole = value;
					PrepareData();
				}
			}
		}

		/// <summary>
		/// Null means no built-in filter; true or false is passed to the collection as
		/// AccountBuiltIn.
		/// </summary>
		private bool? _ShowBuiltIn = null;

		public bool? ShowBuiltIn {
			get { return _ShowBuiltIn; }
			set { _ShowBuiltIn = value; }
		}

		#endregion

		#region Grid

		protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
		{
			base.PaintCellBitmap(sender, e);

			// Only the column shown first gets the icon: no subject gives 0, a subject without a
			// firm gives 1, and a firm gives 2.
			if(this.DataGrid.GridDefinition.Columns[e.GridViewCellPaintingEventArgs.ColumnIndex].DisplayIndex == 0) {
				Account account = GetItemFromCollection(e.GridViewCellPaintingEventArgs.RowIndex) as Account;
				if(account == null) return;

				if(account.Subject == null)
					e.ImageIndex = 0;
				else
				if (account.Subject.Firm == null)
					e.ImageIndex = 1;
				else
					e.ImageIndex = 2;
			}
		}

		/// <summary>
		/// Fills the four columns this module computes (street, city, last access, groups) and
		/// passes the rest to the base. Street and city stay empty when there is no subject or
		/// contact address.
		/// </summary>
		protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			Account account = GetItemFromCollection(e.RowIndex) as Account;

			string colName = this.DataGrid.GridDefinition.Columns[e.ColumnIndex].Name;

			if(colName.CompareTo("subjectstreet") == 0) {
				if ((account.Subject != null) && (account.Subject.ContactAddress != null))
					e.Value = account.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.StreetWithNumber);
			}
			else
			if(colName.CompareTo("subjectcity") == 0) {
				if((account.Subject != null) && (account.Subject.ContactAddress != null))
					e.Value = account.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.CityAndZip);
			}
			else
			if(colName.CompareTo("lastaccess") == 0) {
				// Written with the current culture's long date and long time formats, joined by a
				// comma.
				e.Value = string.Format("{0}, {1}", account.LastAccess.ToLongDateString(), account.LastAccess.ToLongTimeString());
			}
			else
			if(colName.CompareTo("accountgroups") == 0) {
				e.Value = string.Join("; ", account.AccountGroupCollection.GetNamesList());
			}
			else
				base.CellValueNeeded(sender, e);

			// The first displayed column is padded with eight spaces, the same column where
			// PaintCellBitmap draws the icon.
			if(this.DataGrid.Columns[e.ColumnIndex].DisplayIndex == 0)
				e.Value = "        " + e.Value;
		}

		public override string ModalWindowCaption {
			get {
				if(base.Infrastructure != null)
					return base.Infrastructure.LanguageManager.GetString(2356);
				else
					return string.Empty;
			}
		}
		#endregion

		#region GUISpecialing
		public override void GridSelectionChanged()
		{
			Cursor.Current = Cursors.WaitCursor;
			try {
				ShowAccountDetail();
			}
			finally {
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Metoda zobrazi podrobnosti o vybranem adresaru v ramci detailni oblasti GUI okna.
		/// </summary>
		private void ShowAccountDetail()
		{
			// Only the first selected row is shown. A person panel is used when there is no
			// subject or no firm, otherwise a firm panel.
			if (this.DataGrid.SelectedRows.Count > 0) {
				Account acc = GetItemFromCollection(this.DataGrid.SelectedRows[0].Index) as Account;

				if (acc == null) return;

				if (acc.Subject == null || acc.Subject.Firm == null) {
					ShowPersonDetail(acc);
				}
				else {
					ShowFirmDetail(acc);
				}

				// Turning the timer off and on restarts its interval, so quick selection changes
				// lead to one order-summary load once the selection stays put.
				this.timShowOrders.Enabled = false;
				this.timShowOrders.Enabled = true;
			}
		}

		/// <summary>
		/// The account in the first selected row, or null when nothing is selected or the item is
		/// not an Account.
		/// </summary>
		public Account ActualAccount {
			get {
				if(this.DataGrid.SelectedRows.Count > 0) {
					Account acc = GetItemFromCollection(this.DataGrid.SelectedRows[0].Index) as Account;
					return acc;
				}

				return null;
			}
		}

		/// <summary>
		/// Both panels are created on first use, docked into the detail area and reused. Showing
		/// one hides the other.
		/// </summary>
		private PersonDetail personDetailControl = null;
		private FirmDetail firmDetailControl = null;
		
		/// <summary>
		/// Metoda zobrazi podrobnosti o soukromem subjektu do detailni oblasti GUI.
		/// </summary>
		/// <param name="account">Ucet soukromeho subjektu pro zobrazeni.</param>
		private void ShowPersonDetail(Account account) {
			if (personDetailControl == null) {
				personDetailControl = new Modules.PersonDetail();

				this.DetailClientArea.Controls.Add(personDetailControl);
				personDetailControl.Dock = DockStyle.Fill;
			}

			personDetailControl.ShowAccountInfo(account);
			personDetailControl.Visible = true;

			if (firmDetailControl != null)
				firmDetailControl.Visible = false;
		}
		
		/// <summary>
		/// Metoda zobrazi podrobnosti o firme dane subjektem do detailni oblasti GUI.
		/// </summary>
		/// <param name="account">Ucet firmy pro zobrazeni.</param>
		private void ShowFirmDetail(Account account) {
			if (firmDetailControl == null) {
				firmDetailControl = new Modules.FirmDetail();

				this.DetailClientArea.Controls.Add(firmDetailControl);
				firmDetailControl.Dock = DockStyle.Fill;
			}

			firmDetailControl.ShowFirmInfo(account);
			firmDetailControl.Visible = true;

			if (personDetailControl != null)
				personDetailControl.Visible = false;
		}
		#endregion


		/// <summary>
		/// The timer delays the order-summary load after a selection change, and the worker
		/// performs that load off the UI thread.
		/// </summary>
		private Timer timShowOrders;
		private IContainer components;
		private BackgroundWorker backgroundWorker1;

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.timShowOrders = new System.Windows.Forms.Timer(this.components);
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// timShowOrders
			// 
			this.timShowOrders.Tick += new System.EventHandler(this.timShowOrders_Tick);
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			// 
			// AccountsModuleControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.InfoPanelVisible = true;
			this.Name = "AccountsModuleControl";
			this.ShowDetailClientArea = true;
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Written by the worker thread and read on the UI thread. Its IDAccount is compared with
		/// the selected account so a summary for an account no longer selected is ignored.
		/// </summary>
		Quaretix.InShop.BusinessLayer.Account.AccountOrdersSummary _ordersSummary = null;

		#region Native printing

		public bool SupportPrinting {
			get { return true; }
		}

		/// <summary>
		/// Two templates, a plain account list and a label list; both pass null as the third
		/// constructor argument.
		/// </summary>
		public List<PrinterTemplate> GetPrintTemplates()
		{
			List<PrinterTemplate> templates = new List<PrinterTemplate>();

            PrinterTemplate pt = new PrinterTemplate("AccountList", 
                InstanceInfo.Infrastructure.LanguageManager.GetString(1781), null, 
                InstanceInfo.Infrastructure.LanguageManager.GetString(1782), 
                InstanceInfo.Infrastructure.LanguageManager.GetString(1780));

			templates.Add(pt);

            pt = new PrinterTemplate("AccountListLabel", 
                InstanceInfo.Infrastructure.LanguageManager.GetString(1796), null, 
                InstanceInfo.Infrastructure.LanguageManager.GetString(1782), 
                InstanceInfo.Infrastructure.LanguageManager.GetString(1797));

			templates.Add(pt);

			return templates;
		}

		public Type PrintCollectionType {
			get { return typeof(Quaretix.InShop.BusinessLayer.AccountCollection); }
		}

		public UserControl GetPrintSettingsControl(PrinterTemplate selectedTemplate)
		{
			// The name is compared case-insensitively. Only the label template gets a settings
			// control; any other template gets null.
			if(string.Compare(selectedTemplate.Name, "AccountListLabel", true) == 0)
				return new AccountsPrintSettingsControl(this.Infrastructure);
			else
				return null;
		}
		#endregion


        private void timShowOrders_Tick(object sender, EventArgs e)
		{
            // The timer fires once per restart. If the worker is still busy, this tick starts
            // nothing.
            this.timShowOrders.Enabled = false;
            if (this.ActualAccount != null && !this.backgroundWorker1.IsBusy)
                this.backgroundWorker1.RunWorkerAsync(this.ActualAccount);
		}

		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on a worker thread. Orders.Count is read only for its side effect of touching
			// the collection here rather than on the UI thread.
			Account oneAccount = e.Argument as Account;
			if(oneAccount != null) {
				// Kolekce se načte asynchronně v rámci objektu Account.
				_ordersSummary = oneAccount.MerchantOrderSummary;
				int tmp = oneAccount.Orders.Count;
			}
		}

		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs on the UI thread. The summary is shown only if it still matches the selected
			// account, and only in whichever detail panel is visible.
			if (this.ActualAccount != null && _ordersSummary != null && this.ActualAccount.IDAccount == _ordersSummary.IDAccount) {
				if(this.personDetailControl != null && this.personDetailControl.Visible) {
					this.personDetailControl.ShowOrdersSummary(_ordersSummary);
				}
				if(this.firmDetailControl != null && this.firmDetailControl.Visible) {
					this.firmDetailControl.ShowOrdersSummary(_ordersSummary);
				}
			}
		}

        protected override string[] getSortConstraintNames(string colName)
        {
            // Matches the lower-cased column name, in either its short or its property-path form,
            // to a server sort key, and adds AccountUsername and AccountID so rows with equal
            // values are ordered by username, then ID. Example: "Subject.ContactAddress.City"
            // gives contactcity, AccountUsername, AccountID. Unknown names go through unchanged as
            // the first key.
            switch (colName.ToString().ToLower())
            {
                case "username":
                case "accountusername":
                    return new string[] { "AccountUsername", "AccountID" };
                case "registrationdate":
                    return new string[] { "registrationdate", "AccountUsername", "AccountID" };
                case "firstname":
                case "subject.contactaddress.firstname":
                    return new string[] { "FirstName", "AccountUsername", "AccountID" };
                case "lastname":
                case "subject.contactaddress.surname":
                    return new string[] { "lastname", "AccountUsername", "AccountID" };
                case "firmname":
                case "subject.firm.companyname":
                    return new string[] { "firmname", "AccountUsername", "AccountID" };
                case "vatid":
                case "subject.firm.taxid":
                    return new string[] { "vatid", "AccountUsername", "AccountID" };
                case "companyid":
                case "subject.firm.companyid":
                    return new string[] { "companyid", "AccountUsername", "AccountID" };

                case "contactphone":
                case "subject.contactaddress.phone":
                    return new string[] { "ContactPhone", "AccountUsername", "AccountID" };
                case "contactemail":
                case "subject.contactaddress.email":
                    return new string[] { "contactemail", "AccountUsername", "AccountID" };
                case "contactcity":
                case "subject.contactaddress.city":
                    return new string[] { "contactcity", "AccountUsername", "AccountID" };
                case "contactzipcode":
                case "subject.contactaddress.zipcode":
                    return new string[] { "contactzipcode", "AccountUsername", "AccountID" };
                case "state":
                case "subject.contactaddress.state":
                    return new string[] { "state", "AccountUsername", "AccountID" };
                case "contactcountrycode":
                case "subject.contactaddress.country.isobject.textid":
                    return new string[] { "contactcountrycode", "AccountUsername", "AccountID" };
                default:
                    return new string[] { colName, "AccountUsername", "AccountID" };
            }
		}

		/// <summary>
		/// The default sort uses AccountID alone, without the username key added in
		/// getSortConstraintNames.
		/// </summary>
		protected override string[] getDefaultSortingConstraints() {
			return _defaultSorting;
		}

		private static string[] _defaultSorting = { "AccountID" };	// Sloupec využívající se mimo stránkování.
    }
}
