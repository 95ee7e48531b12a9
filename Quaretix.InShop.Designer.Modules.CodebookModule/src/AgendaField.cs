using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.CodebookModule
{
	/// <summary>
	/// Pole editoru agendy: vlastnost business objektu, kterou mapuje konfigurace (businessobject_cfg.xml), a jeji
	/// popisek. Prvek editoru urcuje typ vlastnosti: retezec textove pole, bool zaskrtavatko, cislo textove pole
	/// (prazdne = nezadano); pole s volbami (Options) nabidku. GridPath je cesta sloupce seznamu (null = pole neni v
	/// seznamu).
	/// </summary>
	public class AgendaField
	{
		public AgendaField(string property, int textId, string defaultLabel)
		{
			Property = property;
			TextId = textId;
			DefaultLabel = defaultLabel;
			GridPath = property;
			MaxLength = 255;
		}

		public string Property { get; private set; }

		/// <summary>
		/// Cislo textu popisku v jazykovem souboru; 0 = text podle klice "CodebookContainer.Agenda.Vlastnost".
		/// </summary>
		public int TextId { get; private set; }

		public string DefaultLabel { get; private set; }

		public string GridPath { get; set; }

		public int MaxLength { get; set; }

		/// <summary>
		/// Volby pole s nabidkou; null = pole bez nabidky.
		/// </summary>
		public Func<BusinessCore, List<AgendaOption>> Options { get; set; }

		/// <summary>
		/// Popisek pole agendy agendaName v jazyce Designeru.
		/// </summary>
		public string GetLabel(string agendaName)
		{
			return TextId > 0 ? InstanceInfo.GetText(TextId, DefaultLabel) : InstanceInfo.GetText(agendaName + "." + Property, DefaultLabel);
		}
	}
}
