/*
 * Answers Designer dialogs from code by handing each modal form to a callback registered with
 * UI.WhenShown. The callback clicks buttons or fills fields, so the blocking Show call returns.
 * Checks cover the YesToAll batch pattern of StandardHTMLDialog, HTMLDialog's self-answering
 * countdown, and InputQuery's values and cancel result. They also cover the error list
 * FormException builds from nested exceptions.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Xunit;

namespace Quaretix.InShop.Designer.GUI.Tests
{
    public class DialogTests
    {
        [Fact]
        public void YesToAllAnswersTheNextQuestionsWithoutAsking()
        {
            int asked = 0;
            MemoryDialogResult result = MemoryDialogResult.Cancel;
            // Three products are asked about, but after the first YesToAll every later pass skips,
            // so the dialog is shown once and asked ends at 1.
            for (int i = 0; i < 3; i++)
            {
                // the callers' batch pattern (091): ask only until a ...ToAll answer is given
                if (result == MemoryDialogResult.YesToAll || result == MemoryDialogResult.NoToAll) continue;
                // The callback is registered before each Show, because Show blocks until the form
                // is closed.
                UI.WhenShown<DropShadowForm>(form =>
                {
                    asked++;
                    UI.Find<Button>(form, "yesallButton").PerformClick();
                });
                result = StandardHTMLDialog.Show("Aukce", "Produkt <b>" + i + "</b> už je v aukci. Vytvořit další?",
                    MemoryBoxButtons.YesNoAll, null, MessageBoxIcon.Question);
            }
            Assert.Equal(MemoryDialogResult.YesToAll, result);
            Assert.Equal(1, asked);
        }

        [Fact]
        public void CountdownAnswersByItself()
        {
            string countdownText = null;
            UI.WhenShown<DropShadowForm>(form => countdownText = UI.Find<Button>(form, "cancelButton").Text);
            Stopwatch watch = Stopwatch.StartNew();
            // Constructed with 1 and DialogResult.Cancel, the dialog answers Cancel by itself once
            // its count runs out. The cancel button shows the seconds left in brackets, as
            // "&Storno  [1]".
            using (HTMLDialog dialog = new HTMLDialog(1, DialogResult.Cancel))
                Assert.Equal(DialogResult.Cancel, dialog.Show("Dotaz", "Pokračovat?", MessageBoxButtons.OKCancel));
            // The 15-second bound fails the test if the countdown never answers.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(15));
            Assert.Equal("&Storno  [1]", countdownText);
        }

        [Fact]
        public void InputQueryReturnsTheTypedValueAndFalseOnCancel()
        {
            string result;
            UI.WhenShown<InputQueryForm>(form =>
            {
                form.LabeledEdit.Text = "Nová sekce";
                form.ButtonOK.PerformClick();
            });
            // OK returns true with the typed text in result.
            Assert.True(InputQuery.Show("Přidat", null, "Sekce", "Název", "výchozí", null, out result));
            Assert.Equal("Nová sekce", result);

            UI.WhenShown<InputQueryForm>(form =>
            {
                form.LabeledEdit.Text = "zahozeno";
                form.ButtonCancel.PerformClick();
            });
            // On Cancel the call returns false and result is empty, not the default "výchozí".
            Assert.False(InputQuery.Show("Přidat", null, "Sekce", "Název", "výchozí", null, out result));
            Assert.Equal(string.Empty, result);

            int count;
            UI.WhenShown<InputQueryCountForm>(form =>
            {
                form.UpDown.Value = 12;
                form.ButtonOK.PerformClick();
            });
            // QueryCount returns true on OK with the up-down value, 12, in count.
            Assert.True(InputQuery.QueryCount("Počet", null, "Kusy", "Počet kusů", 1, null, out count));
            Assert.Equal(12, count);
        }

        [Fact]
        public void FormExceptionShowsTheTipOfAKnownErrorAndTheInnerException()
        {
            Exception inner = new Exception("The INSERT statement conflicted with the FOREIGN KEY constraint \"FK_Product_Level\". "
                + "The conflict occurred in database \"shop\", table \"dbo.Level\", column 'IDLevel'.");
            Exception error = new Exception("Violation of PRIMARY KEY constraint 'PK_Product'. Cannot insert duplicate key in object 'dbo.Product'.", inner);

            // ShowError returns while the form stays open, so the test finds it through
            // Application.OpenForms and closes it in finally.
            FormException.ShowError(error, UI.English());
            FormException form = Application.OpenForms.OfType<FormException>().Single();
            try
            {
                // Pending UI work is processed before the list is read.
                UI.Pump();
                ListView list = UI.Find<ListView>(form, "listView1");
                // The second column holds the values: the error code, the tip and the constraint
                // and table names taken from the message.
                string[] values = list.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToArray();
                Assert.Contains("PRIMARYKEYVIOLATION", values);
                Assert.Contains("Záznam se stejným klíčem již existuje", values);
                Assert.Contains("Omezení: PK_Product, Tabulka: dbo.Product", values);
                // the inner error row gives its own tip and a button opening its detail
                Assert.Contains("Záznam se odkazuje na neexistující záznam", values);
                Assert.Single(list.Controls.OfType<Button>());
                // The text box shows the outer exception's message.
                Assert.Contains("Violation of PRIMARY KEY", UI.Find<RichTextBox>(form, "richTextBox1").Text);
            }
            finally
            {
                form.Close();
                form.Dispose();
            }
        }
    }
}
