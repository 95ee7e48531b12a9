using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <summary>
    /// Okno s editorem HTML stranky (WYSIWYGEditor) a tlacitky OK a Storno; po zavreni s OK cte
    /// volajici kod stranky z Editor.XhtmlBodyCode.
    /// </summary>
    public class WYSIWYGEditorForm : Form
    {
        private readonly WYSIWYGEditor editor = new WYSIWYGEditor();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        public WYSIWYGEditorForm(Quaretix.InShop.Designer.Languages.LanguageManager languageManager, FormPlacementManager formPlacementManager)
        {
            Text = "HTML";
            ClientSize = new Size(760, 540);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            btnCancel.Text = "Storno";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);

            editor.Dock = DockStyle.Fill;
            editor.FormPlacementManager = formPlacementManager;
            if (languageManager != null)
            {
                editor.UpdateGui(languageManager);
                string cancel = languageManager.GetString(2832);
                if (!string.IsNullOrEmpty(cancel)) btnCancel.Text = cancel;
            }
            Controls.Add(editor);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public WYSIWYGEditor Editor
        {
            get { return editor; }
        }

        public bool InsertImageEnabled
        {
            get { return editor.InsertImageEnabled; }
            set { editor.InsertImageEnabled = value; }
        }

        /// <summary>
        /// Kod tela stranky v editoru.
        /// </summary>
        public string XhtmlBodyCode
        {
            get { return editor.XhtmlBodyCode; }
            set { editor.XhtmlBodyCode = value; }
        }
    }
}
