/*
 * Lists seven connector actions as enum values, with InitConnector first at zero.
 */
using System;

namespace Quaretix.InShop.DataConnectors
{
    public enum ActionsIdentifier
    {
        InitConnector,
        Convert,
        Export,
        Import,
        TransformData,
        DataProviderSelectData,
        DataProviderUpdateData
    }
}
