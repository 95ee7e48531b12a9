namespace Quaretix.InShop.BusinessLayer.DynSql
{
    /// <summary>
    /// Comparation operators for database fields used by dynamic SQL generator.
    /// </summary>
    public enum EnumCompareOperator
    {
        /// <summary>
        /// New members go at the end, because code that stores or compares these as numbers depends
        /// on each member's position.
        /// </summary>
        ISEQUAL,
        LESS,
        LESSEQUAL,
        LIKE,
        HIGHER,
        HIGHEREQUAL,
        NONEQUAL,
        FREETEXT,
        CONTAINS,
        ISNULL,
        ISNOTNULL,
        BETWEEN,
        NOTDEFINED,
        EXISTS,
        BITWISEANDEQUAL,
        NOTDEFINEDWITHVALUE,
        INRANGE,
        NOTLIKE,
        // name the category tree (078) uses
        LessOrEqual = LESSEQUAL,

        // names the shop manager (029) and the shop modules use for the same operators
        opLT = LESS,
        opGE = HIGHEREQUAL,
        opNE = NONEQUAL,
        EqualOperator = ISEQUAL,
        LesserOperator = LESS,
        LesserEqualOperator = LESSEQUAL,
        LikeOperator = LIKE,
        GreaterOperator = HIGHER,
        GreaterEqualOperator = HIGHEREQUAL,
        GreaterThanOrEquals = HIGHEREQUAL,
        NotEqualOperator = NONEQUAL,
        EmptyOperator = ISNULL,
        NotLikeOperator = NOTLIKE,

        // names the shop modules (enquiry, auctions) use for the same operators
        Equal = ISEQUAL,
        EcoEqual = ISEQUAL,
        Is = ISEQUAL,
        IsNotNull = ISNOTNULL,

        // names the discussions module (058) uses for the same operators
        Equals = ISEQUAL,
        LessOrEquals = LESSEQUAL,
        cqoEqual = ISEQUAL,
        cqoLike = LIKE,
        cqoGreaterOrEqual = HIGHEREQUAL,
        cqoLessOrEqual = LESSEQUAL,
        IsNotEqualTo = NONEQUAL,

        // names the GDPR settings' mass assignment (049) uses
        MoreThan = HIGHER,
        LessThan = LESS,

        // names the data protection wizard (085) uses
        spcoIsNull = ISNULL,
        spcoEqual = ISEQUAL,

        // names the auctions module (091) uses for the same operators
        IS = ISEQUAL,
        IS_NOT = NONEQUAL,

        // names the autogrouping module (047) uses: opeq/eq compare (or assign) equal values, opiseq/neq/NE
        // pick the rows whose stored value differs
        opeq = ISEQUAL,
        eq = ISEQUAL,
        opiseq = NONEQUAL,
        neq = NONEQUAL,
        NE = NONEQUAL
    }

    /// <summary>
    /// The numeric values are set explicitly; keep them stable for any code that stores or compares
    /// them as numbers.
    /// </summary>
    public enum EnumBindOperator
    {
        AND = 0,
        OR = 1,
        NOT = 2,
        XOR = 3,
        XAND = 4,
        CONTAINSOPERATOR = 5,
        /// <summary>
        /// Negated OR: true when none of the children holds, written as "(NOT (a OR b))".
        /// </summary>
        NotOR = 6,

        // name the auctions module uses
        EboOr = OR
    }

    public enum EnumProcedureType
    {
        COUNT = 0,
        PAGE = 1,
        ALL = 2,
        RANDOM = 3,
        MINMAX = 4
    }

    /// <summary>
    /// Czech is 0, so it is also the default value of this enum.
    /// </summary>
    public enum EnumLanguageTerm
    {
        Czech = 0,
        Slovak = 1,
        English = 2,
        German = 3
    }

}
