using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Codebooks {

	#region ProductsCodebookForSelection

	/// <summary>
	/// Vyber vyrobku, pri kterem lze prejit do jine urovne katalogu (tlacitko Kategorie, vyber urovne z
	/// modulu kategorii); SourceLevel po vyberu je uroven, ze ktere se vybiralo.
	/// </summary>
	public class ProductsCodebookForSelection : ProductsCodebook {

		private readonly ToolStripButton btnSelectLevel = new ToolStripButton();

		public ProductsCodebookForSelection() {
			btnSelectLevel.Name = "btnSelectLevel";
			btnSelectLevel.Text = "Kategorie…";
			btnSelectLevel.Click += btnSelectLevel_Click;
			UserToolStrip.Items.Add(btnSelectLevel);
			UserToolStrip.Visible = true;
		}

		public override void PrepareGUI() {
			base.PrepareGUI();
			btnSelectLevel.Text = getText("btnSelectLevel", btnSelectLevel.Text);
			btnSelectLevel.Enabled = CategorySelectorHelper.GetSelector() != null;
		}

		private void btnSelectLevel_Click(object sender, EventArgs e) {
			Level level = CategorySelectorHelper.ShowDialog(ParentForm, SourceLevel, null);
			if (level == null)
				return;
			SourceLevel = level;
			HeaderSubtitle = level.Type != Level.TYPE_ROOT ? level.Name : string.Empty;
			PrepareData();
		}
	}

	#endregion
}
