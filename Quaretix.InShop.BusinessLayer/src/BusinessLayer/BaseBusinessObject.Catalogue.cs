using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Stav objektu pro editory, znovunacteni z databaze, asynchronni ulozeni a nastaveni vlastnosti
	/// podle jmena (katalog: urovne, vyrobky, odkazy).
	/// </summary>
	public abstract partial class BaseBusinessObject
	{
		private bool _RemovingFromCacheDisabled = false;

		/// <summary>
		/// Ulozeni objektu nezneplatni data kolekci jeho typu v cache (hromadne upravy, po kterych
		/// se cache zneplatni jednou, viz BasicCollection.DisableRemovingFromCache).
		/// </summary>
		public void DisableRemovingFromCache(bool Disable)
		{
			_RemovingFromCacheDisabled = Disable;
		}

		/// <summary>
		/// Objekt byl od nacteni nebo ulozeni zmenen.
		/// </summary>
		protected bool IsChanged
		{
			get { return _IsChanged; }
		}

		/// <summary>
		/// Nacte atributy znovu z databaze (neulozene zmeny se zahodi); novy objekt se nemeni.
		/// </summary>
		public virtual void Refresh()
		{
			if (!_IsNew)
				Load(PrimaryKey);
		}

		/// <summary>
		/// Zkopiruje hodnoty mapovanych sloupcu do objektu stejneho typu: krome primarniho klice,
		/// identity, klice ISObjectu a vlastnosti jmenovanych v Excluded (bez ohledu na velikost
		/// pismen).
		/// </summary>
		protected void CopyAttributesTo(BaseBusinessObject Target, IEnumerable<string> Excluded)
		{
			HashSet<string> excluded = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "IDISObject" };
			if (Excluded != null)
				excluded.UnionWith(Excluded);
			CheckAttributes();
			Target.CheckAttributes();
			foreach (MappedColumn col in ObjectConfig.MappedColumns)
			{
				if (col.IsPrimaryKey || col.IsIdentity || excluded.Contains(col.Property))
					continue;
				FieldInfo fi = GetField(col);
				object value = fi.GetValue(Attributes);
				if (!Equals(fi.GetValue(Target.Attributes), value))
				{
					fi.SetValue(Target.Attributes, value);
					Target._IsChanged = true;
				}
			}
		}

		public Task SaveAsync()
		{
			return Task.Run(() => Save());
		}

		public Task SaveAsync(bool CheckVersion)
		{
			return Task.Run(() => Save(CheckVersion));
		}

		/// <summary>
		/// Nastavi verejnou vlastnost podle jmena (bez ohledu na velikost pismen); hodnota se prevede
		/// na typ vlastnosti. Neznama vlastnost vyvola MissingMemberException.
		/// </summary>
		public virtual void SetValue(string Name, object Value)
		{
			PropertyInfo pi = GetType().GetProperty(Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (pi == null || !pi.CanWrite)
				throw new MissingMemberException(GetType().FullName, Name);
			Type type = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
			object value = Value;
			if (value != null && !type.IsInstanceOfType(value))
			{
				if (type.IsEnum)
					value = Enum.ToObject(type, Convert.ToInt32(value, CultureInfo.InvariantCulture));
				else
					value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			pi.SetValue(this, value, null);
		}
	}
}
