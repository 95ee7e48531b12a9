/*
 * Lists the two directions a conversion between I3 and I4 can run.
 */
using System;
using System.Data.OleDb;

namespace RalsaRel
{
    internal enum ConversionDirection { I3toI4, I4toI3 }
}
