/*
 * User control that edits whether a scheduled task sends email on error, and opens the email
 * address dialog. The host calls Init to store the infrastructure and localize the control, then
 * assigns ScheduledTask, then calls SchowScheduledTask to copy the task's SendEmail flag into the
 * check box. Reading ScheduledTask copies the box back. Toggling the box updates the task at once
 * and raises DataChanged, except while showValues fills the box under the event lock.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    /// <summary>
    /// Rozhrani pro zadani chybove nastaveni v ramci editace naplanovaneho tasku
    /// </summary>
    [Localisation(TableName = "ScheduledTasks")]
    public partial class ErrorsControl : UserControl
    {
        private ScheduledTask _scheduledTask;
        private DesignerInfrastructure _infrastructure;

        // volatelne vzdy pri zmene nastaveni
        /// <summary>
        /// Handles changes of data in the control.
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;

        public ErrorsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads message text from Language Resource.
        /// </summary>
        private string getText(string key, string def)
        {
            // Before Init, or with no language manager, the Czech default text is returned.
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
            {
                string s = _infrastructure.LanguageManager.GetString("ScheduledTasks", string.Format("TaskBaseEdit.{0}", key));
                if (string.IsNullOrEmpty(s)) return def;
                else return s;
            }
            else return def;
        }

        /// <summary>
        /// Volá se vždy, když je třeba všem registrovaným odběratelům signalizovat
        /// změnu stavu dat zobrazených na dialogu.
        /// </summary>
        private void RaiseDataChanged()
        {
            // DataChanged is suppressed while lockEvents calls outnumber unlockEvents calls.
            if (_eventsLock == 0)
            {
                if (DataChanged != null)
                {
                    DataChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Inicializace
        /// </summary>
        public void Init(DesignerInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;

            if(infrastructure != null)
                infrastructure.LanguageManager.LocalizeControl(this);
        }

        private void acceptValues()
        {
            _scheduledTask.SendEmail = checkSendMail.Checked;
        }

        /// <summary>
        /// Edited task timing
        /// </summary>
        public ScheduledTask ScheduledTask
        {
            get
            {
                // The task is refreshed from the check box on every read, so a task must have been
                // assigned first.
                acceptValues();
                return _scheduledTask;
            }
            set { _scheduledTask = value; }
        }

        public void SchowScheduledTask()
        {
            //fill fields
            showValues();
        }

        /// <summary>
        /// Zobrazi hodnoty editovaneho ukolu.
        /// </summary>
        private void showValues()
        {
            lockEvents();
            try
            {
                if (_scheduledTask == null)
                {
                    // Thrown when no task was assigned; the finally block still releases the lock.
                    throw new ETaskIdentNotSpecified(getText("ETaskIdentNotSpecified", "Nelze vytvořit úkol, není zadán jeho typ!"));
                }

                // Setting Checked fires checkSendMail_CheckedChanged, which writes the flag back
                // to the task but raises no DataChanged while locked.
                checkSendMail.Checked = _scheduledTask.SendEmail;
            }
            finally
            {
                unlockEvents();
            }
        }
        /// <summary>
        /// Nesting counter; unlockEvents never lets it drop below zero.
        /// </summary>
        private int _eventsLock = 0;
        private void lockEvents()
        {
            _eventsLock++;
        }
        private void unlockEvents()
        {
            if (_eventsLock > 0)
                _eventsLock--;
        }

        private void checkSendMail_CheckedChanged(object sender, EventArgs e)
        {
            _scheduledTask.SendEmail = checkSendMail.Checked;
            RaiseDataChanged();
        }

        private void btnSetRecipient_Click(object sender, EventArgs e)
        {
            EmailRecipients d = new EmailRecipients();
            // The dialog is shown modeless and reads and saves its own settings, apart from the
            // edited task.
            d.Show();
        }

    }

    internal class ETaskIdentNotSpecified : Exception
    {
        public ETaskIdentNotSpecified(string Message)
            : base(Message)
        {
        }
    }
}
