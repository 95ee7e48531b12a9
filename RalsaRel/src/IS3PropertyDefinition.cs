/*
 * Parses a product parameter definition whose fields are separated by an encoded semicolon,
 * keeping six of its first ten fields as public strings.
 */
using System;

namespace RalsaRel
{
    public class IS3PropertyDefinition
    {
        public string Identifier;
        public string ViewType;
        public string Required;
        public string DefaultOn;
        public string ComboValues;
        public string SelectedValue;

        public IS3PropertyDefinition(string definition)
        {
            const string pattern1 = "&#0059";
            const string pattern2 = "&amp;#0059";

            string pattern = pattern1;
            // If the HTML-escaped form occurs anywhere, the whole string is split on it instead of
            // the plain entity.
            if (definition.Contains(pattern2)) pattern = pattern2;

            string[] parts = definition.Split(new string[] { pattern }, StringSplitOptions.None);

            // Fewer than ten parts throw a plain Exception whose Data carries the raw definition
            // and the part count; extra parts are accepted.
            if (parts.Length < 10)
            {
                Exception exc = new Exception("Definice parametru výrobku je nevalidní.");
                exc.Data["InvalidDefinition"] = definition;
                exc.Data["InvalidDefinitionCount"] = parts.Length;

                throw exc;
            }

            // Parts 1, 4, 5 and 6 are not kept, and the kept values are stored untrimmed.
            Identifier = parts[0];
            ViewType = parts[2];
            Required = parts[3];
            DefaultOn = parts[7];
            ComboValues = parts[8];
            SelectedValue = parts[9];
        }
    }
}
