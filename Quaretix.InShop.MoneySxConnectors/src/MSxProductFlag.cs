/*
 * Defines product flags as named integer codes from 1 to 28, one code per flag.
 */
using System;

namespace Quaretix.InShop.MoneySxConnectors
{
    /// <summary>
    /// Codes run in sequence rather than by powers of two, so members cannot be OR-combined; an
    /// unset value is 0, which matches no member.
    /// </summary>
    public enum MSxProductFlag
    {
        Action = 1,
        Hidden = 2,
        New = 3,
        NotInStore = 4,
        AlwaysInStore = 5,
        Preparing = 6,
        PriceHidden = 7,
        Sale = 8,
        SaleForbidden = 9,
        /// <summary>
        /// Sign1 through Sign10 hold the consecutive codes 10 to 19.
        /// </summary>
        Sign1 = 10,
        Sign2 = 11,
        Sign3 = 12,
        Sign4 = 13,
        Sign5 = 14,
        Sign6 = 15,
        Sign7 = 16,
        Sign8 = 17,
        Sign9 = 18,
        Sign10 = 19,
        Tip = 20,
        FreeShipping = 21,
        FreeShippingForOrder = 22,
        Forbidden = 23,
        XmlForbidden = 24,
        AlwaysSeparatePack = 25,
        OnlySellWholePackages = 26,
        AllInOnePack = 27,
        SupportPartialPacking = 28
    }
}
