// Part of the service manager's stand-in for the scheduler service (stubs/SchedulerServiceManager): the status label of
// the Designer's scheduler module (070, ServiceStatusLabel) asks Windows' management instrumentation, through this class
// of its namespace, for the account the running service was started under (Mono's System.Management answers every
// query with NotImplementedException). It answers that one query, SELECT StartName FROM Win32_Service WHERE Name='...':
// the scheduler service while mono-service hosts it, with the account it runs under; no service otherwise.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Stubs.SchedulerServiceManager;

namespace Quaretix.InShop.Designer.Modules.Scheduler.Controls
{
	public class ManagementObjectSearcher : IDisposable
	{
		private readonly string query;

		public ManagementObjectSearcher(string query)
		{
			this.query = query;
		}

		public List<Dictionary<string, object>> Get()
		{
			Match select = Regex.Match(query, @"^SELECT StartName FROM Win32_Service WHERE Name='([^']*)'$", RegexOptions.IgnoreCase);
			if (!select.Success)
				throw new NotSupportedException("The service manager's stand-in answers no query " + query);
			List<Dictionary<string, object>> services = new List<Dictionary<string, object>>();
			string account = SchedulerService.Account();
			if (account != null && string.Equals(select.Groups[1].Value, SchedulerService.ServiceName, StringComparison.OrdinalIgnoreCase))
				services.Add(new Dictionary<string, object> { { "StartName", account } });
			return services;
		}

		public void Dispose()
		{
		}
	}
}
