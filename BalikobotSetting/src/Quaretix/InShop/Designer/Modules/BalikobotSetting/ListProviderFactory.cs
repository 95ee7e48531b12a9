using System;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Designer.Modules.BalikobotSetting
{
	/// <summary>
	/// Returns a new ListProvider for every request, whatever the object; the provider decides
	/// which list types it answers.
	/// </summary>
	internal class ListProviderFactory : IEditingControlFactory<IListProvider<ICodeNameDescription>>
	{
		/// <summary>
        /// Vrátí controlu na základě objektu
        /// </summary>
        /// <param name="forObject">Objekt, pro který se seznamy poskytují</param>
        /// <param name="infrastructure">Infrastruktura designeru</param>
        /// <returns>Poskytovatel seznamů</returns>
		public IListProvider<ICodeNameDescription> GetControl(Object forObject, DesignerInfrastructure infrastructure)
		{
			
					return new ListProvider();

        }


    }
}
