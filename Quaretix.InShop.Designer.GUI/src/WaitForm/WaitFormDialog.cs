/*
 * Builds a fixed, always-on-top wait window in code, with a label above a progress bar. Both
 * controls are internal readonly fields, so other code in the assembly sets the text and the
 * progress while the window is shown.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.WaitForm
{
	/// <summary>
	/// Okno "Cekejte prosim": text a ukazatel prubehu, bez tlacitek na liste uloh.
	/// </summary>
	public class WaitFormDialog : Form
	{
		internal readonly Label InfoLabel = new Label();
		internal readonly ProgressBar ProgressBar = new ProgressBar();

		public WaitFormDialog()
		{
			Font = new Font("Tahoma", 8.25f);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = true;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ShowIcon = false;
			TopMost = true;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(360, 80);
			Text = Application.ProductName;

			InfoLabel.SetBounds(12, 12, 336, 28);
			InfoLabel.TextAlign = ContentAlignment.MiddleLeft;
			ProgressBar.SetBounds(12, 46, 336, 18);

			Controls.Add(InfoLabel);
			Controls.Add(ProgressBar);
		}
	}
}
