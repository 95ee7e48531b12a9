using System;

namespace Quaretix.InShop.Modules.UrlRewriteMicropipeline
{
	/// <summary>
	/// Co se ma s pozadavkem stat po prepisu URL. Vice jmen tehoz zpusobu ma stejnou hodnotu:
	/// NoRedirect = None (nic), Rewrite a Address = IISRewriteRewritePath (vnitrni prepis na novou
	/// adresu), Moved_Permanently_301 = Http301Moved. ControlledPermanent a
	/// ControlledTemporaryRedirect ridi retezec micromodulu: s EndRequest presmeruje prohlizec
	/// (301, 302), jinak pozadavek vnitrne prepise.
	/// </summary>
	public enum RedirectionType
	{
		None = 0,
		NoRedirect = None,
		IISRewriteRewritePath = 1,
		Rewrite = IISRewriteRewritePath,
		Address = IISRewriteRewritePath,
		ServerTransfer = 2,
		ResponseRedirect = 3,
		Http301Moved = 4,
		Moved_Permanently_301 = Http301Moved,
		Http302Found = 5,
		Http307TemporaryRedirect = 6,
		Http404NotFound = 7,
		HTMLMeta = 8,
		HTMLJavaScript = 9,
		ControlledPermanent = 10,
		ControlledTemporaryRedirect = 11,
		Middleware = 12
	}
}
