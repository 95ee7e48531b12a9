/*
 * Collection tag for parameter-search values: its items are rendered by the GetParamSearchItem tag
 * and its CollectionAction is DoSearch, while the other properties only store string and bool
 * settings.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetParamSearchValues runat=server></{0}:GetParamSearchValues>")]
    public class GetParamSearchValues : InShopBaseCollectionTagProvider
    {

        private string _Ordering = "PropertyTextValue";
        public string Ordering
        {
            get { return this._Ordering; }
            // Only "PropertyTextValue" or "Name" is accepted, in any casing, and the caller's
            // casing is kept. Any other value is ignored and the previous ordering stays, so
            // "NAME" is stored as given while "price" leaves the value unchanged. A null value
            // throws from ToLower.
            set
            {
                string val = value.ToLower();
                if (!val.Equals("propertytextvalue") && !val.Equals("name"))
                    return;
                this._Ordering = value;
            }
        }

        private string _ParamID = "0";
        [Bindable(true), Category("Appearance"), ParsingType(ParseType.NullToZeroString)]
        public string ParamID
        {
            get { return this._ParamID; }
            set { this._ParamID = value; }
        }
        public override string CollectionItem
        {
            get
            {
                return "GetParamSearchItem";
            }
        }

        public override string CollectionAction
        {
            get
            {
                return "DoSearch";
            }
        }

        /// <summary>
        /// Kept as a string with the default "false" and not parsed here.
        /// </summary>
        private string _ParamSearchEnabled = "false";
        [Bindable(true), Category("Appearance"), ParsingType(ParseType.NullToZeroString)]
        public string ParamSearchEnabled
        {
            get { return this._ParamSearchEnabled; }
            set { this._ParamSearchEnabled = value; }
        }

        public bool DistinctSplit { get; set; }

    }
}
