/*
 * Admin grid listing the accounts in the partner role. Its columns are given as dotted property
 * paths, plus a computed _LastCommission column that is filled per row.
 */
using System;

using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.WebAdmin
{
    public class PartnersAdminGrid_:AdminGrid
    {
        /// <summary>
        /// Fields and collection are set after base initialization, and ensureShopManager runs
        /// before the shop manager is used to load the collection.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.AutoGenerateColumns = false;
            this.ShowFields = "IDAccount,PartnerProperties.PartnerID,Subject.ContactAddress.FirstName,Subject.ContactAddress.Surname,Subject.Firm.CompanyName,Subject.ContactAddress.City,PartnerProperties.Margin,PartnerProperties.FollowingMargin,_LastCommission";
            this.ensureShopManager();
            this._collection = this.shopManager.BusinessCore.GetAccountCollection(EnumRole.Partner);
            int cnt = this._collection.Count;
            this.EmptyDataText = "Seznam je prázdný";
        }

        /// <summary>
        /// Fills the computed column by asking the shop manager's GetPartnerCommission tag for the
        /// full commission of this row's account in the current month. The row must already hold
        /// IDAccount.
        /// </summary>
        protected override void evaluateComputedColumns(System.Data.DataRow rowData)
        {
            int idaccount = Convert.ToInt32(rowData["IDAccount"]);
            InShopModuleParametersTable parameters = new InShopModuleParametersTable();
            parameters.Add("idaccount", idaccount);
            parameters.Add("period", "CURRENTMONTH");
            parameters.Add("value", "fullcommission");
            rowData["_LastCommission"] = this._shopManager.ProcessTag("GetPartnerCommission", parameters);
        }
    }

}
