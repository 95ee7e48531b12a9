/*
 * Browses the accounts linked to one account group, which must be set through AccountGroup before
 * data is prepared. The collection holds AccountInAccountGroup links, while GetItemFromCollection
 * hands out the linked Account. Adding picks accounts in a merchant account browser and attaches
 * the group to each; deleting acts on the link. Edit requests reuse a form already open for the
 * same key, otherwise a new form hosts an AccountsInAccountGroupCodebookEdit. Printing is not
 * supported.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Business;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Codebooks;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Codebooks;
using static Quaretix.InShop.BusinessLayer.Account;
using System.Collections.Generic;
using Quaretix.InShop.Designer.Modules.PrintPreview;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Description of AccountsInAccountGroupCodebook.
	/// </summary>
	
	[BaseClassType(typeof(AccountsModuleControl))]
	public class AccountsInAccountGroupCodebook : AccountsModuleControl, IPrint
	{
		#region Members
		/// <summary>
		/// Instantiated by Activator in GetMasterEditFormForEdit and cast to
		/// AccountsInAccountGroupCodebookEdit, so it must be that type or derive from it.
		/// </summary>
		private System.Type CLIENT_USER_CONTROL_TYPE = typeof(AccountsInAccountGroupCodebookEdit);
		/// <summary>
		/// Required by PrepareData, DeleteItem and both captions, which dereference it unchecked.
		/// </summary>
		private AccountGroup accountGroup;
		#endregion
		
		#region Properties
		public AccountGroup AccountGroup
		{
			set
			{
				accountGroup = value;
			}
			
			get
			{
				return accountGroup;
			}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Prepnuti GUI do jineho stavu pri volbe polozky
		/// </summary>
		public override void PrepareGUI()
		{
			base.PrepareGUI();
			base.ShowDetailClientArea = true;
			base.DeleteText = InstanceInfo.Infrastructure.LanguageManager.GetString(2358);
			base.AddText = InstanceInfo.Infrastructure.LanguageManager.GetString(2357);
		}
		
		/// <summary>
		/// Overridden to do nothing, so the base class's add-button changes are not applied here.
		/// </summary>
		protected override void ChangeAddButtons()
		{
			return;
		}

		/// <summary>
		/// Vymazani aktivni polozky
		/// </summary>
		public override void DeleteItem()
		{
			// The group's TextID has angle brackets escaped so they are not read as markup in the
			// confirmation text.
			base.DeleteItem(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2355), 
			                              accountGroup.TextID.Replace(">", "&gt;").Replace("<", "&lt;")));
		}

    /// <summary>
    /// Assumes obj is an AccountInAccountGroup whose Account is an Account.
    /// </summary>
    public override void DeletingItem(BaseBusinessObject obj)
    {
      ((obj as AccountInAccountGroup).Account as Account).AssignForUpdate(false);
    }

    /// <summary>
    /// The first call wraps the group's links; later calls refresh the existing link list and
    /// assign the collection again.
    /// </summary>
    public override void PrepareData()
    {
      if (DataCollection == null)
        DataCollection = new SortedCollection(accountGroup.AccountInAccountGroups);
      else
      {
        accountGroup.AccountInAccountGroups.Refresh();
        DataCollection = DataCollection;
      }
    }

		/// <summary>
		/// Vraci objekt urcity indexem v aktualni kolekci
		/// </summary>
		/// <param name="index">Poradi v kolekci</param>
		/// <returns></returns>
		public override IInShopItem GetItemFromCollection(int index)
		{
			// Yields the linked Account only when the base item is a link, otherwise null.
			if (base.GetItemFromCollection(index) as AccountInAccountGroup != null)
				return ((AccountInAccountGroup)DataCollection[index]).Account;
			else
				return null;
		}
		
		/// <summary>
		/// Prida nove pripravenou polozku do browseru
		/// </summary>
		public override void AddItem()
		{
			// Offers only non-built-in merchant accounts; each selected account gets the group and
			// is saved on its own, then the grid is refreshed even when nothing was picked.
			AccountsModuleControl accountBrowser = new AccountsModuleControl();
			accountBrowser.ActiveEnumRole = EnumRole.ErMerchant;
			accountBrowser.ShowBuiltIn = false;

			List<BaseBusinessObject> accounts = CodebookHelper.ShowCodebookForSelection(true, accountBrowser, InstanceInfo.Infrastructure, InstanceInfo.Invoker);

			for (int i = 0; i < accounts.Count; i++)
			{
				(accounts[i] as Account).AddAccountGroup(accountGroup);
				accounts[i].Save(true);
			}

			RefreshGrid();
		}
		
		/// <summary>
		/// Both captions use the same text 425 with the group's TextID.
		/// </summary>
		public override string ModalWindowCaption
		{
			get
			{
				return string.Format(base.Infrastructure.LanguageManager.GetString(425), 
				                     accountGroup.ISObject.TextID);
			}
		}
		
		public override string WindowCaption
		{
			get
			{
				return string.Format(base.Infrastructure.LanguageManager.GetString(425), 
				                     accountGroup.ISObject.TextID);
			}
		}

		/// <summary>
		/// Vrati objekt(formular) pro editaci vybrane polozky
		/// </summary>
		/// <returns></returns>
		public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
		{
			MasterEditForm openedForm;
			// In edit mode, an already open form for the same primary key is restored and
			// activated, and null is returned so no second form opens.
			if (editorMode == EditorModes.emEdit)
			{
				openedForm = GetOpenedMasterForm(base.DataCollection[index].PrimaryKey);
				if (openedForm != null)
				{
					if (openedForm.WindowState == FormWindowState.Minimized) openedForm.WindowState = FormWindowState.Normal;
					openedForm.Activate();
					return null;
				}
			}
			
			openedForm = new MasterEditForm(this.GetType().Name, this.Infrastructure, this.Infrastructure.InterModuleMethodInvoker, editorMode);
			openedForm.Codebook = this;
			openedForm.DataCollection = base.DataCollection;

			// A collection insert has no existing row, so only other modes get an index.
			if (editorMode != EditorModes.emCollectionInsert) openedForm.Index = index;
			openedForm.ClientUserControl = (AccountsInAccountGroupCodebookEdit)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);
			
			return openedForm;
		}
		#endregion

        #region IPrint methods
        /// <summary>
        /// Printing is switched off; the template list, collection type and settings control are
        /// all null.
        /// </summary>
        bool IPrint.SupportPrinting => false;

        List<PrinterTemplate> IPrint.GetPrintTemplates()
        {
            return null;
        }

        Type IPrint.PrintCollectionType => null;

        System.Windows.Forms.UserControl IPrint.GetPrintSettingsControl(PrinterTemplate selectedTemplate)
        {
            return null;
        }
        #endregion
    }
}
