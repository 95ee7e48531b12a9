// Replacement for Microsoft.ApplicationBlocks.Data.SqlHelper (the Data Access Application Block, in the
// build with async and timeout overloads that the shop uses). Only the overloads the parts call are here;
// each one runs its command through System.Data.SqlClient. Positional values are matched to a stored
// procedure's parameters in declared order (derived once per procedure and connection string, then cached);
// typed params take their values from the DataRow columns named like the parameters.
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace Microsoft.ApplicationBlocks.Data
{
	public sealed class SqlHelper
	{
		private SqlHelper() { }

		#region Command preparation
		/// <summary>
		/// Unlike the library, this stub does not reject a null or empty commandText with
		/// ArgumentNullException; the command is simply created with it.
		/// </summary>
		private static SqlCommand PrepareCommand(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters, int? timeout = null)
		{
			if (transaction != null && transaction.Connection == null)
				throw new ArgumentException("The transaction was rollbacked or commited, please provide an open transaction.", "transaction");
			if (connection == null)
				throw new ArgumentNullException("connection");
			// A connection opened here stays open after the runners below return, whereas the
			// library closes a connection it opened itself once the command has run.
			if (connection.State != ConnectionState.Open)
				connection.Open();
			SqlCommand command = new SqlCommand(commandText, connection, transaction);
			command.CommandType = commandType;
			if (timeout.HasValue)
				command.CommandTimeout = timeout.Value;
			if (commandParameters != null)
				foreach (SqlParameter p in commandParameters)
				{
					if (p == null) continue;
					if ((p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput) && p.Value == null)
						p.Value = DBNull.Value;
					command.Parameters.Add(p);
				}
			return command;
		}

		// Detaches the parameters so the caller may reuse them; output values stay in the SqlParameter objects.
		private static void Detach(SqlCommand command)
		{
			command.Parameters.Clear();
		}

		private static void DetachAfterReader(SqlCommand command)
		{
			foreach (SqlParameter p in command.Parameters)
				if (p.Direction != ParameterDirection.Input)
					return;
			command.Parameters.Clear();
		}
		#endregion

		#region Stored procedure parameters (positional values, DataRow)
		private static readonly Hashtable paramCache = Hashtable.Synchronized(new Hashtable());

		private static SqlParameter[] GetSpParameterSet(SqlConnection connection, SqlTransaction transaction, string spName)
		{
			string key = connection.ConnectionString + ":" + spName;
			SqlParameter[] cached = (SqlParameter[])paramCache[key];
			if (cached == null)
			{
				// The stub derives the parameters on the caller's own connection, inside its
				// transaction if one is given; the library derives them on a clone of the
				// connection.
				SqlCommand command = PrepareCommand(connection, transaction, CommandType.StoredProcedure, spName, null);
				SqlCommandBuilder.DeriveParameters(command);
				ArrayList list = new ArrayList();
				foreach (SqlParameter p in command.Parameters)
					if (p.Direction != ParameterDirection.ReturnValue)
						list.Add(p);
				command.Parameters.Clear();
				cached = (SqlParameter[])list.ToArray(typeof(SqlParameter));
				paramCache[key] = cached;
			}
			SqlParameter[] clone = new SqlParameter[cached.Length];
			for (int i = 0; i < cached.Length; i++)
				clone[i] = (SqlParameter)((ICloneable)cached[i]).Clone();
			return clone;
		}

		private static SqlParameter[] ParametersFromValues(SqlConnection connection, SqlTransaction transaction, string spName, object[] parameterValues)
		{
			if (parameterValues == null || parameterValues.Length == 0)
				return null;
			// Values that already are parameters go as they are.
			if (parameterValues[0] is SqlParameter)
				return Array.ConvertAll(parameterValues, v => (SqlParameter)v);
			SqlParameter[] commandParameters = GetSpParameterSet(connection, transaction, spName);
			if (commandParameters.Length != parameterValues.Length)
				throw new ArgumentException("Parameter count does not match Parameter Value count.");
			for (int i = 0; i < commandParameters.Length; i++)
			{
				object value = parameterValues[i];
				if (value is IDbDataParameter)
					value = ((IDbDataParameter)value).Value;
				commandParameters[i].Value = value ?? DBNull.Value;
			}
			return commandParameters;
		}

		private static SqlParameter[] ParametersFromRow(SqlConnection connection, string spName, DataRow dataRow, SqlTransaction transaction = null)
		{
			if (dataRow == null || dataRow.ItemArray.Length == 0)
				return null;
			SqlParameter[] commandParameters = GetSpParameterSet(connection, transaction, spName);
			foreach (SqlParameter p in commandParameters)
			{
				// TrimStart removes every leading '@', whereas the library drops exactly the first
				// character and throws when a parameter name is null or only one character long.
				string column = p.ParameterName.TrimStart('@');
				if (dataRow.Table.Columns.IndexOf(column) != -1)
					p.Value = dataRow[column];
			}
			return commandParameters;
		}
		#endregion

		#region Core runners
		private static int NonQuery(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters, int? timeout = null)
		{
			SqlCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandParameters, timeout);
			int result = command.ExecuteNonQuery();
			Detach(command);
			return result;
		}

		private static async Task<int> NonQueryAsync(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			SqlCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandParameters);
			int result = await command.ExecuteNonQueryAsync();
			Detach(command);
			return result;
		}

		private static object Scalar(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters, int? timeout = null)
		{
			SqlCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandParameters, timeout);
			object result = command.ExecuteScalar();
			Detach(command);
			return result;
		}

		private static async Task<object> ScalarAsync(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			SqlCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandParameters);
			object result = await command.ExecuteScalarAsync();
			Detach(command);
			return result;
		}

		private static SqlDataReader Reader(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters, CommandBehavior behavior = CommandBehavior.Default, int? timeout = null)
		{
			SqlCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandParameters, timeout);
			SqlDataReader reader = command.ExecuteReader(behavior);
			DetachAfterReader(command);
			return reader;
		}

		private static async Task<SqlDataReader> ReaderAsync(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters, CommandBehavior behavior = CommandBehavior.Default, int? timeout = null)
		{
			SqlCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandParameters, timeout);
			SqlDataReader reader = await command.ExecuteReaderAsync(behavior);
			DetachAfterReader(command);
			return reader;
		}

		private static DataSet Dataset(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			SqlCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandParameters);
			DataSet dataSet = new DataSet();
			new SqlDataAdapter(command).Fill(dataSet);
			Detach(command);
			return dataSet;
		}
		#endregion

		#region ExecuteNonQuery
		/// <summary>
		/// No check is made for a null or empty connection string or procedure name; the library
		/// throws ArgumentNullException for either.
		/// </summary>
		public static int ExecuteNonQuery(string connectionString, string spName, params object[] parameterValues)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
				return ExecuteNonQuery(connection, spName, parameterValues);
		}

		public static async Task<int> ExecuteNonQueryAsync(string connectionString, string spName, params object[] parameterValues)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				await connection.OpenAsync();
				return await ExecuteNonQueryAsync(connection, spName, parameterValues);
			}
		}

		public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText)
		{
			return NonQuery(connection, null, commandType, commandText, null);
		}

		/// <summary>
		/// Every transaction overload in this stub reads transaction.Connection first, so a null
		/// transaction gives NullReferenceException, where the library throws
		/// ArgumentNullException.
		/// </summary>
		public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText)
		{
			return NonQuery(transaction.Connection, transaction, commandType, commandText, null);
		}

		public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return NonQuery(connection, null, commandType, commandText, commandParameters);
		}

		public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return NonQuery(transaction.Connection, transaction, commandType, commandText, commandParameters);
		}

		public static Task<int> ExecuteNonQueryAsync(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return NonQueryAsync(connection, null, commandType, commandText, commandParameters);
		}

		public static Task<int> ExecuteNonQueryAsync(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return NonQueryAsync(transaction.Connection, transaction, commandType, commandText, commandParameters);
		}

		public static int ExecuteNonQuery(SqlConnection connection, string spName, params object[] parameterValues)
		{
			return NonQuery(connection, null, CommandType.StoredProcedure, spName, ParametersFromValues(connection, null, spName, parameterValues));
		}

		public static int ExecuteNonQuery(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			return NonQuery(transaction.Connection, transaction, CommandType.StoredProcedure, spName, ParametersFromValues(transaction.Connection, transaction, spName, parameterValues));
		}

		public static Task<int> ExecuteNonQueryAsync(SqlConnection connection, string spName, params object[] parameterValues)
		{
			return NonQueryAsync(connection, null, CommandType.StoredProcedure, spName, ParametersFromValues(connection, null, spName, parameterValues));
		}

		public static Task<int> ExecuteNonQueryAsync(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			return NonQueryAsync(transaction.Connection, transaction, CommandType.StoredProcedure, spName, ParametersFromValues(transaction.Connection, transaction, spName, parameterValues));
		}

		public static int ExecuteNonQueryWithTimeout(SqlConnection connection, string spName, int timeout, params object[] parameterValues)
		{
			return NonQuery(connection, null, CommandType.StoredProcedure, spName, ParametersFromValues(connection, null, spName, parameterValues), timeout);
		}

		public static int ExecuteNonQueryWithTimeout(SqlTransaction transaction, string spName, int timeout, params object[] parameterValues)
		{
			return NonQuery(transaction.Connection, transaction, CommandType.StoredProcedure, spName, ParametersFromValues(transaction.Connection, transaction, spName, parameterValues), timeout);
		}

		public static int ExecuteNonQueryTypedParams(SqlConnection connection, string spName, DataRow dataRow)
		{
			return NonQuery(connection, null, CommandType.StoredProcedure, spName, ParametersFromRow(connection, spName, dataRow));
		}

		public static int ExecuteNonQueryTypedParams(SqlTransaction transaction, string spName, DataRow dataRow)
		{
			return NonQuery(transaction.Connection, transaction, CommandType.StoredProcedure, spName, ParametersFromRow(transaction.Connection, spName, dataRow, transaction));
		}
		#endregion

		#region ExecuteDataset / FillDataset / UpdateDataset
		public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText)
		{
			return Dataset(connection, null, commandType, commandText, null);
		}

		public static DataSet ExecuteDataset(SqlTransaction transaction, CommandType commandType, string commandText)
		{
			return Dataset(transaction.Connection, transaction, commandType, commandText, null);
		}

		public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Dataset(connection, null, commandType, commandText, commandParameters);
		}

		public static DataSet ExecuteDataset(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Dataset(transaction.Connection, transaction, commandType, commandText, commandParameters);
		}

		public static DataSet ExecuteDataset(SqlConnection connection, string spName, params object[] parameterValues)
		{
			return Dataset(connection, null, CommandType.StoredProcedure, spName, ParametersFromValues(connection, null, spName, parameterValues));
		}

		public static DataSet ExecuteDataset(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			return Dataset(transaction.Connection, transaction, CommandType.StoredProcedure, spName, ParametersFromValues(transaction.Connection, transaction, spName, parameterValues));
		}

		public static DataSet ExecuteDatasetTypedParams(SqlConnection connection, string spName, DataRow dataRow)
		{
			return Dataset(connection, null, CommandType.StoredProcedure, spName, ParametersFromRow(connection, spName, dataRow));
		}

		public static DataSet ExecuteDatasetTypedParams(SqlTransaction transaction, string spName, DataRow dataRow)
		{
			return Dataset(transaction.Connection, transaction, CommandType.StoredProcedure, spName, ParametersFromRow(transaction.Connection, spName, dataRow, transaction));
		}

		public static void FillDataset(SqlConnection connection, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames)
		{
			FillDataset(connection, commandType, commandText, dataSet, tableNames, null);
		}

		public static void FillDataset(SqlTransaction transaction, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames)
		{
			FillDataset(transaction, commandType, commandText, dataSet, tableNames, null);
		}

		public static void FillDataset(SqlConnection connection, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
		{
			Fill(connection, null, commandType, commandText, dataSet, tableNames, commandParameters);
		}

		public static void FillDataset(SqlTransaction transaction, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
		{
			Fill(transaction.Connection, transaction, commandType, commandText, dataSet, tableNames, commandParameters);
		}

		// The result sets go into tableNames in order (the first into tableNames[0], and so on).
		private static void Fill(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, SqlParameter[] commandParameters)
		{
			if (dataSet == null)
				throw new ArgumentNullException("dataSet");
			SqlCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandParameters);
			SqlDataAdapter adapter = new SqlDataAdapter(command);
			if (tableNames != null)
				for (int i = 0; i < tableNames.Length; i++)
					adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
			adapter.Fill(dataSet);
			Detach(command);
		}

		/// <summary>
		/// This stub checks no arguments, while the library throws ArgumentNullException for a null
		/// insert, delete or update command and for a null or empty table name before updating.
		/// </summary>
		public static void UpdateDataset(SqlCommand insertCommand, SqlCommand deleteCommand, SqlCommand updateCommand, DataSet dataSet, string tableName)
		{
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.InsertCommand = insertCommand;
			adapter.DeleteCommand = deleteCommand;
			adapter.UpdateCommand = updateCommand;
			adapter.Update(dataSet, tableName);
			dataSet.AcceptChanges();
		}
		#endregion

		#region ExecuteReader
		public static SqlDataReader ExecuteReader(SqlConnection connection, CommandType commandType, CommandBehavior behavior, string commandText)
		{
			return Reader(connection, null, commandType, commandText, null, behavior);
		}

		public static Task<SqlDataReader> ExecuteReaderAsync(SqlConnection connection, CommandType commandType, CommandBehavior behavior, string commandText)
		{
			return ReaderAsync(connection, null, commandType, commandText, null, behavior);
		}

		public static SqlDataReader ExecuteReader(SqlTransaction transaction, CommandType commandType, string commandText)
		{
			return Reader(transaction.Connection, transaction, commandType, commandText, null);
		}

		public static Task<SqlDataReader> ExecuteReaderAsync(SqlTransaction transaction, CommandType commandType, string commandText)
		{
			return ReaderAsync(transaction.Connection, transaction, commandType, commandText, null);
		}

		public static SqlDataReader ExecuteReader(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Reader(connection, null, commandType, commandText, commandParameters);
		}

		public static SqlDataReader ExecuteReader(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Reader(transaction.Connection, transaction, commandType, commandText, commandParameters);
		}

		public static Task<SqlDataReader> ExecuteReaderAsync(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return ReaderAsync(connection, null, commandType, commandText, commandParameters);
		}

		public static Task<SqlDataReader> ExecuteReaderAsync(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return ReaderAsync(transaction.Connection, transaction, commandType, commandText, commandParameters);
		}

		public static SqlDataReader ExecuteReader(SqlConnection connection, string spName, params object[] parameterValues)
		{
			return Reader(connection, null, CommandType.StoredProcedure, spName, ParametersFromValues(connection, null, spName, parameterValues));
		}

		public static SqlDataReader ExecuteReader(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			return Reader(transaction.Connection, transaction, CommandType.StoredProcedure, spName, ParametersFromValues(transaction.Connection, transaction, spName, parameterValues));
		}

		public static Task<SqlDataReader> ExecuteReaderAsync(SqlConnection connection, string spName, params object[] parameterValues)
		{
			return ReaderAsync(connection, null, CommandType.StoredProcedure, spName, ParametersFromValues(connection, null, spName, parameterValues));
		}

		public static Task<SqlDataReader> ExecuteReaderAsync(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			return ReaderAsync(transaction.Connection, transaction, CommandType.StoredProcedure, spName, ParametersFromValues(transaction.Connection, transaction, spName, parameterValues));
		}

		public static SqlDataReader ExecuteReaderTypedParams(SqlConnection connection, string spName, DataRow dataRow)
		{
			return Reader(connection, null, CommandType.StoredProcedure, spName, ParametersFromRow(connection, spName, dataRow));
		}

		public static SqlDataReader ExecuteReaderTypedParams(SqlTransaction transaction, string spName, DataRow dataRow)
		{
			return Reader(transaction.Connection, transaction, CommandType.StoredProcedure, spName, ParametersFromRow(transaction.Connection, spName, dataRow, transaction));
		}

		// With CommandType.StoredProcedure the values are matched to the procedure's parameters; otherwise
		// they must be SqlParameter objects.
		public static SqlDataReader ExecuteReaderWithTimeout(SqlConnection connection, CommandType commandType, string commandText, int timeout, params object[] parameterValues)
		{
			return Reader(connection, null, commandType, commandText, ParametersFromValues(connection, null, commandText, parameterValues), CommandBehavior.Default, timeout);
		}

		public static SqlDataReader ExecuteReaderWithTimeout(SqlTransaction transaction, CommandType commandType, string commandText, int timeout, params object[] parameterValues)
		{
			return Reader(transaction.Connection, transaction, commandType, commandText, ParametersFromValues(transaction.Connection, transaction, commandText, parameterValues), CommandBehavior.Default, timeout);
		}

		public static Task<SqlDataReader> ExecuteReaderWithTimeoutAsync(SqlConnection connection, CommandType commandType, string commandText, int timeout, params object[] parameterValues)
		{
			return ReaderAsync(connection, null, commandType, commandText, ParametersFromValues(connection, null, commandText, parameterValues), CommandBehavior.Default, timeout);
		}

		public static Task<SqlDataReader> ExecuteReaderWithTimeoutAsync(SqlTransaction transaction, CommandType commandType, string commandText, int timeout, params object[] parameterValues)
		{
			return ReaderAsync(transaction.Connection, transaction, commandType, commandText, ParametersFromValues(transaction.Connection, transaction, commandText, parameterValues), CommandBehavior.Default, timeout);
		}
		#endregion

		#region ExecuteScalar
		public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText)
		{
			return Scalar(connection, null, commandType, commandText, null);
		}

		public static object ExecuteScalar(SqlTransaction transaction, CommandType commandType, string commandText)
		{
			return Scalar(transaction.Connection, transaction, commandType, commandText, null);
		}

		public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Scalar(connection, null, commandType, commandText, commandParameters);
		}

		public static object ExecuteScalar(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Scalar(transaction.Connection, transaction, commandType, commandText, commandParameters);
		}

		public static Task<object> ExecuteScalarAsync(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return ScalarAsync(connection, null, commandType, commandText, commandParameters);
		}

		public static Task<object> ExecuteScalarAsync(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return ScalarAsync(transaction.Connection, transaction, commandType, commandText, commandParameters);
		}

		public static object ExecuteScalar(SqlConnection connection, string spName, params object[] parameterValues)
		{
			return Scalar(connection, null, CommandType.StoredProcedure, spName, ParametersFromValues(connection, null, spName, parameterValues));
		}

		public static object ExecuteScalar(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			return Scalar(transaction.Connection, transaction, CommandType.StoredProcedure, spName, ParametersFromValues(transaction.Connection, transaction, spName, parameterValues));
		}

		public static object ExecuteScalarTypedParams(SqlConnection connection, string spName, DataRow dataRow)
		{
			return Scalar(connection, null, CommandType.StoredProcedure, spName, ParametersFromRow(connection, spName, dataRow));
		}

		public static object ExecuteScalarTypedParams(SqlTransaction transaction, string spName, DataRow dataRow)
		{
			return Scalar(transaction.Connection, transaction, CommandType.StoredProcedure, spName, ParametersFromRow(transaction.Connection, spName, dataRow, transaction));
		}

		public static object ExecuteScalarWithTimeout(SqlConnection connection, CommandType commandType, string commandText, int timeout, params SqlParameter[] commandParameters)
		{
			return Scalar(connection, null, commandType, commandText, commandParameters, timeout);
		}

		public static object ExecuteScalarWithTimeout(SqlTransaction transaction, CommandType commandType, string commandText, int timeout, params SqlParameter[] commandParameters)
		{
			return Scalar(transaction.Connection, transaction, commandType, commandText, commandParameters, timeout);
		}
		#endregion
	}
}
