/*
 * Matches products whose manufacturer is in a stored list of UniqueID strings, taken from
 * Manufacturer objects at construction. IsValidFor compares ignoring case, GetValuesText builds a
 * sorted lowercase key, and WriteValues and ReadValues move the list to and from manufacturer
 * child elements.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.TempProductReservations
{
	/// <summary>
	/// Vyrobek nektereho z vyrobcu; vyrobci se drzi podle UniqueID.
	/// </summary>
	public class ManufacturerProductCondition : ProductCondition
	{
		internal const string TYPE = "manufacturer";

		public ManufacturerProductCondition(List<Manufacturer> manufacturers)
		{
			Manufacturers = manufacturers.ConvertAll(item => item.UniqueID);
		}

		/// <summary>
		/// UniqueID vyrobcu.
		/// </summary>
		public List<string> Manufacturers { get; set; }

		protected override string TypeName { get { return TYPE; } }

		public override bool IsValidFor(Product product)
		{
			if (product == null || product.Manufacturer == null)
				return false;
			string uid = product.Manufacturer.UniqueID;
			return Manufacturers.Exists(item => string.Compare(item, uid, true) == 0);
		}

		public override ProductCondition Clone()
		{
			ManufacturerProductCondition copy = (ManufacturerProductCondition)base.Clone();
			// The list is replaced with a new one, so editing the copy's list leaves this
			// condition's list unchanged.
			copy.Manufacturers = new List<string>(Manufacturers);
			return copy;
		}

		protected override string GetValuesText()
		{
			List<string> sorted = new List<string>(Manufacturers);
			sorted.Sort(StringComparer.OrdinalIgnoreCase);
			// Sorting and lowercasing make the text independent of order and case: ["B2","a1"]
			// gives "a1;b2".
			return string.Join(";", sorted.ToArray()).ToLowerInvariant();
		}

		protected override void WriteValues(XmlElement element)
		{
			foreach (string uid in Manufacturers)
			{
				XmlElement manufacturer = element.OwnerDocument.CreateElement("manufacturer");
				manufacturer.SetAttribute("uid", uid);
				element.AppendChild(manufacturer);
			}
		}

		protected override void ReadValues(XmlElement element)
		{
			Manufacturers = new List<string>();
			// The list is rebuilt from scratch; a manufacturer element with no uid attribute adds
			// an empty string.
			foreach (XmlElement manufacturer in element.SelectNodes("manufacturer"))
				Manufacturers.Add(manufacturer.GetAttribute("uid"));
		}
	}
}
