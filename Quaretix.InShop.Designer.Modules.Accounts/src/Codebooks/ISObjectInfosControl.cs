using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Codebooks
{
	/// <summary>
	/// Datove tabulky objektu, jen pro cteni: udaje objektu samotneho (AllInfos) a jeho udaje k vyrobkum
	/// (InfosToProduct).
	/// </summary>
	public class ISObjectInfosControl : UserControl
	{
		private readonly ListView lvInfos = new ListView();
		private ISObjectBase owner;

		public ISObjectInfosControl()
		{
			lvInfos.Dock = DockStyle.Fill;
			lvInfos.View = View.Details;
			lvInfos.FullRowSelect = true;
			lvInfos.Columns.Add("Údaj", 150);
			lvInfos.Columns.Add("Hodnota", 200);
			lvInfos.Columns.Add("Výrobek", 200);
			Controls.Add(lvInfos);
		}

		/// <summary>
		/// Objekt, jehoz udaje se zobrazi; nastaveni je nacte.
		/// </summary>
		public ISObjectBase Owner
		{
			get { return owner; }
			set
			{
				owner = value;
				lvInfos.BeginUpdate();
				try
				{
					lvInfos.Items.Clear();
					if (owner == null)
						return;
					addInfos(owner.AllInfos);
					addInfos(owner.InfosToProduct);
				}
				finally
				{
					lvInfos.EndUpdate();
				}
			}
		}

		private void addInfos(ISObjectInfoCollection infos)
		{
			for (int i = 0; i < infos.Count; i++)
			{
				ISObjectInfo info = infos[i];
				lvInfos.Items.Add(new ListViewItem(new string[] { info.Name, info.Value, info.Product != null ? info.Product.TextID : string.Empty }));
			}
		}
	}
}
