/*
 * Builds the column list of a SQL SELECT from a BusinessObjectConfig's mapped columns. Each column
 * can be qualified with an optional table alias and renamed with an optional prefix. Columns
 * marked PERSONALDATA also get a decrypted companion field, and if any appear, the row's
 * bitEncrypted flag is selected once at the end. The alias and prefix come from properties or from
 * an XML node loaded in the constructor. PatchingSelectedTable adds two more settable strings on
 * top.
 */
using System;
using System.Text;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class SelectedTable
    {
        private string _ObjectType;
        private string _Prefix;
        /// <summary>
        /// Empty by default, so columns stay unqualified until an alias is set; null is treated the
        /// same way.
        /// </summary>
        private string _TableAlias = string.Empty;

        public SelectedTable()
        {
        }
        public string ObjectType
        {
            get { return _ObjectType; }
            set { _ObjectType = value; }
        }
        public string GenerateFields(BusinessObjectConfig boCfg)
        {
            return GenerateFields(boCfg, false);
        }
        /// <summary>
        /// Columns are joined with a comma and newline, in MappedColumns order. Optional columns
        /// are always left out; with onlyShortData set, columns whose Required is false are left
        /// out too. An empty result means no column qualified.
        /// </summary>
        public string GenerateFields(BusinessObjectConfig boCfg, bool onlyShortData)
        {
            // Reserves about 70 characters per column as a size guess; the builder grows past it
            // when needed.
            StringBuilder exp = new StringBuilder(boCfg.MappedColumns.Count * 70);
            bool hasProtectedData = false;
            foreach (MappedColumn col in boCfg.MappedColumns)
            {
                if (col.IsOptional)
                {
                    continue;
                }

                if(onlyShortData && !col.Required)
                {
                    continue;
                }

                if (exp.Length > 0)
                    exp.Append(",\n");
                if (TableAlias != null && TableAlias != string.Empty)
                {
                    exp.Append("[");
                    exp.Append(TableAlias);
                    exp.Append("].");
                }
                exp.Append("[");
                exp.Append(col.Name);
                exp.Append("] as ");
                if (Prefix != null && Prefix != string.Empty)
                {
                    exp.Append(Prefix);
                    exp.Append("_");
                }
                exp.Append(col.Name);

                // Example: alias t, prefix p and column Email give [t].[Email] as p_Email, then
                // Convert(nvarchar(4000), DecryptByKey([t].[Email_Enc])) as p_Email_Decrypted. The
                // encrypted value is read from the column named with an _Enc suffix.
                if (col.Protection == EnumDataProtection.PERSONALDATA)
                {
                    hasProtectedData = true;

                    exp.Append(",\n");
                    exp.Append("Convert(nvarchar(4000), DecryptByKey(");

                    if (TableAlias != null && TableAlias != string.Empty)
                    {
                        exp.Append("[");
                        exp.Append(TableAlias);
                        exp.Append("].");
                    }
                    exp.Append("[");
                    exp.Append(col.Name);
                    exp.Append("_Enc]");
                    exp.Append("))");

                    exp.Append(" as ");
                    if (Prefix != null && Prefix != string.Empty)
                        exp.Append(Prefix + "_");
                    exp.Append(col.Name + "_Decrypted");
                }
            }

            // Added once after all columns. With prefix p it becomes p_bitEncrypted; with no
            // prefix it carries no alias and keeps the name bitEncrypted.
            if (hasProtectedData)
            {
                exp.Append(",\n");
                if (TableAlias != null && TableAlias != string.Empty)
                    exp.Append("[" + TableAlias + "].");
                exp.Append("[bitEncrypted]");

                if (Prefix != null && Prefix != string.Empty)
                {
                    exp.Append(" as " + Prefix + "_");
                    exp.Append("bitEncrypted");
                }
            }
            return exp.ToString();
        }
        /// <summary>
        /// Any exception from LoadFromNode is caught and dropped, so the object keeps whatever was
        /// set before the failure plus the remaining defaults.
        /// </summary>
        public SelectedTable(XmlNode node)
        {
            try
            {
                BusinessLayerConfig.LoadFromNode(this, node);
            }
            catch (Exception)
            {
            }
        }
        public string Prefix
        {
            get { return _Prefix; }
            set { _Prefix = value; }
        }

        public string TableAlias
        {
            get { return _TableAlias; }
            set { _TableAlias = value; }
        }
    }

    public class PatchingSelectedTable : SelectedTable
    {
        public PatchingSelectedTable()
        {
        }
        public PatchingSelectedTable(XmlNode node) : base(node)
        {
        }

        public string PatchProperty { get; set; }
        public string PatchPropertyType { get; set; }
    }
}
