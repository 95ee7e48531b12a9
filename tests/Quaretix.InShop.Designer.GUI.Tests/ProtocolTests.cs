/*
 * Checks the exchange-protocol viewer against a two-section protocol XML written beside the test
 * assembly. The first test sets the language and file name before Show, pumps messages, then
 * checks the parsed model: its sections, the first error and the classified error items. It then
 * checks the captions the form puts into its tree and list. The second test drops a plain text
 * file on the list by calling the private drag-drop handler directly. A timer meanwhile catches
 * the message box, reads its text by reflection and closes it. Both tests write the same file with
 * the same content, so their order does not matter.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.ExchangeProtocol;
using Xunit;

namespace Quaretix.InShop.Designer.GUI.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Two sections: an import whose LocalImportAction ends WITHERRORS with one ERRORITEM (a
        /// NULL insert), and an upload with no ExchangeType whose action is ABORTed by an EXCEPTION
        /// (a duplicate key).
        /// </summary>
        private const string Protocol = @"<PROTOCOLS>
  <PROTOCOL><ExchangeType>Import</ExchangeType><Method>DownloadFromServerToDB</Method><ManagerVersion>5.0</ManagerVersion>
    <WWWAddress>www.obchod.cz</WWWAddress><StartTime>2024-05-20T10:00:00</StartTime>
    <ACTION name=""Login"" result=""SUCCESS"" time=""2024-05-20T10:00:02"" />
    <ACTION name=""LocalImportAction"" result=""WITHERRORS"" time=""2024-05-20T10:01:00"">
      <SUBACTION name=""Products"" result=""WITHERRORS"" count=""10"" countForInsert=""4"" successInserted=""3"" />
      <ERRORITEM><strError>ESQLError</strError><strAction>Insert</strAction><strExternalID>P-17</strExternalID>
        <strErrorDescription>Cannot insert the value NULL into column 'Name', table 'shop.dbo.Product'.</strErrorDescription></ERRORITEM>
    </ACTION>
  </PROTOCOL>
  <PROTOCOL><Method>UploadToServerFromDB</Method>
    <ACTION name=""UploadDataAction"" result=""ABORT"" time=""2024-05-20T10:02:30"">
      <EXCEPTION><strError>ESQLError</strError>
        <strErrorDescription>Violation of PRIMARY KEY constraint 'PK_Order'. Cannot insert duplicate key in object 'dbo.Order'.</strErrorDescription></EXCEPTION>
    </ACTION>
  </PROTOCOL>
</PROTOCOLS>";

        [Fact]
        public void ViewerListsTheSectionsAndErrorsOfAProtocolFile()
        {
            // Written beside the test assembly, so each run overwrites the file left by the last
            // one.
            string file = Path.Combine(Path.GetDirectoryName(typeof(ProtocolTests).Assembly.Location), "ExchangeProtocol.xml");
            File.WriteAllText(file, Protocol);

            using (FormImportProtocol form = new FormImportProtocol())
            {
                // errors are classified by the rules of the selected language (Exceptions.xml as fallback)
                form.LanguageManager = UI.English();
                form.fileName = file;
                form.Show();
                UI.Pump();

                // One section per PROTOCOL element.
                Assert.Equal(2, form.Protocol.Sections.Count);
                Assert.True(form.Protocol.WasError);
                // The first error named is the aborted upload action of the second section, even
                // though the first section also finished with errors.
                Assert.Equal("UploadDataAction", form.Protocol.FirstErrorActionName);
                // Single also proves that section 0 holds exactly one erroneous item, the
                // ERRORITEM for the NULL insert.
                Assert.Equal("INVALIDNULLVALUE", form.Protocol.Sections[0].ErrorneousItems.Single().knownErrorTypeStr);

                TreeView tree = UI.Find<TreeView>(form, "treeView1");
                // The root captions come from each section's Method and stay in Czech even with
                // English selected.
                Assert.Equal(new[] { "Stažení dat (server -> Manager)", "Export a odeslání dat (Manager -> server)" },
                    tree.Nodes.Cast<TreeNode>().Select(node => node.Text).ToArray());
                // Matches the two ACTION elements of the first section, Login and
                // LocalImportAction.
                Assert.Equal(2, tree.Nodes[0].Nodes.Count);

                ListView list = UI.Find<ListView>(form, "listView1");
                // Each row is flattened to "trimmed caption=first subitem", or "caption=" when the
                // row has no subitem, so whole rows can be matched with Contains.
                string[] rows = list.Items.Cast<ListViewItem>().Select(item => item.Text.Trim() + "=" + (item.SubItems.Count > 1 ? item.SubItems[1].Text : "")).ToArray();
                // first error with its tip, the phases and the count of erroneous items
                Assert.Contains("First error:=Záznam se stejným klíčem již existuje", rows);
                // The action appears under its Czech caption rather than as UploadDataAction.
                Assert.Contains("In action:=Odeslání dat na server", rows);
                Assert.Contains("Stažení dat (server -> Manager)=Finished with errors", rows);
                // Only the ERRORITEM is counted; the EXCEPTION of the second section is not an
                // erroneous item.
                Assert.Contains("Number of items with errors:=1", rows);
                form.Close();
            }
        }

        [Fact]
        public void FileDroppedOnTheViewerThatIsNoProtocolGivesTheMessage()
        {
            string dir = Path.GetDirectoryName(typeof(ProtocolTests).Assembly.Location);
            string file = Path.Combine(dir, "ExchangeProtocol.xml");
            File.WriteAllText(file, Protocol);
            string notes = Path.Combine(dir, "notes.txt");
            // Plain text, not XML, so loading it as a protocol must fail.
            File.WriteAllText(notes, "not a protocol");

            using (FormImportProtocol form = new FormImportProtocol())
            {
                form.LanguageManager = UI.English();
                form.fileName = file;
                form.Show();
                UI.Pump();

                // the message box answered as the user does
                string message = null;
                // A Forms timer ticks on the UI thread, so it keeps running inside the message
                // box's modal loop while the Invoke below is blocked.
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    // Any visible form other than the viewer is taken to be the message box.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f != form);
                    if (box == null) return;
                    // Stopped before Close, so a later tick cannot grab another form.
                    timer.Stop();
                    // The box's type must have a private instance field msgbox_text, or GetField
                    // returns null.
                    message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                };
                timer.Start();
                try
                {
                    DataObject drop = new DataObject(DataFormats.FileDrop, new[] { notes });
                    // The handler is called with the list as sender, zero key state and position,
                    // and Copy as both the allowed and the current effect.
                    typeof(FormImportProtocol).GetMethod("listView1_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { UI.Find<ListView>(form, "listView1"), new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                }
                finally
                {
                    // Disposed in finally, so the timer stops even when the handler throws.
                    timer.Dispose();
                }

                Assert.StartsWith("The protocol cannot be loaded.", message);
                // The failed load leaves the protocol loaded before it in place, still with two
                // sections.
                Assert.Equal(2, form.Protocol.Sections.Count);
                form.Close();
            }
        }
    }
}
