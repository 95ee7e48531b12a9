/*
 * Supplies the top-positioned server dashboard widget, which has no caption bar or icon. It hands
 * data loading, title clicks and dashboard visibility changes to a ServerWidgetControl that it
 * creates on demand and keeps. SchedulerData groups scheduler and data-exchange status values into
 * one object.
 */
using Quaretix.InShop.Interfaces;
using Quaretix.InShop.Window;
using Quaretix.InShop.Window.Dialogs;
using Quaretix.InShop.Window.Controls;
using Quaretix.InShop.Communicator.Client;
using Quaretix.Util;
using Quaretix.Data;
using System.Drawing;
using Quaretix.InShop.Dashboard.GUI;
using Quaretix.InShop.DataType.Business;
using Quaretix.InShop.Business.Bl;
using Quaretix.InShop.Business.Global;
using Quaretix.InShop.Dashboard;
using Quaretix.Security;
using Quaretix.InShop.License;
using Quaretix.InShop.Config;
using Quaretix.InShop.Common.Charts;
using Quaretix.InShop.Common;
using Quaretix.InShop.Cache;
using Quaretix.CommProcLib;
using Quaretix.InShop.Designer.PageModules.Common.Dialogs;
using Quaretix.InShop.Common.Constants;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.Common.SchedulerTasks;
using Quaretix.InShop.Integration.BaseExchanger;
using Quaretix.Common.Exserver;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
	internal class SchedulerData
	{
		/// <summary>
		/// Nullable, so an unset activation state stays distinct from true and false.
		/// </summary>
		public bool? IsModuleActivated;
		public ServiceStatusEnum ServiceStatus;
		public ScheduledTask LastRunnedTask;
		public ScheduledTask NextPlannedTask;
		public ScheduledTaskRun LastErrRun;
		public TransferStatus LastDataExchangeResult;

		public SchedulerData() { }
	}


	public class ServerWidgetInfo : IDashBoardWidget
	{
		private ServerWidgetControl control = null;

		public WidgetPosition Position
		{
			get { return WidgetPosition.Top; }
		}

		public bool CaptionBarEnabled
		{
			get { return false; }
		}

		public Image MainIcon
		{
			get { return null; }
		}

		public System.Windows.Forms.Control WidgetInstance
		{
			get
			{
				// Builds the control on first access and again after the previous one was
				// disposed, so the returned control is never disposed.
				if (control == null || control.IsDisposed)
					control = new ServerWidgetControl();
				return control;
			}
		}

		/// <summary>
		/// Going through WidgetInstance means loading data can itself create the control.
		/// </summary>
		public void LoadData()
		{
			(WidgetInstance as IDashBoardWidgetControl).LoadData();
		}

		/// <summary>
		/// Intentionally empty; data is reloaded only through LoadData.
		/// </summary>
		public void Refresh()
		{
		}

		public string Name
		{
			get { return "ServerWidget"; }
		}

		public void TitleClicked()
		{
			(WidgetInstance as IDashBoardWidgetControl).TitleClicked();
		}

		public void DashboardVisibilityChanged(bool value)
		{
			// Tests the field rather than WidgetInstance, so a visibility change never creates a
			// control just to notify it.
			if (control != null && !control.IsDisposed)
				(WidgetInstance as BasicWidgetControl).DashboardVisibilityChanged(value);
		}
	}
}
