using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region SelectionCodebook

	/// <summary>
	/// Ciselnik jen pro vyber (CodebookHelper.ShowCodebookForSelection): sloupce a nadpisy dane potomkem, data z jeho
	/// kolekce; pridavani, uprava a mazani v nem nejsou.
	/// </summary>
	public abstract class SelectionCodebook : BaseCodebook {

		private readonly string _HeaderText;
		private readonly string _Caption;

		protected SelectionCodebook(string columns, string headers, string headerText, string caption) {
			DataGrid.VisibleColumns = columns.Split(';');
			DataGrid.ColumnHeaders = headers.Split(';');
			HeaderText = _HeaderText = headerText;
			_Caption = caption;
		}

		/// <summary>Zaznamy k vyberu.</summary>
		protected abstract BasicCollection CreateCollection();

		public override void PrepareGUI() {
			base.PrepareGUI();
			HeaderText = getText("HeaderText", _HeaderText);
		}

		public override void PrepareData() {
			DataCollection = new SortedCollection(CreateCollection());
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
			get { return Infrastructure != null ? getText("ModalWindowCaption", _Caption) : string.Empty; }
		}
	}

	#endregion
}
