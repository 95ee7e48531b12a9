using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.GlobalConstants;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.PresentationLayer;



namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Formátuje hodnotu vyhledávacího formuláře. Nejprve se volá přiřazená property a na výsledek se aplikuje maska. V masce si lze používat parametrem s názvem Value. Ostatní parametry nejsou definovány. 
    /// Touto metodou se nenastavuje hodnota filtračního políčka, pouze se formátuje výsledek. Toto políčko je třeba nejprve upravit pomocí tagu GetSearchRestrictions a Restrictions.
    /// </summary>
    public class FormatSearch : InShopBaseTagProvider
    {

        /// <summary>
        /// Jaká maska se určí pro finální zobrazení formátovaného dialogu. Maska xml:
        /// </summary>
        [Bindable(true), ParsingType(ParseType.Macro)]
        public string Mask { get; set; }

        /// <summary>
        /// Unlike Mask, this property has no ParsingType attribute, so it is not marked for macro
        /// parsing.
        /// </summary>
        public string MaskProperty { get; set; }

        /// <summary>
        /// defaultní hodnota. Pokud je prázdná, budou se nezobrazují povinné vlastnosti
        /// </summary>
        [Bindable(true), ParsingType(ParseType.Macro)]
        public string DefaultValue { get; set; }


    }// public class FormatSearch : InShopBaseTagProvider
}
