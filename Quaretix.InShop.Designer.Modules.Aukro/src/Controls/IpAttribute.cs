/*
 * Declares a contract with two update methods, one taking an AttributeColumn and one an
 * IAuctionEditedItem, plus a Changed event that implementers raise.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Codebooks;
using Quaretix.InShop.Common;
using Quaretix.InShop.Infrastructure;
using Quaretix.InShop.Modules.Aukro;
using Quaretix.InShop.Interfaces;
using Quaretix.InShop.Designer.Common.UI;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
    interface IpAttribute
    {
        void UpdateGui(AttributeColumn column);

        void UpdateGuiData(IAuctionEditedItem auctionEditedItem);

        event EventHandler Changed;
    }
}
