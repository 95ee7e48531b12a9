/*
 * Holds the query constraint settings: SQL and full-text expressions, an encrypted expression
 * variant, a default-language table and condition, and a constraint string. They are filled from
 * an XML node through BusinessLayerConfig.LoadFromNode or set directly, and GetFullTextExpression
 * picks which expression text to use.
 */
using Quaretix.Utils;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class QueryConstraint
    {
        private string _SqlExpression;
        private string _FullTextExpression;
        private string _DefLangTable;
        private string _Constraint;

        public string FullTextExpression
        {
            get { return _FullTextExpression; }
            set { _FullTextExpression = value; }
        }

        public string SqlExpression
        {
            get { return _SqlExpression; }
            set { _SqlExpression = value; }
        }

        public string SqlExpressionEncrypted { get; set; }
        public bool EncryptedHasShortcut { get; set; }
        public string IsEncryptedExpression { get; set; }  

        /// <summary>
        /// Falls back to the plain SQL expression when no full-text form is configured.
        /// </summary>
        public string GetFullTextExpression()
        {
            // An empty string counts as missing too, so a blank full-text value also yields
            // SqlExpression, which may itself be null.
            if (string.IsNullOrEmpty(FullTextExpression))
            {
                return SqlExpression;
            }
            else
                return FullTextExpression;
        }

        public string DefLangTable
        {
            get { return _DefLangTable; }
            set { _DefLangTable = value; }
        }

        public string DefLangCondition { get; set; }

        /// <summary>
        /// Returns DefLangTable as stored, with no fallback, unlike GetFullTextExpression.
        /// </summary>
        public string GetDefLangTable()
        {
            return DefLangTable;
        }

        public string Constraint
        {
            get { return _Constraint; }
            set { _Constraint = value; }
        }

        public QueryConstraint()
        {
        }
        public QueryConstraint(XmlNode node)
        {
            // Any property that LoadFromNode does not set keeps its default of null or false.
            BusinessLayerConfig.LoadFromNode(this, node);
        }
    }
}
