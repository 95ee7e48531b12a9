/*
 * Two actions for the log namespace: Export at zero, and Import.
 */
using System;

namespace Quaretix.InShop.DataConnectors.Log
{
    public enum Action
    {
        Export,
        Import
    }

}
