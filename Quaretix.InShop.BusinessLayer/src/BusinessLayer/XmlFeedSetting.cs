using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Nastaveni exportu XML pro vyhledavace zbozi (SVR_Garbage): hlavni domena, pro kterou se odkazy
	/// exportu skladaji (XmlFeed.MainDomain; prazdna = domena pozadavku).
	/// </summary>
	public class XmlFeedSetting
	{
		private readonly BusinessCore _BusinessCore;

		public XmlFeedSetting(BusinessCore core)
		{
			_BusinessCore = core;
		}

		public string MainDomain
		{
			get { return _BusinessCore.readSVRGarbage("XmlFeed.MainDomain"); }
		}
	}
}
