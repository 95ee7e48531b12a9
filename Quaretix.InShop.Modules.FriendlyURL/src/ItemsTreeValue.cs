using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.FriendlyURL {
	/// <summary>
	/// Holds a single language in _LanguageID until a second one is added. After that, _LanguageIDs
	/// holds all of them, including the first. A negative _LanguageID means no language.
	/// </summary>
	public class ItemsTreeValue {
		private ItemTypes _ItemType;
		public readonly int ID;
		private int _LanguageID;
		internal string Name = null;
		
		public ItemsTreeValue(int ID, ItemTypes Type, int LanguageID) {
			this.ID = ID;
			this._ItemType = Type;
			this._LanguageID = LanguageID;
		}

		private List<int> _LanguageIDs = null;

		public ItemTypes ItemType {
			// The low six bits are the type and the higher bits are flags. For example, a raw
			// value of 67 (64 + 3) reads as 3.
			get { return (ItemTypes)(_ItemType & (ItemTypes)63); }
			// Keeps the flag bits. The byte casts drop anything above bit 7, and any bits of value
			// above the mask are ORed in unmasked.
			set { _ItemType = (ItemTypes)((byte)(_ItemType & ~(ItemTypes)63) | (byte)value); }
		}
		public bool IsUnpreferredName {
			get { return ((byte)(_ItemType & ItemTypes.NotPreferredName) > 0); }
			set {
				if(value)
					this._ItemType = this._ItemType | ItemTypes.NotPreferredName;					
				else
					this._ItemType = this._ItemType & ~(ItemTypes.NotPreferredName);					
			}
		}
		public bool RedirectFromAllStoreAllowed {
			get { return ((byte)(_ItemType & ItemTypes.RedirectFromAllStoreAllowed) > 0); }
			set {
				if(value)
					this._ItemType = this._ItemType | ItemTypes.RedirectFromAllStoreAllowed;					
				else
					this._ItemType = this._ItemType & ~(ItemTypes.RedirectFromAllStoreAllowed);
		  }
		}

		/// <summary>
		/// Vraci zda je zadane LanguageID v kolekci co podporujeme.
		/// Neni to dotaz na to jaky jazyk je platny.
		/// </summary>
		/// <param name="LanguageID"></param>
		/// <returns></returns>
		public bool ContainsLanguage(int LanguageID) {
			if(_LanguageIDs == null) {
				//Jazyk musi odpovidat ulozenemu a nesmi byt zaporny
				return LanguageID == _LanguageID && !(_LanguageID < 0);
			}
			else {
				return _LanguageIDs.Contains(LanguageID);
			}
		}

		/// <summary>
		/// Vraci zda je podporovany aspon jeden jazyk
		/// </summary>
		public bool ContainsAnyLanguage() {
			if(_LanguageIDs == null) {
				//Ulozeny jazyk nesmi byt zaporny
				return _LanguageID >= 0;
			}
			else {
				// List mode always holds at least two entries.
				return true;
			}
		}

		/// <summary>
		/// Vraci pocet jazyku na kterych je podporovano dane jmeno..
		/// </summary>
		public int LanguagesCount {
			get {
				if(_LanguageIDs == null) {
					return (_LanguageID >= 0 ? 1 : 0);
				}
				else {
					return _LanguageIDs.Count;
				}
			}
		}

		/// <summary>
		/// Pridava jazyk, pokud jeste neni obsazen.
		/// </summary>
		public bool AddLanguage(int LanguageID) {
			if(!ContainsLanguage(LanguageID)) {
				if(_LanguageIDs == null) {
					if(_LanguageID < 0) {
						_LanguageID = LanguageID;
						return true;
					}
					// Capacity 2 fits the stored language plus the new one.
					_LanguageIDs = new List<int>(2);
					_LanguageIDs.Add(_LanguageID);
				}
				_LanguageIDs.Add(LanguageID);

				return true;
			}
			else return false;
		}

		/// <summary>
		/// Vraci String pro debug log obsahujici jazyky na kterych je polozka dostupna
		/// </summary>
		public string LanguagesString() {
			if(_LanguageIDs == null) {
				return (_LanguageID >= 0 ? _LanguageID.ToString() : string.Empty);
			}
			else {
				return Quaretix.InShop.Misc.General.StringUtils.Join(";", null, _LanguageIDs);
			}
		}

		/// <summary>
		/// Vraci kopii pole obsahujici LanguageIDs zahruceno v novem List<int> poli..
		/// </summary>
		public List<int> ListLanguagesID() {
			List<int> Result;
			if(_LanguageIDs == null) {
				Result = new List<int>();
				if(_LanguageID >= 0)
					Result.Add(_LanguageID);
			}
			else {
				Result = new List<int>(_LanguageIDs);
			}

			return Result;
		}

		public bool RepresentsTheSameObject(int ItemID, ItemTypes ItemType) {
			// Only the stored side is masked with 63, so an argument carrying flag bits never
			// matches. NormalizeItemType returns its input unchanged.
			return ItemID == ID && this.CompareItemTypes(ItemType, this.ItemType);
		}

		private bool CompareItemTypes(ItemTypes ItemType1, ItemTypes ItemType2) {
			return this.NormalizeItemType(ItemType1) == this.NormalizeItemType(ItemType2);
		}

		private ItemTypes NormalizeItemType(ItemTypes IT) {
			return IT;
		}

		public object GetSerializableData() {
			ItemsTreeValueSerializable s = new ItemsTreeValueSerializable();

			// The raw value is written so the flag bits travel with the type.
			s.ItemType = this._ItemType;
			
			s.ID = this.ID;
			s.Name = this.Name;
			
			s.LanguageID = this._LanguageID;
			if(this._LanguageIDs == null) {
				// LanguageIDsEmpty tells single mode from list mode. In list mode the same list
				// reference is handed out, not a copy.
				s.LanguageIDsEmpty = true;
				s.LanguageIDs = new List<int>(0);
			}
			else {
				s.LanguageIDsEmpty = false;
				s.LanguageIDs = this._LanguageIDs;
			}

			return s;
		}

		public ItemsTreeValue(object o) {
			// Any other object leaves every field at its default: ID 0, language 0, Name null.
			if(o is ItemsTreeValueSerializable) {
				ItemsTreeValueSerializable vs = (o as ItemsTreeValueSerializable);

				this._ItemType = vs.ItemType;
				this.ID = vs.ID;
				this.Name = vs.Name;

				this._LanguageID = vs.LanguageID;
				bool LanguageIDsEmpty = vs.LanguageIDsEmpty;
				if(LanguageIDsEmpty) {
					this._LanguageIDs = null;
				}
				else {
					this._LanguageIDs = vs.LanguageIDs;
				}
			}
		}
	}

	public class ItemsTreeValueSerializable {
		public ItemTypes ItemType { get; set; }
		public int ID { get; set; }
		public string Name { get; set; }
		public int LanguageID { get; set; }
		public bool LanguageIDsEmpty { get; set; }
		public List<int> LanguageIDs { get; set; }
	}
}
