/*
 * A borderless splash window, centred on screen, shows a title over a background logo and a status
 * line. SetStatus replaces the line and repaints it at once. FadeOut lowers the opacity in steps,
 * then closes and disposes the form, after which it cannot be used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Properties;

namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Uvodni okno Designeru: logo a radek se stavem spousteni.
	/// </summary>
	public class SplashForm : Form
	{
		private Label lblStatus;

		public SplashForm()
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			BackColor = Color.White;
			ClientSize = new Size(420, 160);
			Font = new Font("Tahoma", 8.25F);
			BackgroundImage = Resources.inshop50_logo_bw;
			BackgroundImageLayout = ImageLayout.Center;

			Label lblTitle = new Label();
			lblTitle.Text = "Quaretix InShop Manager";
			lblTitle.Font = new Font("Tahoma", 14F, FontStyle.Bold);
			lblTitle.SetBounds(12, 12, 396, 30);

			lblStatus = new Label();
			lblStatus.SetBounds(12, 130, 396, 18);

			Controls.Add(lblTitle);
			Controls.Add(lblStatus);
		}

		public void SetStatus(string message)
		{
			lblStatus.Text = message;
			// Refresh paints immediately instead of waiting for the message loop, so the new text
			// shows even while the calling thread is busy.
			lblStatus.Refresh();
		}

		/// <summary>
		/// Zpruhledni okno a zavre ho.
		/// </summary>
		public void FadeOut()
		{
			// Starts at 0.8 and drops by 0.2 while above zero, sleeping 30 ms per step on the
			// calling thread, so the fade blocks that thread.
			for (double opacity = 0.8; opacity > 0; opacity -= 0.2)
			{
				Opacity = opacity;
				Refresh();
				System.Threading.Thread.Sleep(30);
			}
			Close();
			Dispose();
		}
	}
}
