/*
 * Declares the task state and run-result enums. In the result enum, UNKNOWN is 0 and NOT_SET is
 * Int32.MinValue.
 */
using System;

using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Scheduler
{
	public enum TaskStateEnum { WAITING, EXECUTING, FINISHED, FINISHEDWITHERROR, WAITINGWITHERROR }

	public enum TaskRunResultEnum { UNKNOWN = 0, SUCCESS, FAILED, FINISHEDWITHERROR, MISCONFIGURED, CANCELLED, NOT_SET = Int32.MinValue }

}
