/*
 * Provides Hidden and InputFile, HTML input controls that can be named from markup instead of by
 * ASP.NET's generated names. Both override UniqueID to return the plain ID and keep Name in their
 * own field. When IDFromName is true, each copies a non-empty Name into ID during OnInit, so
 * identifiers derived later follow Name. Each control looks up its ShopManager lazily, caches it,
 * and asks it for the tag parameters during OnLoad before the base load runs. InputFile
 * additionally switches to static client IDs.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.InShopModule;
using System.Web.UI.WebControls;
using System.Xml.Schema;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Component which represents Hidden input in form
    /// </summary>
    [
        ToolboxData("<{0}:Hidden runat=server />")
    ]
    public class Hidden : System.Web.UI.HtmlControls.HtmlInputHidden
    {
        /// <summary>
        /// Returning ID instead of the container-qualified value means the control is known by its
        /// bare ID; for example, ID "qty" stays "qty" inside any naming container.
        /// </summary>
        public override string UniqueID
        {
            get
            {
                return this.ID;
            }
        }
        
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);           
            // Attribute values from markup are already assigned when OnInit runs, so Name is
            // available here; an empty Name leaves the existing ID unchanged.
            if(IDFromName)
            {
                if(!string.IsNullOrEmpty(Name))
                    this.ID = Name;
            }
        }
        
        [
            Bindable(true),
            DefaultValue(false)
        ]
        public bool IDFromName
        {
            get;
            set;
        }
        [
            Bindable(true),
            Category("Appearance"),
            DefaultValue(""),
            ParsingType(ParseType.String)
        ]
        public override string Name { get { return _Name; } set { _Name = value; } }

        [
            Bindable(true),
            Category("Data"),
            ParsingType(ParseType.String)
        ]
        public override string Value { get { return base.Value; } set { base.Value = value; } }

        private ShopManager.ShopManager _SM;
        /// <summary>
        /// Resolved once through GetShopManagerForControl and cached in _SM for later calls.
        /// </summary>
        public ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                {
                    _SM = ShopManager.ShopManager.GetShopManagerForControl(this);
                }
                return _SM;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            InShopModuleParametersTable p = this.SM.GetTagParams(this);

            base.OnLoad(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }
        /// <summary>
        /// Starts empty, so Name never reads null unless null is assigned.
        /// </summary>
        private string _Name = "";
    }

	[
        ToolboxData("<{0}:InputFile runat=server />")
	]
	public class InputFile : System.Web.UI.HtmlControls.HtmlInputFile
	{
        public override string UniqueID
        {
            get
            {
                return this.ID;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (IDFromName)
            {
                // Static mode makes the client-side id equal ID, so with Name "photo" the element
                // id is "photo"; Hidden does not set this.
                this.ClientIDMode = ClientIDMode.Static;
                if (!string.IsNullOrEmpty(Name))
                    this.ID = Name;
            }           
        }

        [
            Bindable(true),
            Category("Appearance"),
            DefaultValue(false)
        ]
        public bool IDFromName
        {
            get;
            set;
        }

        [
            Bindable(true),
            Category("Appearance"),
            DefaultValue(""),
            ParsingType(ParseType.String)
        ]
        public override string Name { get { return _Name; } set { _Name = value; } }

        [
            Bindable(true),
            Category("Data"),
            ParsingType(ParseType.String)
        ]
        public override string Value { get { return base.Value; } set { base.Value = value; } }

        /// <summary>
        /// Same lazy, cached lookup as Hidden.SM.
        /// </summary>
        private ShopManager.ShopManager _SM;
        public ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                {
                    _SM = ShopManager.ShopManager.GetShopManagerForControl(this);
                }
                return _SM;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            InShopModuleParametersTable p = this.SM.GetTagParams(this);

            base.OnLoad(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }

        private string _Name = "";
	}
}
