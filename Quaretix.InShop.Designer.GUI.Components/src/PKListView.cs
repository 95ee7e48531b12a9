/*
 * Double-buffered ListView that can stop a double click from changing an item's check state when
 * check boxes are shown and DoubleClickToggleCheckBox is false. OnMouseDown sets the flag,
 * OnItemCheck undoes changes while it is set, and OnMouseUp clears it.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Seznam Designeru s dvojitym bufferem; se zaskrtavacimi polickami muze dvojklik stav
	/// polozky nemenit (DoubleClickToggleCheckBox = false).
	/// </summary>
	public class PKListView : ListView
	{
		private bool ignoreCheck;

		public PKListView()
		{
			DoubleBuffered = true;
			DoubleClickToggleCheckBox = true;
		}

		public PKListView(IContainer container)
			: this()
		{
			if (container != null) container.Add(this);
		}

		public bool DoubleClickToggleCheckBox { get; set; }

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// e.Clicks > 1 marks the second press of a double click.
			ignoreCheck = e.Clicks > 1 && !DoubleClickToggleCheckBox && CheckBoxes;
			base.OnMouseDown(e);
		}

		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			if (ignoreCheck)
			{
				// Setting NewValue back to CurrentValue keeps the state; base is skipped, so
				// ItemCheck handlers are not raised.
				ice.NewValue = ice.CurrentValue;
				return;
			}
			base.OnItemCheck(ice);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			ignoreCheck = false;
		}
	}
}
