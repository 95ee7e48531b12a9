using System;
using System.Collections.Generic;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.MicroCore
{
	/// <summary>
	/// The core module that owns the MicroCore submodules (BaseModule descendants); each
	/// submodule is created with its owning core module. The submodules read through the core
	/// module's database engine and keep the data read for a cache key in its cache.
	/// </summary>
	public class MicroCoreModule
	{
		private readonly DBEngine _DBEngine;
		private readonly MicroCoreBases _Bases;
		internal readonly Dictionary<string, ObjectData> ReadCache = new Dictionary<string, ObjectData>();

		public MicroCoreModule()
		{
			_Bases = new MicroCoreBases(this);
		}

		public MicroCoreModule(DBEngine inDBEngine) : this()
		{
			_DBEngine = inDBEngine;
		}

		public DBEngine DBEngine
		{
			get { return _DBEngine; }
		}

		/// <summary>
		/// The basic submodules (reading of objects by stored procedures).
		/// </summary>
		public MicroCoreBases Bases
		{
			get { return _Bases; }
		}
	}

	/// <summary>
	/// The basic submodules of a core module.
	/// </summary>
	public class MicroCoreBases
	{
		private readonly BaseModule _BaseModule;

		public MicroCoreBases(MicroCoreModule inMicroCoreModule)
		{
			_BaseModule = new BaseModule(inMicroCoreModule);
		}

		public BaseModule BaseModule
		{
			get { return _BaseModule; }
		}
	}
}
