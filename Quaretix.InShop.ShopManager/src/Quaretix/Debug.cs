using System;
using System.Reflection;
using System.Text;

namespace Quaretix
{
    /// <summary>
    /// Ladici vypisy obchodu (casy kroku): jmeno mista a hodnoty anonymniho objektu do System.Diagnostics.Trace.
    /// </summary>
    internal static class Debug
    {
        public static void Output(string name, object values)
        {
            StringBuilder sb = new StringBuilder(name);
            if (values != null)
                foreach (PropertyInfo pi in values.GetType().GetProperties())
                    sb.Append(' ').Append(pi.Name).Append('=').Append(pi.GetValue(values, null));
            System.Diagnostics.Trace.WriteLine(sb.ToString());
        }
    }
}
