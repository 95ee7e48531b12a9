using System;
using System.Reflection;
using System.IO;

using Quaretix.InShop.Designer.Languages;


namespace Quaretix.InShop.Designer.GUI.Dialogs
{
	/// <summary>
	/// Třída pro získání embedded resourců
	/// </summary>
	internal static class ResourceLoader
	{
        /////////////////////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Načte a vrátí embedded soubor
        /// </summary>
        /// <param name="languageManager">Instance jazykového manažeru</param>
        /// <param name="fileName">Název souboru</param>
        /// <returns>Stream požadovaného souboru</returns>
        public static Stream GetEmbeddedFile(LanguageManager languageManager, string fileName)
        {
            // A null namespace makes the search go by file-name suffix across the whole assembly.
            return GetEmbeddedFile(languageManager, null, fileName);
        }

		/////////////////////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Načte a vrátí embedded soubor
        /// </summary>
        /// <param name="languageManager">Instance jazykového manažeru</param>
        /// <param name="namespaceName">Název jmenného prostoru</param>
        /// <param name="fileName">Název souboru</param>
        /// <returns>Stream požadovaného souboru</returns>
        public static Stream GetEmbeddedFile(LanguageManager languageManager, string namespaceName, string fileName)
        {
            try
			{
                Assembly assemlby;
                // With a language manager, resources come from the assembly of the selected
                // language, so localized files can replace the defaults.
                if (languageManager == null)
                    assemlby = Assembly.GetExecutingAssembly(); 
                else
                    assemlby = languageManager.SelectedLanguage.GetType().Assembly;

                // With a namespace, the name must match exactly, including case, and null is
                // returned when it is missing.
                if (!string.IsNullOrEmpty(namespaceName))
                {
                    // Načtení s cestou
                    Stream retVal = assemlby.GetManifestResourceStream(namespaceName + "." + fileName);
                    return retVal;
                }

                // Hledat soubor v celém assembly
                string[] resources = assemlby.GetManifestResourceNames();
                foreach (string res in resources)
                {
                    // The comparison ignores case and matches either the full name or the final
                    // dot-separated part, so "logo.png" matches "X.Y.logo.png"; the first hit in
                    // manifest order wins.
                    if (res.ToLower() == fileName.ToLower() || res.ToLower().EndsWith("." + fileName.ToLower()))
                    {
                        Stream retVal = assemlby.GetManifestResourceStream(res);
                        return retVal;
                    }
                }

                // Nebylo nic nalezeno
                return null;
			}
			catch (Exception e)
			{
				// Any failure, including a null fileName, is rewrapped with the file name; the
				// original stack trace and exception type are lost.
				throw new Exception(string.Format("Error loading resource file {0}", fileName) + ": " + e.Message);
			}
        }


	}
}
