using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.CodebookModule
{
	/// <summary>
	/// Jedna agenda modulu ciselniku: polozka stromu agend (TreeItemId pod ParentItemId), nadpis, kolekce zaznamu,
	/// novy zaznam a pole editoru (AgendaCodebook, AgendaEdit). Agenda s vlastnim ciselnikem frameworku (Codebook,
	/// napr. jazyky a meny) ho ukaze misto nich. Name je jmeno ciselniku, jak ho jmenuji ostatni moduly (Refresh).
	/// Zmeny vyzaduji pravo ChangeRight.
	/// </summary>
	public class Agenda
	{
		public Agenda(string name, int treeItemId, int parentItemId, int rank, int titleTextId, int toolTipTextId, string defaultTitle)
		{
			Name = name;
			TreeItemId = treeItemId;
			ParentItemId = parentItemId;
			Rank = rank;
			TitleTextId = titleTextId;
			ToolTipTextId = toolTipTextId;
			DefaultTitle = defaultTitle;
			ChangeRight = "MANAGER.SETTING.CHANGE";
			Fields = new List<AgendaField>();
		}

		public string Name { get; private set; }

		public int TreeItemId { get; private set; }

		public int ParentItemId { get; private set; }

		public int Rank { get; private set; }

		/// <summary>
		/// Cislo textu nadpisu; 0 = text podle klice "CodebookContainer.AgendTreeItem.Name".
		/// </summary>
		public int TitleTextId { get; private set; }

		public int ToolTipTextId { get; private set; }

		public string DefaultTitle { get; private set; }

		public string ChangeRight { get; set; }

		public Func<BusinessCore, BasicCollection> Collection { get; set; }

		public Func<BusinessCore, BaseBusinessObject> NewItem { get; set; }

		/// <summary>
		/// Ciselnik frameworku, ktery agendu ukaze sam; null = AgendaCodebook s poli Fields.
		/// </summary>
		public Func<BaseCodebook> Codebook { get; set; }

		public List<AgendaField> Fields { get; private set; }

		public string Title
		{
			get { return TitleTextId > 0 ? InstanceInfo.GetText(TitleTextId, DefaultTitle) : InstanceInfo.GetText("AgendTreeItem." + Name, DefaultTitle); }
		}

		public string ToolTip
		{
			get { return ToolTipTextId > 0 ? InstanceInfo.GetText(ToolTipTextId, DefaultTitle) : Title; }
		}

		/// <summary>
		/// Prida pole editoru (a sloupec seznamu) pro vlastnost property.
		/// </summary>
		public AgendaField Add(string property, int textId, string defaultLabel)
		{
			AgendaField field = new AgendaField(property, textId, defaultLabel);
			Fields.Add(field);
			return field;
		}

		public BaseCodebook CreateCodebook()
		{
			return Codebook != null ? Codebook() : new AgendaCodebook(this);
		}
	}
}
