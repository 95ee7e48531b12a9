using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.TempProductReservations
{
	/// <summary>
	/// Docasne rezervace vyrobku v kosiku (BusinessCore.TempProductReservationsSettings): zapnuti a
	/// pravidla v poradi od nejuzsiho; plati prvni zapnute pravidlo, ktere se na ucet a vyrobek vztahuje.
	/// Ulozene jako XML v SVR_Garbage (klic TempProductReservations.Settings).
	/// </summary>
	public class TempProductReservationsSettings : List<TempProductReservationsSetting>
	{
		public const string SVRGARBAGE_KEY = "TempProductReservations.Settings";

		public bool Enabled { get; set; }

		/// <summary>
		/// Pravidlo pro ucet a vyrobek, bez vyhovujiciho pravidla nebo s vypnutymi rezervacemi null.
		/// </summary>
		public TempProductReservationsSetting GetSetting(Account account, SelectedProduct product)
		{
			if (!Enabled)
				return null;
			foreach (TempProductReservationsSetting setting in this)
				if (setting.Enabled && setting.AppliesTo(account) && setting.AppliesToProduct(product != null ? product.Product : null))
					return setting;
			return null;
		}

		/// <summary>
		/// Pravidlo pro tytez zakazniky a vyrobky jako setting (jine nez setting samo), jinak null.
		/// </summary>
		public TempProductReservationsSetting FindForCustomersAndProducts(TempProductReservationsSetting setting)
		{
			foreach (TempProductReservationsSetting item in this)
				if (item != setting && item.HasSameScopeAs(setting))
					return item;
			return null;
		}

		/// <summary>
		/// Pozice, kam pravidlo patri v poradi od nejuzsiho: pred prvni pravidlo (jine nez ono samo), ktere
		/// vymezuje zakazniky, pri stejnem vymezeni zakazniku vyrobky, sire, a pred vestavene pravidlo; jinak
		/// na konec (Count). Pozice se pocita vcetne pravidla samotneho, je-li uz v seznamu.
		/// </summary>
		public int FindIndexForNewSetting(TempProductReservationsSetting setting)
		{
			for (int i = 0; i < Count; i++)
			{
				TempProductReservationsSetting item = this[i];
				if (item == setting)
					continue;
				if (item.BuiltIn && !setting.BuiltIn)
					return i;
				if (setting.IsMoreSpecificForCustomersThan(item))
					return i;
				if (!item.IsMoreSpecificForCustomersThan(setting) && setting.IsMoreSpecificForProductsThan(item))
					return i;
			}
			return Count;
		}

		public static TempProductReservationsSettings Load(BusinessCore core)
		{
			TempProductReservationsSettings result = new TempProductReservationsSettings();
			string xml = core.readSVRGarbage(SVRGARBAGE_KEY);
			if (string.IsNullOrEmpty(xml))
				return result;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			result.Enabled = XmlConvert.ToBoolean(doc.DocumentElement.GetAttribute("enabled"));
			foreach (XmlElement node in doc.DocumentElement.SelectNodes("setting"))
			{
				TempProductReservationsSetting setting = new TempProductReservationsSetting();
				setting.Enabled = XmlConvert.ToBoolean(node.GetAttribute("enabled"));
				if (node.HasAttribute("builtIn"))
					setting.BuiltIn = XmlConvert.ToBoolean(node.GetAttribute("builtIn"));
				foreach (XmlElement product in node.SelectNodes("product"))
				{
					ProductCondition condition = ProductCondition.Read(product);
					if (condition != null)
						setting.ForProducts.Add(condition);
				}
				if (node.HasAttribute("customerType"))
					setting.ForCustomersOnly = (EnumAccountType)Enum.Parse(typeof(EnumAccountType), node.GetAttribute("customerType"));
				foreach (XmlElement group in node.SelectNodes("accountGroup"))
					setting.ForAccountGroupsOnly.Add(new AccountGroup(core, XmlConvert.ToInt32(group.GetAttribute("id"))));
				setting.IntervalType = (EnumTimeInterval)Enum.Parse(typeof(EnumTimeInterval), node.GetAttribute("intervalType"));
				setting.IntervalsCount = XmlConvert.ToInt32(node.GetAttribute("intervals"));
				setting.RemoveFromCartOnExpire = XmlConvert.ToBoolean(node.GetAttribute("removeFromCart"));
				result.Add(setting);
			}
			return result;
		}

		public void Save(BusinessCore core)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("reservations");
			doc.AppendChild(root);
			root.SetAttribute("enabled", XmlConvert.ToString(Enabled));
			foreach (TempProductReservationsSetting setting in this)
			{
				XmlElement node = doc.CreateElement("setting");
				root.AppendChild(node);
				node.SetAttribute("enabled", XmlConvert.ToString(setting.Enabled));
				if (setting.BuiltIn)
					node.SetAttribute("builtIn", XmlConvert.ToString(setting.BuiltIn));
				if (setting.ForProducts != null)
					foreach (ProductCondition condition in setting.ForProducts)
						node.AppendChild(condition.Write(doc));
				if (setting.ForCustomersOnly.HasValue)
					node.SetAttribute("customerType", setting.ForCustomersOnly.Value.ToString());
				if (setting.ForAccountGroupsOnly != null)
					foreach (AccountGroup group in setting.ForAccountGroupsOnly)
					{
						XmlElement groupNode = doc.CreateElement("accountGroup");
						groupNode.SetAttribute("id", XmlConvert.ToString(group.IDAccountGroup));
						node.AppendChild(groupNode);
					}
				node.SetAttribute("intervalType", setting.IntervalType.ToString());
				node.SetAttribute("intervals", XmlConvert.ToString(setting.IntervalsCount));
				node.SetAttribute("removeFromCart", XmlConvert.ToString(setting.RemoveFromCartOnExpire));
			}
			core.writeSVRGarbage(SVRGARBAGE_KEY, doc.OuterXml);
		}
	}
}
