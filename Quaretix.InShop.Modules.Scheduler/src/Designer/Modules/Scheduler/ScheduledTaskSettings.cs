/*
 * Exposes three string settings for e-mail sender and recipients and the report recipient. They
 * are grouped under the name in SettingsGroupName, and storage is handed to the provider named on
 * the class. Each property reads and writes the base indexer under its own name.
 */
namespace Quaretix.InShop.Designer.Modules.Scheduler
{
	using System.ComponentModel;
	using System.Configuration;
	using System.Configuration.Provider;
	using Quaretix.inShop.DatabaseLayer.DBEngine;
	using Quaretix.InShop.DatabaseLayer;

	[SettingsGroupName("Modules.ScheduledTaskModule")]
	[SettingsProvider(typeof(SqlSettingsProvider))]
	public class ScheduledTaskSettings : ApplicationSettingsBase
	{
		#region Settings names
		/// <summary>
		/// This repeats the literal in the SettingsGroupName attribute above, so the two must be
		/// changed together.
		/// </summary>
		public const string SettingsGroupName = "Modules.ScheduledTaskModule";
		#endregion

		#region Settings

		#region Emails

		#region Reports


		/// <summary>
		/// The getter casts the indexer result to string, so the setting's value must be a string
		/// or null.
		/// </summary>
		[ApplicationScopedSetting]
		public string Email_recipient
		{
			get
			{
				return (string)this["Email_recipient"];
			}
			set
			{
				this["Email_recipient"] = value;
			}
		}

		[ApplicationScopedSetting]
		public string Email_sender
		{
			get
			{
				return (string)this["Email_sender"];
			}
			set
			{
				this["Email_sender"] = value;
			}
		}

		[ApplicationScopedSetting]
		public string Report_recipient
		{
			get
			{
				return (string)this["Report_recipient"];
			}
			set
			{
				this["Report_recipient"] = value;
			}
		}
		#endregion



		#endregion
		#endregion

	}
}
