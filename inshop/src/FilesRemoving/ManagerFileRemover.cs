using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.FileRemoving;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.SQLFS;

namespace Quaretix.InShop.Designer.FilesRemoving
{
	/// <summary>
	/// Mazani souboru odstranenych objektu v Designeru: soubory kategorii a produktu jsou ulozeny
	/// v SQL souborovem systemu skladu (uroven a ID objektu), ostatni typy zadne soubory nemaji.
	/// </summary>
	public class ManagerFileRemover : IGetFileRemover, IFileRemover
	{
		private DBEngine dbEngine;

		public ManagerFileRemover(DBEngine dbEngine)
		{
			this.dbEngine = dbEngine;
		}

		#region IGetFileRemover Members

		public IFileRemover GetFileRemover(Type type)
		{
			if (typeof(Product).IsAssignableFrom(type) || typeof(Level).IsAssignableFrom(type))
				return this;
			return null;
		}

		#endregion

		#region IFileRemover Members

		public bool RemoveFiles(BaseBusinessObject owner)
		{
			return RemoveFiles(owner, string.Empty);
		}

		public bool RemoveFiles(BaseBusinessObject owner, string Reason)
		{
			SQLLevels level;
			if (owner is Product)
				level = SQLLevels.Products;
			else if (owner is Level)
				level = SQLLevels.Categories;
			else
				return false;

			new SQLFileSystem(dbEngine).DeleteFileImmediately(level, owner.PrimaryKey);
			return true;
		}

		#endregion
	}
}
