using System;
using System.Data.OleDb;
using DAO;
using Inshop3_Utils.BusinessObjects;
using Version = Inshop3_Utils.BusinessObjects.Version;

namespace RalsaRel
{
    /// <summary>
    /// Names which way a conversion runs between the two formats.
    /// </summary>
    internal enum ConversionDirection { I3toI4, I4toI3 }
}
