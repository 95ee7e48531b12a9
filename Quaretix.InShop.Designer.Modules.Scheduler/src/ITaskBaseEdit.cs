/*
 * Declares what a task editor exposes: Init with the designer infrastructure, a DataChanged event,
 * task, mode and display properties, and ShowTask and UpdateTask.
 */
using System;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Modules.Scheduler {
    public interface ITaskBaseEdit {

        void Init(DesignerInfrastructure infrastructure);
        event EventHandler DataChanged;

        TaskBase Task { get; set; }
        TaskInfo TaskInfo { set; }
        EditorModes EditorMode { set; }
        bool ReadOnly { get; set; }
        bool TitleVisible { get; set; }

        void ShowTask();
        void UpdateTask();
    }
}
