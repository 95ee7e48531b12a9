using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaretix.InShop.DataConnectors;

namespace Quaretix.InShop.Tests
{
	/// <summary>
	/// What a connector reports during a run, as its caller (the module or the scheduler's task) receives it: the
	/// completed and the failed steps. Linked into the connector test projects.
	/// </summary>
	public class ConnectorRun
	{
		public readonly List<ExecutedCompletedEventArgs> Completed = new List<ExecutedCompletedEventArgs>();
		public readonly List<ExecutedFailEventArgs> Failed = new List<ExecutedFailEventArgs>();

		public ConnectorRun(DataConnector connector)
		{
			connector.ExecuteCompleted += (s, e) => Completed.Add(e);
			connector.ExecuteFailed += (s, e) => Failed.Add(e);
		}

		public IEnumerable<Exception> Errors
		{
			get { return Failed.Select(f => f.Exception); }
		}

		/// <summary>The state the whole import or export ended in.</summary>
		public States Result(ActionsIdentifier action)
		{
			return Completed.Last(e => e.ActionIdentifier == action && e.IsExecuteCompleted).State;
		}

		/// <summary>A new empty folder in the temporary folder.</summary>
		public static string NewFolder(string prefix)
		{
			string dir = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
