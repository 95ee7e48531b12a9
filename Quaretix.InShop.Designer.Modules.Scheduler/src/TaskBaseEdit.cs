/*
 * Shows and edits the three text values and three numeric values of a TaskBase in a fixed grid of
 * labelled text boxes. Init stores the infrastructure and localizes the captions, with built-in
 * defaults. The Task property must be set before ShowTask or UpdateTask, which read and write it
 * directly. ShowTask loads the task into the boxes and UpdateTask copies the box contents back.
 * Edits by the user raise DataChanged, but loading by code does not, and neither do edits while
 * the control is read-only.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    /// <summary>
    /// Obecny editor parametru ulohy (Str1..Str3, Num1..Num3 jejiho TaskBase) pro typ ulohy, ke kteremu
    /// modul uloh nedava vlastni editor ani popis.
    /// </summary>
    public class TaskBaseEdit : UserControl, ITaskBaseEdit
    {
        /// <summary>
        /// Stays null until Init runs, and getText returns its default text while it is null.
        /// </summary>
        private DesignerInfrastructure _infrastructure;
        private TaskBase _task;
        private TaskInfo _taskInfo;
        private EditorModes _editorMode;
        private bool _readOnly = false;
        /// <summary>
        /// Pocitadlo zanoreni: dokud je nad nulou, zmeny provedene kodem nevyvolavaji DataChanged.
        /// </summary>
        private int _eventsLock = 0;

        private Label lblTitle;
        /// <summary>
        /// Index i in txStr and lblStr stands for Str(i+1), and in txNum and lblNum for Num(i+1),
        /// the same pairing that ShowTask and UpdateTask use.
        /// </summary>
        private TextBox[] txStr = new TextBox[3];
        private TextBox[] txNum = new TextBox[3];
        private Label[] lblStr = new Label[3];
        private Label[] lblNum = new Label[3];

        public TaskBaseEdit()
        {
            lblTitle = new Label();
            lblTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            lblTitle.SetBounds(3, 3, 380, 20);
            Controls.Add(lblTitle);
            // Rows are 26 px apart, so the Str rows sit at tops 33, 59 and 85 and the Num rows at
            // 111, 137 and 163, directly below them (85 + 26 = 111).
            for (int i = 0; i < 3; i++)
            {
                lblStr[i] = addLabel("Str" + (i + 1), 33 + i * 26);
                txStr[i] = addTextBox(33 + i * 26);
                lblNum[i] = addLabel("Num" + (i + 1), 111 + i * 26);
                txNum[i] = addTextBox(111 + i * 26);
            }
        }

        private Label addLabel(string text, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(3, top + 3, 120, 20);
            Controls.Add(label);
            return label;
        }

        private TextBox addTextBox(int top)
        {
            TextBox textBox = new TextBox();
            textBox.SetBounds(126, top, 250, 20);
            // All six boxes share one handler, so DataChanged never says which field changed.
            textBox.TextChanged += new EventHandler(textBox_TextChanged);
            Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// Text "TaskBaseEdit.&lt;key&gt;" z tabulky "ScheduledTasks"; bez jazyka nebo textu vychozi.
        /// </summary>
        private string getText(string key, string def)
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
            {
                // For example, the key "Str1" is looked up as "TaskBaseEdit.Str1".
                string s = _infrastructure.LanguageManager.GetString("ScheduledTasks", "TaskBaseEdit." + key);
                if (!string.IsNullOrEmpty(s))
                    return s;
            }
            return def;
        }

        #region ITaskBaseEdit Members

        public event EventHandler DataChanged;

        public void Init(DesignerInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            // Until Init runs, the labels keep the plain "Str1".."Num3" text set in the
            // constructor.
            lblTitle.Text = getText("Caption", "Parametry úlohy");
            for (int i = 0; i < 3; i++)
            {
                lblStr[i].Text = getText("Str" + (i + 1), "Text " + (i + 1));
                lblNum[i].Text = getText("Num" + (i + 1), "Číslo " + (i + 1));
            }
        }

        public TaskBase Task
        {
            get { return _task; }
            set { _task = value; }
        }

        public TaskInfo TaskInfo
        {
            set { _taskInfo = value; }
        }

        public EditorModes EditorMode
        {
            set { _editorMode = value; }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        public bool TitleVisible { get; set; }

        public void ShowTask()
        {
            lblTitle.Visible = TitleVisible;
            // A counter rather than a flag lets nested loads stay silent until the outermost one
            // ends, and finally lowers it again even if reading _task throws.
            _eventsLock++;
            try
            {
                string[] strings = { _task.Str1, _task.Str2, _task.Str3 };
                int[] numbers = { _task.Num1, _task.Num2, _task.Num3 };
                for (int i = 0; i < 3; i++)
                {
                    txStr[i].Text = strings[i];
                    // int.MinValue je nezadane cislo
                    txNum[i].Text = numbers[i] == int.MinValue ? string.Empty : numbers[i].ToString();
                    // ReadOnly reaches the boxes only here, so changing it later has no effect on
                    // them until the next ShowTask.
                    txStr[i].ReadOnly = txNum[i].ReadOnly = ReadOnly;
                }
            }
            finally
            {
                _eventsLock--;
            }
        }

        public void UpdateTask()
        {
            // A read-only editor leaves the task exactly as it was, whatever the boxes show.
            if (ReadOnly)
                return;
            _task.Str1 = txStr[0].Text;
            _task.Str2 = txStr[1].Text;
            _task.Str3 = txStr[2].Text;
            _task.Num1 = toNumber(txNum[0].Text);
            _task.Num2 = toNumber(txNum[1].Text);
            _task.Num3 = toNumber(txNum[2].Text);
        }

        #endregion

        /// <summary>
        /// Prazdny nebo necitelny text je nezadane cislo (int.MinValue).
        /// </summary>
        private static int toNumber(string text)
        {
            int value;
            // For example, " 42 " gives 42, while "" or "4x" gives int.MinValue, which ShowTask
            // shows as empty, so clearing a box unsets the number. Typing "-2147483648" also gives
            // int.MinValue and comes back empty.
            return int.TryParse(text.Trim(), out value) ? value : int.MinValue;
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // Events are suppressed during ShowTask, while the control is read-only, and when
            // there are no subscribers.
            if (_eventsLock == 0 && !ReadOnly && DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }
    }
}
