/*
 * Serializable field store behind a shop profile: its name, its default flag and its default
 * level, price list, payment and delivery identifiers, with IDProfile as the primary key.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class ProfileAttributes : ISObjectBaseAttributes
    {
        /// <summary>
        /// int.MinValue means no identifier has been assigned.
        /// </summary>
        public int IDProfile = int.MinValue;
        public string Name = string.Empty;
        public bool IsDefault = false;
        public int IDDefaultLevel = int.MinValue;
        public int IDDefaultPriceList = int.MinValue;
        public int IDDefaultPayment = int.MinValue;
        public int IDDefaultDelivery = int.MinValue;

        public override int GetPrimaryKey() { return IDProfile; }

        public override void SetPrimaryKey(int Value) { IDProfile = Value; }
    }
}
