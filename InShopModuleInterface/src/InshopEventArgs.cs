/*
 * Carries the parameters passed with an event. The InShopModuleParametersTable is created empty
 * for each instance, so Parameters is not null unless a caller assigns null.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Cache;
using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.Modules
  {
  #region ======================= EventArgs ============================
  public class InshopEventArgs
    {
    #region ======== Parameters ========
    private InShopModuleParametersTable _Parameters = new InShopModuleParametersTable();

    public InShopModuleParametersTable Parameters
      {
      get { return _Parameters; }
      set { _Parameters = value; }
      }
    #endregion
    }
  #endregion
  }
