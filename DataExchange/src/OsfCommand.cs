/*
 * Parses one line of a batch file into a command. The line needs exactly 23 semicolon-separated
 * fields: "Name=type", a title, an enabled flag, then five string, five integer, five boolean and
 * five floating-point parameters.
 */
namespace Quaretix.InShop.DataExchange
{
    using System;
    using System.Diagnostics;

    public class OsfCommand
    {
        public EnumOsfCommand cmdType;
        public string Name = "";
        public string Title = "";
        public bool Enabled;
        public string[] StrParams;
        public int[] IntParams;
        public bool[] BoolParams;
        public double[] FloatParams;

        /// <summary>
        /// Each array has five slots, matching the five fields per group that fromString reads.
        /// </summary>
        public OsfCommand()
        {
            StrParams = new string[5];
            IntParams = new int[5];
            BoolParams = new bool[5];
            FloatParams = new double[5];
        }

        public bool fromString(string value)
        {
            int i;
            string[] items = value.Split(';');
            string tmp = "";
            if (items.Length == 23)
            {
                i = items[0].IndexOf('=');
                // The test i > 0 requires a non-empty name, so a first field like "=3" is
                // rejected.
                if (i > 0)
                {
                    try
                    {
                        // The name is everything before '=', with trailing spaces dropped, so
                        // "Cmd =7" and "Cmd=7" both give "Cmd".
                        Name = items[0].Substring(0, i).TrimEnd();
                        // Example: in "Upload=3" the '=' is at 6, so len = 8 - 6 - 1 = 1 and tmp
                        // is "3". Convert.ToInt32 tolerates surrounding spaces, and the cast
                        // accepts any integer, whether or not EnumOsfCommand defines it.
                        int len = items[0].Length - i - 1;
                        tmp = items[0].Substring(i + 1, len);
                        cmdType = (EnumOsfCommand)Convert.ToInt32(tmp);
                        Title = items[1];
                        Enabled = MyFunctions.AsBool(items[2]);
                        for (i = 0; i < 5; i++)
                        {
                            StrParams[i] = items[3 + i];
                        }
                        for (i = 0; i < 5; i++)
                        {
                            // An empty or non-numeric integer field throws, so the whole line is
                            // rejected.
                            IntParams[i] = Convert.ToInt32(items[8 + i]);
                        }
                        for (i = 0; i < 5; i++)
                        {
                            tmp = items[13 + i];
                            // Boolean parameters accept only "1" or "true" in any case, a stricter
                            // rule than the Enabled field, which goes through MyFunctions.AsBool.
                            if (tmp == "1" || tmp.ToLower() == "true")
                            {
                                BoolParams[i] = true;
                            }
                            else
                            {
                                BoolParams[i] = false;
                            }
                        }
                        for (i = 0; i < 5; i++)
                        {
                            FloatParams[i] = Convert.ToDouble(items[18 + i]);
                        }
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // Fields set before the failure keep their values; loadFromFile discards
                        // the object when false is returned.
                        Trace.WriteLine(ex.Message);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
    }
}
