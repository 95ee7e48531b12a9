/*
 * Typed accessors over the preference list for language-selected import and the tree-as-department
 * option. The boolean getters default to false when the preference is missing, and every setter
 * stores through SavePreference.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors;

namespace Quaretix.InShop.UniversalXMLConnectors
{
	public class UniversalXMLPreferenceWraper : PreferenceWraper
	{
        public UniversalXMLPreferenceWraper(List<Preference> preferenceCollection) : base(preferenceCollection)
        {
        }

        public bool ImportWithSelectedLanguague
        {
			get {
				return GetAsBoolean("ImportWithSelectedLanguague", false);
			}
			set {
				SavePreference("ImportWithSelectedLanguague", value);
			}
		}

        public int ImportWithSelectedLanguagueID
        {
            get
            {
                // There is no default here, unlike the boolean getters. A null Value converts to
                // 0, and non-numeric text throws a FormatException.
                return Convert.ToInt32(GetSavePreference("ImportWithSelectedLanguagueID").Value);
            }
            set
            {
                SavePreference("ImportWithSelectedLanguagueID", value);
            }
        }

		public bool UseTreeAsDepartment
		{
			get
			{
                return GetAsBoolean("UseTreeAsDepartment", false);
			}
            set
            {
                SavePreference("UseTreeAsDepartment", value);
            }
		}
    }
}
