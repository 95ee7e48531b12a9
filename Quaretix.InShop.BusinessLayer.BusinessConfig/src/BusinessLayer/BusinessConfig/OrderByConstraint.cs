/*
 * Holds order-by constraints. The available kind adds a Join string to a query constraint, and
 * OrderByConstraint adds a descending flag and renders its SQL expression for a stored procedure.
 */
using System.Text;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class AvalaibleOrderByConstraint : QueryConstraint
    {
        public AvalaibleOrderByConstraint()
        {
        }
        public AvalaibleOrderByConstraint(XmlNode node) : base(node)
        {
        }

        public string Join { get; set; }
    }

    public class OrderByConstraint : AvalaibleOrderByConstraint
    {
        private bool _IsDesc = false;
        private string _DynSqlDefinition;

        public bool IsDesc
        {
            get { return _IsDesc; }
            set { _IsDesc = value; }
        }

        public OrderByConstraint()
        {
        }
        public OrderByConstraint(XmlNode node) : base(node)
        {
        }
        public OrderByConstraint(AvalaibleOrderByConstraint availConstr)
        {
            // Copies the SQL expression and constraint from an available entry; only this
            // constructor sets _DynSqlDefinition.
            _DynSqlDefinition = availConstr.SqlExpression;
            this.Constraint = availConstr.Constraint;
        }
        /// <summary>
        /// Appends DESC when IsDesc is set, so p.Price becomes p.Price DESC. With no definition,
        /// Append(null) adds nothing, giving an empty string or just DESC.
        /// </summary>
        public string ToStoreProcSql()
        {
            StringBuilder exp = new StringBuilder();
            exp.Append(_DynSqlDefinition);
            if (_IsDesc)
                exp.Append(" DESC");
            return exp.ToString();
        }
    }
}
