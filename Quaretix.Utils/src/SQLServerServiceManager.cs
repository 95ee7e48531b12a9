/*
 * Finds one Windows service, on the local machine or a named one, and starts, stops, pauses,
 * resumes or reports it. Every public call looks the service up afresh from MachineName and
 * InstanceName, so those must be set before the call, and changes apply from the next call. The
 * control methods send a command, then poll once per second for up to 30 seconds until the target
 * state is reached, blocking the calling thread throughout. GetServiceStatus maps the state onto
 * ServiceStatus, which adds NotInstalled for a service that isn't found.
 */
using System;
using System.ServiceProcess;
using System.Threading;

namespace Quaretix.Utils
{
   /// <summary>
   /// Reuses the ServiceControllerStatus numbers, so a cast between the two enums keeps its
   /// meaning; NotInstalled takes -1, outside that range.
   /// </summary>
   public enum ServiceStatus
   {
      NotInstalled = -1, //stav specialne pro InShop, neni mezi stavy, co lze zjistit ze Service Manageru
      Running = ServiceControllerStatus.Running,                  // 4
      StartPending = ServiceControllerStatus.StartPending,        // 2
      Stopped = ServiceControllerStatus.Stopped,                  // 1
      StopPending = ServiceControllerStatus.StopPending,          // 3
      ContinuePending = ServiceControllerStatus.ContinuePending,  // 5
      Paused = ServiceControllerStatus.Paused,                    // 7
      PausePending = ServiceControllerStatus.PausePending         // 6
   }

   public class SQLServerServiceManager
   {
      private const string SQLSERVICENAME = "INSHOPSERVER"; //predpokladany vyraz pro nazev SQL sluzby
      private const string SQLSERVICEINSTANCENAME = "MSSQL${0}"; //predpokladany vyraz pro nazev SQL instance

      /// <summary>
      /// An empty string means the local machine; only string.Empty, not null, selects that path.
      /// </summary>
      private string machineName = string.Empty;
      /// <summary>
      /// An empty string selects the service named INSHOPSERVER; any other value builds the name
      /// from SQLSERVICEINSTANCENAME.
      /// </summary>
      private string instanceName = string.Empty;

      /// <summary>
      /// Returns the first service whose name matches case-insensitively, or null when none does.
      /// InstanceName "SHOP" looks for "MSSQL$SHOP", an empty InstanceName looks for
      /// "INSHOPSERVER", and a null one formats to "MSSQL$".
      /// </summary>
      private ServiceController GetSqlServerServiceController()
      {
         ServiceController sqlServerServiceController = null;         

         //ziskani sluzeb
         ServiceController[] services;
         if (machineName == string.Empty)
            services = ServiceController.GetServices();
         else
            services = ServiceController.GetServices(machineName);

         foreach(ServiceController service in services)
         {
            if (instanceName == string.Empty)
            {
               if (service.ServiceName.ToLower() == SQLSERVICENAME.ToLower())
               {
                  sqlServerServiceController = service;
                  break;
               }
            }
            else
            {
               if (service.ServiceName.ToLower() == string.Format(SQLSERVICEINSTANCENAME, instanceName).ToLower())
               {
                  sqlServerServiceController = service;
                  break;
               }
            }
         }
         return sqlServerServiceController;
      }

      /// <summary>
      /// Returns true at once if the service is already running. Otherwise it sends Start and polls
      /// up to 30 times, one second apart, returning whether Running was reached. Exceptions from
      /// the lookup or from Start aren't caught and reach the caller.
      /// </summary>
      public bool StartService()
      {
         ServiceController sqlServerServiceController = GetSqlServerServiceController();
         if (sqlServerServiceController == null) return false;

         if (sqlServerServiceController.Status == ServiceControllerStatus.Running) return true;

         sqlServerServiceController.Start();

         int i = 30;
         // ServiceController caches Status, so Refresh is needed each round to see a change. Each
         // round refreshes and then sleeps, so the state tested was read up to a second earlier.
         while ((i > 0)&&(sqlServerServiceController.Status != ServiceControllerStatus.Running))
         {
            sqlServerServiceController.Refresh();
            i--;
            Thread.Sleep(1000);
         }
         if ((i == 0)&&(sqlServerServiceController.Status != ServiceControllerStatus.Running)) return false;

         return (sqlServerServiceController.Status == ServiceControllerStatus.Running);
      }

      /// <summary>
      /// Same pattern as StartService, with Stopped as the target state.
      /// </summary>
      public bool StopService()
      {
         ServiceController sqlServerServiceController = GetSqlServerServiceController();
         if (sqlServerServiceController == null) return false;

         if (sqlServerServiceController.Status == ServiceControllerStatus.Stopped) return true;

         sqlServerServiceController.Stop();

         int i = 30;
         while ((i > 0)&&(sqlServerServiceController.Status != ServiceControllerStatus.Stopped))
         {
            sqlServerServiceController.Refresh();
            i--;
            Thread.Sleep(1000);
         }
         if ((i == 0)&&(sqlServerServiceController.Status != ServiceControllerStatus.Stopped)) return false;

         return (sqlServerServiceController.Status == ServiceControllerStatus.Stopped);
      }

      /// <summary>
      /// Same pattern, with Paused as the target state.
      /// </summary>
      public bool PauseService()
      {
         ServiceController sqlServerServiceController = GetSqlServerServiceController();
         if (sqlServerServiceController == null) return false;

         if (sqlServerServiceController.Status == ServiceControllerStatus.Paused) return true;

         sqlServerServiceController.Pause();

         int i = 30;
         while ((i > 0)&&(sqlServerServiceController.Status != ServiceControllerStatus.Paused))
         {
            sqlServerServiceController.Refresh();
            i--;
            Thread.Sleep(1000);
         }
         if ((i == 0)&&(sqlServerServiceController.Status != ServiceControllerStatus.Paused)) return false;

         return (sqlServerServiceController.Status == ServiceControllerStatus.Paused);
      }

      /// <summary>
      /// The target is Running, so a running service returns true at once; Continue is sent in any
      /// other state, Stopped included.
      /// </summary>
      public bool ContinueService()
      {
         ServiceController sqlServerServiceController = GetSqlServerServiceController();
         if (sqlServerServiceController == null) return false;

         if (sqlServerServiceController.Status == ServiceControllerStatus.Running) return true;

         sqlServerServiceController.Continue();

         int i = 30;
         while ((i > 0)&&(sqlServerServiceController.Status != ServiceControllerStatus.Running))
         {
            sqlServerServiceController.Refresh();
            i--;
            Thread.Sleep(1000);
         }
         if ((i == 0)&&(sqlServerServiceController.Status != ServiceControllerStatus.Running)) return false;

         return (sqlServerServiceController.Status == ServiceControllerStatus.Running);
      }

      /// <summary>
      /// Starts from NotInstalled, so a service that isn't found keeps that value; each
      /// ServiceControllerStatus maps to the ServiceStatus member of the same name.
      /// </summary>
      public ServiceStatus GetServiceStatus()
      {
         ServiceStatus result = ServiceStatus.NotInstalled;

         ServiceController sqlServerServiceController = GetSqlServerServiceController();
         if (sqlServerServiceController != null)
         {
            switch (sqlServerServiceController.Status)
            {
               case ServiceControllerStatus.ContinuePending: result = ServiceStatus.ContinuePending;
                  break;
               case ServiceControllerStatus.Paused: result = ServiceStatus.Paused;
                  break;
               case ServiceControllerStatus.PausePending: result = ServiceStatus.PausePending;
                  break;
               case ServiceControllerStatus.Running: result = ServiceStatus.Running;
                  break;
               case ServiceControllerStatus.StartPending: result = ServiceStatus.StartPending;
                  break;
               case ServiceControllerStatus.Stopped: result = ServiceStatus.Stopped;
                  break;
               case ServiceControllerStatus.StopPending: result = ServiceStatus.StopPending;
                  break;
            }
         }

         return result;
      }

      public string MachineName
      {
         get { return machineName; }
         set { machineName = value; }
      }

      public string InstanceName
      {
         get { return instanceName; }
         set { instanceName = value; }
      }
   }
}
