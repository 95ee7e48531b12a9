using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// Contract each editing panel keeps so the hosting window can show and save it.
    /// </summary>
    public interface ICssSettingsClientComponent
    {
        /*----------------
          INFRASTRUKTURA
        ----------------*/
        DesignerInfrastructure Infrastructure { get; set; }
        ICssSettingsParentWindow ParentWindow { get; set; }
        CssXmlElement CssXmlElement { get; set; }

        //zvladam usercontrol protoze se normalne zobrazaji v okne
        UserControl Control { get; }

        /*------------
         VLASTNOSTI
        ------------*/
        //tohle by meli vsechny mit stanovene ale nemusi se mi je menit
        String StyleName { get; set; } //zobrazovaci jmeno
        String DefaultValue { get; set; } //inicialni defaultni hodnota
        String Value { get; set; } //value cssu
        String ElementName { get; set; } //pokud neni nastaven tak nevim co virablat

        /*------------
         FUNKCE
        ------------*/
        void SaveData();
        /// <summary>
        /// Resets Value from DefaultValue.
        /// </summary>
        void SetDefaultValue();
        /// <summary>
        /// Reloads the panel's controls from Value.
        /// </summary>
        void UpdateGUI();
        /// <summary>
        /// Called just before the panel is shown.
        /// </summary>
        void BeforeControlShow();

    }
}
