/*
 * Builds a small fixed dialog in code: a message label, a progress bar and a cancel button whose
 * captions come from the language manager. The printing code drives it through Message,
 * MaxProgress and Progress, and learns of cancellation by reading Cancelled or subscribing to
 * OnCancelled. Cancelling only sets the flag and notifies, so the caller must stop its work and
 * dispose the window itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Printing
{
    /// <summary>
    /// Okno s prubehem tvorby tiskove sestavy: zprava, ukazatel prubehu (Progress z MaxProgress)
    /// a tlacitko Storno. Storno nastavi Cancelled a vyvola OnCancelled; okno zustava otevrene,
    /// dokud ho tisk nezavre (Dispose).
    /// </summary>
    public class PrintForm : Form
    {
        private readonly Label lblMessage;
        private readonly ProgressBar progressBar;
        private readonly Button btnCancel;

        /// <summary>
        /// Uzivatel tisk zrusil
        /// </summary>
        public event EventHandler OnCancelled;

        public PrintForm(DesignerInfrastructure infrastructure)
        {
            Name = "PrintForm";
            Text = infrastructure.LanguageManager.GetString(1772);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With no control box the title bar offers no close button, so the cancel button is
            // the only way for the user to interrupt.
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 100);

            lblMessage = new Label { Name = "lblMessage", Location = new Point(12, 12), Size = new Size(336, 20) };
            progressBar = new ProgressBar { Name = "progressBar", Location = new Point(12, 38), Size = new Size(336, 18) };
            // Ampersands are stripped from the shared caption, so the button shows no access-key
            // underline.
            btnCancel = new Button { Name = "btnCancel", Text = infrastructure.LanguageManager.GetString(13).Replace("&", string.Empty), Location = new Point(273, 66), Size = new Size(75, 23) };
            btnCancel.Click += btnCancel_Click;
            Controls.AddRange(new Control[] { lblMessage, progressBar, btnCancel });
            ThemeColorManager.ThemeForm(this);
        }

        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        public int MaxProgress
        {
            get { return progressBar.Maximum; }
            // The maximum is kept at or above Minimum, so a zero or negative count cannot invert
            // the bar's range.
            set { progressBar.Maximum = Math.Max(value, progressBar.Minimum); }
        }

        public int Progress
        {
            get { return progressBar.Value; }
            // The value is clamped into the bar's range, because ProgressBar throws on
            // out-of-range values; with Maximum 100, setting 150 shows 100 and setting -5 shows
            // the minimum.
            set { progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value)); }
        }

        public bool Cancelled { get; private set; }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancelled = true;
            // Disabling the button stops further clicks, so the flag is set and OnCancelled fires
            // at most once per form.
            btnCancel.Enabled = false;
            if (OnCancelled != null)
                OnCancelled(this, e);
        }
    }
}
