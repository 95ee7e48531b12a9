/*
 * Select provider for use inside a collection tag: it asks the shop manager for rows keyed by the
 * enclosing collection tag's identity and its own type name, then binds them by name and value.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Quaretix.InShop.Modules.Base;

namespace Quaretix.InShop.Modules
{
	public class InshopSelectInCollectionProvider : InshopSelectProvider
	{
		private string parentTagIdentity = null;
		protected override void OnLoad(EventArgs e)
		{
			parentTagIdentity = GetParentTagIdentity(this);
			base.OnLoad(e);
		}
		/// <summary>
		/// Climbs via each control's naming container's parent; an ancestor strictly derived from
		/// InShopBaseCollectionTagProvider yields its _TAGIDENT, and a null parent yields an empty
		/// string.
		/// </summary>
		protected string GetParentTagIdentity(Control Ctrl)
		{
			Type BaseCollectionTagProvider = typeof(InShopBaseCollectionTagProvider);
			Type BaseSubCollectionProvider = typeof(InshopBaseSubCollectionProvider);
			Control parent = Ctrl.NamingContainer.Parent;

			if (parent == null)
				return string.Empty;
			else if (parent.GetType().IsSubclassOf(BaseCollectionTagProvider))
			{
				InShopBaseCollectionTagProvider bctp = (InShopBaseCollectionTagProvider)parent;
				return bctp._TAGIDENT;
			}
			else
			{
				return GetParentTagIdentity(parent);
			}
		}

		protected override void DoProcessTag()
		{
			try
			{
				// The base OnInit reaches DoProcessTag through EnsureItems before OnLoad sets this
				// field.
				if (parentTagIdentity == null)
					parentTagIdentity = GetParentTagIdentity(this);
				InshopSelectTable SelectData = (InshopSelectTable)SM.ProcessTag(parentTagIdentity, this.GetType().Name, SM.GetTagParams(this));
				this.DataSource = SelectData;
				this.DataTextField = "name";
				this.DataValueField = "value";
				this.DataBind();
			}
			catch (Exception ex)
			{
				SM.SetLastError(ex);
			}
		}
	}
}
