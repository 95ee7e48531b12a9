using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Rozbalovaci seznam pisem nainstalovanych v systemu: prvni polozka je NothingString (zadne pismo), dalsi jsou
	/// jmena rodin pisem (polozky typu string), kazde vykreslene svym pismem.
	/// </summary>
	public class FontComboBox : ComboBox
	{
		private string _NothingString = string.Empty;

		public FontComboBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// Text prvni polozky, ktera znamena, ze neni vybrane zadne pismo.
		/// </summary>
		public string NothingString
		{
			get { return _NothingString; }
			set
			{
				_NothingString = value ?? string.Empty;
				if (Items.Count > 0 && IsNothingItem(0))
					Items[0] = _NothingString;
			}
		}

		private int _NothingIndex = -1;

		private bool IsNothingItem(int index)
		{
			return index == _NothingIndex;
		}

		/// <summary>
		/// Naplni seznam: NothingString a jmena vsech nainstalovanych rodin pisem v abecednim poradi; vybrana
		/// polozka zustane vybrana, je-li v novem seznamu.
		/// </summary>
		public void InsertFontList()
		{
			object selected = SelectedItem;
			BeginUpdate();
			try
			{
				Items.Clear();
				Items.Add(_NothingString);
				_NothingIndex = 0;
				using (InstalledFontCollection fonts = new InstalledFontCollection())
					foreach (FontFamily family in fonts.Families)
						Items.Add(family.Name);
				if (selected != null && Items.Contains(selected))
					SelectedItem = selected;
			}
			finally
			{
				EndUpdate();
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0 && e.Index < Items.Count)
			{
				string text = Convert.ToString(Items[e.Index]);
				Font font = Font;
				bool own = false;
				if (!IsNothingItem(e.Index) && (e.State & DrawItemState.ComboBoxEdit) == 0)
				{
					try
					{
						font = new Font(text, Font.Size);
						own = true;
					}
					catch (ArgumentException)
					{
						font = Font;
					}
				}
				try
				{
					Color color = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor;
					TextRenderer.DrawText(e.Graphics, text, font, e.Bounds, color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
				}
				finally
				{
					if (own) font.Dispose();
				}
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}
	}
}
