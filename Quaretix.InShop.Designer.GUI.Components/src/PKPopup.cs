using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Vyskakovaci okno s libovolnym prvkem (Content): zavre se kliknutim mimo nej nebo klavesou
	/// Esc (pak je Cancelled = true). DisableClose docasne zakaze zavreni kliknutim mimo,
	/// EnableClose ho opet povoli. Prvek se po zavreni vrati do sveho puvodniho rodice.
	/// </summary>
	public class PKPopup : ToolStripDropDown
	{
		private static readonly List<Control> popupedUp = new List<Control>();

		private readonly Control content;
		private readonly ToolStripControlHost host;
		private Control originalParent;
		private Point originalLocation;
		private DockStyle originalDock;
		private readonly bool originalVisible;
		private int closeDisabled;

		public PKPopup(Control content)
		{
			if (content == null) throw new ArgumentNullException("content");
			this.content = content;
			originalParent = content.Parent;
			originalLocation = content.Location;
			originalDock = content.Dock;
			bool visible = content.Visible;

			AutoSize = false;
			Padding = Padding.Empty;
			Margin = Padding.Empty;
			DropShadowEnabled = true;

			Size size = content.Size;
			host = new ToolStripControlHost(content);
			host.AutoSize = false;
			host.Margin = Padding.Empty;
			host.Padding = Padding.Empty;
			host.Size = size;
			content.Visible = true;
			Items.Add(host);
			Size = new Size(size.Width + 2, size.Height + 2);
			originalVisible = visible;
		}

		/// <summary>
		/// Prvek zobrazeny v okne.
		/// </summary>
		public Control Content
		{
			get { return content; }
		}

		/// <summary>
		/// True, kdyz uzivatel okno zavrel klavesou Esc.
		/// </summary>
		public bool Cancelled { get; private set; }

		/// <summary>
		/// Okno lze roztahovat tazenim za pravy dolni roh.
		/// </summary>
		public bool Resizable { get; set; }

		/// <summary>
		/// Po otevreni dostane prvek fokus (vychozi).
		/// </summary>
		public bool FocusOnOpen { get; set; } = true;

		/// <summary>
		/// True, je-li prvek prave zobrazen v otevrenem vyskakovacim okne.
		/// </summary>
		public static bool IsPopupedUp(Control control)
		{
			return popupedUp.Contains(control);
		}

		public void DisableClose()
		{
			closeDisabled++;
		}

		public void EnableClose()
		{
			if (closeDisabled > 0) closeDisabled--;
		}

		/// <summary>
		/// Otevre okno pod prvkem control.
		/// </summary>
		public void Show(Control control)
		{
			Show(control, new Point(0, control.Height));
		}

		protected override void OnOpened(EventArgs e)
		{
			Cancelled = false;
			if (!popupedUp.Contains(content)) popupedUp.Add(content);
			if (FocusOnOpen) content.Focus();
			base.OnOpened(e);
		}

		protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
		{
			if (closeDisabled > 0 && e.CloseReason == ToolStripDropDownCloseReason.AppClicked)
				e.Cancel = true;
			base.OnClosing(e);
		}

		protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
		{
			popupedUp.Remove(content);
			if (e.CloseReason == ToolStripDropDownCloseReason.Keyboard) Cancelled = true;
			base.OnClosed(e);
			restoreContent();
		}

		private void restoreContent()
		{
			if (originalParent == null || originalParent.IsDisposed) return;
			Size size = content.Size;
			host.Control.Parent = null;
			content.Visible = originalVisible;
			content.Dock = originalDock;
			content.Location = originalLocation;
			content.Size = size;
			originalParent.Controls.Add(content);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				Close(ToolStripDropDownCloseReason.Keyboard);
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			resizeFrom = Resizable && e.X > Width - 10 && e.Y > Height - 10 ? e.Location : Point.Empty;
		}

		private Point resizeFrom;

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (resizeFrom != Point.Empty && e.Button == MouseButtons.Left)
			{
				Size = new Size(Math.Max(20, Width + e.X - resizeFrom.X), Math.Max(20, Height + e.Y - resizeFrom.Y));
				host.Size = new Size(Width - 2, Height - 2);
				resizeFrom = e.Location;
			}
		}
	}
}
