namespace BalikobotSetting.cz.fennomex {
    
    /// <remarks/>
    /// A data type of webadmin.asmx that the proxy declares as known (XmlInclude); the module reads none of its members.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class SumOfOrderPrices {
    }
}
