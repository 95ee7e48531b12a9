/*
 * Shows an exchange protocol file as a coloured result line above a tree. Setting FileName clears
 * the view, loads the file into an ExchangeProtocol and calls Show, which colours the summary and
 * builds one node per section. ActionNode then recurses through actions, subactions, exceptions
 * and error items. LanguageManager is used both when loading and by getText, so it has to be set
 * before FileName; without it the built-in Czech texts are shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
    /// <summary>
    /// Prohlizec protokolu vymeny dat vlozitelny do okna (ProtocolControl vymeny, 095): po nastaveni FileName
    /// nacte protokol (ExchangeProtocol) a ukaze celkovy vysledek, prvni chybu a strom fazi, akci, podakci
    /// s pocty zaznamu, vyjimek a chybnych polozek.
    /// </summary>
    public class ExchangeProtocolControl : UserControl
    {
        private readonly Label lblResult;
        private readonly TreeView treeView;
        private LanguageManager _LanguageManager;
        private string _FileName;

        public ExchangeProtocolControl()
        {
            lblResult = new Label();
            lblResult.Dock = DockStyle.Top;
            lblResult.Height = 40;
            lblResult.Padding = new Padding(4);
            treeView = new TreeView();
            treeView.Dock = DockStyle.Fill;
            // The Fill tree is added before the Top label because docking is laid out from the
            // last control in the collection backwards. The label therefore takes its strip first
            // and the tree fills what remains.
            Controls.Add(treeView);
            Controls.Add(lblResult);
        }

        public LanguageManager LanguageManager
        {
            get { return _LanguageManager; }
            set { _LanguageManager = value; }
        }

        /// <summary>
        /// Soubor protokolu; nastaveni ho nacte a zobrazi (chybu nacteni ukaze misto protokolu).
        /// </summary>
        public string FileName
        {
            get { return _FileName; }
            set
            {
                _FileName = value;
                // Clearing first means a failed or empty file never leaves the previous protocol
                // on screen.
                treeView.Nodes.Clear();
                lblResult.Text = string.Empty;
                if (string.IsNullOrEmpty(value))
                    return;
                try
                {
                    Show(new ExchangeProtocol(value, _LanguageManager));
                }
                catch (Exception e)
                {
                    // Any loading error is shown in the result line instead of a tree. The inner
                    // exception's message is appended after a space when there is one.
                    lblResult.ForeColor = Color.Red;
                    lblResult.Text = e.Message + (e.InnerException != null ? " " + e.InnerException.Message : string.Empty);
                }
            }
        }

        private string getText(string key, string def)
        {
            // Keys are looked up in the Exchanges section with an ExchangeProtocol. prefix. A
            // missing manager or an empty translation falls back to the given default.
            string text = _LanguageManager == null ? null : _LanguageManager.GetString("Exchanges", "ExchangeProtocol." + key);
            return string.IsNullOrEmpty(text) ? def : text;
        }

        private string resultText(ProtocolItem.ResultEnum result)
        {
            switch (result)
            {
                case ProtocolItem.ResultEnum.SUCCESS: return getText("actionSuccess", "Úspěšně dokončeno");
                case ProtocolItem.ResultEnum.WITHERRORS: return getText("actionFinishedWithErrors", "Dokončeno s chybami");
                case ProtocolItem.ResultEnum.FAILED:
                // FAILED and ABORT share one text. UNKNOWN and any other value give an empty
                // string, so the node shows only the action name.
                case ProtocolItem.ResultEnum.ABORT: return getText("actionFailed", "Neúspěšně");
                case ProtocolItem.ResultEnum.SKIPPED: return getText("actionSkipped", "Vynecháno");
                default: return string.Empty;
            }
        }

        private void Show(ExchangeProtocol protocol)
        {
            // An error (red) takes precedence over error items (orange), which take precedence
            // over success (green). On error, the first exception's name and description follow
            // the failed text when such an exception exists.
            if (protocol.WasError)
            {
                lblResult.ForeColor = Color.Red;
                ProtocolException first = protocol.FirstException;
                lblResult.Text = getText("actionFailed", "Neúspěšně") + (first != null ? ": " + first.Name + " - " + first.Description : string.Empty);
            }
            else if (protocol.WithErrorItems)
            {
                lblResult.ForeColor = Color.DarkOrange;
                lblResult.Text = getText("actionFinishedWithErrors", "Dokončeno s chybami");
            }
            else
            {
                lblResult.ForeColor = Color.Green;
                lblResult.Text = getText("actionSuccess", "Úspěšně dokončeno");
            }
            foreach (ProtocolSection section in protocol.Sections)
            {
                // A section without a start time (DateTime.MinValue) shows only its method.
                TreeNode sectionNode = treeView.Nodes.Add(section.Method + "  " + (section.StartTime == DateTime.MinValue ? string.Empty : section.StartTime.ToString()));
                foreach (ProtocolAction action in section.Actions)
                    sectionNode.Nodes.Add(ActionNode(action));
                sectionNode.Expand();
            }
        }

        private TreeNode ActionNode(ProtocolAction action)
        {
            TreeNode node = new TreeNode(action.Name + "  " + resultText(action.Result));
            if (action.WasError) node.ForeColor = Color.Red;
            else if (action.WithErrorItems) node.ForeColor = Color.DarkOrange;
            foreach (ProtocolItem item in action.items)
            {
                ProtocolSubaction sub = item as ProtocolSubaction;
                ProtocolException exception = item as ProtocolException;
                // A subaction shows its count in parentheses only when Count is zero or more. An
                // item of any type other than the three handled here adds no node.
                if (sub != null)
                    node.Nodes.Add(sub.Name + "  " + resultText(sub.Result) + (sub.Count >= 0 ? "  (" + sub.Count + ")" : string.Empty));
                else if (exception != null)
                    node.Nodes.Add(new TreeNode(exception.Name + ": " + exception.Description) { ForeColor = Color.Red });
                else if (item is ProtocolAction)
                    node.Nodes.Add(ActionNode((ProtocolAction)item));
            }
            // Error items are appended in orange after all nested items. They are prefixed with
            // the external ID only when it is set; for example, an ID of 42 gives "42: type -
            // description".
            foreach (ErrorItem error in action.errorItems)
                node.Nodes.Add(new TreeNode((string.IsNullOrEmpty(error.ExternalID) ? string.Empty : error.ExternalID + ": ") + error.ErrorType + " - " + error.Description) { ForeColor = Color.DarkOrange });
            node.Expand();
            return node;
        }
    }
}
