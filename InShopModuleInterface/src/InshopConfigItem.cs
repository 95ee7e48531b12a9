using System;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Trida, ktera reprezentuje jeden item v InshopConfigTable
	/// </summary>
	public class InshopConfigItem
	{
		/// <summary>
		/// Both fields are set only in the constructor and cannot be changed afterwards.
		/// </summary>
		private string _Type;
		private string _Value;
		
		public InshopConfigItem(string inType, string inValue)
		{
			_Type = inType;
			_Value = inValue;
		}

		public string Type
		{
			get
			{
				return _Type;
			}
		}

		public string Value
		{
			get
			{
				return _Value;
			}
		}
	}
}
