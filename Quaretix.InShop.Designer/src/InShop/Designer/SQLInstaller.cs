/*
 * Checks that the configuration has both the database layer section and a first connection string
 * section, and when either is missing opens a wizard built over the same infrastructure.
 * CheckConfig returns OK or Error; MissingSQLServer is only an intermediate value that the
 * wizard's outcome replaces. The static version check is independent of the config check.
 */
using System;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer
{
    public class SQLInstaller
    {
        public enum EnumInstallerResult
        {
            OK,
            MissingSQLServer,
            Error,
        }

        DesignerInfrastructure infrastructure;

        public SQLInstaller(DesignerInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;
        }

        /// <summary>
        /// Accepts an empty string or one starting with "9" or "10" to "17"; being prefix tests,
        /// "15.0.2000" and "105" pass while "8.00" fails, and a null argument throws.
        /// </summary>
        public static bool IsSuportedSQLVersion(string productVersion)
        {
            return productVersion.StartsWith("9") || productVersion == String.Empty || 
                   productVersion.StartsWith("10") || productVersion.StartsWith("11") ||
                   productVersion.StartsWith("12") || productVersion.StartsWith("13") ||
                   productVersion.StartsWith("14") || productVersion.StartsWith("15") ||
                    productVersion.StartsWith("16") || productVersion.StartsWith("17");
        }

        public EnumInstallerResult CheckConfig()
        {
            EnumInstallerResult ret = EnumInstallerResult.Error;

            if (infrastructure.ConfigManager.SectionExists("Shop.DatabaseLayer.Config"))
            {
                if (infrastructure.ConfigManager.SectionExists("Shop.DatabaseLayer.ConnectionString.0"))
                {
                    ret = EnumInstallerResult.OK;
                }
                else
                    ret = EnumInstallerResult.MissingSQLServer;

            }
            else
                ret = EnumInstallerResult.MissingSQLServer;


            // Either missing section leads here, so the wizard decides between OK and Error.
            if (ret == EnumInstallerResult.MissingSQLServer)
            {

                if (ShowWizard())
                    ret = EnumInstallerResult.OK;
                else
                    ret = EnumInstallerResult.Error;
            }

            return ret;
        }

        bool ShowWizard()
        {
            using (Wizard w = new Wizard(infrastructure))
            {
                return w.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            }
        }


    }
}
