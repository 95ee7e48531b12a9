/*
 * Supplies code/name lists to other designer modules through ListProvider.GetList, which handles
 * only the list of a carrier's service types, chosen by carrier code. The lookup follows the same
 * chain as the manipulation units: the designer cache, then a local XML file written less than 24
 * hours ago, then a web service call whose result is cached and written back to the file.
 * CarrierService and CarrierServiceList are the item and list types that round-trip through that
 * file. Every call uses the infrastructure passed to GetList rather than the static InstanceInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Xml;
using Quaretix.InShop.BusinessLayer.ParcelServices;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Designer.Modules.BalikobotSetting
{
	class CarrierService : ICodeNameDescription
	{
		public string Code { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }

		/// <summary>
		/// Unlike the manipulation unit, this always writes a Description element, even when
		/// Description is empty.
		/// </summary>
		public void SaveToXml(XmlNode node)
		{
			XmlNode child;
			child = node.OwnerDocument.CreateElement("Code");
			child.InnerText = this.Code;
			node.AppendChild(child);

			child = node.OwnerDocument.CreateElement("Name");
			child.InnerText = this.Name;
			node.AppendChild(child);

			child = node.OwnerDocument.CreateElement("Description");
			child.InnerText = this.Description;
			node.AppendChild(child);
		}

		public void LoadFromXml(XmlNode node)
		{
			this.Code = StaticFunctions.GetNodeValue(node, "Code");
			this.Name = StaticFunctions.GetNodeValue(node, "Name");
			this.Description = StaticFunctions.GetNodeValue(node, "Description");
		}
	}

	/// <summary>
	/// Persists as a CarrierServices root with one CarrierService element per item, the layout
	/// LoadFromXml reads back.
	/// </summary>
	class CarrierServiceList : List<CarrierService>
	{
		public void SaveToXml(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.CreateElement("CarrierServices");
			doc.AppendChild(root);

			foreach (CarrierService serv in this)
			{
				XmlNode node = doc.CreateElement("CarrierService");
				serv.SaveToXml(node);
				root.AppendChild(node);
			}

			string fileDir = Path.GetDirectoryName(fileName);
			if (!Directory.Exists(fileDir)) Directory.CreateDirectory(fileDir);
			doc.Save(fileName);
		}

		/// <summary>
		/// Clears first, so loading replaces the list; exceptions from XmlDocument.Load reach the
		/// caller.
		/// </summary>
		public void LoadFromXml(string fileName)
		{
			Clear();
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			XmlNodeList nodeList = doc.SelectNodes("/CarrierServices/CarrierService");
			foreach (XmlNode node in nodeList)
			{
				CarrierService serv = new CarrierService();
				serv.LoadFromXml(node);
				base.Add(serv);
			}
		}
	}

	public class ListProvider : IListProvider<ICodeNameDescription>
	{
		/// <summary>
		/// listType is lowercased, so "ServiceTypes" and "servicetype" both match; any other type,
		/// an unknown carrier code or a failed fetch returns null. The Cast result is a lazy view
		/// over the list held in the cache.
		/// </summary>
		public IEnumerable<ICodeNameDescription> GetList(string listType, string forCode, Object forObject, DesignerInfrastructure infrastructure)
		{
			Quaretix.InShop.BusinessLayer.ParcelServices.ParcelService ps = new Quaretix.InShop.BusinessLayer.ParcelServices.ParcelService(infrastructure.BusinessCore, "BALIKOBOT");
			switch (listType.ToLower())
			{
				case "servicetypes":
				case "servicetype":
					ParcelServiceCarrier carrier = ps.AllCarriers.FindByCode(forCode);
					var services = getCarrierServices(carrier, infrastructure);
					if (services == null) return null;
					return services.Cast<ICodeNameDescription>();

				default:
					return null;
			}
		}

		/// <summary>
		/// Cached per carrier code; a null result is never cached, so a failed fetch is retried on
		/// the next call.
		/// </summary>
		private CarrierServiceList getCarrierServices(ParcelServiceCarrier carrier, DesignerInfrastructure infrastructure)
		{
			CarrierServiceList result = null;
			if (carrier == null) return result;

			object o = infrastructure.CacheManager.Get("CarrierServiceList", carrier.Code);
			if (o != null)
				result = o as CarrierServiceList;

			if (result == null)
			{
				string localFileName = getFileNameForCarrierServicesXml(carrier, infrastructure);
				bool fromFile = false;
				if (File.Exists(localFileName))
				{
					if (File.GetLastWriteTime(localFileName).AddHours(24) > DateTime.Now)
					{
						CarrierServiceList fileList = new CarrierServiceList();
						fileList.LoadFromXml(localFileName);
						if (fileList.Count > 0)
						{
							result = fileList;
							fromFile = true;
						}
					}
				}

				if (!fromFile)
					result = getCarrierServicesFromServer(carrier, infrastructure);

				// A list loaded from the file is still non-empty here, because an empty file list
				// is treated as stale and replaced by a server fetch.
				if (result != null)
				{
					// Always cached; the file is rewritten only when the list came from the server,
					// so loading from the file does not restart its 24-hour window.
					infrastructure.CacheManager.Add("CarrierServiceList", carrier.Code, result);
					if (!fromFile && File.Exists(localFileName)) File.Delete(localFileName);
					if (!fromFile) result.SaveToXml(localFileName);
				}
			}
			return result;
		}

		/// <summary>
		/// For a carrier coded "x" this gives LocalUser\Externals\Balikobot_x_services.xml.
		/// </summary>
		private static string getFileNameForCarrierServicesXml(ParcelServiceCarrier carrier, DesignerInfrastructure infrastructure)
		{
			string fileName = Path.Combine(infrastructure.DesignerPaths.LocalUser, "Externals",
					String.Format("Balikobot_{0}_services.xml", carrier.Code));
			return fileName;
		}

		/// <summary>
		/// Logs in with the shop's exchange credentials and sends the carrier's parcel service
		/// username and API key; only Code and Name are copied, and any exception yields null.
		/// </summary>
		private CarrierServiceList getCarrierServicesFromServer(ParcelServiceCarrier carrier, DesignerInfrastructure infrastructure)
		{
			try
			{
				global::BalikobotSetting.cz.fennomex.WebAdmin webAdmin1 = new global::BalikobotSetting.cz.fennomex.WebAdmin();
				webAdmin1.CookieContainer = new CookieContainer();
				webAdmin1.Url = infrastructure.ShopInfo.getWebServiceUrl("webadmin.asmx");
				webAdmin1.Login(infrastructure.ShopInfo.ExchangeUser, infrastructure.ShopInfo.ExchangePassword);

				global::BalikobotSetting.cz.fennomex.CarrierServiceType[] carrierServices = webAdmin1.PARCEL_GetServiceTypesForCarrier("BALIKOBOT", carrier.Code,
					carrier.ParcelService.Username, carrier.ParcelService.ApiKey);
				CarrierServiceList result = new CarrierServiceList();
				foreach (global::BalikobotSetting.cz.fennomex.CarrierServiceType serv in carrierServices)
				{
					CarrierService s = new CarrierService();
					s.Code = serv.Code;
					s.Name = serv.Name;
					result.Add(s);
				}
				return result;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
