using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer;
 

 
namespace Quaretix.InShop.Modules
{        
    #region enums declaration
	public enum EnumTagCachingOption
	{
		/// <summary>
		/// Zero is not a separate flag; a HasFlag test for can_cache always succeeds.
		/// </summary>
		can_cache = 0,
		/// <summary>
		/// The values are bit flags and bit 0 is unused; for example can_cache_in_productlist |
		/// can_cache_in_levellist = 2 + 4 = 6.
		/// </summary>
		can_cache_in_productlist = 1 << 1,
		can_cache_in_levellist = 1 << 2,
		can_cache_in_manufacturerlist = 1 << 3,
		/// <summary>
		/// Bit 7 has the value 128, so it can be combined with the list flags without overlapping
		/// them.
		/// </summary>
		disable_cache = 1 << 7
	}

    /// <summary>
    /// Sequential values, not flags, so each variable has exactly one source.
    /// </summary>
    public enum EnumVariableTypeForCachingContext
    {
        uservariable = 0,
        templateparameter = 1,
        currentstate = 2,
        form = 3,
        /// <summary>
        /// A parameter of the tag itself (CallTemplate's attributes).
        /// </summary>
        Self = 4
    }


	public enum EnumListStyle
	{
		RADIO			= 0,
		CHECK			= 1
	}

	/// <summary>
	/// Constants for Designer frequency switch
	/// </summary>
	public enum EnumSystemCheckFrequencyType
	{
		/// <summary>
		/// Check should be run every X minutes (X is configured with property FrequencyInMinutes for each check separately)
		/// </summary>
		HOURLY		= 0,	
		/// <summary>
		/// Check should be run once a day at time specified in Designer (configured in ConfigInShop under the code "SystemChecks")
		/// </summary>
		DAILY		= 1,		
		/// <summary>
		/// Check should be run once a week at time and day specified in Designer (configured in ConfigInShop under the code "SystemChecks") 
		/// </summary>
		WEEKLY		= 2,
		/// <summary>
		/// The stored frequency is none of the above
		/// </summary>
		HasNotDefinedFreqType = -1
	}


    #endregion
}
