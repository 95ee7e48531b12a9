using System;
using System.Data;
using System.Data.SqlClient;

namespace Quaretix.InShop.MicroCore
{
	/// <summary>
	/// Base of the MicroCore submodules; keeps the core module the submodule belongs to. Reads one
	/// object by a stored procedure: the columns of the procedure's first row go into the data of
	/// a BaseData under their names.
	/// </summary>
	public class BaseModule
	{
		protected MicroCoreModule _MicroCoreModule;
		private Exception _LastException;

		public BaseModule(MicroCoreModule inMicroCoreModule)
		{
			_MicroCoreModule = inMicroCoreModule;
		}

		/// <summary>
		/// The error of the last read that ended with RESULT_STATE.ERROR.
		/// </summary>
		public Exception LastException
		{
			get { return _LastException; }
		}

		/// <summary>
		/// Runs the procedure with the parameters @AttrNames[i] = AttrValues[i]. With UseCache the
		/// data read are kept under CacheKey and a later read with the same key takes them from
		/// there, unless RefreshCache asks for a new read.
		/// </summary>
		public RESULT_STATE ReadObjectRequest(string[] AttrNames, object[] AttrValues, ref BaseData OutData, string ProcName, bool UseCache, bool RefreshCache, string CacheKey)
		{
			ObjectData cached;
			if (UseCache && !RefreshCache && _MicroCoreModule.ReadCache.TryGetValue(CacheKey, out cached))
			{
				OutData = OutData ?? new BaseData();
				OutData.Data = cached;
				return RESULT_STATE.SUCCESS;
			}
			SqlParameter[] parameters = new SqlParameter[AttrNames.Length];
			for (int i = 0; i < AttrNames.Length; i++)
				parameters[i] = new SqlParameter("@" + AttrNames[i], AttrValues[i] ?? DBNull.Value);
			RESULT_STATE result = ReadObjectByParams(ref OutData, ProcName, parameters);
			if (result == RESULT_STATE.SUCCESS && UseCache)
				_MicroCoreModule.ReadCache[CacheKey] = OutData.Data;
			return result;
		}

		/// <summary>
		/// Runs the procedure with the given parameters and reads its first row into Data.
		/// </summary>
		public RESULT_STATE ReadObjectByParams(ref BaseData Data, string ProcName, SqlParameter[] Parameters)
		{
			_LastException = null;
			if (Data == null)
				Data = new BaseData();
			try
			{
				using (SqlDataReader reader = _MicroCoreModule.DBEngine.ExecuteReader(CommandType.StoredProcedure, ProcName, Parameters))
				{
					if (!reader.Read())
						return RESULT_STATE.NOTFOUND;
					ObjectData row = new ObjectData(reader.FieldCount);
					for (int i = 0; i < reader.FieldCount; i++)
						row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
					Data.Data = row;
				}
				return RESULT_STATE.SUCCESS;
			}
			catch (Exception ex)
			{
				_LastException = ex;
				return RESULT_STATE.ERROR;
			}
		}
	}
}
