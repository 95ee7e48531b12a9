/*
 * Declares the contracts between the scheduler and its pluggable task assemblies. ITaskModule
 * describes and translates a module's tasks. ITask, extended by ITaskExtension, runs one task and
 * exposes its progress, phase, message, exception and result context. TaskModule in
 * TaskModulesManager.cs finds these types by interface full name and calls ITaskModule.Init before
 * returning a module.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.BusinessLayer;
using System.Xml.Serialization;

namespace Quaretix.InShop.Modules.Scheduler
{
    public interface ITask
    {
        string Message{ get;}
        Exception LastException { get;}
        string LastPhase { get; set; }
        string ResultContext { get; set; }
        bool Init(TaskInfrastructure infrastructure);
        TaskRunResultEnum Run(string taskName, TaskBase task);
        TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask);
        void Stop();
        event EventHandler<ProgressChangedEventArgs> OnProgress;
    }

    public interface ITaskExtension : ITask
    {
        /// <summary>
        /// Adds a TaskRunInfo argument, so the task can set flags such as bNeedSchedulerRestart on
        /// an object the caller still holds after Run returns.
        /// </summary>
        TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask, TaskRunInfo taskRunInfo);
    }

    public interface ITaskModule
    {
        void Init(TaskInfrastructure infrastructure);
        List<TaskInfo> getTasks(string LangCode);
        string getTaskDescription(TaskBase task);
        void ShowTaskRunResult(ScheduledTask task, int IDRunTask, string ResultContext);
        bool TaskIsPrepared(string taskIdent);
        string translateTaskAction(TaskBase task, string action);
        string translateTaskAction(string taskIdent, string action);
    }
}
