using System;
using System.Collections.Generic;
using System.IO;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Modules.FriendlyURL {
	/// <summary>
	/// Keys are a name, a parent level and the prefer-custom flag. AddItem stores one value
	/// instance under every level it was added for. When letter case matters, _CaseSensitiveTable
	/// records keys whose stored name differs in letter case.
	/// </summary>
	internal class ItemsTree : CaseInsensitiveTreeBase<ItemsTreeValue> {
		private bool _LetterCaseMatters;
		private CaseInsensitiveTreeBase<bool> _CaseSensitiveTable = new CaseInsensitiveTreeBase<bool>();

		public ItemsTree(bool LetterCaseMatters) {
			_LetterCaseMatters = LetterCaseMatters;
		}

		//Jmeno musi byt pouzitelne na vsech urovnich
		public bool CanBeAdded(string Name, InLevelsList AllInLevels, bool PreferCustomNames, int ItemID, ItemTypes ItemType) {
			// A name is usable only if every level accepts it. An empty level list returns true.
			for(int i = 0; i < AllInLevels.Count; i++) {
				if(!CanBeAdded(Name, AllInLevels[i], PreferCustomNames, ItemID, ItemType))
					return false;
			}

			return true;
		}

		//Kontrola zda muze polozka aktualniho indexu pouzit dane jmeno na aktualni urovni
		public bool CanBeAdded(string Name, int ParentLevelID, bool PreferCustomNames, int ItemID, ItemTypes ItemType) {
			ItemsTreeValue TreeValue;

			// A hit is accepted only for the same ID and type; any other owner blocks the name on
			// this level.
			if(this.TryGetValue(new ItemsTreeKey(Name, ParentLevelID, PreferCustomNames), out TreeValue)) {
				//Aktualni hodnota ve stromu se musi krýt s IDckem i s Typem!!
				return TreeValue.RepresentsTheSameObject(ItemID, ItemType);
			}

			return true;
		}

		/// <summary>
		/// Vrati priznak, jestli je letter case aktualni polozky dany klicem exaktne jako v cachi
		/// </summary>
		private bool IsExactLetterCaseMatch(ItemsTreeKey Key, ItemsTreeValue Value) {
			//Nejprve zkusime casto nejrychlejsi kontrolu
			if(LetterCaseIsEqual(Key.Name, Value.Name))
				return true;
      
			//V tabulce _CaseSensitiveTable jsou ulozeny klice zaznamu s chybnym case (pokud existuji)
			return _LetterCaseMatters && _CaseSensitiveTable.Count > 0 && _CaseSensitiveTable.Contains(new ItemsTreeKey(Value.Name, Key.ParentID, Key.PreferCustomNames));
		}

		/// <summary>
		/// On a miss LetterCaseMatches is always false. On a hit it is true when the names are
		/// equal in case, or when case matters and the stored name's key is recorded in the
		/// mismatch table.
		/// </summary>
		public bool TryGetValue(ItemsTreeKey Key, out ItemsTreeValue Value, out bool LetterCaseMatches) {
			if(TryGetValue(Key, out Value)) {
				LetterCaseMatches = IsExactLetterCaseMatch(Key, Value);
				return true;
			}
			else {
				LetterCaseMatches = false;
				return false;
			}
		}

		/// <summary>
		/// Value.Name is taken from the first key it is added under; adding it later under a
		/// different name throws. An existing entry is never replaced. The key only goes into the
		/// mismatch table, and only when case matters.
		/// </summary>
		public override void Add(ItemsTreeKey Key, ItemsTreeValue Value) {
			if(Value.Name == null)
				Value.Name = Key.Name;
			else if(Value.Name != Key.Name)
				throw new Exception("Nazev v klici a v hodnote se neshoduje!");

			ItemsTreeValue CurrentValue;

			if(TryGetValue(Key, out CurrentValue)) {
				//Case insensitive match. Muzeme se jen pokusit presvedcit, jetli je to vazne i pro Case sensitive dotaz, kterym se zacina do stromu vstupovat
        if(_LetterCaseMatters) {
					if(!this.IsExactLetterCaseMatch(Key, CurrentValue))
						//Kompletni klic budeme pridavat do cache zaznamu s chybnym case
						this._CaseSensitiveTable.Add(Key, true);
				}
      }
			else
				base.Add(Key, Value);
		}

		public void AddLanguaguesToItem(ItemsTreeValue itemTreeValue, LanguageIDs lIDs) {
			IEnumerator<int> ie = lIDs.GetEnumerator;
			while(ie.MoveNext()) {
				int lID = ie.Current;
				itemTreeValue.AddLanguage(lID);
			}
		}

		/// <summary>
		/// Vlozi do kolekce dany radek s kontrolou existence na vsech zadanych urovnich
		/// </summary>
		public bool AddItem(string FriendlyName, ItemTypes IT, int ItemID, bool PreferCustomNames , int LanguageID, InLevelsList InLevels, out ItemsTreeValue Item) {
			// The only path that returns false, with Item set to null.
			if(InLevels == null || InLevels.Count == 0) {
				Item = null;
				return false;
			}

			ItemsTreeKey TempKey;
			bool LetterCaseMatches;

			// Existence is checked only on the first level. On a hit, only the language is added,
			// and the other levels are not touched.
			TempKey = new ItemsTreeKey(FriendlyName, InLevels[0], PreferCustomNames);

			try {
				if(this.TryGetValue(TempKey, out Item, out LetterCaseMatches)) {
					Item.AddLanguage(LanguageID);

					if(this._LetterCaseMatters && !LetterCaseMatches)
						//Kompletni klic budeme pridavat do cache zaznamu s chybnym case
						this._CaseSensitiveTable[TempKey] = true;

					return true;
				}

				Item = new ItemsTreeValue(ItemID, IT, LanguageID);
				Item.RedirectFromAllStoreAllowed = InLevels.ContainsNormalLevel;

				// One shared instance under all levels, so a language added later through any
				// level shows on all of them.
				for(int i = 0; i < InLevels.Count; i++) {
					TempKey = new ItemsTreeKey(FriendlyName, InLevels[i], PreferCustomNames);

					this.Add(TempKey, Item);
				}

				return true;
			}
			catch(Exception) {
				throw;
			}
		}

		public void FlushToFile(string sFileName){
				try {
						FileInfo oFile = new FileInfo(sFileName);
						if(oFile.Exists) oFile.Delete();
						using (StreamWriter oWriter = oFile.AppendText()) {
								oWriter.WriteLine("Key({0},\t{1},\t{2})\tValue({3},\t{4},\t{5})",@"Name",@"ParentID",@"PreferCustomNames",@"ID",@"ItemType",@"Languages count: (lang; ...)");
								oWriter.WriteLine(@"====================================================================================================================");
								foreach(KeyValuePair<ItemsTreeKey, ItemsTreeValue> r in ItemsList) {
										oWriter.WriteLine("Key({0},\t{1},\t{2})\tValue({3},\t{4},\t{5}:({6}))", r.Key.Name, r.Key.ParentID, r.Key.PreferCustomNames, r.Value.ID, r.Value.ItemType, r.Value.LanguagesCount, r.Value.LanguagesString());
							}
						}
					}
				catch(Exception){
				}
		}

		public Dictionary<ItemsTreeKey,ItemsTreeValue>.Enumerator GetItemsEnumerator() {
			return ItemsList.GetEnumerator();
		}
		/// <summary>
		/// Changes made through this dictionary bypass Add, so Name filling and case tracking do
		/// not happen.
		/// </summary>
		public Dictionary<ItemsTreeKey,ItemsTreeValue> GetItemsDictionary() {
			return ItemsList;
		}
	}
}
