/*
 * TaskBase stores one task definition: an identifier that picks what runs, three free strings,
 * three integers and a Universal text, all kept in TaskBaseAttributes. ScheduledTask links to it
 * by IDTaskBase and reads Str1–Str3 as its parameters. FromString builds a new definition from
 * "ident&name=value&…" text, and CopyTo plus the copy constructor duplicate definition fields into
 * another object.
 */
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Scheduler
{
    /// <summary>
    /// int.MinValue and the empty string serve as the unset values for fresh objects.
    /// </summary>
    public class TaskBaseAttributes : BaseAttributes
    {
        public int IDTaskBase = int.MinValue;
        public string TaskIdent = string.Empty;
        public string Str1 = string.Empty;
        public string Str2 = string.Empty;
        public string Str3 = string.Empty;
        public int Num1 = int.MinValue;
        public int Num2 = int.MinValue;
        public int Num3 = int.MinValue;
        public string Universal = string.Empty;

        /// <summary>
        /// The base layer reads and writes the key through this pair, which maps to IDTaskBase.
        /// </summary>
        override public int GetPrimaryKey() { return IDTaskBase; }

        override public void SetPrimaryKey(int Value) { IDTaskBase = Value; }
    }

    /// <summary>
    /// Informace o planovaci tasku
    /// </summary>
    public class TaskBase : BaseBusinessObject
    {
        /// <summary>Сервер атрибутов</summary>
        private TaskBaseAttributes _Attributes = new TaskBaseAttributes();

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new TaskBaseAttributes(); }

        /// primarni klic TaskBase
        public int IDTaskBase
        {
            get { CheckAttributes("IDTaskBase"); return _Attributes.IDTaskBase; }
            set { _Attributes.IDTaskBase = SetAttrribute(ref _Attributes.IDTaskBase, value); }
        }

        /// <summary>
        /// Cislo 1
        /// </summary>
        public int Num1
        {
            get { CheckAttributes("Num1"); return _Attributes.Num1; }
            set { CheckAttributes(); _Attributes.Num1 = SetAttrribute(ref _Attributes.Num1, value); }
        }

        /// <summary>
        /// Cislo 2
        /// </summary>
        public int Num2
        {
            get { CheckAttributes("Num2"); return _Attributes.Num2; }
            set { _Attributes.Num2 = SetAttrribute(ref _Attributes.Num2, value); }
        }

        /// <summary>
        /// Cislo 3
        /// </summary>
        public int Num3
        {
            get { CheckAttributes("Num3"); return _Attributes.Num3; }
            set { _Attributes.Num3 = SetAttrribute(ref _Attributes.Num3, value); }
        }

        /// <summary>
        /// Indetifikator tasku aby mohl byt zavolan
        /// </summary>
        public string TaskIdent
        {
            get { CheckAttributes("TaskIdent"); return _Attributes.TaskIdent; }
            set
            {
                _Attributes.TaskIdent = SetAttrribute(ref _Attributes.TaskIdent, value);
            }
        }

        /// <summary>
        /// Volne pouzitelny retezec
        /// </summary>
        public string Str1
        {
            get { CheckAttributes("Str1"); return _Attributes.Str1; }
            set
            {
                _Attributes.Str1 = SetAttrribute(ref _Attributes.Str1, value);
            }
        }

        /// <summary>
        /// Volne pouzitelny retezec 2
        /// </summary>
        public string Str2
        {
            get { CheckAttributes("Str2"); return _Attributes.Str2; }
            set
            {
                _Attributes.Str2 = SetAttrribute(ref _Attributes.Str2, value);
            }
        }

        /// <summary>
        /// Volne pouzitelny retezec 3
        /// </summary>
        public string Str3
        {
            get { CheckAttributes("Str3"); return _Attributes.Str3; }
            set
            {
                _Attributes.Str3 = SetAttrribute(ref _Attributes.Str3, value);
            }
        }

        public string Universal
        {
            get { CheckAttributes("Universal"); return _Attributes.Universal; }
            set { _Attributes.Universal = SetAttrribute(ref _Attributes.Universal, value); }
        }


        public TaskBase(BusinessCore inBusinessCore, int PrimaryKey)
                : base(inBusinessCore, PrimaryKey)
        {
        }

        public TaskBase(BusinessCore inBusinessCore, ObjectData Data, string Property)
                : base(inBusinessCore, Data, Property)
        {
        }

        public TaskBase(BusinessCore inBusinessCore) : base(inBusinessCore)
        {
        }

        /// <summary>
        /// Builds a new object on the source's BusinessCore and fills it through CopyTo, so the
        /// source's key is not taken over.
        /// </summary>
        public TaskBase(TaskBase source) : base(source._BusinessCore)
        {
            source.CopyTo(this);
        }

        /// <summary>
        /// Copies the ident, Str1–Str3 and Num1–Num3 through the setters; IDTaskBase and Universal
        /// are not copied.
        /// </summary>
        public void CopyTo(TaskBase target)
        {
            target.TaskIdent = TaskIdent;

            target.Str1 = Str1;
            target.Str2 = Str2;
            target.Str3 = Str3;

            target.Num1 = Num1;
            target.Num2 = Num2;
            target.Num3 = Num3;
        }


        /// <summary>
        /// Splits at the first '=', so the value may contain more '=' signs. Example: "str1=a=b"
        /// gives ("str1", "a=b"). A line without '=' gives an empty key with the whole line as
        /// value.
        /// </summary>
        internal static KeyValuePair<string, string> SplitNameValue(string line)
        {
            KeyValuePair<string, string> pair;
            int idx = line.IndexOf('=');
            if (idx >= 0)
            {
                string key = line.Substring(0, idx);
                string value = line.Substring(idx + 1);
                pair = new KeyValuePair<string, string>(key, value);
            }
            else
            {
                pair = new KeyValuePair<string, string>(string.Empty, line);
            }
            return pair;
        }

        /// <summary>
        /// The first '&amp;' segment is the ident and the rest are name=value pairs, so a value
        /// cannot contain '&amp;'. Example: "Export&amp;num1=5&amp;STR2=x&amp;num2=abc" sets
        /// TaskIdent "Export", Num1 5 and Str2 "x"; Num2 stays int.MinValue because it does not
        /// parse.
        /// </summary>
        public static TaskBase FromString(BusinessCore core, string strTaskBase)
        {
            TaskBase taskBase = new TaskBase(core);
            string[] parsedTaskBase = strTaskBase.Split('&');

            taskBase.TaskIdent = parsedTaskBase[0];
            for (int i = 1; i < parsedTaskBase.Length; i++)
            {
                var nameValue = SplitNameValue(parsedTaskBase[i]);
                string name = nameValue.Key;
                string value = nameValue.Value;

                // Names are lowercased before matching. Unknown names, including the empty name
                // from a segment without '=', are skipped.
                switch (name.ToLower())
                {
                    case "num1":
                        if (int.TryParse(value, out var num1))
                            taskBase.Num1 = num1;
                        break;
                    case "num2":
                        if (int.TryParse(value, out var num2))
                            taskBase.Num2 = num2;
                        break;
                    case "num3":
                        if (int.TryParse(value, out var num3))
                            taskBase.Num3 = num3;
                        break;
                    case "str1":
                        taskBase.Str1 = value;
                        break;
                    case "str2":
                        taskBase.Str2 = value;
                        break;
                    case "str3":
                        taskBase.Str3 = value;
                        break;
                }
            }

            return taskBase;
        }

    }
}
