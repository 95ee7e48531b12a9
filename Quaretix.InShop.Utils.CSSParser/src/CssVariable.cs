namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// A stylesheet variable declared as "@name: value;"; Name keeps the leading "@".
    /// </summary>
    public class CssVariable
    {
        string name = string.Empty;
        string rawValue = string.Empty;

        public string Name { get { return name; } set { name = value; } }
        public string RawValue { get { return rawValue; } set { rawValue = value; } }

        public override string ToString()
        {
            return Name + ": " + RawValue;
        }
    }
}
