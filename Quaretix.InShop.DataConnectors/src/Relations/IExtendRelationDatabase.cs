/*
 * Extends the relation database with update checks by either identifier and a way to list table
 * names.
 */
using System.Collections.Generic;

namespace Quaretix.InShop.DataConnectors.Relations
{
    public interface IExtendRelationDatabase : IRelationDatabase
    {
        bool UpdatedByExternalID(string externalID, string table);
        bool UpdatedByInShopID(string inShopID, string table);
        List<string> GetTableNames();
    }
}
