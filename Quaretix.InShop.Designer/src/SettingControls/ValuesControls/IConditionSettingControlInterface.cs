using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Editor hodnoty podminky filtru pro jeden datovy typ (text, cislo, datum, objekt obchodu...).
    /// </summary>
    public interface IConditionSettingControlInterface
    {
        /// <summary>
        /// Hodnota podminky v datovem typu editoru; nastaveni z kodu nevyvola OnDataChanged
        /// </summary>
        object Value { get; set; }

        /// <summary>
        /// Uzivatel zmenil hodnotu
        /// </summary>
        event EventHandler OnDataChanged;

        /// <summary>
        /// Text za hodnotou (napr. jednotka operatoru "dni")
        /// </summary>
        string Suffix { get; set; }

        DesignerInfrastructure Infrastructure { get; set; }

        /// <summary>
        /// Vlastni editacni prvek (napr. pro tooltip)
        /// </summary>
        Control Control { get; }
    }
}
