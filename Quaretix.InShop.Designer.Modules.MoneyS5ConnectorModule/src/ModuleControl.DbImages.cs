/*
 * Event handlers for the settings control's database product image and attachment options and for
 * its tab help, plus disposal. Both checkbox handlers call SaveEnable and then recompute the
 * folder controls from the pair of checkboxes. The image checkbox also switches the prioritize
 * option on or off. Tab changes copy help settings from the selected page.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Dialogs;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.MoneyS5;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule {
  public partial class ModuleControl : UserControl {
    private void chbImageDBProduct_CheckedChanged(object sender, EventArgs e) {
			SaveEnable();
			// Both checkboxes are passed, so the folder field and button reflect the pair's
			// combined state, not only the box that changed.
			SetAccessFolderBtn(new CheckBox[] { this.chbImageDBProduct, this.chbAttachmentDBProduct }, this.txtDBProductFolder, this.btnDBProductFolder);
			// The prioritize option is enabled only while database images are checked, and
			// disabled otherwise.
			if (this.chbImageDBProduct.Checked) {
				this.chbPrioritizeImageFromDB.Enabled = true;
				return;
			}
      this.chbPrioritizeImageFromDB.Enabled = false;
    }

    private void chbAttachmentDBProduct_CheckedChanged(object sender, EventArgs e) {
      SaveEnable();
      SetAccessFolderBtn(new CheckBox[] { this.chbImageDBProduct, this.chbAttachmentDBProduct }, this.txtDBProductFolder, this.btnDBProductFolder);
    }

    private void chbPrioritizeImageFromDB_CheckedChanged(object sender, EventArgs e) {
      SaveEnable();
    }

    private void tcMoneySettings_SelectedIndexChanged(object sender, EventArgs e) {
      TabPage selectedTab = this.tcMoneySettings.SelectedTab;
      string helpKeyword = this.helpProvider1.GetHelpKeyword(selectedTab);
      HelpNavigator helpNavigator = this.helpProvider1.GetHelpNavigator(selectedTab);
      // The selected page's keyword and navigator are copied onto the sender, so help follows
      // whichever tab is active.
      this.helpProvider1.SetHelpNavigator(sender as System.Windows.Forms.Control, helpNavigator);
      this.helpProvider1.SetHelpKeyword(sender as System.Windows.Forms.Control, helpKeyword);
      // The help file location is reapplied from the shared infrastructure on every tab change.
      this.helpProvider1.HelpNamespace = InstanceInfo.Infrastructure.HelpProvider.HelpNamespace;
    }

    protected override void Dispose(bool disposing) {
      // Owned components are released only on explicit disposal, not from a finalizer.
      if (disposing && this.components != null) {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
