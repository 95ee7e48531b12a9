/*
 * Maps one add entry of the micromodule list to typed properties. name is required and is the
 * collection key, enabled defaults to true, and assembly and type are required and are used to
 * create the instance.
 */
using System;
using System.Configuration;

namespace Quaretix.InShop.Modules.UrlRewriteMicropipeline.Configuration
{
	/// <summary>
	/// Jeden micromodul: jmeno, zapnuti a typ (Assembly je jmeno sestaveni, nebo soubor .dll v bin).
	/// </summary>
	public class MicromoduleConfigurationElement : ConfigurationElement
	{
		[ConfigurationProperty("name", IsRequired = true, IsKey = true)]
		public string Name
		{
			// Each value is read from the configuration system's property bag under its attribute
			// name.
			get { return (string)base["name"]; }
			set { base["name"] = value; }
		}

		[ConfigurationProperty("enabled", DefaultValue = true)]
		public bool Enabled
		{
			get { return (bool)base["enabled"]; }
			set { base["enabled"] = value; }
		}

		[ConfigurationProperty("assembly", IsRequired = true)]
		public string Assembly
		{
			get { return (string)base["assembly"]; }
			set { base["assembly"] = value; }
		}

		[ConfigurationProperty("type", IsRequired = true)]
		public string Type
		{
			get { return (string)base["type"]; }
			set { base["type"] = value; }
		}
	}
}
