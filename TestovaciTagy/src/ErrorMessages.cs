/*
 * Declares the ErrorMessages tag, a holder for three string attributes that start null: Message,
 * Exception and Row. Message and Exception carry NotParseable(true) and Row does not.
 */
using System;
using System.Web.UI;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.InShopModule;
using System.ComponentModel;


namespace Quaretix.InShop.Modules {
    [
        ToolboxData("<{0}:ErrorMessages runat=server />")
    ]
    public class ErrorMessages : InShopBaseTagProvider {

    #region Public Properties

        /// <summary>
        /// No initializer, so Message reads null until markup or code assigns it.
        /// </summary>
        private string _Message;
        [
            Bindable(true), Category("Data"),
            NotParseable(true)
        ]
        public string Message
        {
            set { _Message = value; }
            get { return _Message; }
        }
        
        private string _Exception;
        [
            Bindable(true), Category("Data"),
            NotParseable(true)
        ]
        public string Exception
        {
            set { _Exception = value; }
            get { return _Exception; }
        }
        
        /// <summary>
        /// Row likewise reads null until set.
        /// </summary>
        private string _Row;
        [
            Bindable(true), Category("Data")
        ]
        public string Row { get { return _Row; } set { _Row = value; } }
    #endregion
    }
}
