/*
 * Wraps a TaskBase and exposes exchange-task settings as typed properties stored in the base's
 * generic fields. Str1 holds the name, Str2 an underscore-joined list of agenda names, Num2 the
 * import and export bit flags, and Num3 the mode. In the numeric fields int.MinValue counts as
 * unset. Getters derive each value from these fields on every read, and setters write straight
 * back to them.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Controls;
using Quaretix.InShop.Data;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.Codebooks;
using Quaretix.InShop.Licence.Components;
using Quaretix.InShop.GlobalSettings;
using Quaretix.Shop.DataTransfer;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    internal class ESTaskData : TaskBase
    {
        /// <summary>
        /// Case-insensitive substring test, so a name contained in a longer word also matches.
        /// </summary>
        private bool hasAgendString(string agendName)
        {
            // Uppercasing both sides is what makes the test case-insensitive.
            if (Str2 != null) return Str2.ToUpper().Contains(agendName.ToUpper());
            else return false;
        }

        /// <summary>
        /// Agendas are stored uppercase and joined with "_". For example, adding ORDERS to
        /// "CATALOGUE" gives "CATALOGUE_ORDERS". Removal drops only whole words.
        /// </summary>
        private void setAgendString(bool value, string name)
        {
            string aValue = Str2;
            // A null list is treated as empty, so the first agenda added gets no leading
            // separator.
            if (aValue == null) aValue = string.Empty;
            aValue = aValue.ToUpper();
            name = name.ToUpper();

            if (value)
            {
                if (!aValue.Contains(name))
                {
                    if (!string.IsNullOrEmpty(aValue)) aValue += "_";
                    aValue += name;
                }
            }
            else
            {
                if (aValue.Contains(name))
                {
                    // Rebuilding from the split keeps every other word in order, e.g.
                    // "CATALOGUE_ORDERS_STORE" without ORDERS becomes "CATALOGUE_STORE".
                    string[] aWords = aValue.Split('_');
                    string aResult = string.Empty;
                    foreach (string aWord in aWords)
                    {
                        if (aWord != name)
                        {
                            if (!string.IsNullOrEmpty(aResult)) aResult += "_";
                            aResult += aWord;
                        }
                    }

                    aValue = aResult;
                }
            }

            // The uppercased string is written back even when no agenda was added or removed.
            Str2 = aValue;
        }


        public ESTaskData(TaskBase task)
            : base(task)
        {
        }

        public string ESName
        {
            // Read-only here; the name comes from the underlying task's Str1.
            get { return Str1; }
        }

        public bool Customers
        {
            get { return hasAgendString("CUSTOMERS"); }
            set { setAgendString(value, "CUSTOMERS"); }
        }

        public bool Orders
        {
            get { return hasAgendString("ORDERS"); }
            set { setAgendString(value, "ORDERS"); }
        }

        public bool WithFiles
        {
            // Has no storage of its own, so it changes only through Mode.
            get { return Mode == Mode.AllWithFiles || Mode == Mode.AllWithFilesMirror || Mode == Mode.OnlyChangeWithFiles || Mode == Mode.OnlyChangeWithFilesMirror; }
        }

        public bool Catalog
        {
            get { return hasAgendString("CATALOGUE"); }
            set { setAgendString(value, "CATALOGUE"); }
        }

        public bool Store
        {
            get { return hasAgendString("STORE"); }
            set { setAgendString(value, "STORE"); }
        }

        public bool Import
        {
            // Import is bit 1 and Export bit 2 of the same Num2, so setting one keeps the other's
            // bit.
            get { return getBitOption(Num2, 1); }
            set { Num2 = setBitOption(value, 1, Num2); }
        }

        public bool Export
        {
            get { return getBitOption(Num2, 2); }
            set { Num2 = setBitOption(value, 2, Num2); }
        }

        public Mode Mode
        {
            // int.MinValue means unset and reads as Mode.OnlyChange.
            get { return (Mode)(Num3 == int.MinValue ? (int)Mode.OnlyChange : Num3); }
            // Writing any mode replaces the unset marker, so later reads return exactly this
            // value.
            set { Num3 = (int)value; }
        }

        public bool ModeIsAll
        {
            get { return (Mode == Mode.All || Mode == Mode.All || Mode == Mode.AllWithFiles || Mode == Mode.AllWithFilesMirror); }
        }

        /// <summary>
        /// int.MinValue means unset, so every bit reads as false.
        /// </summary>
        public static bool getBitOption(int value, int mask)
        {
            if (value == int.MinValue) return false;
            else return (value & mask) == mask;
        }

        /// <summary>
        /// Starting from unset, only the requested bit is set, e.g. setting mask 2 gives 2.
        /// Clearing uses the complement of the mask (mask ^ -1).
        /// </summary>
        public static int setBitOption(bool value, int mask, int oldValue)
        {
            if (oldValue == int.MinValue)
            {
                if (value) return mask;
                else return 0;
            }
            else
            {
                if (value)
                {
                    // Setting a bit on an existing value, e.g. 1 with mask 2 gives 3.
                    int aNewValue = oldValue | mask;
                    return aNewValue;
                }
                else
                {
                    // mask ^ -1 equals the bitwise complement; for mask 1 it is -2, and 3 & -2
                    // gives 2, clearing Import while keeping Export.
                    int aMaskInverzni = mask ^ -1;
                    int aNewValue = oldValue & aMaskInverzni;
                    return aNewValue;
                }

            }
        }

        public bool OnlyChange
        {
            // An unset Num3 reads as Mode.OnlyChange, so this is true for a task whose mode was
            // never written.
            get { return (Mode == Mode.OnlyChange || Mode == Mode.OnlyChangeWithFiles || Mode == Mode.OnlyChangeWithFilesMirror); }
        }

    }
}
