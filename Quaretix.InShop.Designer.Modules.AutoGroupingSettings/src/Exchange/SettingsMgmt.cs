using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Exchange
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum AsyncActionResultStateEnum {
        
        SUCCESS,
        
        CANCELLED,
        
        ABORTED,
        
        ERROR,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum AsyncActionStateEnum {
        
        NOT_STARTED,
        
        RUNNING,
        
        CANCELLING,
        
        ABORTING,
        
        FINISHED,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum EnumAGServiceStatus {
        
        NOT_SET,
        
        MODULE_NOT_REGISTERED,
        
        INACTIVE,
        
        ACTIVE,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum EnumModuleStatus {
        
        ENABLED,
        
        DISABLED,
    }
}
