/*
 * Contract for controlling a task service. It is initialised with the infrastructure, starts and
 * stops the service, and cancels a scheduled task by ID. It exposes the service status and last
 * error, and raises status, task and progress events.
 */
using System;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
  using System;
  using Quaretix.InShop.Modules.Scheduler;  

  public interface ITaskServiceController
  {
    event EventHandler<ServiceStatusEventArgs> ServiceStatusUpdated;
    event EventHandler<TaskChangedEventArgs> TaskStatusChanged;
    event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;
            
    void Init(DesignerInfrastructure infrastructure);
    void StartService();
    void StopService();
    void CancelTask(int IDScheduledTask);
    Quaretix.InShop.Modules.Scheduler.ServiceStatusEnum ServiceStatus { get;}
    Exception LastError { get; }

  }
}
