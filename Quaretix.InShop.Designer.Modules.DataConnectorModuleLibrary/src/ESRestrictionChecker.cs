using System;
using System.Windows.Forms;
using Quaretix.InShop.Global;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Kontrola omezeni licence obchodu pro konektor ucetniho programu pred spustenim pruvodce. Omezeni vydava
    /// licencni server vyrobce (RestrictionChecker); dokud je neni mozne nacist, konektor povolen neni.
    /// </summary>
    public static class ESRestrictionChecker
    {
        /// <param name="esName">konektor (Pohoda, money, MoneyS3, moneys5...)</param>
        /// <param name="showMessage">zamitnuti ohlasit uzivateli</param>
        /// <returns>konektor je licenci povolen</returns>
        public static bool CheckRestrictions(DesignerInfrastructure infrastructure, string esName, bool showMessage)
        {
            string reason;
            try
            {
                RestrictionsInfo info = RestrictionChecker.CheckRestrictions(infrastructure.BusinessCore, infrastructure.DbEngine, esName);
                if (info.InvalidRestrictions == null || info.InvalidRestrictions.Count == 0)
                    return true;
                reason = string.Join(", ", info.InvalidRestrictions.ConvertAll(r => r.Key).ToArray());
            }
            catch (Exception ex)
            {
                reason = ex.Message;
            }
            if (showMessage)
                MessageBox.Show(string.Format("Propojení s ekonomickým systémem {0} licence obchodu nepovoluje ({1}).", esName, reason));
            return false;
        }
    }
}
