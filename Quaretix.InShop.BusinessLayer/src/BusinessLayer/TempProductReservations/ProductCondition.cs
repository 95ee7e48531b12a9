using System;
using System.Globalization;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.TempProductReservations
{
	/// <summary>
	/// Podminka na vyrobek pravidla docasne rezervace (TempProductReservationsSetting.ForProducts): pravidlo
	/// plati jen pro vyrobky, ktere splnuji vsechny jeho podminky. Podminky se ukladaji s pravidlem jako
	/// element product s druhem podminky (type) a jejimi hodnotami.
	/// </summary>
	public abstract class ProductCondition
	{
		/// <summary>
		/// Druh podminky v ulozenem nastaveni.
		/// </summary>
		protected abstract string TypeName { get; }

		/// <summary>
		/// Vyrobek podminku splnuje.
		/// </summary>
		public abstract bool IsValidFor(Product product);

		/// <summary>
		/// Kopie podminky (pravidla se kopiruji do editoru a zpet).
		/// </summary>
		public virtual ProductCondition Clone()
		{
			return (ProductCondition)MemberwiseClone();
		}

		/// <summary>
		/// Tataz podminka se stejnymi hodnotami.
		/// </summary>
		public bool IsSameAs(ProductCondition other)
		{
			return other != null && other.GetType() == GetType() && other.GetValuesText() == GetValuesText();
		}

		/// <summary>
		/// Hodnoty podminky jako text (pro porovnani dvou podminek).
		/// </summary>
		protected abstract string GetValuesText();

		protected abstract void WriteValues(XmlElement element);

		protected abstract void ReadValues(XmlElement element);

		internal XmlElement Write(XmlDocument doc)
		{
			XmlElement element = doc.CreateElement("product");
			element.SetAttribute("type", TypeName);
			WriteValues(element);
			return element;
		}

		/// <summary>
		/// Podminka z ulozeneho elementu; neznamy druh null.
		/// </summary>
		internal static ProductCondition Read(XmlElement element)
		{
			ProductCondition condition;
			switch (element.GetAttribute("type"))
			{
				case ProductSignCondition.TYPE:
					condition = new ProductSignCondition(string.Empty);
					break;
				case ActionDiscountProductCondition.TYPE:
					condition = new ActionDiscountProductCondition(null, false, null);
					break;
				case AmountInStoreProductCondition.TYPE:
					condition = new AmountInStoreProductCondition(-1);
					break;
				case ManufacturerProductCondition.TYPE:
					condition = new ManufacturerProductCondition(new System.Collections.Generic.List<Manufacturer>());
					break;
				default:
					return null;
			}
			condition.ReadValues(element);
			return condition;
		}

		protected static string ToText(double? value)
		{
			return value.HasValue ? value.Value.ToString("R", CultureInfo.InvariantCulture) : string.Empty;
		}

		protected static double? ToDouble(string text)
		{
			return string.IsNullOrEmpty(text) ? (double?)null : double.Parse(text, CultureInfo.InvariantCulture);
		}
	}
}
