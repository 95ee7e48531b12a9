using System;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vlastni stavy objednavek a nazvy stavu (kolekce OrderStateMappings nad tabulkou OrderStateMapping).
	/// Count a indexer prochazeji vlastni stavy (kody nad poslednim vestavenym stavem EnumOrderState, nove
	/// od 101); nazev lze dat i vestavenemu stavu. Zmeny se zapisou metodou Save.
	/// </summary>
	public class OrderStateMappings
	{
		private const short FIRST_CUSTOM_STATE = 101;

		private BusinessCore _BusinessCore;
		private List<OrderStateMapping> _Items = null;
		private List<OrderStateMapping> _Removed = new List<OrderStateMapping>();

		public OrderStateMappings(BusinessCore inBusinessCore)
		{
			_BusinessCore = inBusinessCore;
		}

		/// <summary>
		/// Nacte stavy z databaze (zahodi neulozene zmeny). IgnoreBusinessPrivileges se predava
		/// kvuli volajicim; stavy objednavek zadne pravo neomezuje.
		/// </summary>
		public void Load(bool IgnoreBusinessPrivileges)
		{
			_Items = new List<OrderStateMapping>();
			_Removed.Clear();
			BasicCollection collection = new BasicCollection(_BusinessCore, "OrderStateMappings");
			for (int i = 0; i < collection.Count; i++)
				_Items.Add((OrderStateMapping)collection[i]);
		}

		private List<OrderStateMapping> Items
		{
			get
			{
				if (_Items == null)
					Load(true);
				return _Items;
			}
		}

		private static bool IsBuiltIn(short State)
		{
			return Enum.IsDefined(typeof(EnumOrderState), State);
		}

		private List<OrderStateMapping> CustomStates
		{
			get { return Items.FindAll(item => !IsBuiltIn(item.State)); }
		}

		private OrderStateMapping Find(short State)
		{
			return Items.Find(item => item.State == State);
		}

		/// <summary>
		/// Pocet vlastnich stavu.
		/// </summary>
		public int Count
		{
			get { return CustomStates.Count; }
		}

		public OrderStateMapping this[int index]
		{
			get { return CustomStates[index]; }
		}

		/// <summary>
		/// Vestaveny stav, ktery vlastni stav zastupuje; vestaveny stav vraci sam sebe, neznamy -1.
		/// </summary>
		public short GetInnerState(short State)
		{
			if (IsBuiltIn(State))
				return State;
			OrderStateMapping item = Find(State);
			return item != null ? item.InnerState : (short)-1;
		}

		/// <summary>
		/// Nazev stavu, jinak prazdny retezec.
		/// </summary>
		public string GetStateName(short State)
		{
			OrderStateMapping item = Find(State);
			return item != null ? item.Name : string.Empty;
		}

		/// <summary>
		/// Nastavi nazev stavu; vestavenemu stavu se pro nazev zalozi zaznam.
		/// </summary>
		public void SetStateName(short State, string Name)
		{
			OrderStateMapping item = Find(State);
			if (item == null)
			{
				if (!IsBuiltIn(State))
					throw new ArgumentException("Order state " + State + " does not exist");
				item = new OrderStateMapping(_BusinessCore);
				item.State = State;
				item.InnerState = State;
				Items.Add(item);
			}
			item.Name = Name;
		}

		/// <summary>
		/// Kod pro novy vlastni stav.
		/// </summary>
		public short getNewState()
		{
			short state = FIRST_CUSTOM_STATE;
			foreach (OrderStateMapping item in Items)
				if (item.State >= state)
					state = (short)(item.State + 1);
			return state;
		}

		/// <summary>
		/// Prida vlastni stav zastupujici vestaveny stav InnerState.
		/// </summary>
		public OrderStateMapping Add(short State, short InnerState)
		{
			if (IsBuiltIn(State) || Find(State) != null)
				throw new ArgumentException("Order state " + State + " already exists");
			OrderStateMapping item = new OrderStateMapping(_BusinessCore);
			item.State = State;
			item.InnerState = InnerState;
			Items.Add(item);
			return item;
		}

		/// <summary>
		/// Odebere vlastni stav (nebo nazev vestaveneho stavu).
		/// </summary>
		public void Remove(short State)
		{
			OrderStateMapping item = Find(State);
			if (item == null)
				return;
			Items.Remove(item);
			if (!item.IsNew)
				_Removed.Add(item);
		}

		/// <summary>
		/// Zapise pridane, zmenene a odebrane stavy.
		/// </summary>
		public void Save()
		{
			foreach (OrderStateMapping item in _Removed)
			{
				item.SignedAsDeleted();
				item.Save(false);
			}
			_Removed.Clear();
			foreach (OrderStateMapping item in Items)
				item.Save(false);
		}
	}
}
