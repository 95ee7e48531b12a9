/*
 * Declares a tag on InshopSimpleSelectProvider, so its rows, requested under the type name
 * ParamValuesForCoupledSelect, render as text when there is one and as a select when there are
 * several. It adds six string parameters: ParamID, DependsOnParamIDs, ParamName, IDProduct, Type
 * and Restrictions.
 */
using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:ParamValuesForCoupledSelect runat=server />")]
    public class ParamValuesForCoupledSelect : InshopSimpleSelectProvider
    {
        /// <summary>
        /// These backing fields and the Restrictions auto-property all start as null and get no
        /// parsing or validation here.
        /// </summary>
        private string _ParamID;
        private string _DependsOnParamIDs;
        private string _ParamName;
        private string _IDProduct;
        private string _Type;

        #region Parameters

        public string ParamID
        {
            get
            {
                return _ParamID;
            }
            set
            {
                _ParamID = value;
            }
        }

        public string DependsOnParamIDs
        {
            get
            {
                return _DependsOnParamIDs;
            }
            set
            {
                _DependsOnParamIDs = value;
            }
        }

        public string ParamName
        {
            get
            {
                return _ParamName;
            }
            set
            {
                _ParamName = value;
            }
        }

        public string IDProduct
        {
            get
            {
                return _IDProduct;
            }
            set
            {
                _IDProduct = value;
            }
        }

        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }

        /// <summary>
        /// The only parameter without an explicit backing field; it behaves the same as the others.
        /// </summary>
        public string Restrictions
        {
            get;
            set;
        }
        #endregion
    }
}
