using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// Turns a read query into a CREATE PROCEDURE script: WHERE comes from the bind operator tree,
    /// ORDER BY from the constraints, and parameters from the where constraints.
    /// </summary>
    public class StoreProcedureConfig : SqlReadQueryConfig
    {
        public const string TAG_PROC_CURRENTUSERID = "@intSessionAccountID";
        public const string TAG_PROC_PAGEINDEX = "@pageindex";
        public const string TAG_PROC_PAGESIZE = "@pagesize";
        public const string TAG_PROC_IDOWNER = "@intidowner";
        public const string TAG_PROC_IDCURRENTLANGUAGE = "@idlanguage";
        public const string TAG_PROC_IDDEFAULTLANGUAGE = "@iddefaultlanguage";
        public const string TAG_PROC_INOPERATOR = "@strInOperator";

        private string _SqlName;
        private string _SqlCountProcedureName;
        private string _SqlProcedureNameByPage;

        private bool _IsOwnerDepend = false;

        /// <summary>
        /// Order matters: GetOrderBySql writes the constraints in list order, so the earlier ones
        /// sort first.
        /// </summary>
        private List<OrderByConstraint> _OrderByConstraints = new List<OrderByConstraint>();
        private BindOperator _BindOperator = new BindOperator();
        private List<SelectField> _SelectFields = new List<SelectField>();

        public StoreProcedureConfig(BusinessLayerConfig Config) : base(Config)
        {
        }

        public StoreProcedureConfig(BusinessLayerConfig Config, XmlNode Node) : base(Config, Node)
        {
        }

        /// <summary>
        /// Urceni zda stored procedura je zavsiola na IdOwneru
        /// </summary>
        public bool IsOwnerDepend
        {
            get { return _IsOwnerDepend; }
            set { _IsOwnerDepend = value; }
        }

        /// <summary>
        /// Jmeno procedury, ktera se provadi
        /// </summary>
        public string SqlName
        {
            get { return _SqlName; }
            set { _SqlName = value; }
        }

        /// <summary>
        /// Jmeno procedury, ktera spocita pocet zaznamu odpovidajici poptravce
        /// </summary>
        public string SqlCountProcedureName
        {
            get { return _SqlCountProcedureName; }
            set { _SqlCountProcedureName = value; }
        }

        /// <summary>
        /// Jmeno procedry ktera provadi dotaz na jednotlive strany (ze poptravky by se dal ziskat pocet stran)
        /// </summary>
        public string SqlProcedureNameByPage
        {
            get { return _SqlProcedureNameByPage; }
            set { _SqlProcedureNameByPage = value; }
        }

        /// <summary>
        /// Vyraz tridici vystupniho SQL dotazu
        /// </summary>
        public List<OrderByConstraint> OrderByConstraints
        {
            get { return _OrderByConstraints; }
            set { _OrderByConstraints = value; }
        }

        public OrderByConstraint AddNewOrderByConstraint()
        {
            OrderByConstraint obc = new OrderByConstraint();
            _OrderByConstraints.Add(obc);
            return obc;
        }
        public OrderByConstraint AddNewOrderByConstraint(AvalaibleOrderByConstraint availConstraint)
        {
            OrderByConstraint obc = new OrderByConstraint(availConstraint);
            _OrderByConstraints.Add(obc);
            return obc;
        }

        /// <summary>
        /// Position follows List.Insert: 0 puts the constraint first, Count appends, and anything
        /// outside that range throws.
        /// </summary>
        public OrderByConstraint InsertNewOrderByConstraint(AvalaibleOrderByConstraint availConstraint, int Position)
        {
            OrderByConstraint obc = new OrderByConstraint(availConstraint);
            _OrderByConstraints.Insert(Position, obc);
            return obc;
        }

        public BindOperator BindOperator
        {
            get { return _BindOperator; }
            set { _BindOperator = value; }
        }

        /// <summary>
        /// This replaces the single root operator rather than adding one, so conditions under the
        /// old root are gone from this configuration.
        /// </summary>
        public BindOperator AddNewBindOperator()
        {
            BindOperator bindOp = new BindOperator();
            _BindOperator = bindOp;
            return bindOp;
        }

        /// <summary>
        /// Vytvoreni SQL skriptu, ktery vytori SQL stored procedurou z SqlReadQueireConfig
        /// </summary>
        /// <param name="ProcedureBody">A Dynamicky query from SqlReadQueryConfigu Pod se SimpleAPI stara o pozadavky na stanokvani poradi, pocatek count</param>
        /// <param name="ProcedureName"></param>
        /// <returns></returns>
        public string CreateStoreProcedure(string ProcedureBody, string ProcedureName, bool IsPageListing)
        {
            StringBuilder StrBld = new StringBuilder(ProcedureBody);
            string BindSql = _BindOperator.ToStoreProcSql();
            // {ANDWHERE} is replaced before {WHERE}, and the two tags never overlap as text, so
            // the order does not change the result. Both get the same bind SQL, and the keyword is
            // written even when that SQL is empty.
            StrBld.Replace(TAG_ANDWHERE, "\nAND " + BindSql);
            StrBld.Replace(TAG_WHERE, "\nWHERE " + BindSql);
            StrBld.Replace(TAG_ORDERBY, "\nORDER BY " + GetOrderBySql());
            // Only the current-user tag is mapped to a parameter; the other tags such as {IDOWNER}
            // stay in the body as they are.
            StrBld.Replace(TAG_CURRENTUSER, TAG_PROC_CURRENTUSERID);

            //procedura, ktera ma byt transformovana na stranku obsahuje 2 sve dodatkove parametry
            if (IsPageListing)
            {
                // Outside page listing the page tags stay in the text, and GetStoreProcAttrs
                // declares no parameters for them.
                StrBld.Replace(TAG_PAGESIZE, TAG_PROC_PAGESIZE);
                StrBld.Replace(TAG_PAGEINDEX, TAG_PROC_PAGEINDEX);
            }
            // Fields are filled in last, after the other tags, so any tags they carry are not
            // replaced.
            StrBld.Replace(TAG_FIELDS, GenerateFields());
            // Each insert goes at position 0, so they are written in reverse. The result reads
            // "CREATE PROCEDURE name\n<params>\nAS\n<body>".
            StrBld.Insert(0, GetStoreProcAttrs(IsPageListing) + "\nAS\n");
            StrBld.Insert(0, ProcedureName + "\n");
            StrBld.Insert(0, "CREATE PROCEDURE ");
            return StrBld.ToString();
        }

        private string GetStoreProcAttrs(bool IsPageListing)
        {
            // Hashtable does not keep key order, so the order of the parameters in the script is
            // not fixed and can differ from the order of the constraints.
            System.Collections.Hashtable htbl = new System.Collections.Hashtable();
            CreateStoreProcAttrs(_BindOperator, htbl);
            if (IsPageListing)
            {
                // Add throws if a where constraint already uses @pageindex or @pagesize as its
                // SqlExpression.
                htbl.Add(TAG_PROC_PAGEINDEX, "int");
                htbl.Add(TAG_PROC_PAGESIZE, "int");
            }
            StringBuilder StrBld = new StringBuilder();
            foreach (object attrName in htbl.Keys)
            {
                if (StrBld.Length > 0) StrBld.Append(",\n");
                StrBld.Append(attrName + " " + htbl[attrName]);
            }
            return StrBld.ToString();
        }

        private void CreateStoreProcAttrs(BindOperator bOp, System.Collections.Hashtable htbl)
        {
            // Walks the tree depth first. Every leaf that is not a BindOperator is cast to
            // WhereConstraint, and any other node type throws InvalidCastException.
            foreach (ITreeNode treeNode in bOp.ChildItems)
            {
                if (treeNode as BindOperator != null)
                    CreateStoreProcAttrs((BindOperator)treeNode, htbl);
                else
                {
                    // The constraint name is upper-cased for the lookup. If the name is missing,
                    // ConstraintEx is null and the next access throws.
                    ConstraintDef ConstraintEx = (ConstraintDef)this._Config.Constraints[((WhereConstraint)treeNode).Constraint.ToUpper()];
                    // Two constraints with the same parameter expression are declared once, and
                    // the first one's type is kept.
                    if (!htbl.ContainsKey(((WhereConstraint)treeNode).SqlExpression))
                        htbl.Add(((WhereConstraint)treeNode).SqlExpression, ConstraintEx.ConstraintType);
                }
            }
            // This runs at every recursion level, but the ContainsKey check keeps it to one entry.
            if (IsRightSupported && !htbl.ContainsKey(TAG_PROC_CURRENTUSERID)) htbl.Add(TAG_PROC_CURRENTUSERID, "int");
        }


        /// <summary>
        /// Vytvori Order By vyraz
        /// </summary>
        /// <returns></returns>
        private string GetOrderBySql()
        {
            StringBuilder StrBld = new StringBuilder();
            foreach (OrderByConstraint obc in OrderByConstraints)
            {
                // Constraints are joined with " ,". With none, the template gets "ORDER BY " with
                // nothing after it.
                if (StrBld.Length > 0) StrBld.Append(" ,");
                StrBld.Append(obc.ToStoreProcSql());
            }
            return StrBld.ToString();
        }

        public List<SelectField> SelectFields
        {
            get { return _SelectFields; }
        }

        public SelectField AddNewSelectField()
        {
            SelectField sf = new SelectField();
            _SelectFields.Add(sf);
            return sf;
        }

        /// <summary>
        /// Urcuje name of the SqlProcedure, which return the min and the max value of objects rows
        /// </summary>
        public string SqlMinMaxProcedureName { get; set; }
    }

    public class AvailableWhereConstraint : QueryConstraint
    {
        private string _IndexedAliases;
        private bool _AsParameter = false;
        private bool _UseSQLExpression = false;
        private bool _Reverse = false;
        private string _sqlJoin = string.Empty;
        private string _sqlExpressionWithJoin = string.Empty;

        public AvailableWhereConstraint() { }
        public AvailableWhereConstraint(XmlNode node) : base(node) { }

        public bool AsParameter
        {
            get { return _AsParameter; }
            set { _AsParameter = value; }
        }

        /// <summary>
        /// Urceuje, wether SqlParameter source of the constraint is local
        /// </summary>
        public bool AsLocalParameter { get; set; }

        /// <summary>
        /// Urceuje, wether in order Where contstraitn SQL expression should be used.
        /// </summary>
        public bool UseSQLExpression
        {
            get { return _UseSQLExpression; }
            set { _UseSQLExpression = value; }
        }

        /// <summary>
        /// Jmeno nadefinovaneho Constraintu, ktery pridava dany param pri volani SetParameterValue
        /// </summary>
        public string AddParameter { get; set; }

        public bool Reverse
        {
            get { return _Reverse; }
            set { _Reverse = value; }
        }

        /// <summary>
        /// Join to other table
        /// </summary>
        public string SqlJoin
        {
            get { return _sqlJoin; }
            set { _sqlJoin = value; }
        }

        public string SqlExpressionWithJoin
        {
            get { return _sqlExpressionWithJoin; }
            set { _sqlExpressionWithJoin = value; }
        }

    

    /// <summary>
    /// Aliasy tabule, ktere jsou v dotazu indexovane, pouze pokud je zbytek AND relace nastaven indexovany sloupec se preferuje pred ostatnimi zavislymi sloupci
    /// </summary>
    public string IndexedAliases
    {
        get { return _IndexedAliases; }
        set
        {
            _IndexedAliases = value;
            // Null or empty clears AliasesToIndex to null rather than an empty array. Splitting on
            // ';' keeps empty entries, so "a;;b" gives three items.
            if (string.IsNullOrEmpty(value))
                AliasesToIndex = null;
            else
                AliasesToIndex = value.Split(new char[] { ';' });
        }
    }

    /// <summary>
    /// Aliasy tabulek, ktere jsou v dotazu indexovany
    /// </summary>
    public string[] AliasesToIndex { get; set; }

    /// <summary>
    /// Pokud neni vyplnen, constraint je vzdy ve hledanem dotazu.
    /// </summary>
    public string UsageCondition { get; set; }

    public int? AddValueToDefaultParameter { get; set; }

    public bool OperatorDisabled { get; set; }

    public bool ValueDisabled { get; set; }
}

/// <summary>
/// A leaf in the BindOperator tree. SqlExpression holds the procedure parameter name and
/// _DynSqlDefinition holds the SQL being compared.
/// </summary>
public class WhereConstraint : AvailableWhereConstraint, ITreeNode
{
    private string _Operator;
    private BindOperator _Parent;
    private string _DynSqlDefinition;


    public WhereConstraint() { }
    public WhereConstraint(XmlNode node): base(node) { }

    public WhereConstraint(BindOperator Parent, AvailableWhereConstraint availConstr)
        : this(Parent)
    {
        // The definition's own SqlExpression becomes the left side, and SqlExpression is replaced
        // with "@" + Constraint. For Constraint "Price" the parameter is "@Price".
        _DynSqlDefinition = availConstr.SqlExpression;
        Constraint = availConstr.Constraint;
        SqlExpression = "@" + Constraint;
    }

    /// <summary>
    /// _DynSqlDefinition is left unset here and by the other constructors, so ToStoreProcSql starts
    /// with just " " + Operator.
    /// </summary>
    public WhereConstraint(BindOperator Parent, XmlNode Node)
    {
        BusinessLayerConfig.LoadAttributesFromNode(this, Node);
        _Parent = Parent;
    }

    public WhereConstraint(BindOperator Parent)
    {
        _Parent = Parent;
    }
    public string GetLabel()
    {
        return SqlExpression;
    }

    /// <summary>
    /// Jaky operator spojuje vyraz
    /// </summary>
    public string Operator
    {
        get { return _Operator; }
        set { _Operator = value; }
    }

    public string ToStoreProcSql()
    {
        StringBuilder strBild = new StringBuilder();
        strBild.Append(_DynSqlDefinition);
        // The result is "<definition> <Operator> <SqlExpression>". A null Operator leaves two
        // spaces.
        strBild.Append(" " + Operator + " ");
        strBild.Append(SqlExpression);
        return strBild.ToString();
    }
}
}
