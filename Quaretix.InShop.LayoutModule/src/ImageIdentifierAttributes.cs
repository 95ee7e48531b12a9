/*
 * Serializable fields of an image identifier keyed by IDImageIdentifier, which stays int.MinValue
 * while unassigned. Unlike the key, Priority starts at 0, and the texts start empty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class ImageIdentifierAttributes : BaseAttributes
    {
        public int IDImageIdentifier = int.MinValue;
        public string Name = string.Empty;
        public string Description = string.Empty;
        public int Priority = 0;

        public override int GetPrimaryKey() { return IDImageIdentifier; }

        public override void SetPrimaryKey(int Value) { IDImageIdentifier = Value; }
    }
}
