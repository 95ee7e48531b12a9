using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
	/// <summary>
	/// Standardni hlaseni Designeru: MessageBox s HTML textem (HTMLDialog). S LanguageManager
	/// se popisky tlacitek berou z vybraneho jazyka (texty 10-16), jinak zustanou ceske.
	/// </summary>
	public static class StandardHTMLDialog
	{
		public static DialogResult Show(string caption, string text, MessageBoxButtons buttons)
		{
			return Show(caption, text, buttons, MessageBoxIcon.None, null);
		}

		public static DialogResult Show(string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return Show(caption, text, buttons, icon, null);
		}

		/// <summary>
		/// Hlaseni s vlastni ikonou (kreslenou v okne, je-li vetsi nez 16 px).
		/// </summary>
		public static DialogResult Show(string caption, string text, MessageBoxButtons buttons, Icon icon)
		{
			using (HTMLDialog dialog = new HTMLDialog())
			{
				dialog.Icon = icon;
				return dialog.Show(caption, text, buttons);
			}
		}

		public static DialogResult Show(string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon, LanguageManager languageManager)
		{
			bool checkBoxChecked = false;
			return Show(caption, text, buttons, icon, languageManager, false, ref checkBoxChecked);
		}

		/// <summary>
		/// Hlaseni se zaskrtavacim polickem "Priste se jiz nedotazovat" (showCheckBox);
		/// jeho stav se vraci v checkBoxChecked.
		/// </summary>
		public static DialogResult Show(string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon,
			LanguageManager languageManager, bool showCheckBox, ref bool checkBoxChecked)
		{
			using (HTMLDialog dialog = new HTMLDialog())
			{
				dialog.MessageBoxIcon = icon;
				updateTexts(dialog, languageManager);
				bool isChecked;
				DialogResult result = dialog.Show(caption, text, buttons, showCheckBox, out isChecked);
				if (showCheckBox) checkBoxChecked = isChecked;
				return result;
			}
		}

		/// <summary>
		/// Dotaz s tlacitky "Ano/Ne vsem"; volajici si odpoved ...ToAll pamatuje a dalsi dotazy
		/// davky uz nezobrazuje.
		/// </summary>
		public static MemoryDialogResult Show(string caption, string text, MemoryBoxButtons buttons, Icon icon, MessageBoxIcon messageBoxIcon)
		{
			using (HTMLDialog dialog = new HTMLDialog())
			{
				dialog.Icon = icon;
				dialog.MessageBoxIcon = messageBoxIcon;
				return dialog.Show(caption, text, buttons);
			}
		}

		private static void updateTexts(HTMLDialog dialog, LanguageManager languageManager)
		{
			if (languageManager == null || languageManager.SelectedLanguage == null) return;
			dialog.UpdateLanguageTexts(
				text(languageManager, 10, dialog.ButtonTextOK),
				text(languageManager, 11, dialog.ButtonTextYes),
				text(languageManager, 12, dialog.ButtonTextNo),
				text(languageManager, 13, dialog.ButtonTextCancel),
				text(languageManager, 14, dialog.ButtonTextAbort),
				text(languageManager, 15, dialog.ButtonTextRetry),
				text(languageManager, 16, dialog.ButtonTextIgnore));
		}

		private static string text(LanguageManager languageManager, int id, string defaultText)
		{
			string value = languageManager.GetString(id);
			return string.IsNullOrEmpty(value) ? defaultText : value;
		}
	}
}
