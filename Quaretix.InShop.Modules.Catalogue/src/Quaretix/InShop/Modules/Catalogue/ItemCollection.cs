using System.Collections.Generic;

namespace Quaretix.InShop.Modules.Catalogue
{
    /// <summary>
    /// Collection of a tag over a list of items (categories shown by a level list).
    /// </summary>
    public class ItemCollection : IInShopCollection
    {
        private readonly List<object> _items;

        public ItemCollection(IEnumerable<object> items)
        {
            _items = new List<object>(items);
        }

        public int Count { get { return _items.Count; } }
        public int RecNo { get; set; } = -1;
        public void First() { RecNo = 0; }
        public void Next() { RecNo++; }
        public bool Eof() { return RecNo >= Count; }
        public object CurrentItem() { return RecNo >= 0 && RecNo < Count ? _items[RecNo] : null; }
    }
}
