using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region DeliveryMethodsCodebook

	/// <summary>
	/// Ciselnik zpusobu dopravy obchodu (kolekce DeliveryMethods). Seznam pro vyber (CodebookHelper.ShowCodebookForSelection);
	/// pridavani, uprava a mazani v nem nejsou.
	/// </summary>
	public class DeliveryMethodsCodebook : BaseCodebook {

		public DeliveryMethodsCodebook() {
			DataGrid.VisibleColumns = "Name".Split(';');
			DataGrid.ColumnHeaders = "Název".Split(';');
			HeaderText = "Způsoby dopravy";
		}

		public override void PrepareGUI() {
			base.PrepareGUI();
			HeaderText = getText("HeaderText", "Způsoby dopravy");
		}

		public override void PrepareData() {
			DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetDeliveryMethods(false));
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
			get { return Infrastructure != null ? getText("ModalWindowCaption", "Výběr způsobu dopravy") : string.Empty; }
		}
	}

	#endregion
}
