using System;
using System.Collections.Generic;

namespace Quaretix.InShop.DataExchange
{
	public partial class MainExchanger
	{
		/// <summary>
		/// Hlavni akce nebo podakce vymeny: Guid (stejny jako v udalostech), jmeno (Texts.EnumMainActions,
		/// EnumAction), popisek, nejvyssi hodnota postupu (-1 = neznama) a podakce.
		/// </summary>
		public class ActionInfo
		{
			public Guid GUID;
			public Guid ParentGUID;
			public string Name;
			public string Label;
			public long MaxValue = -1;
			public ActionInfoList Subactions;

			public ActionInfo(Guid GUID, Guid ParentGUID, string Name)
			{
				this.GUID = GUID;
				this.ParentGUID = ParentGUID;
				this.Name = Name;
			}
		}

		public class ActionInfoList : List<ActionInfo>
		{
			/// <summary>
			/// Akce s danym Guid v tomto seznamu (bez podakci); null, neni-li.
			/// </summary>
			public ActionInfo FindGuid(Guid guid)
			{
				return Find(a => a.GUID == guid);
			}

			/// <summary>
			/// Akce s danym Guid v celem stromu.
			/// </summary>
			public ActionInfo FindGuidDeep(Guid guid)
			{
				foreach (ActionInfo action in this)
				{
					if (action.GUID == guid)
						return action;
					if (action.Subactions != null)
					{
						ActionInfo found = action.Subactions.FindGuidDeep(guid);
						if (found != null)
							return found;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Typ objektu exportu (podakce hlavni akce); guid priradi obsluha OnInitAction.
		/// </summary>
		public class ObjectTable
		{
			public Guid guid;
			public string Description;
			public string Name;

			public ObjectTable(string Name, string Description)
			{
				this.Name = Name;
				this.Description = Description;
			}
		}

		/// <summary>
		/// Soubor importu (podakce synchronizace/importu); Guid priradi obsluha OnInitAction.
		/// </summary>
		public class ImportObjectTable
		{
			public Guid Guid;
			public string Description;
			public string Name;

			public ImportObjectTable(string Name, string Description)
			{
				this.Name = Name;
				this.Description = Description;
			}
		}
	}
}
