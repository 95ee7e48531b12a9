using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CustomerCommunication
{
    /// <summary>
    /// The mail a customer form of the shop sends: its subject and body, two user texts of the shop in the active
    /// language and profile. Changed tells whether they were edited; UpdateObjectData writes and saves them.
    /// </summary>
    public class recomendedtexts : UserControl
    {
        private readonly Label lblSubject = new Label();
        private readonly TextBox tbSubject = new TextBox();
        private readonly Label lblBody = new Label();
        private readonly TextBox tbBody = new TextBox();
        private bool filling;

        public recomendedtexts()
        {
            lblSubject.Dock = DockStyle.Top;
            lblSubject.Height = 18;
            tbSubject.Name = "tbSubject";
            tbSubject.Dock = DockStyle.Top;
            lblBody.Dock = DockStyle.Top;
            lblBody.Height = 18;
            lblBody.Padding = new Padding(0, 4, 0, 0);
            tbBody.Name = "tbBody";
            tbBody.Dock = DockStyle.Fill;
            tbBody.Multiline = true;
            tbBody.ScrollBars = ScrollBars.Vertical;
            tbSubject.TextChanged += text_TextChanged;
            tbBody.TextChanged += text_TextChanged;
            Controls.Add(tbBody);
            Controls.Add(lblBody);
            Controls.Add(tbSubject);
            Controls.Add(lblSubject);
            Padding = new Padding(4);
        }

        public UserText SubjectUserText { get; set; }

        public UserText BodyUserText { get; set; }

        /// <summary>
        /// The subject or body was edited since UpdateGuiData or UpdateObjectData.
        /// </summary>
        public bool Changed { get; private set; }

        /// <summary>
        /// Captions of the two boxes.
        /// </summary>
        public void UpdateGui()
        {
            lblSubject.Text = text("Subject", "Předmět e-mailu");
            lblBody.Text = text("Body", "Text e-mailu");
        }

        /// <summary>
        /// Fills the boxes with the texts' values in the active language.
        /// </summary>
        public void UpdateGuiData()
        {
            filling = true;
            try
            {
                tbSubject.Text = SubjectUserText.TextValue ?? string.Empty;
                tbBody.Text = BodyUserText.TextValue ?? string.Empty;
            }
            finally
            {
                filling = false;
            }
            Changed = false;
        }

        /// <summary>
        /// Writes the boxes to the texts (the merchant's own text in the active language) and saves them.
        /// </summary>
        public void UpdateObjectData()
        {
            SubjectUserText.TextValue = tbSubject.Text;
            BodyUserText.TextValue = tbBody.Text;
            SubjectUserText.Save();
            BodyUserText.Save();
            Changed = false;
        }

        private void text_TextChanged(object sender, EventArgs e)
        {
            if (!filling)
                Changed = true;
        }

        private string text(string key, string defaultText)
        {
            string value = InstanceInfo.Infrastructure != null ? InstanceInfo.Infrastructure.LanguageManager.GetString(this, key) : null;
            return string.IsNullOrEmpty(value) ? defaultText : value;
        }
    }
}
