/*
 * Keeps a most-recent-first list of distinct strings, capped at MaxCount (100 by default). The
 * list can be stored as one semicolon-separated string and rebuilt from it through the object
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.GUI.Components
{
    class StringHistoryList : List<string>
    {
        public int MaxCount { get; set; }

        public StringHistoryList()
        {
            this.MaxCount = 100;
        }

        /// <summary>
        /// Parses the value only when it is a string. Entries loaded this way go through AddRange,
        /// so they are neither deduplicated nor capped.
        /// </summary>
        public StringHistoryList(object value)
        {
            this.MaxCount = 100;
            if (value != null && value is string)
            {
                string[] list = this.deserialize(value as string);

                this.AddRange(list);
            }
        }

        /// <summary>
        /// Hides List.Add, so it applies only through a StringHistoryList reference. Example with
        /// MaxCount 3 and [b, a, c]: Add("a") gives [a, b, c], and Add("d") then drops c.
        /// </summary>
        public new void Add(string value)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] == value)
                {
                    this.RemoveAt(i);
                    break;
                }
            }
            this.Insert(0, value);

            // A MaxCount of zero or less disables the cap.
            if (this.Count > this.MaxCount && this.MaxCount > 0)
                this.RemoveAt(this.Count - 1);
        }

        private string[] deserialize(string line)
        {
            string[] list = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < list.Length; i++)
            {
                string tmp = list[i].Replace("<sep>", ";");
                if (tmp != list[i])
                    list[i] = tmp;
            }
            return list;
        }

        /// <summary>
        /// Escapes each ';' inside an entry as "&lt;sep&gt;" and joins entries with ';', so ["x;y",
        /// "z"] becomes "x&lt;sep&gt;y;z". Empty entries are dropped by the split on reading.
        /// </summary>
        public string serialize()
        {
            string ret = string.Empty;
            for (int i = 0; i < this.Count; i++)
            {
                ret += this[i].Replace(";", "<sep>");
                if (i < this.Count - 1)
                    ret += ";";
            }
            return ret;
        }

        /// <summary>
        /// Copies up to count leading entries, the most recent ones, into a new list.
        /// </summary>
        internal List<string> First(int count)
        {
            int rcount = Math.Min(count, this.Count);
            string[] arr = new string[Math.Min(count, this.Count)];
            this.CopyTo(0, arr, 0, rcount);
            List<string> result = new List<string>(arr);
            return result;
        }
    }
}
