using System;
using System.Configuration;

namespace Quaretix.InShop.Modules.UrlRewriteMicropipeline.Configuration
{
	/// <summary>
	/// Micromoduly v poradi, v jakem je retezec vola.
	/// </summary>
	public class MicromoduleConfigurationElementCollection : ConfigurationElementCollection
	{
		protected override ConfigurationElement CreateNewElement()
		{
			return new MicromoduleConfigurationElement();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((MicromoduleConfigurationElement)element).Name;
		}
	}
}
