/*
 * Writes a product image, either as a plain img tag or through a per-key picture template that can
 * offer a WebP variant. Render builds the fallback img from Src, Alt and Class. For relative
 * sources it loads the template for Key (default "default") and fills its {:...:} placeholders.
 * loadPictureTemplate caches the template in the page cache and, keyed by a hash, in a second
 * cache, reloading it when the file is newer than the cached copy.
 */
namespace Quaretix.InShop.Modules
{
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GlobalConstants = Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.ShopManager;
using DBEngine;
using StaticFunctions = Quaretix.InShop.Misc.General.StaticFunctions;

public class IncludeProductPicture : System.Web.UI.Control
{
	#region ShopManager property
	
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
	#endregion
	
	public string Key { get; set; }
	public string Class { get; set; }
	public string Alt { get; set; }
	public string Src { get; set; }

	protected override void CreateChildControls()
	{
		// GetTagParams is called with this control before the base step; its returned table is not
		// kept here.
		SM.GetTagParams(this);
		base.CreateChildControls();
	}

	protected override void Render(HtmlTextWriter writer)
	{
		EnsureChildControls();

		// Without a Src nothing is written, not even an empty img.
		if (string.IsNullOrEmpty(Src))
			return;

		// Spaces are percent-encoded, so "my pic.jpg" becomes "my%20pic.jpg"; other characters are
		// left as they are.
		if (Src.Contains(" "))
			Src = Src.Replace(" ", "%20");

		string img = "<img src=\"" + Src + "\" alt=\"" + Alt + "\"";
		if (!string.IsNullOrEmpty(Class))
			img += " class=\"" + Class + "\"";
		img += ">";

		// Absolute http and https sources keep the plain img tag; templates apply only to other
		// sources.
		if (Src.StartsWith("http:") || Src.StartsWith("https:"))
		{
		}
		else
		{
			if (string.IsNullOrEmpty(Key)) Key = "default";
			
			bool useWebP = SM.GetWebConfigValue("Catalogue.Pictures.WebP.Enabled", true);
			
			string markup = loadPictureTemplate(Key);
			// A template is used only when one was found and WebP is enabled; otherwise the plain
			// img is written.
			if (!string.IsNullOrEmpty(markup) & useWebP)
			{
                // A source already ending in .webp, or with .webp just before its query, is reused
                // unchanged as the WebP source.
                bool stringContainsWebP = Src.EndsWith(".webp") || Src.Contains(".webp?");

				markup = markup.Replace("{:class:}", Class);
				markup = markup.Replace("{:alt:}", Alt);
				string queryString, srcWebP, srcWebPQuery;

				// With a query string, ".webp" goes before the "?", so "p.jpg?w=100" becomes
				// "p.jpg.webp?w=100", and further parameters join with "&amp;".
				if (Src.Contains("?"))
				{
                    if (stringContainsWebP)
                        srcWebP = Src;
                    else
					    srcWebP = Src.Replace("?", ".webp?");

					queryString = Src + "&amp;";
					srcWebPQuery = srcWebP + "&amp;";
				}
				else
				{
                    if (stringContainsWebP)
                        srcWebP = Src;
                    else
					    srcWebP = Src + ".webp";

					queryString = Src + "?";
					srcWebPQuery = srcWebP + "?";
				}

				// The "{:src:}?" form is replaced before the bare "{:src:}" so a template can
				// append its own parameters. With Src "p.jpg", "{:src:}?w=100" becomes
				// "p.jpg?w=100". With "p.jpg?v=2" it becomes "p.jpg?v=2&amp;w=100".
				markup = markup.Replace("{:src:}?", queryString);
				markup = markup.Replace("{:src:}", Src);

				markup = markup.Replace("{:src.webp:}?", srcWebPQuery);
				markup = markup.Replace("{:src.webp:}", srcWebP);

				img = markup;
			}
		}
		writer.Write(img);
	}

	private string loadPictureTemplate(string key)
	{
		// The page cache is checked first under this key, and a hit returns at once without
		// touching the file.
		string cacheKey = "ProductPictureTemplate-" + key;

		string markup = SM.LoadDataFromPageCache(cacheKey) as string;

		if (markup != null)
			return markup;
		
		string templateFilename = SM.GetTemplatePath("ProductPicture_" + key + ".tmp", GlobalConstants.TemplatePosition.Full, SM.ActualTemplateSetDirectory);
        bool containsPhysPath;
        DateTime fileDateTime;
        
        // fileDateTime is the template file's time, used below to reject an older cached copy.
        string physPath = SM.GetPhysTemplatePath(templateFilename,out containsPhysPath, out fileDateTime);
		
		if (markup == null)
		{
			TemplateHolder item = SM.LoadDataFromCache(typeof(TemplateHolder), cacheKey.GetHashCode()) as TemplateHolder;
			if (item != null)
			{
				// A cached template is used only if it was cached at or after the file's time, so
				// an edited file forces a reload.
				if (item.CachedTime >= fileDateTime)
				{
					markup = item.Template;
					SM.SaveDataToPageCache(cacheKey, markup);
				}
			}
		}

		if (markup == null)
		{
		    // If no physical path was found, markup stays null and Render falls back to the plain
		    // img.
		    if (containsPhysPath)
			{
				markup = StaticFunctions.GetHtml(physPath);

				TemplateHolder item = new TemplateHolder()
				{
					Template = markup,
					CachedTime = DateTime.Now
				};
				// The second cache is keyed by the string's hash code, while the page cache uses
				// the string itself.
				SM.SaveDataToCache(cacheKey.GetHashCode(), item);
				SM.SaveDataToPageCache(cacheKey, markup);	
			}
		}
        return markup;
    }
}
}
