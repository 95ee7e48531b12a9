/*
 * Defines a tag control that carries many search-list settings as string, integer and enum
 * properties. It also restores the last selected value into its tag parameters under the key
 * "SelectedValue". In OnInit it loads its parameters from the shop manager and, if view state is
 * enabled and the action is not "dochangelevel", applies a stored value saved under "ParamID_"
 * plus ParamID; it then records the view state setting and turns view state off. On postback,
 * OnLoad looks for a value under the same key in the page cache and, if it finds one, writes it to
 * the parameters and saves it back through the shop manager.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Quaretix.InShop.Modules
{
    using InShopModuleInterface;
    using Quaretix.InShop.ShopManager;
    using Quaretix.InShop.BL;
    using Quaretix.InShop.Data;
    using XmlSetting;
    
    [ToolboxData("<{0}:ParamSearch runat=server />")]
    public class ParamSearch : InShopBaseTagProvider
    {
        string _onChange = String.Empty;
        string _ParamID;
        string _ParamSearchEnabled;
        /// <summary>
        /// The string switches Multiple, LimitToLevel and HideEmpty start as "true" and
        /// ShowParamLabel as "false". Size starts at 6 and Mode at DEFAULT, and this class never
        /// parses the strings itself.
        /// </summary>
        string _Multiple = "true";
        string _Operator;
        string _FirstItemText;
        EnumControlType _Mode = EnumControlType.DEFAULT;
        string _LimitToLevel = "true";
        Int32 _Size = 6;
        string _ShowParamLabel = "false";
        string _FormatTag;
        string _HideEmpty = "true"; //zda rovną prázdnému textu skrýt

        string _splitBy;
        private bool _distinctSplit;
        /// <summary>
        /// Holds the EnableViewState value from before OnInit turned it off, so LoadPostedData can
        /// still tell whether view state was enabled.
        /// </summary>
        private bool _viewStateEnabled;
        public string OnChange
        {
            get
            {
                return _onChange;
            }
            set
            {
                _onChange = value;
            }
        }

        [Bindable(true)]
        [ParsingType(ParseType.String)]
        public string LevelID { get; set; }

        /// <summary>
        /// Also forms the storage key "ParamID_" + ParamID for the selected value, so instances
        /// with the same ParamID share a stored selection. A null ParamID gives the key "ParamID_".
        /// </summary>
        [Bindable(true)]
        [ParsingType(ParseType.CsvList)]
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

        public string ParamSearchEnabled
        {
            get
            {
                return _ParamSearchEnabled;
            }
            set
            {
                _ParamSearchEnabled = value;
            }
        }

        public string ApplySearch { get; set; }
        public string ApplyFilters { get; set; }
        
        [Bindable(true)]
        [ParsingType(ParseType.CsvList)]
        public string Operator
        {
            get
            {
                return _Operator;
            }
            set
            {
                _Operator = value;
            }
        }

        [Bindable(true)]
        [ParsingType(ParseType.CsvList)]
        public string FirstItemText
        {
            get
            {
                return _FirstItemText;
            }
            set
            {
                _FirstItemText = value;
            }
        }

        public string Multiple
        {
            get
            {
                return _Multiple;
            }
            set
            {
                _Multiple = value;
            }
        }

        [Bindable(true)]
        [NotParseableAttribute(true)]
        public EnumControlType Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
            }
        }

        public string OrderBy { get; set; }
        public string Descending { get; set; }


        [Bindable(true)]
        [ParsingType(ParseType.CsvList)]
        //pokud prime vypisuju paramy na ktere se klikne, tak je filtruju dle levelu, default=true, jinak v povaze filtru nastavuju false
        public string LimitToLevel
        {
            get
            {
                return _LimitToLevel;
            }
            set
            {
                _LimitToLevel = value;
            }
        }

        [Bindable(true)]
        //velikost pro listbox
        public Int32 Size
        {
            get
            {
                return _Size;
            }
            set
            {
                _Size = value;
            }
        }

        [Bindable(true)]
        [ParsingType(ParseType.CsvList)]
        public string FormatTag
        {
            get
            {
                return _FormatTag;
            }
            set
            {
                _FormatTag = value;
            }
        }
        [Bindable(true)]
        [ParsingType(ParseType.CsvList)]
        public string ShowParamLabel
        {
            get
            {
                return _ShowParamLabel;
            }
            set
            {
                _ShowParamLabel = value;
            }
        }

        [Bindable(true)]
        [ParsingType(ParseType.CsvList)]
        public string HideEmpty
        {
            get
            {
                return _HideEmpty;
            }
            set
            {
                _HideEmpty = value;
            }
        }

        [Bindable(true)]
        [ParsingType(ParseType.CsvList)]
        public string SplitBy
        {
            get { return _splitBy; }
            set { _splitBy = value; }
        }

        public bool DistinctSplit
        {
            get { return _distinctSplit; }
            set { _distinctSplit = value; }
        }

        public string Layout { get; set; }
        public string Grouping { get; set; }
        public string RangeSlider { get; set; }
        public string ShowProductCount { get; set; }

        public string ProductCountMask { get; set; }

        /// <summary>
        /// LoadProperties runs before base.OnInit and while EnableViewState still holds the markup
        /// setting, so its view state check sees that setting. Only afterwards is the value
        /// captured and view state switched off.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            LoadProperties();
            base.OnInit(e);
            _viewStateEnabled = EnableViewState;
            EnableViewState = false;  //control nema view stav, vsechna jeho nastaveni se pousti pres parametr v pageCache (nebo pri prvonim zobrazeni v modulu)
        }


        /// <summary>
        /// A posted value found in the page cache is both applied to Parameters and saved as the
        /// new stored value for this ParamID key.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //pokud postback, zkus si je načíst z pageCache
            if (Page.IsPostBack && LoadPostedData())
            {
                SaveProperties();
            }
            base.OnLoad(e);

        }

        /// <summary>
        /// Replaces Parameters with a fresh table from the shop manager. SelectedValue is then
        /// overlaid with the stored value only when view state is on and the current action is not
        /// "dochangelevel", compared ignoring case. Any exception is swallowed, leaving Parameters
        /// as far as it got.
        /// </summary>
        private void LoadProperties()
        {
            try
            {
                Parameters = SM.GetTagParams(this);

                object value;
                if (EnableViewState &&
                    !SM.CurrectAction.Equals("dochangelevel",StringComparison.OrdinalIgnoreCase) &&
                    SM.TryLoadViewState("ParamID_" + ParamID, typeof(Object), out value))
                    Parameters.Update("SelectedValue", value); //povolí si zobrazit naposledy vybranou hodnotu
            }
            catch {}
        }

        /// <summary>
        /// Tests the flag captured in OnInit, since EnableViewState is already false by now.
        /// Returns true only when the page cache holds a non-null value for the key.
        /// </summary>
        private Boolean LoadPostedData()
        {
            //teď už jenom z pageCache
            object value;
            if (_viewStateEnabled && (value = SM.LoadParamFromPageCache("ParamID_" + ParamID)) != null) //cachovani podle jmena paramID
            {
                Parameters.Update("SelectedValue", value);      //hodnota nastavena z posted dat
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the current SelectedValue under the ParamID key. It is called only after
        /// LoadPostedData has put a value there.
        /// </summary>
        private void SaveProperties()
        {
            SM.SaveViewState("ParamID_" + ParamID, this.Parameters["SelectedValue"]);
        }
    }
}
