/*
 * Renders a tag's rows as plain text or as a select. It asks the shop manager for rows named after
 * its own runtime type, then builds an empty literal, a literal holding the single row's name, or
 * an HtmlSelect bound by name and value. Rows are first built during init and rebuilt when child
 * controls are created.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Drawing.Design;

using Quaretix.InShop.Modules.Base;

namespace Quaretix.InShop.Modules
{
	public class InshopSimpleSelectProvider : System.Web.UI.Control
	{
		private string _defaultText = string.Empty;
		private InshopSelectTable _Table = null;
		private string _OnChange;
		private string _OnClick;
		public override string UniqueID
		{
			get
			{
				return ID;
			}

		}

		/// <summary>
		/// Stops EnsureItems from building twice; CreateChildControls does not check it and always
		/// rebuilds.
		/// </summary>
		private bool DataLoaded = false;
		private InShopModuleParametersTable parameters = null;

		protected override void CreateChildControls()
		{
			// Clearing first drops the children built during init, so the rebuild does not
			// duplicate them.
			Controls.Clear();
			// vypsat option elementy
			DoProcessTag();

		}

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
		private string _name;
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
		public string DefaultText
		{
			get
			{
				return _defaultText;
			}
			set
			{
				_defaultText = value;
			}
		}

		private ShopManager.ShopManager _SM;
		public new ShopManager.ShopManager SM
		{
			get
			{
				if (_SM == null)
				{ _SM = ShopManager.ShopManager.GetShopManagerForControl(this); }
				return _SM;
			}
		}

		private void EnsureItems()
		{
			if (!DataLoaded)
			{
				DoProcessTag();
				DataLoaded = true;
			}
		}

		protected virtual void DoProcessTag()
		{
			try
			{
				InshopSelectTable data = (InshopSelectTable)SM.ProcessTag(this.GetType().Name, parameters);

				// Example: one row named Red renders just the text Red, so no select and no posted
				// value exist; three rows render a select with three options.
				if (data == null || data.Count == 0)
				{
					Literal lit = new Literal();
					Controls.Add(lit);
				}
				else if (data.Count == 1)
				{
					Literal lit = new Literal();
					Controls.Add(lit);
					lit.Text = data[0].Name.ToString();
				}
				else
				{
					HtmlSelect sel = new HtmlSelect();
					sel.DataSource = data;
					sel.DataTextField = "name";
					sel.DataValueField = "value";
					sel.SelectedIndex = data.SelIndex;
					sel.DataBind();
					// The inner select's ID comes from Name; both handler attributes are written
					// even when unset.
					sel.ID = Name;
					sel.Attributes["onchange"] = OnChange;
					sel.Attributes["onclick"] = OnClick;

					Controls.Add(sel);
				}

			}
			catch (Exception ex)
			{
				SM.SetLastError(ex);
			}

		}

		protected override void OnInit(EventArgs e)
		{
			/* handler pro udalost inicializace zdrojovych dat */
			base.OnInit(e);
			LoadProperties();
		}
		/// <summary>
		/// Parameters are read before EnsureItems because DoProcessTag passes them to the shop
		/// manager; any exception is swallowed.
		/// </summary>
		private void LoadProperties()
		{
			try
			{
				parameters = SM.GetTagParams(this);
				EnsureItems();
			}
			catch
			{ }
		}
	}
}
