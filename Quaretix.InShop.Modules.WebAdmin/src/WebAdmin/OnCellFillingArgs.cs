/*
 * Carries one cell request from DataMining: a handler reads Item and ColumnName and may set Value
 * together with ValueAssigned.
 */
using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.WebAdmin
{
    public class OnCellFillingArgs : EventArgs
    {
        public BaseBusinessObject Item;
        public object Value;
        public bool ValueAssigned;
        public string ColumnName;
    }

    public class MyDataTable : System.Data.DataTable
    {
    }
}
