/*
 * Holds one SMTP profile and moves it to and from a global-settings subsection. A new instance
 * gets a fresh Guid string as its ID. Load replaces that ID with the subsection code and reads the
 * profile values, and Save writes them back under fixed keys. CopyTo copies every field, ID
 * included, onto another instance.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.General;
using System;

namespace Quaretix.InShop.Designer.Modules
{
    public class SMTPSetting
    {
        public string ID = string.Empty;
        public string ProfileName = string.Empty;
        public string Host = string.Empty;
        public int Port = int.MinValue;
        public string UserName = string.Empty;
        public string Password = string.Empty;
        public bool IsSecure = false;

        public SMTPSetting()
        {
            ID = Guid.NewGuid().ToString();
        }

        public void CopyTo(SMTPSetting target)
        {
            target.ID = ID;
            target.ProfileName = ProfileName;
            target.Host = Host;
            target.Port = Port;
            target.UserName = UserName;
            target.Password = Password;
            target.IsSecure = IsSecure;
        }

        public void Load(GlobalSettSubSection subsection)
        {
            ID = subsection.SubSectionCode;
            // The subsection code may carry the eight-character "PROFILE." prefix, which is
            // removed, so "PROFILE.Main" gives the ID "Main".
            if (ID.StartsWith("PROFILE.")) ID = ID.Substring(8);
            ProfileName = subsection.GetSettValue("ProfileName", string.Empty) as string;
            // The as casts yield null when the stored value is not a string. ProfileName differs
            // because it is read with an empty-string default.
            Host = subsection.GetSettValue("Host") as string;
            UserName = subsection.GetSettValue("UserName") as string;
            Password = subsection.GetSettValue("Password") as string;
            // False is passed as the default for the conversion.
            IsSecure = StaticFunctions.ConvertToBool(subsection.GetSettValue("IsSecure"), false);
        }

        public void Save(GlobalSettSubSection subsection)
        {
            subsection.SettGlobalValue("ProfileName", ProfileName, true);
            subsection.SettGlobalValue("Host", Host, true);
            subsection.SettGlobalValue("UserName", UserName, true);
            subsection.SettGlobalValue("Password", Password, true);
            subsection.SettGlobalValue("IsSecure", IsSecure, true);
        }
    }
}
