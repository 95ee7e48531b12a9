using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.WaitForm
{
	/// <summary>
	/// Okno s informaci o probihajici praci a ukazatelem prubehu. Volajici pracuje ve vlakne
	/// GUI, proto se okno po kazde zmene hned prekresli. S marquee ukazatel jen bezi, dokud
	/// volajici nenastavi maximum (SetProgressBarMaxValue). Zavre-li uzivatel okno, okno se
	/// jen skryje a nastane udalost Close_Event.
	/// </summary>
	public class WaitFormHelper : IDisposable
	{
		public delegate void Close_Delegate();

		private readonly WaitFormDialog form = new WaitFormDialog();

		/// <summary>
		/// Ukazatel prubehu okna.
		/// </summary>
		public ProgressBar progressBar;

		public event Close_Delegate Close_Event;

		public WaitFormHelper(DesignerInfrastructure infrastructure, bool marquee)
		{
			progressBar = form.ProgressBar;
			string text = infrastructure != null && infrastructure.LanguageManager != null ? infrastructure.LanguageManager.GetString(570) : null;
			form.InfoLabel.Text = string.IsNullOrEmpty(text) ? "Čekejte prosím..." : text;
			if (marquee)
			{
				progressBar.Style = ProgressBarStyle.Marquee;
				progressBar.MarqueeAnimationSpeed = 50;
			}
			form.FormClosing += form_FormClosing;
		}

		private void form_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason != CloseReason.UserClosing) return;
			e.Cancel = true;
			form.Hide();
			if (Close_Event != null) Close_Event();
		}

		private void refresh()
		{
			if (form.Visible) form.Refresh();
		}

		public void SetInfoLabel(string text)
		{
			form.InfoLabel.Text = text;
			refresh();
		}

		public void SetProgressBarMaxValue(int max)
		{
			progressBar.Style = ProgressBarStyle.Continuous;
			progressBar.Maximum = Math.Max(max, progressBar.Minimum);
			if (progressBar.Value > progressBar.Maximum) progressBar.Value = progressBar.Maximum;
			refresh();
		}

		/// <summary>
		/// Nastavi prubeh; hodnota mimo rozsah se omezi na minimum nebo maximum.
		/// </summary>
		public void SetProgressBarValue(int value)
		{
			progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value));
			refresh();
		}

		public void IncreaseProgressBarValue(int step)
		{
			SetProgressBarValue(progressBar.Value + step);
		}

		public void Show()
		{
			form.Show();
			refresh();
		}

		public void Hide()
		{
			form.Hide();
		}

		public void Dispose()
		{
			form.FormClosing -= form_FormClosing;
			form.Dispose();
		}
	}
}
