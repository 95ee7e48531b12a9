/*
 * Serves as an HTML textarea for module tags: it posts under its bare ID, keeps Name and
 * DefaultText from tag markup, and looks up its ShopManager lazily.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Quaretix.InShop.Modules
{
	using ShopManager = Quaretix.InShop.ShopManager.ShopManager;
	/// <summary>
	/// Textarea whose rendered name equals its ID.
	/// </summary>
	public class BasicTextArea : HtmlTextArea
	{
		/// <summary>
		/// Filled on the first read of SM and reused afterwards, so the lookup runs once per
		/// instance unless it returns null.
		/// </summary>
		private ShopManager _SM;
		public ShopManager SM
		{
			get
			{
				if (_SM == null)
				{
					_SM = ShopManager.GetShopManagerForControl(this);
				}

				return _SM;
			}
		}

		/// <summary>
		/// Returning ID skips the naming-container prefix, so textareas sharing one ID in different
		/// containers post under the same key.
		/// </summary>
		public override string UniqueID
		{
			get { return this.ID; }
		}

		private string _name = "";
		private string _defaultText;

		[System.ComponentModel.Bindable(true)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DefaultValue("")]
		[ParsingType(ParseType.String)]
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

		[System.ComponentModel.Bindable(true)]
		[System.ComponentModel.Category("Data")]
		[System.ComponentModel.DefaultValue("")]
		[ParsingType(ParseType.String)]
		public override string Name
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

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Child controls are ensured at load and again before rendering, so they exist in
			// either case.
			this.EnsureChildControls();
		}

		protected override void Render(HtmlTextWriter writer)
		{
			this.EnsureChildControls();
			base.Render(writer);
		}
	}
}
