/*
 * The dialog edits the XML file in place. The constructor loads the whole document and collects
 * each element child of its root. The same index is used in the objects list and in the checked
 * list box. On OK, that index maps each tick back to its element, the IsDisabled attributes are
 * rewritten, and the document is saved to the same path. Cancel closes the dialog without saving,
 * so the file is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// The scheme of the catalogue's upload: the objects of its exchange configuration (catalogue_cfg.xml), each
    /// ticked when the upload sends it; OK writes the unticked ones as IsDisabled into the configuration.
    /// </summary>
    internal class UploadSchemeForm : Form
    {
        private readonly string configFile;
        private readonly XmlDocument config = new XmlDocument();
        private readonly List<XmlElement> objects = new List<XmlElement>();
        private readonly CheckedListBox chlObjects;
        private readonly Button btnOK;
        private readonly Button btnCancel;

        public UploadSchemeForm(string configFile)
        {
            this.configFile = configFile;
            // Load throws if the file is missing or is not well-formed XML. This happens before
            // any control is built, so the dialog cannot be constructed.
            config.Load(configFile);

            Text = ExchangeRun.getText("UploadScheme.Caption", "Omezení přenosu katalogu");
            ClientSize = new System.Drawing.Size(360, 280);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;

            Label lblInfo = new Label();
            lblInfo.Text = ExchangeRun.getText("UploadScheme.Info", "Při odesílání katalogu na server se přenesou zaškrtnuté části:");
            lblInfo.SetBounds(10, 10, 340, 30);
            chlObjects = new CheckedListBox();
            chlObjects.Name = "chlObjects";
            chlObjects.CheckOnClick = true;
            chlObjects.SetBounds(10, 45, 340, 190);
            btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.SetBounds(190, 245, 75, 25);
            // OK has no preset DialogResult. Its handler sets the result only after saving, so an
            // exception from Save leaves the dialog open.
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = ExchangeRun.getText("UploadScheme.Cancel", "Storno");
            // Cancel closes the dialog through its DialogResult without touching the document.
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(275, 245, 75, 25);
            Controls.AddRange(new Control[] { lblInfo, chlObjects, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            // Only element children of the root are listed; comments and text nodes are skipped.
            // This keeps objects[i] and item i of the list box pointing at the same element.
            foreach (XmlNode node in config.DocumentElement.ChildNodes)
            {
                XmlElement item = node as XmlElement;
                if (item == null)
                    continue;
                objects.Add(item);
                string description = item.GetAttribute("Description");
                // Shows the Description attribute, or the element name when it is missing or
                // empty. An item is ticked unless IsDisabled equals "true" in any case.
                // GetAttribute returns an empty string for a missing attribute, so elements
                // without one start ticked.
                chlObjects.Items.Add(string.IsNullOrEmpty(description) ? item.Name : description, item.GetAttribute("IsDisabled").ToLower() != "true");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Relies on the index alignment built in the constructor. A ticked item loses the
            // attribute instead of getting "false", so re-enabled elements return to having no
            // IsDisabled at all.
            for (int i = 0; i < objects.Count; i++)
            {
                if (chlObjects.GetItemChecked(i))
                    objects[i].RemoveAttribute("IsDisabled");
                else
                    objects[i].SetAttribute("IsDisabled", "true");
            }
            // Overwrites the whole file with the edited document, then sets OK, which closes the
            // modal dialog.
            config.Save(configFile);
            DialogResult = DialogResult.OK;
        }
    }
}
