/*
 * Serializable fields of an image, on top of the shared shop-object fields. IDImage is the primary
 * key, int.MinValue marks unset keys and sizes, and the strings start empty rather than null.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class ImageAttributes : ISObjectBaseAttributes
    {
        public int IDImage = int.MinValue;
        public int IDSchema = int.MinValue;
        public string Guid = string.Empty;
        public string Path = string.Empty;
        public int Width = int.MinValue;
        public int Height = int.MinValue;

        public override int GetPrimaryKey() { return IDImage; }

        public override void SetPrimaryKey(int Value) { IDImage = Value; }
    }
}
