using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;

// WinForms dialogs are driven through Application.OpenForms, so tests run one at a time
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.Designer.GUI.Tests
{
    /// <summary>
    /// Helpers for driving modal dialogs: a WinForms timer on the test thread ticks inside the
    /// dialog's message loop and acts on the first visible form of the given type.
    /// </summary>
    internal static class UI
    {
        public static void WhenShown<T>(Action<T> action) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            DateTime deadline = DateTime.Now.AddSeconds(20);
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null && DateTime.Now < deadline) return;
                timer.Dispose();
                if (form != null) action(form);
            };
            timer.Start();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void Pump(int milliseconds = 200)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public static LanguageManager English()
        {
            // a languages folder holding the English pack (071), as the Designer's has
            string testDir = Path.GetDirectoryName(typeof(UI).Assembly.Location);
            string dir = Path.Combine(testDir, "languages");
            Directory.CreateDirectory(dir);
            if (!File.Exists(Path.Combine(dir, "English.dll")))
                File.Copy(Path.Combine(testDir, "English.dll"), Path.Combine(dir, "English.dll"));
            LanguageManager manager = new LanguageManager { LanguageDirectory = dir };
            manager.LoadLanguages();
            manager.SelectLanguage("en-US");
            return manager;
        }
    }
}
