/*
 * Runs the SQL behind the grouping run and turns its results into counts, strings, integer lists
 * and tuple lists, with a shared retry rule and query logging. Every exec helper first records its
 * phase in _lastPhase, optionally logs the command, runs it through _core.DBEngineMod, and writes
 * the elapsed time to the debug log. A SqlException whose message contains "timeout" is retried
 * for up to three attempts in total; any other SqlException is logged with its parameters and
 * rethrown at once. getAffectedCounts chains these helpers to fill a GroupingCounts object from
 * the #AGMainProduct temporary table. The remaining helpers handle logging, list formatting,
 * string joining and SQL conditions for draft objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

using Quaretix.InShop.Misc.FileLog;
using Quaretix.InShop.Misc.General;

using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{

  partial class AutoGrouping
  {
    #region SQL/Command executing helpers

    /// <summary>
    /// Maps a count name to its SQL text, matched without regard to case, so "MainCoupledCount" and
    /// "maincoupledcount" pick the same query; an unknown name returns an empty string. Every query
    /// joins #AGMainProduct, so that temp table must already be filled in the session the queries
    /// run in.
    /// </summary>
    private string getCommandForGetAffectedCounts(string countType)
    {
      string cmd = string.Empty;
      switch (countType.ToLower())
      {
        // Counts distinct products from #AGMainProduct that have at least one CoupledProduct row
        // with intSignificance=7.
        case "maincoupledcount":
          cmd = "select count(Distinct CoupledProduct.intIDProduct) from CoupledProduct \n" +
                "INNER JOIN #AGMainProduct ON #AGMainProduct.intIDProduct = CoupledProduct.intIDProduct  \n" +
                "where intSignificance=7 ";
          break;
        // Counts products in #AGMainProduct that are not deleted and whose ProductBase has Type=4.
        case "createdmainproducts":
          cmd = @"select count(Product.intIDProduct) from Product  
  INNER JOIN ISObject ON ISObject.intIDISObject = Product.intIDISObject and ISObject.bitIsDeleted=0  
  INNER JOIN ProductBase ON ProductBase.intIDProductBase = Product.intIDProductBase   
   INNER JOIN #AGMainProduct ON #AGMainProduct.intIDProduct = Product.intIDProduct  
WHERE ProductBase.Type=4";
          break;
        // Counts CoupledProduct rows of the main products that are flagged bitAutocreated=1.
        case "coupledproductcount":
          cmd = @"select count(*) from CoupledProduct  
  INNER JOIN #AGMainProduct ON #AGMainProduct.intIDProduct = CoupledProduct.intIDProduct  
where CoupledProduct.bitAutocreated=1";
          break;
        // The Product join matches either side of each coupling, so the count is taken over join
        // rows: a product that occurs in several couplings is counted once per matching row.
        case "hiddenitemscount":
          cmd = @"select count(Product.intIDProduct) from #AGMainProduct  
  INNER JOIN CoupledProduct ON #AGMainProduct.intIDProduct= CoupledProduct.intIDProduct  
  INNER JOIN Product ON CoupledProduct.intIDProduct = Product.intIDProduct or CoupledProduct.intIDCoupledProduct = Product.intIDProduct  
  INNER JOIN ISObject ON ISObject.intIDISObject = Product.intIDISObject and ISObject.bitIsDeleted=0  
WHERE bitAGHidden=1";
          break;
        // Counts auto-created refinement rows that belong to either side of an intSignificance=7
        // coupling of a main product.
        case "refinementscount":
          cmd = @"select count(*) from #AGMainProduct  
  INNER JOIN CoupledProduct ON CoupledProduct.intIDProduct = #AGMainProduct.intIDProduct and CoupledProduct.intSignificance=7  
  INNER JOIN ProductPropertyRefinement ON CoupledProduct.intIDProduct = ProductPropertyRefinement.intIDProduct or CoupledProduct.intIDCoupledProduct = ProductPropertyRefinement.intIDProduct 
where ProductPropertyRefinement.bitAutoCreated=1";
          break;
        // Counts non-deleted products on either side of an intSignificance=7 coupling that have
        // bitSaleForbidden=1, again once per join row.
        case "saleforbiddenproductcount":

          cmd = @"select count(*) from #AGMainProduct 
  INNER JOIN CoupledProduct ON CoupledProduct.intIDProduct = #AGMainProduct.intIDProduct and CoupledProduct.intSignificance=7  
  INNER JOIN Product ON CoupledProduct.intIDProduct = Product.intIDProduct or CoupledProduct.intIDCoupledProduct = Product.intIDProduct  
  INNER JOIN ISObject ON ISObject.intIDISObject = Product.intIDISObject and ISObject.bitIsDeleted=0  
  INNER JOIN ProductBase ON ProductBase.intIDProductBase = Product.intIDProductBase   
 WHERE bitSaleForbidden=1";
          break;
      }
      return cmd;
    }

    /// <summary>
    /// Fills the affected counts one query at a time, in order; if a query throws, the fields after
    /// it keep their previous values.
    /// </summary>
    private void getAffectedCounts(GroupingCounts result)
    {
      // Set before any query runs so that the one-argument execCountQuery calls below log under
      // this phase.
      _lastPhase = "getAffectedCounts";
      string cmd = string.Empty;

      cmd = getCommandForGetAffectedCounts("MainCoupledCount");
      // MainCoupledCount is taken from result.GroupingsCount rather than from a query, so
      // GroupingsCount must be set before this method is called.
      result.MainCoupledCount = result.GroupingsCount;

      cmd = getCommandForGetAffectedCounts("CreatedMainProducts");
      // Each of the five remaining counts runs its own reader query; a count is -1 when the query
      // returns no row.
      result.CreatedMainProducts = execCountQuery(cmd);

      cmd = getCommandForGetAffectedCounts("CoupledProductCount");
      result.CoupledProductCount = execCountQuery(cmd);

      cmd = getCommandForGetAffectedCounts("HiddenItemsCount");
      result.HiddenItemsCount = execCountQuery(cmd);

      cmd = getCommandForGetAffectedCounts("RefinementsCount");
      result.RefinementsCount = execCountQuery(cmd);

      cmd = getCommandForGetAffectedCounts("SaleForbiddenProductCount");
      result.SaleForbiddenProductCount = execCountQuery(cmd);

    }

    /// <summary>
    /// Awaits each count in turn rather than running them in parallel, and writes the same fields
    /// in the same order as getAffectedCounts.
    /// </summary>
    private async Task getAffectedCountsAsync(GroupingCounts result)
    {
      _lastPhase = "getAffectedCounts";
      string cmd = string.Empty;

      cmd = getCommandForGetAffectedCounts("MainCoupledCount");
      result.MainCoupledCount = result.GroupingsCount;

      cmd = getCommandForGetAffectedCounts("CreatedMainProducts");
      result.CreatedMainProducts = await execCountQueryAsync(cmd);

      cmd = getCommandForGetAffectedCounts("CoupledProductCount");
      result.CoupledProductCount = await execCountQueryAsync(cmd);

      cmd = getCommandForGetAffectedCounts("HiddenItemsCount");
      result.HiddenItemsCount = await execCountQueryAsync(cmd);

      cmd = getCommandForGetAffectedCounts("RefinementsCount");
      result.RefinementsCount = await execCountQueryAsync(cmd);

      cmd = getCommandForGetAffectedCounts("SaleForbiddenProductCount");
      result.SaleForbiddenProductCount = await execCountQueryAsync(cmd);

    }

    /// <summary>
    /// Convenience overload that binds the grouping rule ID as a single parameter named
    /// IDGroupingRule and runs the command as a non-query.
    /// </summary>
    private int execQuery(string command, int IDGroupingRule, string phase)
    {
      List<SqlParameter> sqlParams = new List<SqlParameter> {
        new SqlParameter("IDGroupingRule", IDGroupingRule)
      };

      return execQuery(command, sqlParams, phase);
    }
    /// <summary>
    /// Async form of the overload above; the command text must reference the IDGroupingRule
    /// parameter.
    /// </summary>
    private async Task<int> execQueryAsync(string command, int IDGroupingRule, string phase)
    {
      List<SqlParameter> parameters = new List<SqlParameter> {
        new SqlParameter("IDGroupingRule", IDGroupingRule)
      };

      return await execQueryAsync(command, parameters, phase);
    }

    /// <summary>
    /// Runs a text command with up to three attempts and returns the value from
    /// DBEngineMod.ExecuteNonQuery, which is also logged as count. For example, timeouts on the
    /// first two attempts followed by success on the third return that third result, while a
    /// timeout on the third attempt is rethrown.
    /// </summary>
    private int execQuery(string command, List<SqlParameter> parameters, string phase)
    {
      _lastPhase = phase;

      // tryCount takes the values 0, 1 and 2, so the command is tried at most three times.
      int tryCount = 0;
      while (tryCount < 3)
      {
        try
        {
          // In per-query logging or test mode, the command is logged before every attempt but
          // without its parameters; otherwise it is logged only when it fails for good.
          if (_logEachQuery || _testMode)
            logQuery(command, phase);

          // The timing covers only the database call, not the logging above it.
          DateTime startTime = DateTime.Now;

          int result = 0;
          // A null or empty list selects the parameterless overload, so both cases are handled.
          if (parameters != null && parameters.Count > 0)
            result = _core.DBEngineMod.ExecuteNonQuery(CommandType.Text, command, parameters.ToArray());
          else
            result = _core.DBEngineMod.ExecuteNonQuery(CommandType.Text, command);

          TimeSpan duration = DateTime.Now - startTime;
          DebugMessage($"  {phase}: QUERY DURATION: {duration.TotalMilliseconds} ms, count={result}");

          return result;
        }
        catch (SqlException se)
        {
          // Every SqlException is logged, including timeouts that will be retried.
          LogException($"execQuery({phase})", se);

          SqlParameter[] aParams = null;
          if (parameters != null)
            aParams = parameters.ToArray();

          // The test is case-sensitive and uses only the message text; an exception whose message
          // does not contain the lowercase word "timeout" is not retried.
          if (!se.Message.Contains("timeout"))
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, aParams);

            throw;
          }
          // On the third attempt a timeout is rethrown instead of retried, after the command has
          // been logged with its parameters.
          if (tryCount == 2)
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, aParams);

            throw;
          }
        }
        tryCount++;
      }
      return 0;
    }

    /// <summary>
    /// Async twin of execQuery, with the same retry, logging and timing rules.
    /// </summary>
    private async Task<int> execQueryAsync(string command, List<SqlParameter> parameters, string phase)
    {
      _lastPhase = phase;

      int tryCount = 0;
      while (tryCount < 3)
      {
        try
        {
          if (_logEachQuery || _testMode)
            logQuery(command, phase);

          DateTime startTime = DateTime.Now;

          int result = 0;
          if (parameters != null && parameters.Count > 0)
            result = await _core.DBEngineMod.ExecuteNonQueryAsync(CommandType.Text, command, parameters.ToArray());
          else
            result = await _core.DBEngineMod.ExecuteNonQueryAsync(CommandType.Text, command);

          TimeSpan duration = DateTime.Now - startTime;
          DebugMessage($"  {phase}: QUERY DURATION: {duration.TotalMilliseconds} ms, count={result}");

          return result;
        }
        catch (SqlException se)
        {
          LogException($"execQuery({phase})", se);

          SqlParameter[] aParams = null;
          if (parameters != null)
            aParams = parameters.ToArray();

          if (!se.Message.Contains("timeout"))
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, aParams);

            throw;
          }
          if (tryCount == 2)
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, aParams);

            throw;
          }
        }
        tryCount++;
      }
      return 0;
    }

    /// <summary>
    /// Same retry and logging rules as execQuery, but procName is run as a stored procedure, and
    /// the debug line includes the procedure name.
    /// </summary>
    private int execProcedure(string procName, List<SqlParameter> parameters, string phase)
    {
      _lastPhase = phase;

      int tryCount = 0;
      while (tryCount < 3)
      {
        try
        {
          if (_logEachQuery || _testMode)
            logQuery(procName, phase);

          DateTime startTime = DateTime.Now;
          int result = 0;
          if (parameters != null && parameters.Count > 0)
            result = _core.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, procName, parameters.ToArray());
          else
            result = _core.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, procName);

          DateTime endTime = DateTime.Now;
          TimeSpan duration = endTime - startTime;
          DebugMessage($"  {phase}: {procName}: QUERY DURATION: {duration.TotalMilliseconds} ms, count={result}");
          return result;
        }
        catch (SqlException se)
        {
          LogException($"execProcedure({phase})", se);

          SqlParameter[] aParams = null;
          if (parameters != null)
            aParams = parameters.ToArray();

          if (!se.Message.Contains("timeout"))
          {
            if (!_logEachQuery && !_testMode)
              logQuery(procName, phase, aParams);

            throw;
          }
          if (tryCount == 2)
          {
            if (!_logEachQuery && !_testMode)
              logQuery(procName, phase, aParams);

            throw;
          }
        }
        tryCount++;
      }

      return 0;
    }

    /// <summary>
    /// Async twin of execProcedure; each attempt awaits the call before the next one starts.
    /// </summary>
    private async Task<int> execProcedureAsync(string procName, List<SqlParameter> parameters, string phase)
    {
      _lastPhase = phase;

      int tryCount = 0;
      while (tryCount < 3)
      {
        try
        {
          if (_logEachQuery || _testMode)
            logQuery(procName, phase);

          DateTime startTime = DateTime.Now;
          int result = 0;
          if (parameters != null && parameters.Count > 0)
            result = await _core.DBEngineMod.ExecuteNonQueryAsync(CommandType.StoredProcedure, procName, parameters.ToArray());
          else
            result = await _core.DBEngineMod.ExecuteNonQueryAsync(CommandType.StoredProcedure, procName);

          DateTime endTime = DateTime.Now;
          TimeSpan duration = endTime - startTime;
          DebugMessage($"  {phase}: {procName}: QUERY DURATION: {duration.TotalMilliseconds} ms, count={result}");
          return result;
        }
        catch (SqlException se)
        {
          LogException($"execProcedure({phase})", se);

          SqlParameter[] aParams = null;
          if (parameters != null)
            aParams = parameters.ToArray();

          if (!se.Message.Contains("timeout"))
          {
            if (!_logEachQuery && !_testMode)
              logQuery(procName, phase, aParams);

            throw;
          }
          if (tryCount == 2)
          {
            if (!_logEachQuery && !_testMode)
              logQuery(procName, phase, aParams);

            throw;
          }
        }
        tryCount++;
      }

      return 0;
    }

    /// <summary>
    /// Binds the grouping rule ID as IDGroupingRule and returns the first integer of the first row.
    /// </summary>
    private int execCountQuery(string command, int IDGroupingRule, string phase)
    {
      List<SqlParameter> sqlParams = new List<SqlParameter> {
        new SqlParameter("IDGroupingRule", IDGroupingRule)
      };

      return execCountQuery(command, sqlParams, phase);
    }

    /// <summary>
    /// Async form of the overload above.
    /// </summary>
    private async Task<int> execCountQueryAsync(string command, int IDGroupingRule, string phase)
    {
      List<SqlParameter> parameters = new List<SqlParameter> {
        new SqlParameter("IDGroupingRule", IDGroupingRule)
      };

      return await execCountQueryAsync(command, parameters, phase);
    }

    /// <summary>
    /// Runs without parameters and reuses the current _lastPhase as the phase, so the caller sets
    /// that phase beforehand, as getAffectedCounts does.
    /// </summary>
    private int execCountQuery(string command)
    {
      return execCountQuery(command, null, _lastPhase);
    }

    /// <summary>
    /// Async counterpart that also logs under the current _lastPhase.
    /// </summary>
    private async Task<int> execCountQueryAsync(string command)
    {
      return await execCountQueryAsync(command, null, _lastPhase);
    }

    /// <summary>
    /// Reads the first column of the first row as an int and follows the same three-attempt timeout
    /// rule as execQuery.
    /// </summary>
    private int execCountQuery(string command, List<SqlParameter> parameters, string phase)
    {
      _lastPhase = phase;

      int tryCount = 0;
      while (tryCount < 3)
      {
        try
        {
          if (_logEachQuery || _testMode)
            logQuery(command, phase);

          DateTime startTime = DateTime.Now;

          // Stays -1 when the reader is null or returns no rows, so callers can tell "no row"
          // apart from a count of zero.
          int count = -1;
          SqlDataReader reader = null;
          if (parameters != null && parameters.Count > 0)
            reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, command, parameters.ToArray());
          else
            reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, command);

          // The finally block closes the reader even when reading fails, so a retry does not leave
          // the previous reader open.
          try
          {
            if (reader != null && reader.Read())
            {
              // GetInt32 needs an int column; COUNT(*) results fit, but a bigint or NULL value
              // makes the read throw an exception other than SqlException, which is not retried.
              count = reader.GetInt32(0);
            }
          }
          finally
          {
            if (reader != null)
            {
              reader.Close();
              reader.Dispose();
            }
          };
          TimeSpan duration = DateTime.Now - startTime;
          DebugMessage($"  {phase}, Count={count}: COUNT QUERY DURATION: {duration.TotalMilliseconds} ms");
          return count;
        }
        catch (SqlException se)
        {
          LogException($"execCountQuery({phase})", se);

          SqlParameter[] aParams = null;
          if (parameters != null)
            aParams = parameters.ToArray();

          if (!se.Message.Contains("timeout"))
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, aParams);

            throw;
          }
          if (tryCount == 2)
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, aParams);

            throw;
          }
        }

        tryCount++;
      }
      return 0;
    }

    /// <summary>
    /// Async twin of execCountQuery that reads with ReadAsync and GetFieldValueAsync, with the same
    /// -1 result when no row comes back.
    /// </summary>
    private async Task<int> execCountQueryAsync(string command, List<SqlParameter> parameters, string phase)
    {
      _lastPhase = phase;

      int tryCount = 0;
      while (tryCount < 3)
      {
        try
        {
          if (_logEachQuery || _testMode)
            logQuery(command, phase);

          DateTime startTime = DateTime.Now;
          int result = -1;
          SqlDataReader reader;
          if (parameters != null && parameters.Count > 0)
            reader = await _core.DBEngineMod.ExecuteReaderAsync(CommandType.Text, command, parameters.ToArray());
          else
            reader = await _core.DBEngineMod.ExecuteReaderAsync(CommandType.Text, command);

          try
          {
            if (reader != null && await reader.ReadAsync())
            {
              result = await reader.GetFieldValueAsync<int>(0);
            }
          }
          finally
          {
            if (reader != null)
            {
              reader.Close();
              reader.Dispose();
            }
          };
          TimeSpan duration = DateTime.Now - startTime;
          DebugMessage($"  {phase}, Count={result}: COUNT QUERY DURATION: {duration.TotalMilliseconds} ms");
          return result;
        }
        catch (SqlException se)
        {
          LogException($"execCountQuery({phase})", se);

          SqlParameter[] aParams = null;
          if (parameters != null)
            aParams = parameters.ToArray();

          if (!se.Message.Contains("timeout"))
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, aParams);

            throw;
          }
          if (tryCount == 2)
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, aParams);

            throw;
          }
        }

        tryCount++;
      }
      return 0;
    }

    /// <summary>
    /// Returns the first column of the first row as a string, or null when the value is NULL or no
    /// row comes back; it retries on timeout like the other helpers.
    /// </summary>
    private string execStringQuery(string command, string phase, params SqlParameter[] parameters)
    {
      _lastPhase = phase;

      int tryCount = 0;
      while (tryCount < 3)
      {
        try
        {
          if (_logEachQuery || _testMode)
            logQuery(command, phase);

          DateTime startTime = DateTime.Now;

          string result = null;
          SqlDataReader reader = null;

          if (parameters != null && parameters.Length > 0)
            reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, command, parameters);
          else
            reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, command);

          try
          {
            if (reader != null && reader.Read())
            {
              // A NULL value is checked first because GetString cannot read DBNull.
              if (reader.IsDBNull(0))
                result = null;
              else
                result = reader.GetString(0);

            }
          }
          finally
          {
            if (reader != null)
            {
              reader.Close();
              reader.Dispose();
            }

          };
          TimeSpan duration = DateTime.Now - startTime;
          DebugMessage($"  {phase}, returns string='{result}': STRING QUERY DURATION: {duration.TotalMilliseconds} ms");
          return result;
        }
        catch (SqlException se)
        {
          LogException($"execStringQuery({phase})", se);

          // The parameters are passed to logQuery as they are, since they already arrive as an
          // array.
          if (!se.Message.Contains("timeout"))
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, parameters);

            throw;
          }
          if (tryCount == 2)
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, parameters);

            throw;
          }
        }

        tryCount++;
      }
      return null;
    }

    /// <summary>
    /// Reads every row as a tuple of (int, int, bool) built from the first three columns. It
    /// returns an empty list when no rows come back and follows the same retry rule.
    /// </summary>
    private List<Tuple<int, int, bool>> exec3TupleListQuery(string command, string phase, params SqlParameter[] parameters)
    {
      List<Tuple<int, int, bool>> result = null;

      _lastPhase = phase;
      int rows = 0;

      int tryCount = 0;
      while (tryCount < 3)
      {
        try
        {
          if (_logEachQuery || _testMode)
            logQuery(command, phase);

          DateTime startTime = DateTime.Now;

          SqlDataReader reader = null;

          if (parameters != null && parameters.Length > 0)
            reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, command, parameters);
          else
            reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, command);

          try
          {
            if (reader != null)
            {
              // A new list is made on each attempt, so rows from a failed attempt are not
              // returned.
              result = new List<Tuple<int, int, bool>>();

              while (reader.Read())
              {
                rows++;

                // A NULL int column becomes int.MinValue and a NULL bool column becomes false; a
                // row of three NULLs gives (int.MinValue, int.MinValue, false).
                int field1 = int.MinValue;
                if (!reader.IsDBNull(0)) 
                  field1 = reader.GetInt32(0);

                int field2 = int.MinValue;
                if (!reader.IsDBNull(1))
                  field2 = reader.GetInt32(1);

                bool field3 = false;
                if (!reader.IsDBNull(2))
                  field3 = reader.GetBoolean(2);

                Tuple<int, int, bool> tpl = new Tuple<int, int, bool>(field1, field2, field3);

                result.Add(tpl);
              }
            }
          }
          finally
          {
            if (reader != null)
            {
              reader.Close();
              reader.Dispose();
            }
          };

          TimeSpan duration = DateTime.Now - startTime;
          DebugMessage($"  {phase}, Count={rows}: INT-LIST QUERY DURATION: {duration.TotalMilliseconds} ms");
          return result;
        }
        catch (SqlException se)
        {
          LogException($"execIntListQuery({phase})", se);

          if (!se.Message.Contains("timeout"))
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, parameters);

            throw;
          }
          if (tryCount == 2)
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, parameters);

            throw;
          }
        }

        tryCount++;
      }
      return null;
    }

    /// <summary>
    /// Returns the first column of every row as a list of ints, in reader order, and an empty list
    /// when there are no rows.
    /// </summary>
    private List<int> execIntListQuery(string command, string phase, params SqlParameter[] parameters)
    {
      List<int> result = null;

      _lastPhase = phase;
      int rows = 0;

      int tryCount = 0;
      while (tryCount < 3)
      {
        try
        {
          if (_logEachQuery || _testMode)
            logQuery(command, phase);

          DateTime startTime = DateTime.Now;

          SqlDataReader reader = null;

          if (parameters != null && parameters.Length > 0)
            reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, command, parameters);
          else
            reader = _core.DBEngineMod.ExecuteReader(CommandType.Text, command);

          try
          {
            if (reader != null)
            {
              result = new List<int>();

              while (reader.Read())
              {
                rows++;
                // No NULL check is made here, so the first column must be a non-null int in every
                // row.
                int val = reader.GetInt32(0);
                result.Add(val);
              }
            }
          }
          finally
          {
            if (reader != null)
            {
              reader.Close();
              reader.Dispose();
            }
          };

          TimeSpan duration = DateTime.Now - startTime;
          DebugMessage($"  {phase}, Count={rows}: INT-LIST QUERY DURATION: {duration.TotalMilliseconds} ms");
          return result;
        }
        catch (SqlException se)
        {
          LogException($"execIntListQuery({phase})", se);

          if (!se.Message.Contains("timeout"))
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, parameters);

            throw;
          }
          if (tryCount == 2)
          {
            if (!_logEachQuery && !_testMode)
              logQuery(command, phase, parameters);

            throw;
          }
        }

        tryCount++;
      }
      return null;
    }

    #endregion SQL/Command executing helpers

    /// <summary>
    /// Writes an error line with the function name and the exception text, then flushes it so the
    /// entry is stored even if the run fails afterwards. Any failure inside logging is swallowed,
    /// so a logging problem never hides or replaces the original exception.
    /// </summary>
    private void LogException(string FunctionName, Exception E)
    {
      try
      {
        _Logger.Write("ERROR! Při " + FunctionName + " nastala vyjimka: " + E.ExceptionsToString(false, true));
        _Logger.Flush();
      }
      catch
      {

      }

    }

    /// <summary>
    /// Formats with string.Format first, so braces in message must be placeholders or escaped.
    /// </summary>
    private void LogMessage(string message, params object[] values)
    {
      string msg = string.Format(message, values);
      LogMessage(msg);
    }
    /// <summary>
    /// Swallows logger errors so that a failed log write cannot interrupt the grouping run.
    /// </summary>
    private void LogMessage(string message)
    {
      try
      {
        // Normalizes line endings in two steps so CRLF is not doubled: "a\nb\r\nc" becomes
        // "a\r\nb\r\nc".
        _Logger.Write(message.Replace("\r\n", "\n").Replace("\n", "\r\n"));
      }
      catch
      {
      }
    }

    /// <summary>
    /// Used only when extra values are passed; a call with only a message resolves to the
    /// single-argument overload, which skips string.Format, so interpolated text with braces is
    /// written unchanged.
    /// </summary>
    private void DebugMessage(string message, params object[] values)
    {
      string msg = string.Format(message, values);
      DebugMessage(msg);
    }

    /// <summary>
    /// Logs at detail priority; this call binds to the LoggingPriority overload, not to the params
    /// overload.
    /// </summary>
    private void DetailDebugMessage(string message)
    {
      DebugMessage(message, LoggingPriority.PRIORITY_DETAIL);
    }
    /// <summary>
    /// Default debug logging at debug priority, used by all the query helpers for their timing
    /// lines.
    /// </summary>
    private void DebugMessage(string message)
    {
      DebugMessage(message, LoggingPriority.PRIORITY_DEBUG);
    }
    /// <summary>
    /// Same line-ending normalization as LogMessage, but writes at the given priority; logger
    /// errors are swallowed.
    /// </summary>
    private void DebugMessage(string message, LoggingPriority priority)
    {
      try
      {
        _Logger.Write(message.Replace("\r\n", "\n").Replace("\n", "\r\n"), priority);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Uloží SQL command do logu (při execQuery)
    /// </summary>
    private void logQuery(string command, string phase, params SqlParameter[] sqlParams)
    {
      string paramsString = string.Empty;
      if (sqlParams != null && sqlParams.Length > 0)
      {
        foreach (SqlParameter param in sqlParams)
        {
          // Each parameter appears as name=value, with string values in single quotes, and the
          // entries are separated by commas.
          var p = param.ParameterName + "=" + quotSqlParamValue(param);

          if (!string.IsNullOrEmpty(paramsString))
            paramsString += ", ";

          paramsString += p;
        }
        // The parameter section is added only when there are parameters; otherwise just the phase
        // and command are logged.
        paramsString = "; Parameters: " + paramsString + "\n";
      }
      LogMessage($">> COMMAND ({phase}) <<: \n\t{command}\n{paramsString}");
    }


    /// <summary>
    /// A null value prints as NULL, strings are wrapped in single quotes without escaping, and
    /// other values use ToString.
    /// </summary>
    private string quotSqlParamValue(SqlParameter p)
    {
      if (p.Value == null)
        return "NULL";

      else if (p.Value is string)
        return "'" + p.Value.ToString() + "'";

      else
        return p.Value.ToString();
    }

    /// <summary>
    /// Joins up to maxCount items, each in double quotes, and appends ",..." when items were left
    /// out. For example ["a","b","c"] with maxCount 2 gives "a", "b",... and an empty list gives an
    /// empty string.
    /// </summary>
    private static string getFirstItems(List<string> items, int maxCount)
    {
      var str = string.Empty;
      for (int i = 0; i < Math.Min(maxCount, items.Count); i++)
      {
        if (i > 0)
          str += ", ";

        str = str + "\"" + items[i] + "\"";
      }
      if (maxCount < items.Count)
        str += ",...";

      return str;
    }

    /// <summary>
    /// Adds the separator only when both parts are non-empty: ("a","b",";") gives "a;b",
    /// ("","b",";") gives "b", and ("a","",";") gives "a".
    /// </summary>
    private static string append(string originalValue, string value, string separator)
    {
      var txt = originalValue;
      if (!string.IsNullOrEmpty(txt) && !string.IsNullOrEmpty(value))
        txt += separator;
      txt += value;

      return txt;
    }

    #region AutoGrouping.DEBUG helpers

    /// <summary>
    /// Builds a multi-line, tab-indented summary that puts each total from TotalCounts next to the
    /// matching value from AffectedCounts, and adds the added and removed coupling and hidden-item
    /// counts; both count objects must be set.
    /// </summary>
    private string getCountsAsString(AutoGroupingResult result)
    {
      string countsInfo =
        $"\tGroupings:          total {result.TotalCounts.GroupingsCount}, affected: {result.AffectedCounts.GroupingsCount} \n" +
        $"\tCoupledProduct:     total {result.TotalCounts.CoupledProductCount}, for {result.TotalCounts.MainCoupledCount}, " +
        $" in affected groupings {result.AffectedCounts.CoupledProductCount} for {result.AffectedCounts.MainCoupledCount}, " +
        $" added rows {result.AffectedCounts.NewCoupledProducts}, deleted rows {result.AffectedCounts.DeletedCoupledProducts} \n" +
        $"\tHidden products:    total {result.TotalCounts.HiddenItemsCount}, in affected: {result.AffectedCounts.HiddenItemsCount}, " +
        $"added {result.AffectedCounts.NewHiddenItemsCount}, removed {result.AffectedCounts.UnhiddenUnCoupledProducts}";

      return countsInfo;
    }

    #endregion AutoGrouping.DEBUG helpers

    #region Language-specific helpers

    /// <summary>
    /// Returns the code of the language that _core reports as default.
    /// </summary>
    private string getDefLanguageCode()
    {
      Language defLang = _core.GetDefaultLanguage();
      return defLang.Code;
    }

    #endregion Language-specific helpers

    /// <summary>
    /// Builds a SQL condition on the bitIsDraft column of the given table name or alias for use in
    /// a WHERE clause, and any unlisted mode falls back to non-drafts only.
    /// </summary>
    private string getDraftISOCondition(string ISOTabName, EnumDraftMode draftMode)
    {
      switch (draftMode)
      {
        case EnumDraftMode.WITHOUTDRAFTS: return ISOTabName + ".bitIsDraft=0";
        // SQL gives AND precedence over OR, so this matches drafts, or non-drafts whose
        // intIDRefObject is null; the outer parentheses keep it grouped when the result is ANDed
        // with other conditions.
        case EnumDraftMode.WITHDRAFTS: return "(" + ISOTabName + ".bitIsDraft=1 OR " + ISOTabName + ".bitIsDraft=0 AND " + ISOTabName + ".intIDRefObject is null)";
        case EnumDraftMode.ONLYDRAFTS: return ISOTabName + ".bitIsDraft=1";
        default: return ISOTabName + ".bitIsDraft=0";
      }
    }
  }
}
