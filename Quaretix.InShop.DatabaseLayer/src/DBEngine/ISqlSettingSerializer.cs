/*
 * Contract for converting a setting value of a given type, named by its property, to a string, and
 * for converting a stored value back to a target type.
 */
using System;

using System.Web;
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.inShop.DatabaseLayer.DBEngine
{
    public interface ISqlSettingSerializer
    {
        string Serialize(object sourceValue, Type sourceValueType, string propertyName);
        object Deserialize(object sourceValue, Type targetValueType, string propertyName);
    }
}
