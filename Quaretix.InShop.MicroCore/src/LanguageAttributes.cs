/*
 * Holds a language record's fields; the primary key overrides map the generic key accessors onto
 * IDLanguage.
 */
using System;
using Quaretix.InShop.MicroCore;

[Serializable]

#region LanguageAttributesDefinition

	public class LanguageAttributes : ISObjectBaseAttributes
	{


	public override int GetPrimaryKey()
		{
			return IDLanguage;
		} 
 
		public override void SetPrimaryKey(Int32 Value)
		{
			IDLanguage = Value;
		}

		/// <summary>
		/// Starts at Int32.MinValue until SetPrimaryKey assigns it.
		/// </summary>
		public Int32 IDLanguage = -2147483648;
		public String Name = String.Empty;
		public Int32 IDCurrency = -2147483648;
		public bool IsDefault = false;
	}

#endregion
