using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
    /// <summary>
    /// Mapovani ciselniku obchodu na ciselniky ucetniho programu v tabulkach nastaveni konektoru: radek za kazdou
    /// polozku obchodu (ID obchodu v Tag, jeji nazev) s kodem ucetniho programu, ktery se vybere z kontextove nabidky
    /// hodnot nactenych z ucetniho programu nebo vepise; z tabulky se mapovani cte zpet (ID obchodu -&gt; kod).
    /// </summary>
    public static class UIMappingHelper
    {
        /// <summary>
        /// Oddelovac kodu ucetniho programu a pripony (mena ceniku: "Prodejni|CZK").
        /// </summary>
        public const string SUFFIX_MAPPING_SEPARATOR = "|";

        private const string ColumnInShop = "colInShop";
        private const string ColumnExternal = "colExternal";

        /// <summary>
        /// Text polozky obchodu v tabulce mapovani.
        /// </summary>
        public delegate string GetString(object item);

        /// <summary>
        /// Polozka vyberu (combo box, kontextova nabidka): hodnota a jeji zobrazeny text.
        /// </summary>
        public class ItemObject
        {
            public ItemObject(object item)
                : this(item, item != null ? item.ToString() : string.Empty)
            {
            }

            public ItemObject(object item, string text)
            {
                Item = item;
                Text = text;
            }

            public object Item { get; set; }

            public string Text { get; set; }

            public override string ToString()
            {
                return Text;
            }

            public override bool Equals(object obj)
            {
                ItemObject other = obj as ItemObject;
                return other != null && Equals(Item, other.Item);
            }

            public override int GetHashCode()
            {
                return Item != null ? Item.GetHashCode() : 0;
            }
        }

        private static void PrepareColumns(DataGridView dgv)
        {
            if (dgv.Columns[ColumnInShop] != null)
                return;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.Columns.Add(ColumnInShop, "InShop");
            dgv.Columns.Add(ColumnExternal, "ES");
            dgv.Columns[ColumnInShop].ReadOnly = true;
            dgv.Columns[ColumnInShop].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgv.Columns[ColumnExternal].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        /// <summary>
        /// Naplni tabulku polozkami kolekce obchodu s kody z mapovani (podle primarniho klice polozky); kod, ktery mezi
        /// platnymi hodnotami ucetniho programu neni (jsou-li zname), se zobrazi prazdny.
        /// </summary>
        public static void BuildDataGridViewRow(DataGridView dgv, BasicCollection collection, List<Mapping> mapping, List<DatabaseRow> validValues, GetString getString)
        {
            PrepareColumns(dgv);
            dgv.Rows.Clear();
            if (collection == null)
                return;
            foreach (BaseBusinessObject item in collection)
            {
                string inShopCode = item.PrimaryKey.ToString();
                string external = null;
                if (mapping != null)
                {
                    Mapping found = mapping.Find(m => m.InShopCode == inShopCode);
                    if (found != null)
                        external = found.ExternalCode;
                }
                if (external != null && validValues != null && !validValues.Exists(v => v.Code == external || v.ID == external))
                    external = null;
                int index = dgv.Rows.Add(getString(item), external);
                dgv.Rows[index].Tag = inShopCode;
            }
        }

        /// <summary>
        /// BuildDataGridViewRow; chybu ohlasi zpravou s danym textem a titulkem.
        /// </summary>
        public static bool TryBuildDataGridViewRow(DataGridView dgv, BasicCollection collection, List<Mapping> mapping, List<DatabaseRow> validValues, GetString getString, string message, string caption)
        {
            try
            {
                BuildDataGridViewRow(dgv, collection, mapping, validValues, getString);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(message + Environment.NewLine + ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Mapovani z tabulky: radky s vyplnenym kodem ucetniho programu.
        /// </summary>
        public static List<Mapping> GetMappingValues(DataGridView dgv)
        {
            List<Mapping> mapping = new List<Mapping>();
            if (dgv.Columns[ColumnExternal] == null)
                return mapping;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                object external = row.Cells[ColumnExternal].Value;
                if (row.Tag != null && external != null && external.ToString().Length > 0)
                    mapping.Add(new Mapping(row.Tag.ToString(), external.ToString()));
            }
            return mapping;
        }

        /// <summary>
        /// Kontextova nabidka tabulky s hodnotami ucetniho programu; vybrana hodnota se zapise do radku pod mysi.
        /// </summary>
        public static void CreateContextMenu(DataGridView dgv, List<DatabaseRow> values)
        {
            CreateContextMenu(dgv, values, null, false);
        }

        /// <param name="addText">text polozky pro vepsani vlastniho kodu (null: bez ni)</param>
        /// <param name="clear">nabidku vytvorit znovu (jinak se hodnoty pridaji k existujici)</param>
        public static void CreateContextMenu(DataGridView dgv, List<DatabaseRow> values, string addText, bool clear)
        {
            PrepareColumns(dgv);
            if (dgv.ContextMenuStrip == null || clear)
            {
                dgv.ContextMenuStrip = new ContextMenuStrip();
                dgv.CellMouseDown += (sender, e) =>
                {
                    if (e.RowIndex >= 0 && e.Button == MouseButtons.Right)
                        dgv.CurrentCell = dgv.Rows[e.RowIndex].Cells[ColumnExternal];
                };
            }
            if (!string.IsNullOrEmpty(addText))
            {
                ToolStripMenuItem add = new ToolStripMenuItem(addText);
                add.Click += (sender, e) =>
                {
                    if (dgv.CurrentRow != null)
                    {
                        dgv.CurrentCell = dgv.CurrentRow.Cells[ColumnExternal];
                        dgv.BeginEdit(true);
                    }
                };
                dgv.ContextMenuStrip.Items.Add(add);
            }
            AddToContextMenu(dgv, values);
        }

        /// <param name="suffixes">pripony kodu (meny ceniku), kterymi se nabidka doplni (AddToContextMenu)</param>
        public static void CreateContextMenu(DataGridView dgv, List<DatabaseRow> values, string addText, bool clear, List<string> suffixes)
        {
            CreateContextMenu(dgv, values, addText, clear);
        }

        public static void AddToContextMenu(DataGridView dgv, List<DatabaseRow> values)
        {
            if (values == null)
                return;
            if (dgv.ContextMenuStrip == null)
                dgv.ContextMenuStrip = new ContextMenuStrip();
            foreach (DatabaseRow value in values)
                dgv.ContextMenuStrip.Items.Add(CodeItem(dgv, value.ToString(), value.Code));
        }

        /// <summary>
        /// Hodnoty s priponou (kod, oddelovac, pripona), pro kazdou priponu v podnabidce pojmenovane podle ni (nebo
        /// podle caption, je-li zadan).
        /// </summary>
        public static void AddToContextMenu(DataGridView dgv, List<DatabaseRow> values, string caption, bool clear, List<string> suffixes)
        {
            if (values == null || suffixes == null)
                return;
            if (dgv.ContextMenuStrip == null || clear)
                dgv.ContextMenuStrip = new ContextMenuStrip();
            foreach (string suffix in suffixes)
            {
                ToolStripMenuItem submenu = new ToolStripMenuItem(string.IsNullOrEmpty(caption) ? suffix : caption + " " + suffix);
                foreach (DatabaseRow value in values)
                    submenu.DropDownItems.Add(CodeItem(dgv, value.ToString(), value.Code + SUFFIX_MAPPING_SEPARATOR + suffix));
                dgv.ContextMenuStrip.Items.Add(submenu);
            }
        }

        /// <summary>
        /// Polozka nabidky, ktera zapise kod do radku pod mysi.
        /// </summary>
        private static ToolStripMenuItem CodeItem(DataGridView dgv, string text, string code)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text) { Tag = code };
            item.Click += (sender, e) =>
            {
                if (dgv.CurrentRow != null)
                    dgv.CurrentRow.Cells[ColumnExternal].Value = (string)((ToolStripMenuItem)sender).Tag;
            };
            return item;
        }

        /// <summary>
        /// Kody mapovani bez pripony dostanou priponu (oddelovac a pripona); kody s priponou zustanou.
        /// </summary>
        public static List<Mapping> TryAddSuffixToExternalCode(List<Mapping> mapping, string separator, string suffix)
        {
            if (mapping == null || string.IsNullOrEmpty(suffix))
                return mapping;
            foreach (Mapping item in mapping)
                if (!string.IsNullOrEmpty(item.ExternalCode) && !item.ExternalCode.Contains(separator))
                    item.ExternalCode = item.ExternalCode + separator + suffix;
            return mapping;
        }
    }
}
