/*
 * Declares an internal enum of three action kinds, ADD, UPDATE and REMOVE, in the temporary
 * product reservations namespace.
 */
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessEntities;
using Quaretix.InShop.BusinessLayer.BusinessEntities.Collections;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.ShopManager.TempProductReservations
{
    enum EnumActionType
    {
        ADD,
        UPDATE,
        REMOVE
    }
}
