/*
 * Offers product properties for picking only: PrepareData loads the Properties collection from the
 * business core, optionally narrows it to the types in PropertyTypes, and binds it sorted to the
 * grid. PrepareGUI swaps the header and column titles set in the constructor for localized texts,
 * with the constructor values as defaults. All three Support methods return false, so the list
 * cannot be changed from here.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region PropertiesCodebook

	/// <summary>
	/// Seznam vlastnosti (parametru) vyrobku pro vyber (kolekce Properties v aktivnim jazyce): nazev a
	/// popis; s parametrem "PropertyTypes" jen vlastnosti danych typu. Vlastnosti se tu neupravuji, jen vybiraji.
	/// </summary>
	public class PropertiesCodebook : BaseCodebook {

		public PropertiesCodebook() {
			DataGrid.VisibleColumns = "Name;Description".Split(';');
			DataGrid.ColumnHeaders = "Název;Popis".Split(';');
			HeaderText = "Vlastnosti";
		}

		/// <summary>
		/// Typy nabizenych vlastnosti; null = vsechny.
		/// </summary>
		public EnumPropertyType[] PropertyTypes { get; set; }

		public override void PrepareGUI() {
			base.PrepareGUI();
			HeaderText = getText("HeaderText", "Vlastnosti");
			DataGrid.ColumnHeaders = new string[] { getText("Grid.colName", "Název"), getText("Grid.colDescription", "Popis") };
		}

		public override void PrepareData() {
			PropertyCollection properties = Infrastructure.BusinessCore.GetProperties(true);
			if (PropertyTypes != null) {
				// Each requested type adds its own PropertyType equality test to a single OR group
				// under the query's filter root; for example, two types give "PropertyType = first
				// OR PropertyType = second".
				FilterBindOperator types = properties.DynamicSql.FilterRoot.AddFilterOperator(EnumBindOperator.OR);
				foreach (EnumPropertyType type in PropertyTypes) {
					WhereFilterValue filter = types.AddFilterValue(Infrastructure.BusinessCore.Config.GetConstraint("PropertyType"));
					filter.CompareOperator = EnumCompareOperator.ISEQUAL;
					filter.Value = (int)type;
				}
			}
			// The filter goes into the collection's query before the collection is wrapped for
			// sorting and bound to the grid.
			DataCollection = new SortedCollection(properties);
		}

		public override bool SupportAdd() {
			return false;
		}

		public override bool SupportEdit() {
			return false;
		}

		public override bool SupportDelete() {
			return false;
		}

		public override string ModalWindowCaption {
			get { return Infrastructure != null ? getText("ModalWindowCaption", "Výběr vlastnosti") : string.Empty; }
		}
	}

	#endregion
}
