/*
 * Exposes the UrlRewriteMicropipeline section of the web configuration and its Micromodules
 * collection of add entries.
 */
using System;
using System.Configuration;

namespace Quaretix.InShop.Modules.UrlRewriteMicropipeline.Configuration
{
	/// <summary>
	/// Sekce web.config &lt;UrlRewriteMicropipeline&gt; se seznamem micromodulu (&lt;Micromodules&gt;&lt;add .../&gt;).
	/// </summary>
	public class UrlRewriteMicropipelineSection : ConfigurationSection
	{
		public const string SectionName = "UrlRewriteMicropipeline";

		public static UrlRewriteMicropipelineSection Section
		{
			// GetSection returns null when the section is not declared, and the pipeline module
			// then builds an empty chain.
			get { return (UrlRewriteMicropipelineSection)System.Web.Configuration.WebConfigurationManager.GetSection(SectionName); }
		}

		[ConfigurationProperty("Micromodules", IsDefaultCollection = false)]
		[ConfigurationCollection(typeof(MicromoduleConfigurationElementCollection))]
		public MicromoduleConfigurationElementCollection Micromodules
		{
			// The collection is typed through MicromoduleConfigurationElementCollection.
			get { return (MicromoduleConfigurationElementCollection)base["Micromodules"]; }
		}
	}
}
