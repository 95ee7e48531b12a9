using System;
using Quaretix.InShop.BusinessLayer.ParcelServices;

namespace Quaretix.InShop.Designer.Modules.BalikobotSetting
{
	/// <summary>
	/// Gives an options editor only for parcels whose carrier code is "geis", compared after
	/// lowercasing. Any other object or carrier gets null.
	/// </summary>
	internal class ParcelOptionsEditorFactory : IEditingControlFactory<IOptionsEditControl>
	{
        /// <summary>
        /// Vrátí controlu na základě objektu
        /// </summary>
        /// <param name="forObject">Zásilka, pro kterou se editor voleb vytváří</param>
        /// <param name="infrastructure">Infrastruktura designeru</param>
        /// <returns>Editor voleb zásilky nebo null</returns>
        public IOptionsEditControl GetControl(Object forObject, DesignerInfrastructure infrastructure)
        {
            DeliveringParcel parcel = forObject as DeliveringParcel;
            if (parcel != null)
            {
                if (parcel.Carrier != null)
                {
                    switch (parcel.Carrier.Code.ToLower())
                    {
                        // Geis is the only carrier with an options editor; other carriers need
                        // their own case here.
                        case "geis":
                            return new GeisParcelOptionsControl(infrastructure);
                    }
                }
            }
            return null;
        }
	}
}
