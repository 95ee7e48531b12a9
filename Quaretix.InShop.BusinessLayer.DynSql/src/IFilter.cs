using System.Collections.Generic;

using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
    /// <summary>
    /// part of SQL where condition used by dynamic SQL generator.
    /// </summary>
    public interface IFilter
    {
        /// <summary>
        /// Returns text version of Filter.
        /// </summary>
        /// <returns></returns>
        string ToText();

        /// <summary>
        /// Returns partial SQL where command with bind operators and values.
        /// </summary>
        /// <param name="Constrs">list of available constraints</param>
        /// <param name="useEncryption">Indicates whether to use encryption</param>
        /// <returns></returns>
        string ToDynSql(List<AvailableWhereConstraint> Constrs, bool useEncryption);

        /// <summary>
        /// Returns partial SQL where command with bind operators and values.
        /// </summary>
        /// <param name="Constrs">list of available constraints</param>
        /// <param name="useEncryption">Indicates whether to use encryption</param>
        /// <param name="withFullText">Indicates whether to use fulltext search</param>
        /// <returns></returns>
        string ToDynSql(List<AvailableWhereConstraint> Constrs, bool useEncryption, bool withFullText);

        /// <summary>
        /// Returns SQL join. Quaretix Sql.IUseCaseCompiller returns partial SQL Join commands
        /// where applying to tables defined in table-valued functions as arguments.
        /// <p>For example with default SQL:</p>
        /// <example>SELECT * FROM dbo.vProduct WHERE Serie IN (1, 2, 3) AND Active = 1 ORDER BY ProductID DESC</example>
        /// <p>with UDF defined:</p>
        /// <example>SELECT * FROM dbo.fn_vProduct(0) WHERE Serie IN (1, 2, 3) AND Active = 1 ORDER BY ProductID DESC</example>
        /// <p>where "fn_vProduct" is defined as:</p>
        /// <example>CREATE FUNCTION dbo.fn_vProduct
        /// (@PageIndex integer)
        /// RETURNS @tbl TABLE 
        /// (ProductID integer, Serie smallint, ProductGroup smallint, 
        ///   ModificationData datetime, Name nvarchar(50), CommandNumber nvarchar(15), 
        ///  Active bit, Active2 bit)
        /// AS
        /// BEGIN
        /// DECLARE @RowNum integer
        /// SET ROWCOUNT (@PageIndex+1)*16
        /// SET @RowNum = @PageIndex*16
        /// INSERT INTO @tbl 
        ///    SELECT ProductID, Serie, ProductGroup, ModificationData, Name, CommandNumber, Active, Active2
        ///    FROM vProduct ORDER BY ProductID DESC
        /// DELETE @tbl WHERE ProductID IN (SELECT TOP (@RowNum) ProductID FROM @tbl)
        /// RETURN
        /// END</example>
        /// this method returns partial SQL Join command "INNER JOIN Serie ON vProduct.Serie=Serie" ("Serie" is a 
        /// synonymous for Serie of vProduct with constraint configuration) where constraints and values of this Filter are applied.
        /// </summary>
        /// <param name="Constrs"></param>
        /// <param name="useEncryption"></param>
        ///<param name="rankNeeded"></param>
        ///<param name="resIndex"></param>
        /// <returns></returns>
        /// <param name="defLangNeeded">Bool data marker varibale needed to generate dyn sql query - due to default lang of DB record - this returns just value "Czech" 
        /// </param>
        string ToDynSqlJoin(List<AvailableWhereConstraint> Constrs, bool useEncryption, bool rankNeeded, bool defLangNeeded, ref int resIndex, FulltextOptions options, string searchPhrase);
    }
}
