/*
 * Defines base types for data objects. BaseAttributes has primary key accessors that throw unless
 * a subclass overrides them, and ISObjectBaseAttributes adds an object id. BaseData pairs an
 * attributes instance with an ObjectData sized by a capacity. Also declares an empty module class
 * and an exception that carries a procedure name.
 */
using System;

namespace Quaretix.InShop.MicroCore
{
  public class AccountGroupsModule : BaseModule
  {
		public AccountGroupsModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) { }
		
		public void ReleaseSubModuls() 
		{
		}
  }

	public class EMicroSqlError: Exception
	{
		/// <summary>
		/// The constructor leaves this unset, so callers assign it after creating the exception.
		/// </summary>
		public string ProcedureName;
		public EMicroSqlError(string Message, Exception innerException): base(Message, innerException)
		{
		}
	}

	[Serializable]
	public class BaseAttributes
	{
		public virtual bool IsLongPrimaryKey
		{ 
			get {return false;}
		}

		public virtual int GetPrimaryKey()
		{
			throw new Exception("PrimaryKey not implemented");
		} 
		public virtual long GetLongPrimaryKey()
		{
			// A subclass that reports a long key must override this method; otherwise the int key
			// is widened, so a key of 5 returns 5L.
			if (IsLongPrimaryKey) throw new Exception("LongPrimaryKey is not implemented"); 
			return GetPrimaryKey();
		} 
 
		public virtual void SetPrimaryKey(Int32 Value)
		{
			throw new Exception("PrimaryKey not implemented");
		}

		public virtual void SetPrimaryKey(Int64 Value)
		{
			throw new Exception("PrimaryKey not implemented");
		}
	}

	[Serializable]
	public class ISObjectBaseAttributes : BaseAttributes
	{
		public Int32 IDISObject = 0;
	}

  	public class BaseData
	{
#region Variables

  public BaseAttributes Attributes;

		public ObjectData Data;

#endregion

#region Constructors
	
		/// <summary>
		/// Chains to the capacity constructor with 0, so Data is never null.
		/// </summary>
		public BaseData() : this (0) {}

    public Boolean IsChangeObject = true; 
    public int IDLanguage = -1;


		public BaseData(int Capacty)
		{
			Data = new ObjectData(Capacty);
		}

#endregion
	}

}
