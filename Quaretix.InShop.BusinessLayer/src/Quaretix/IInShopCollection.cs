namespace Quaretix
{
	/// <summary>
	/// Kolekce, kterou obchod prochazi kurzorem (vypisy sablon): First, Next, Eof, CurrentItem;
	/// RecNo je pozice kurzoru. Stoji v koreni Quaretix, odkud ji vidi moduly obchodu bez usingu
	/// (056 ji jmenuje Quaretix.IInShopCollection).
	/// </summary>
	public interface IInShopCollection
	{
		int Count { get; }

		int RecNo { get; set; }

		void First();

		void Next();

		bool Eof();

		object CurrentItem();
	}
}

