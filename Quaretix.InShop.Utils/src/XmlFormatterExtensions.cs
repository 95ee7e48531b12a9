namespace Quaretix.InShop.Misc.Xml
{
    /// <summary>
    /// Values written the way XmlFormatter writes them, called on the value (flag.Format() gives "True"/"False", which
    /// XmlFormatter.Parse and StaticFunctions.ConvertValueFromString read back).
    /// </summary>
    public static class XmlFormatterExtensions
    {
        public static string Format(this bool Value)
        {
            return XmlFormatter.Format(Value);
        }
    }
}
