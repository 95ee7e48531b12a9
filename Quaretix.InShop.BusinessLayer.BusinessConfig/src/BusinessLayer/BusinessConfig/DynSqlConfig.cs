/*
 * Extends the read-query configuration with query body strings for the main, count, random, page
 * and min/max queries. It also holds three lists describing which where constraints, order-by
 * constraints and select fields a caller may use. The AddNew methods create an empty item, append
 * it to its list and return it, so the caller or loader can fill it. The list getters hand out the
 * live lists, so changes made through them affect this configuration.
 */
using System.Collections.Generic;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class DynSqlConfig : SqlReadQueryConfig
    {
        private string _QueryBody;
        private string _CountQueryBody;
        private string _RandomQueryBody;
        private string _PageQueryBody;
        private string _minMaxQueryBody;
        /// <summary>
        /// These lists have no setters, so items reach them only through the AddNew methods or by
        /// changing the returned lists.
        /// </summary>
        private List<AvailableWhereConstraint> _AvalaibleWhereConstraints = new List<AvailableWhereConstraint>();
        private List<AvalaibleOrderByConstraint> _AvalaibleOrderByConstraints = new List<AvalaibleOrderByConstraint>();
        private List<AvalaibleSelectField> _AvalaibleSelectFields = new List<AvalaibleSelectField>();


        public DynSqlConfig(BusinessLayerConfig Config)
            : base(Config)
        {
        }
        public DynSqlConfig(BusinessLayerConfig Config, XmlNode Node)
            : base(Config, Node)
        {
        }

        public string QueryBody
        {
            get { return _QueryBody; }
            set { _QueryBody = value; }
        }

        public string CountQueryBody
        {
            get { return _CountQueryBody; }
            set { _CountQueryBody = value; }
        }

        public string RandomQueryBody
        {
            get { return _RandomQueryBody; }
            set { _RandomQueryBody = value; }
        }

        public string MinMaxQueryBody
        {
            get { return _minMaxQueryBody; }
            set { _minMaxQueryBody = value; }
        }

        public string PageQueryBody
        {
            get { return _PageQueryBody; }
            set { _PageQueryBody = value; }
        }

        public AvailableWhereConstraint AddNewWhereConstraint()
        {
            // Returns the same instance that was stored, so fields set on it afterwards show up in
            // AvalaibleWhereConstraints.
            AvailableWhereConstraint Con = new AvailableWhereConstraint();
            _AvalaibleWhereConstraints.Add(Con);
            return Con;
        }

        public AvalaibleOrderByConstraint AddNewOrderByConstraint()
        {
            AvalaibleOrderByConstraint order = new AvalaibleOrderByConstraint();
            _AvalaibleOrderByConstraints.Add(order);
            return order;
        }

        public List<AvailableWhereConstraint> AvalaibleWhereConstraints
        {
            get { return this._AvalaibleWhereConstraints; }
        }

        public List<AvalaibleOrderByConstraint> AvalaibleOrderByConstraints
        {
            get { return this._AvalaibleOrderByConstraints; }
        }

        public List<AvalaibleSelectField> AvalaibleSelectFields
        {
            get { return this._AvalaibleSelectFields; }
        }

        public AvalaibleSelectField AddNewSelectField()
        {
            AvalaibleSelectField f = new AvalaibleSelectField();
            _AvalaibleSelectFields.Add(f);
            return f;
        }
    }
}
