/*
 * Builds query URLs for the shop.aspx script from an action and a Hashtable of parameters, either
 * app-relative with ~/ or resolved to an absolute URL. Url appends keys and values exactly as
 * given, while EncodedUrl URL-encodes each key and value. Parameters appear in Hashtable
 * enumeration order, not insertion order.
 */
using System;
using Dynamics;

namespace Quaretix.InShop.ShopManager
{
	public class UrlBuilder
	{
		private string _Action;
		private System.Collections.Hashtable _Parameters;
		private bool _AbsoluteUrl = false;

		#region Konstruktor
		public UrlBuilder(string Action, System.Collections.Hashtable Parameters)
		{
			_Parameters = Parameters;
			_Action = Action;
		}

		public UrlBuilder(string Action, System.Collections.Hashtable Parameters, bool AbsUrl)
		{
			_Parameters = Parameters;
			_Action = Action;
			_AbsoluteUrl = AbsUrl;
		}
		#endregion

		public String Url
		{
			get
			{
				string shopAspx = "~/scripts/shop.aspx";
				System.Text.StringBuilder sbuil = new System.Text.StringBuilder();
				// ma se pouzivat cista absolutni url vzdy v predchozich verzich bylo vychozi ~/, nevim proc?
				// pokud zde nebude absolutni, pak se spatne stavi url s HTTP://!!
				if (_AbsoluteUrl)
					sbuil.Append(Quaretix.InShop.Modules.UrlPath.ResolveAbsoluteUrl(shopAspx));
				else
					sbuil.Append(shopAspx);
				sbuil.Append("?action=");
				// The action is appended unencoded in both forms.
				sbuil.Append(_Action);
				if (_Parameters != null)
				{
					foreach (object Key in _Parameters.Keys)
					{
						sbuil.Append("&");
						sbuil.Append(Key);
						sbuil.Append("=");
						// A null value appends nothing; e.g. a key flag whose value is null yields
						// &flag=.
						sbuil.Append(_Parameters[Key]);
					}
				}
				return sbuil.ToString();
			}
		}
		public String EncodedUrl
		{
			get
			{
				string shopAspx = "~/scripts/shop.aspx";
				System.Text.StringBuilder sbuil = new System.Text.StringBuilder();
				if (_AbsoluteUrl)
					sbuil.Append(Quaretix.InShop.Modules.UrlPath.ResolveAbsoluteUrl(shopAspx));
				else
					sbuil.Append(shopAspx);
				sbuil.Append("?action=");
				sbuil.Append(_Action);
				if (_Parameters != null)
				{
					foreach (object Key in _Parameters.Keys)
					{
						sbuil.Append("&");
						sbuil.Append(System.Web.HttpUtility.UrlEncode(Key.ToString()));
						sbuil.Append("=");
						// Unlike Url, a null parameter value throws NullReferenceException here
						// through ToString.
						sbuil.Append(System.Web.HttpUtility.UrlEncode(_Parameters[Key].ToString()));
					}
				}
				return sbuil.ToString();
			}
		}
	}
}
