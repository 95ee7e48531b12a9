/*
 * Base for the shop's single-choice select tags. During init it reads its parameters from the shop
 * manager, binds rows from the Table property or from a tag request named after its runtime type,
 * renames itself to Name and restores a saved index. On postback it matches the posted value to an
 * item and saves any new index. SelectedIndex lives in its own field and reaches Items only at
 * render time.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Drawing.Design;

using BusinessLogic.DS;
using Quaretix.InShop.Modules.Base;

namespace Quaretix.InShop.Modules
{
	public class InshopSelectProvider : System.Web.UI.HtmlControls.HtmlSelect
	{
        private string _defaultValue = string.Empty;
        private InshopSelectTable _Table = null;

        /// <summary>
        /// Filled by LoadProperties before EnsureItems, because DoProcessTag passes it to the shop
        /// manager.
        /// </summary>
        private InShopModuleParametersTable parameters = null;

        private string _OnChange;
        private string _OnClick;
        /// <summary>
        /// Setting SelectedIndex never touches Items; Render marks the chosen item. Starts at 0.
        /// </summary>
        private int _SelectedIndex;
        private string _name;
        private ShopManager.ShopManager _SM;

        /// <summary>
        /// The bare ID becomes the rendered field name; after DoProcessTag sets ID to Name, that is
        /// also the key LoadPostedData reads.
        /// </summary>
        public override string UniqueID
        {
            get
            {
                return this.ID;
            }
        }
        /// <summary>
        /// When true, LoadPostedData ignores the page cache and reports no change.
        /// </summary>
        public bool PostedDataDisabled
        {
            get;
            set;
        }

        #region Parameters
        [
        Bindable(true),
        Category("Data"),
        ParsingType(ParseType.String)
        ]
        public string OnChange
        {
            get
            {
                return _OnChange;
            }
            set
            {
                _OnChange = value;
            }
        }

        [
        Bindable(true),
        Category("Data"),
        ParsingType(ParseType.String)
        ]
        public string OnClick
        {
            get
            {
                return _OnClick;
            }
            set
            {
                _OnClick = value;
            }
        }

        public override int SelectedIndex
        {
            get
            {
                return _SelectedIndex;
            }
            set
            {
                _SelectedIndex = value;
            }
        }

        [
        Bindable(true),
        Category("Appearance"),
        ParsingType(ParseType.String)
        ]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        [
        Bindable(true),
        Category("Data"),
        ParsingType(ParseType.String)
        ]
        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
            }
        }
        /// <summary>
        /// When set before init, DoProcessTag binds this table instead of asking the shop manager.
        /// </summary>
        public InshopSelectTable Table
        {
            get
            {
                return _Table;
            }
            set
            {
                _Table = value;
            }
        }
        #endregion

        #region control-specific methods

        /* atributy dostupne z prostredi (tune) modulu
         * pokud se k nim nepristupuje pres ShopManager
         * tak zustavaji nevyplneny.
         */
        public new ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                { _SM = ShopManager.ShopManager.GetShopManagerForControl(this); }
                return _SM;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            /* handler pro udalost inicializace zdrojovych dat */
            base.OnInit(e);
            LoadProperties();
        }

        /// <summary>
        /// Always reports empty content and discards assignments, so options come only from bound
        /// items.
        /// </summary>
        public override string InnerHtml
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        public override string InnerText
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        /// <summary>
        /// Only a postback that changes the selection is saved, under the same key LoadProperties
        /// restores from.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (this.Page.IsPostBack)
            {
                if (LoadPostedData())
                    SaveProperties();
            }
            base.OnLoad(e);
        }

        protected override void Render(System.Web.UI.HtmlTextWriter output)
        {
            // A negative index falls back to the first item, and an index past the end marks
            // nothing. Example: index -1 with three items marks item 0, while index 5 marks none.
            var sIndex = SelectedIndex > -1 ? SelectedIndex : 0;
            if ((Items.Count > 0) && (Items.Count > sIndex))
                Items[sIndex].Selected = true;

            if (!string.IsNullOrEmpty(_OnChange))
                this.Attributes["onchange"] = OnChange;
            if (!string.IsNullOrEmpty(_OnClick))
                this.Attributes["onclick"] = OnClick;

            base.Render(output);
        }

        /// <summary>
        /// Order matters: parameters first, then items (which may set SelectedIndex from the
        /// table), then, only with view state enabled, the saved index, which overrides it. Any
        /// exception is swallowed, keeping whatever loaded so far.
        /// </summary>
        private void LoadProperties()
        {
            try
            {
                parameters = SM.GetTagParams(this);

                EnsureItems();

                if (this.EnableViewState == true)
                {
                    object vv;
                    if (SM.TryLoadViewState(this.ID + "_SelectedIndex", typeof(int), out vv))
                        SelectedIndex = (int)vv;
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Returns true only when a posted value exists, SelectedIndex is non-negative, the current
        /// item is missing or differs case-insensitively, and some item matches; the first match
        /// becomes the index. Example: items cz, sk at index 0 with posted SK give index 1 and
        /// true, while posted CZ gives false.
        /// </summary>
        private bool LoadPostedData()
        {
            object vv = null;
            if (!PostedDataDisabled)
                vv = SM.LoadParamFromPageCache(this.ID);

            if (vv != null)
            {
                string Value = vv.ToString();

                if (SelectedIndex > -1)
                {
                    // An out-of-range index counts as a mismatch, and the short-circuit keeps the
                    // Items lookup from throwing.
                    if ((SelectedIndex > (Items.Count - 1))
                        || (string.Compare(Items[SelectedIndex].Value, Value, true) != 0))
                    {
                        for (int i = 0; i < Items.Count; i++)
                        {
                            if (string.Compare(Items[i].Value, Value, true) == 0)
                            {
                                SelectedIndex = i;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        private void SaveProperties()
        {
            SM.SaveViewState(this.ID + "_SelectedIndex", SelectedIndex);
        }

        /// <summary>
        /// Binding runs only when Items is empty, so items from markup or an earlier bind are kept.
        /// </summary>
        private void EnsureItems()
        {
            if (Items.Count == 0)
                DoProcessTag();
        }

        /// <summary>
        /// Virtual so subclasses can fetch rows differently. Errors, including a null result
        /// reaching SelIndex, go to SM.SetLastError instead of propagating.
        /// </summary>
        protected virtual void DoProcessTag()
        {
            try
            {
                InshopSelectTable SelectData = null;
                if (_Table == null)
                    SelectData = (InshopSelectTable)SM.ProcessTag(this.GetType().Name, parameters);
                else
                    SelectData = _Table;


                this.DataSource = SelectData;
                this.DataTextField = "name";
                this.DataValueField = "value";
                SelectedIndex = SelectData.SelIndex;
                this.DataBind();
                // Renames the control to Name, which also changes UniqueID and the view-state and
                // page-cache keys built from ID.
                this.ID = Name;
            }
            catch (Exception ex)
            {
                SM.SetLastError(ex);
            }

        }
        #endregion
    }
}
