using System;
using System.ComponentModel;
using System.Globalization;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Base of the tags that evaluate an expression of the shop's parser (Evaluate, If, Test,
    /// Switch): Expression, or Parameter1 Operator Parameter2; with _boolResult the result is a
    /// boolean the subclass picks its branch by.
    /// </summary>
    public class EvaluateTagProvider : InShopBaseTagProvider
    {
        /// <summary>
        /// The result is turned into a boolean.
        /// </summary>
        protected bool _boolResult;

        /// <summary>
        /// The expression (with shop tags, operators and functions of the parser).
        /// </summary>
        [Bindable(true), Category("Data"), ParsingType(ParseType.Expression)]
        public string Expression { get; set; }

        [Bindable(true), Category("Data")]
        public string Parameter1 { get; set; }

        [Bindable(true), Category("Data")]
        public string Parameter2 { get; set; }

        /// <summary>
        /// Operator of Parameter1 and Parameter2 (=, &lt;, &gt;, !=...); = when not given.
        /// </summary>
        [Bindable(true), Category("Data")]
        public string Operator { get; set; }

        /// <summary>
        /// The tag is written back as a tag with its values resolved, for a later pass to finish
        /// (Test).
        /// </summary>
        [Bindable(true), Category("Behavior")]
        public bool IsPartiallyEvaluated { get; set; }

        protected override void CreateChildControls()
        {
            if (SM == null)
                return;
            // the expression as written: the shop manager puts the value of an expression with
            // shop tags into the parameters and the property
            string expression = Expression;
            ReadConfig();
            Parameters = SM.GetTagParams(this);
            object result;
            Parser parser = new Parser(SM);
            if (!string.IsNullOrEmpty(expression))
            {
                object evaluated = Parameters["Expression"];
                if (evaluated is string && (string)evaluated == expression)
                    result = parser.Evaluate(expression);
                else
                    result = evaluated;
            }
            else
            {
                object op = Parameters["Operator"];
                result = parser.Evaluate(Parameters["Parameter1"] ?? string.Empty, Parameters["Parameter2"] ?? string.Empty, op == null ? "=" : op);
            }
            if (_boolResult)
                result = ToBoolean(result);
            ProcessTagResult(result);
        }

        /// <summary>
        /// A boolean of an expression's value: false, 0, empty and null are false.
        /// </summary>
        public static bool ToBoolean(object value)
        {
            if (value == null || value is DBNull)
                return false;
            if (value is bool)
                return (bool)value;
            string s = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            bool b;
            if (bool.TryParse(s, out b))
                return b;
            double d;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d != 0;
            return s.Length > 0;
        }
    }
}
