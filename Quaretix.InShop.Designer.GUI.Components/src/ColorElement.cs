/*
 * Names the visual elements whose colors ThemeColorManager supplies; AVTreeView reads the two
 * TreeView entries for its selected-node colors.
 */
namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Prvky vzhledu, jejichz barvy urcuje ThemeColorManager.
	/// </summary>
	public enum ColorElement
	{
		/// <summary>
		/// As the first member, this is the default value of an unset ColorElement.
		/// </summary>
		Unknown,
		Form,
		FormBack,
		Background,
		Background1,
		SecondaryBackGround,
		BackBrush,
		PanelBackground,
		PanelBorder,
		NormalGradientPanel,
		GradientElement,
		Grid,
		GridCells,
		GridAltCells,
		LocalGrid,
		IGroupBackColor,
		IGroupAlternateRowBackColor,
		TreeView_SelectedItemBackground,
		TreeViewSelectedControlText,
		ToolbarItemSelectedShadow,
		ListBoxHotTrackBackColor,
		HighlightBackground,
		CheckedListHighlight,
		ProductListGridUnAvailableBackground,
		ProductListGridWaitingForDelivery,
		ProductListGridFinishedBackground,
		New,
		Processing,
		PendingOrders,
		PartiallyExecuted,
		Shipped,
		Completed,
		OrderCanceled,
		PhoneCall
	}
}
