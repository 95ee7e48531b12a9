/*
 * Serializable field holder for CommRequest. Key fields and Status default to int.MinValue and
 * DateCreated defaults to DateTime.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.Communication
{
	[Serializable]
	public class CommRequestAttributes : BaseAttributes
	{
		public int IDCommRequest = int.MinValue;
		public int IDCommService = int.MinValue;
		public int Status = int.MinValue;
		public DateTime DateCreated = DateTime.MinValue;
		public string Request = string.Empty;
		public string Response = string.Empty;

		/// <summary>
		/// IDCommRequest doubles as the generic primary key.
		/// </summary>
		public override int GetPrimaryKey() { return IDCommRequest; }

		public override void SetPrimaryKey(int Value) { IDCommRequest = Value; }
	}
}
