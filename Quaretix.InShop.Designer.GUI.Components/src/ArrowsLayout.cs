namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Rozmisteni sipek pro prochazeni polozek WarningPanel: vedle sebe vpravo (Horizontal),
	/// nad sebou vpravo (Vertical), vedle sebe u horniho okraje (Top) nebo nad sebou vlevo
	/// pod ikonou (LeftDown). Ostatni jmena jsou rozmisteni vedle sebe.
	/// </summary>
	public enum ArrowsLayout
	{
		Horizontal = 0,
		Vertical,
		Top,
		LeftDown,

		// jmena, kterymi rozmisteni oznacuji formulare
		Standard = Horizontal, Lr = Horizontal, Both = Vertical, SimpleBorder = Horizontal, CounterAndButtons = Horizontal
	}
}
