/*
 * Extends GetParamSearchValues with coupling settings (DependsOnParamIDs, ParamName, Restrictions,
 * RestrictionOperator, IDProduct, Type), all stored as plain strings, and returns the same item
 * tag and DoSearch action as the base.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetParamSearchValuesForCoupledProducts runat=server></{0}:GetParamSearchValuesForCoupledProducts>")]
    public class GetParamSearchValuesForCoupledProducts : GetParamSearchValues
    {

        private string _Ordering = "PropertyTextValue";
        /// <summary>
        /// Declared with new, so this Ordering and its field are separate from the base ones. Code
        /// that holds the object as GetParamSearchValues reads and writes the base value, and code
        /// that holds it as this type uses this one. The setter filter matches the base: only
        /// "PropertyTextValue" or "Name" in any casing is kept.
        /// </summary>
        new public string Ordering
        {
            get { return this._Ordering; }
            set
            {
                string val = value.ToLower();
                if (!val.Equals("propertytextvalue") && !val.Equals("name"))
                    return;
                this._Ordering = value;
            }
        }

        /// <summary>
        /// ParamID is hidden the same way, so the base ParamID stays "0" unless it is set through
        /// the base type.
        /// </summary>
        private string _ParamID = "0";
        [Bindable(true), Category("Appearance"), ParsingType(ParseType.NullToZeroString)]
        new public string ParamID
        {
            get { return this._ParamID; }
            set { this._ParamID = value; }
        }

        private string _DependsOnParamIDs = string.Empty;
        public string DependsOnParamIDs
        {
            get { return this._DependsOnParamIDs; }
            set { this._DependsOnParamIDs = value; }
        }

        private string _ParamName = string.Empty;
        public string ParamName
        {
            get { return this._ParamName; }
            set { this._ParamName = value; }
        }

        public string Restrictions { get; set; }
        public string RestrictionOperator { get; set; }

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
        /// Defaults to an empty string, unlike ParamID's "0".
        /// </summary>
        private string _IDProduct = string.Empty;
        [Bindable(true), Category("Appearance"), ParsingType(ParseType.NullToZeroString)]
        public string IDProduct
        {
            get { return this._IDProduct; }
            set { this._IDProduct = value; }
        }

        private string _Type = string.Empty;
        [Bindable(true), Category("Appearance"), ParsingType(ParseType.NullToZeroString)]
        public string Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }
    }
}
