/*
 * Event data for a transfer: its status, phase, errors as a table or exception, key and missing
 * UIDs.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Quaretix.InShop.Designer.Modules
{
	public class TransferEventArgs : EventArgs
	{
		public TransferStatus Status;
		public string Phase;
		public DataTable Errors;
		public Exception Error;
    public string TransferKey;
    public List<string> MissingUIDs;
	}
}
