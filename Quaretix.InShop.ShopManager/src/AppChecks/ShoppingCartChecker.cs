/*
 * Judges whether shoppers can add products to the cart by counting add-to-cart visit actions
 * (Action 5) and their failures. It also counts carts with items and orders created in the last 7
 * days. All counts come from scalar SQL queries read WITH (NOLOCK), so uncommitted rows can be
 * counted. The add-to-cart figures decide between error, warning and OK, and a separate warning
 * follows when neither carts nor orders appeared in the week.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.ShopManager.AppChecks
{
    class ShoppingCartChecker : IAppChecker
    {
        public string CheckName => "Shopping Cart";

        public AppCheckResult RunCheck(ShopManager shopMan, AppCheckOptions options)
        {
            AppCheckResult result = new AppCheckResult();
            if (options == null) options = new AppCheckOptions();
            bool withDuration = options.IncludeDuration;
            DateTime start = DateTime.Now;
            try
            {
                result.CheckName = this.CheckName;
                // Combines all Action 5 rows from the live table, with no date limit, with those
                // in the permanent table from the last 7 days; UNION ALL keeps every row of both
                // parts.
                string sql = "Select count(*)\r\n    from \r\n" +
                    "(Select intIDVisit, datActionDate from VLOG_VisitActionsLive WITH (NOLOCK) WHERE Action=5 \r\n" +
                    "UNION ALL \r\n    Select intIDVisit, datActionDate from VLOG_VisitActions  WITH (NOLOCK) " +
                    "WHERE Action=5 and datActionDate> DateAdd(day, -7, GetDate())\r\n) as T\r\n";
                int addCartCount7Days = Convert.ToInt32(shopMan.DBEngine.ExecuteScalar(CommandType.Text, sql));
                // Failures are live-table add-to-cart rows with a false result and a positive
                // product id.
                sql = "Select count(*) from " +
                     " VLOG_VisitActionsLive WITH (NOLOCK) " +
                     " WHERE Action=5 and bitActionResult=0 and intIDProduct>0";
                int addCartErrors = Convert.ToInt32(shopMan.DBEngine.ExecuteScalar(CommandType.Text, sql));
                // This count of all live add-to-cart rows is used as today's add-to-cart total.
                sql = "Select count(*) from " +
                     " VLOG_VisitActionsLive WITH (NOLOCK) " +
                     " WHERE Action=5 ";
                int addCartCountToday = Convert.ToInt32(shopMan.DBEngine.ExecuteScalar(CommandType.Text, sql));
                // The inner join with the items means only carts holding at least one item are
                // counted, each once because of Distinct.
                sql = @"Select count(Distinct cart.intIDCart) FROM CART_Cart as Cart WITH (NOLOCK)  inner join CART_CartItem as CartItem  WITH (NOLOCK) ON Cart.intIDCart = CartItem.intIDCart
WHERE Cart.datCreatedOn > DateAdd(day, -7, GetDate())";
                int cartsCount = Convert.ToInt32(shopMan.DBEngine.ExecuteScalar(CommandType.Text, sql));
                sql = "Select count(intIDOrder) from [Order]  WITH (NOLOCK)  where datCreatedOn >= DateAdd(day, -7, GetDate())";
                int orderCount = Convert.ToInt32(shopMan.DBEngine.ExecuteScalar(CommandType.Text, sql));
                if (addCartErrors > 0)
                {
                    // Example: 20 actions today with 5 failed gives the warning 'Only 15/20'; if
                    // all 20 failed, the error is raised instead.
                    if (addCartCountToday == addCartErrors)
                    {
                        result.AddError("All {0} add-to-cart actions failed today", addCartErrors, addCartCountToday);
                    }
                    else {
                        result.AddWarning("Only {0}/{1} add-to-cart actions succeded today", addCartCountToday - addCartErrors, addCartCountToday);
                    }
                }else  if (addCartCount7Days == 0)
                {
                    result.AddWarning("No add-to-cart action in last 7 days!");
                }
                else
                {
                    // With no failures and some activity in the week the result is OK; it reports
                    // today's count when there is one, otherwise the 7-day count.
                    result.Status = AppCheckStatus.OK;
                    if (addCartCountToday > 0)
                    {
                        result.AddInfo("{0} success add-to-cart actions today", addCartCountToday);
                    }
                    else result.AddInfo("{0} add-to-cart actions in last 7 days", addCartCount7Days);
                }
                // Checked independently of the branches above, so it can add a warning to an
                // otherwise OK result.
                if (cartsCount == 0 && orderCount == 0)
                {
                    result.AddWarning("No Cart with items or Order created within last 7 days!");
                }




                if (withDuration)
                {
                    TimeSpan fullDuration = DateTime.Now - start;
                    result.Messages.Add(string.Format("DURATION: full {0}", fullDuration.FormatDuration()));
                }
            }
            catch (Exception e)
            {
                result.Status = AppCheckStatus.CHECK_FAILED;
                result.Messages.Add("CHECK FAILED: " + e.Message);
                shopMan.LogToDB(string.Format("CHECK {0} FAILED: ", CheckName) + e.Message, e.ToString());
            }
            return result;

        }

        /// <summary>
        /// Runs the check synchronously and wraps the finished result in a completed task.
        /// </summary>
        public Task<AppCheckResult> RunCheckAsync(ShopManager shopMan, AppCheckOptions options)
        {
            return Task.FromResult(RunCheck(shopMan, options));
        }
    }
}
