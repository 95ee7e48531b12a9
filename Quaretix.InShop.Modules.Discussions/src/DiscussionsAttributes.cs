/*
 * Field store for one discussion item, with IDDiscItem as the primary key. It keeps parent, forum,
 * account and object keys, author and content text, node level and child count, flags, nine Atr
 * fields, pros and cons, ballot figures and a mark.
 */
using System;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.Discussions
{
	/// <summary>
	/// Description of DiscussionsAttributes.
	/// </summary>
	internal class DiscussionsAttributes : Quaretix.InShop.MicroCore.BaseAttributes
	{
		public override Int32 GetPrimaryKey()
		{
			return this.IDDiscItem;
		}
		public override void SetPrimaryKey(Int32 Value)
		{
			this.IDDiscItem = Value;
		}
		public Int32 IDDiscItem = Int32.MinValue;
		public Int32 IDParentItem = Int32.MinValue;
		public Int32 IDForum = Int32.MinValue;
		public Int32 IDAccount = Int32.MinValue;
		public Int32 IDISObject = Int32.MinValue;
		public Int32 IDISObjectType = Int32.MinValue;
		public String Author = String.Empty;
		public String Email = String.Empty;
		public String IPAddress = String.Empty;
		public String Subject = String.Empty;
		public String Content = String.Empty;
		public Int32 NodeLevel = Int32.MinValue;
		public Int32 CntChildren = Int32.MinValue;
		public Boolean Hidden = false;
		public Boolean Forbidden = false;
		/// <summary>
		/// An unset date uses DBEngine.DATETIME_NULL_VALUE rather than a MinValue marker.
		/// </summary>
		public DateTime Added = DBEngine.DATETIME_NULL_VALUE;
		public Boolean Atr1 = false;
		public Boolean Atr2 = false;
		public Boolean Atr3 = false;
		public Int32 Atr4 = Int32.MinValue;
		public Int32 Atr5 = Int32.MinValue;
		public Int32 Atr6 = Int32.MinValue;
		public String Atr7 = String.Empty;
		public String Atr8 = String.Empty;
		public String Atr9 = String.Empty;
		public String Pros = String.Empty;
		public String Cons = String.Empty;
		public Int32 BltVoice = Int32.MinValue;
		public Int32 BltSuma = Int32.MinValue;
		public Int32 BltCount = Int32.MinValue;
		public Int32 Mark = Int32.MinValue;
		/// <summary>
		/// This Int16 starts at 0, not at a MinValue marker like the Int32 fields.
		/// </summary>
		public Int16 SendReply = 0;
		public String WWW = String.Empty;
	}
}
