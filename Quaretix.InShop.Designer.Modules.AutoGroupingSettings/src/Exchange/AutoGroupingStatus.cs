namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Exchange
{
    /// <summary>
    /// State of the autogrouping on the shop (GetAutoGroupingStatus, AutoGroupingResult.Status): the module's state, the last run (when, how long, its mode ALL or CHANGES, its result and reason) and the counts of grouped items and groups in total and in the last run.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class AutoGroupingStatus
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EnumAGServiceStatus ServiceStatus { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.Nullable<bool> LastResult { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string LastReason { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.DateTime LastRun { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string LastRunMode { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.Nullable<long> LastDurationTicks { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int TotalItemsCount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int TotalGroupingCount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int AffectedItemsCount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public int AffectedGroupingCount { get; set; }
    }
}
